/*
 * Holds a mail recipient: an address string, per-contact and per-delivery attribute lists, a
 * consumer id and an app code.
 */
namespace VallaLio.Business.Mailing.Service.MailingContext
{
    using System;
    using System.Collections.Generic;

    using VallaLio.Seed.NLayer;
    using VallaLio.Seed.NLayer.Application;

    public class MailContactDto : EntityDto<int>
    {
        public MailContactDto()
        {
            // Only ContactData starts as an empty list, so DeliveryData stays null until assigned
            // and readers must check it.
            this.ContactData = new List<AttributeValueDto>();
        }

        public string To { get; set; }

        public ICollection<AttributeValueDto> ContactData { get; set; }

        public ICollection<AttributeValueDto> DeliveryData { get; set; }

        public Guid ConsumerId { get; set; }

        public string AppCode { get; set; }
    }
}
