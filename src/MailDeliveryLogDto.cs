/*
 * Records one delivery log entry as a code, a timestamp and free-form string data.
 */
namespace VallaLio.Business.Mailing.Service.MailingContext
{
    using System;

    using VallaLio.Seed.NLayer;
    using VallaLio.Seed.NLayer.Application;

    public class MailDeliveryLogDto : EntityDto<int>
    {
        public string LogCode { get; set; }

        public DateTimeOffset LogDate { get; set; }

        public string Data { get; set; }
    }
}
