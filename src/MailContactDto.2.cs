using VallaLio.Seed.NLayer.Application;
using System.Collections.Generic;
namespace VallaLio.Business.Mailing.Service.MailingContext
{
	public partial class MailContactDto : EntityDto<int>
	{
		public MailContactDto ()
		{
			// Starts empty rather than null, so callers can add attribute values or enumerate
			// without a null check.
			ContactData = new List<AttributeValueDto> ();
		}
	}
}
