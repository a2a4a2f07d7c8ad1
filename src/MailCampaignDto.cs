/*
 * Describes a mail campaign: the message it sends, its deliveries, and timestamps for creation,
 * planning, sending start and finish, activation and deactivation.
 */
namespace VallaLio.Business.Mailing.Service.MailingContext
{
    using System;
    using System.Collections.Generic;

    using VallaLio.Seed.NLayer;
    using VallaLio.Seed.NLayer.Application;

    public class MailCampaignDto : EntityDto<int>
    {
        public virtual ICollection<MailDeliveryDto> MailDeliveries { get; set; }

        /// <summary>
        /// MessageId and Message are independent properties, and nothing here keeps them in
        /// agreement.
        /// </summary>
        public int MessageId { get; set; }

        public virtual MailMessageDto Message { get; set; }

        /// <summary>
        /// CreatedDate is the only timestamp here that cannot be null.
        /// </summary>
        public DateTimeOffset CreatedDate { get; set; }

        public DateTimeOffset? Planned { get; set; }

        public DateTimeOffset? StartedSending { get; set; }

        public DateTimeOffset? FinishedSending { get; set; }

        public DateTimeOffset? ActivatedDate { get; set; }

        public DateTimeOffset? DeactivatedDate { get; set; }

        public string DeactivateNote { get; set; }
    }
}
