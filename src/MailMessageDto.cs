/*
 * Holds a mail message's subject and content as plain strings.
 */
namespace VallaLio.Business.Mailing.Service.MailingContext
{
    using VallaLio.Seed.NLayer;
    using VallaLio.Seed.NLayer.Application;

    public class MailMessageDto : EntityDto<int>
    {
        public string Content { get; set; }

        public string Subject { get; set; }
    }
}
