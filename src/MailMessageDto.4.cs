using VallaLio.Seed.NLayer.Application;

namespace VallaLio.Business.Mailing.Service.MailingContext
{
    /// <summary>
    /// Message transfer object keyed by an int identifier through EntityDto.
    /// </summary>
    public class MailMessageDto : EntityDto<int>
    {
        public MailMessageDto()
        {
        }
    }
}
