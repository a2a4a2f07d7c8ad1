/*
 * Links one contact to one campaign as a single delivery, with planned and delivered times and its
 * log entries.
 */
namespace VallaLio.Business.Mailing.Service.MailingContext
{
    using System;
    using System.Collections.Generic;

    using VallaLio.Seed.NLayer;
    using VallaLio.Seed.NLayer.Application;

    public class MailDeliveryDto : EntityDto<int>
    {
        /// <summary>
        /// Each related object has both an id property and an object property, and nothing here
        /// keeps each pair in agreement.
        /// </summary>
        public int MailCampaignId { get; set; }

        public virtual MailCampaignDto MailCampaign { get; set; }

        public int ContactId { get; set; }

        public virtual MailContactDto Contact { get; set; }

        public DateTimeOffset? Planned { get; set; }

        public DateTimeOffset? Delivered { get; set; }

        public virtual ICollection<MailDeliveryLogDto> Logs { get; set; }
    }
}
