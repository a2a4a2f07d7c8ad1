using VallaLio.Seed.NLayer.Application;

namespace VallaLio.Business.Mailing.Service.MailingContext
{
    /// <summary>
    /// Delivery log transfer object keyed by an int identifier through EntityDto.
    /// </summary>
    public class MailDeliveryLogDto : EntityDto<int>
    {
        public MailDeliveryLogDto()
        {
        }
    }
}
