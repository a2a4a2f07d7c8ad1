using VallaLio.Seed.NLayer.Application;

namespace VallaLio.Business.Mailing.Service.MailingContext
{
    /// <summary>
    /// Data record for a mail delivery, keyed by an int id.
    /// </summary>
    public class MailDeliveryDto : EntityDto<int>
    {
        public MailDeliveryDto()
        {
        }
    }
}
