using VallaLio.Seed.NLayer.Application;
namespace VallaLio.Business.Mailing.Service.MailingContext
{
	/// <summary>
	/// Data-transfer object passed between service layers, identified by an integer key through
	/// EntityDto&lt;int&gt;.
	/// </summary>
	public class AttributeValueDto : EntityDto<int>
	{
		public AttributeValueDto () { }
	}
}
