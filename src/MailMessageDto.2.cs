using VallaLio.Seed.NLayer.Application;
namespace VallaLio.Business.Mailing.Service.MailingContext
{
	/// <summary>
	/// Message data passed between service layers, keyed by an integer through
	/// EntityDto&lt;int&gt;.
	/// </summary>
	public class MailMessageDto : EntityDto<int>
	{
		public MailMessageDto () { }
	}
}
