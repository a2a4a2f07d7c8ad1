using VallaLio.Seed.NLayer.Application;
using System.Collections.Generic;

namespace VallaLio.Business.Mailing.Service.MailingContext
{
    public partial class MailContactDto : EntityDto<int>
    {
        /// <summary>
        /// ContactData starts as an empty list, so callers can add values without a null check.
        /// </summary>
        public MailContactDto()
        {
            ContactData = new List<AttributeValueDto>();
        }
    }
}
