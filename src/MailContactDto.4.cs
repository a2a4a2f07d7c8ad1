using VallaLio.Seed.NLayer.Application;
using System.Collections.Generic;

namespace VallaLio.Business.Mailing.Service.MailingContext
{
    public partial class MailContactDto : EntityDto<int>
    {
        public MailContactDto()
        {
            // Starts with an empty list so callers can add attribute values without a null check.
            ContactData = new List<AttributeValueDto>();
        }
    }
}
