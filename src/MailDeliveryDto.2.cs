using VallaLio.Seed.NLayer.Application;
namespace VallaLio.Business.Mailing.Service.MailingContext
{
	/// <summary>
	/// Delivery data passed between service layers, keyed by an integer through
	/// EntityDto&lt;int&gt;.
	/// </summary>
	public class MailDeliveryDto : EntityDto<int>
	{
		public MailDeliveryDto () { }
	}
}
