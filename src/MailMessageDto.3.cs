using VallaLio.Seed.NLayer.Application;

namespace VallaLio.Business.Mailing.Service.MailingContext
{
    /// <summary>
    /// Data record for a mail message, keyed by an int id.
    /// </summary>
    public class MailMessageDto : EntityDto<int>
    {
        public MailMessageDto()
        {
        }
    }
}
