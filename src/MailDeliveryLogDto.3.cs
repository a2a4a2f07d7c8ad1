using VallaLio.Seed.NLayer.Application;

namespace VallaLio.Business.Mailing.Service.MailingContext
{
    /// <summary>
    /// Data record for a delivery log entry, keyed by an int id.
    /// </summary>
    public class MailDeliveryLogDto : EntityDto<int>
    {
        public MailDeliveryLogDto ()
        {
        }
    }
}
