using VallaLio.Seed.NLayer.Application;

namespace VallaLio.Business.Mailing.Service.MailingContext
{
    /// <summary>
    /// Delivery transfer object keyed by an int identifier through EntityDto.
    /// </summary>
    public class MailDeliveryDto : EntityDto<int>
    {
        public MailDeliveryDto()
        {
        }
    }
}
