using VallaLio.Seed.NLayer.Application;
namespace VallaLio.Business.Mailing.Service.MailingContext
{
	/// <summary>
	/// Delivery log entry passed between service layers, keyed by an integer through
	/// EntityDto&lt;int&gt;.
	/// </summary>
	public class MailDeliveryLogDto : EntityDto<int>
	{
		public MailDeliveryLogDto () { }
	}
}
