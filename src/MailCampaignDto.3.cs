using VallaLio.Seed.NLayer.Application;

namespace VallaLio.Business.Mailing.Service.MailingContext
{
    /// <summary>
    /// Data record for a mail campaign, keyed by an int id.
    /// </summary>
    public class MailCampaignDto : EntityDto<int>
    {
        public MailCampaignDto ()
        {
        }
    }
}
