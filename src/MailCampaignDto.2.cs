using VallaLio.Seed.NLayer.Application;
namespace VallaLio.Business.Mailing.Service.MailingContext
{
	/// <summary>
	/// Campaign data passed between service layers, keyed by an integer through
	/// EntityDto&lt;int&gt;.
	/// </summary>
	public class MailCampaignDto : EntityDto<int>
	{
		public MailCampaignDto () { }
	}
}
