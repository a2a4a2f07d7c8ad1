using VallaLio.Seed.NLayer.Application;

namespace VallaLio.Business.Mailing.Service.MailingContext
{
    /// <summary>
    /// Campaign transfer object keyed by an int identifier through EntityDto.
    /// </summary>
    public class MailCampaignDto : EntityDto<int>
    {
        public MailCampaignDto()
        {
        }
    }
}
