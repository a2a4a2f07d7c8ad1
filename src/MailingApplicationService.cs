/*
 * Manages mail campaigns in memory: five dictionaries hold the records under ids that Add hands
 * out, and the public methods add, replace, query and send them. A campaign is stored with its
 * message and one delivery per contact, and each delivery carries the campaign's planned time.
 * Sending takes undelivered, due deliveries of active campaigns, hands each to an IMailingSender
 * and records a Sent or Error log. A failed delivery keeps no Delivered time, so the next send
 * picks it up again.
 */
namespace VallaLio.Business.Mailing.Service.MailingContext
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using VallaLio.Business.Mailing.Common;
    using VallaLio.Seed.NLayer.Application;
    using VallaLio.Seed.NLayer.ExceptionHandling;

    /// <summary>
    /// Keeps contacts, messages, campaigns, deliveries and delivery logs in memory for its lifetime.
    /// Reads link a campaign's message and deliveries, and a delivery's contact, from the latest records.
    /// </summary>
    public class MailingApplicationService : IMailingApplicationService
    {
        private readonly Dictionary<int, MailContactDto> contacts = new Dictionary<int, MailContactDto>();
        private readonly Dictionary<int, MailMessageDto> messages = new Dictionary<int, MailMessageDto>();
        private readonly Dictionary<int, MailCampaignDto> campaigns = new Dictionary<int, MailCampaignDto>();
        private readonly Dictionary<int, MailDeliveryDto> deliveries = new Dictionary<int, MailDeliveryDto>();
        private readonly Dictionary<int, MailDeliveryLogDto> logs = new Dictionary<int, MailDeliveryLogDto>();

        public MailContactDto AddContact(MailContactDto contact) => Add(this.contacts, contact);

        public MailContactDto UpdateContact(MailContactDto contact) => Update(this.contacts, contact, "Contact");

        public MailContactDto GetContact(int id) => Get(this.contacts, id);

        public ICollection<MailContactDto> GetContactList(string query)
        {
            return this.contacts.Values
                .Where(c => string.IsNullOrEmpty(query) || (c.To ?? "").Contains(query, StringComparison.OrdinalIgnoreCase))
                .ToList();
        }

        /// <summary>
        /// Plain string equality, so the code match is case-sensitive and a null appCode returns
        /// the contacts that have no app code.
        /// </summary>
        public ICollection<MailContactDto> GetContactListForApp(string appCode)
        {
            return this.contacts.Values.Where(c => c.AppCode == appCode).ToList();
        }

        public ICollection<MailContactDto> AddContactList(ICollection<MailContactDto> contacts) => contacts.Select(this.AddContact).ToList();

        public ICollection<MailContactDto> UpdateContactList(ICollection<MailContactDto> contacts) => contacts.Select(this.UpdateContact).ToList();

        public MailMessageDto AddMailMessage(MailMessageDto message) => Add(this.messages, message);

        public MailMessageDto UpdateMailMessage(MailMessageDto message) => Update(this.messages, message, "Message");

        public MailMessageDto GetMailMessage(int id) => Get(this.messages, id);

        public MailDeliveryDto AddMailDelivery(MailDeliveryDto delivery) => Add(this.deliveries, delivery);

        public MailDeliveryDto UpdateMailDelivery(MailDeliveryDto delivery) => Update(this.deliveries, delivery, "Delivery");

        public MailDeliveryDto GetMailDelivery(int id) => Get(this.deliveries, id) is MailDeliveryDto delivery ? this.Link(delivery) : null;

        public MailCampaignDto GetMailCampaign(int id) => Get(this.campaigns, id) is MailCampaignDto campaign ? this.Link(campaign) : null;

        /// <summary>
        /// A delivery is pending when it has no Delivered time, its Planned time is not after now,
        /// and its campaign is not deactivated. A delivery whose campaign id has no record also
        /// counts, because the null lookup passes the deactivation check.
        /// </summary>
        public ICollection<MailDeliveryDto> GetPendingMailDeliveries()
        {
            var now = DateTimeOffset.Now;
            return this.deliveries.Values
                .Where(d => d.Delivered == null && !(d.Planned > now) && Get(this.campaigns, d.MailCampaignId)?.DeactivatedDate == null)
                .Select(this.Link)
                .ToList();
        }

        public MailCampaignDto CreateMailCampaign(MailMessageDto mesagge, ICollection<MailContactDto> contacts, DateTimeOffset planned)
        {
            return this.CreateMailCampaign(this.AddMailMessage(mesagge).Id, contacts, planned);
        }

        /// <summary>
        /// Find throws before anything is stored if the message id is unknown; the campaign is
        /// active from creation, so it is due as soon as planned has passed.
        /// </summary>
        public MailCampaignDto CreateMailCampaign(int messageId, ICollection<MailContactDto> contacts, DateTimeOffset planned)
        {
            var now = DateTimeOffset.Now;
            var campaign = new MailCampaignDto
            {
                MessageId = messageId,
                Message = Find(this.messages, messageId, "Message"),
                CreatedDate = now,
                ActivatedDate = now,
                Planned = planned,
            };
            return this.AddDeliveriesToMailCampaign(Add(this.campaigns, campaign).Id, contacts);
        }

        /// <summary>
        /// A contact with Id 0 is stored first and gets a new id; any other contact is used by its
        /// Id as it stands. Each delivery copies the campaign's Planned value at this moment.
        /// </summary>
        public MailCampaignDto AddDeliveriesToMailCampaign(int campaignId, ICollection<MailContactDto> contacts)
        {
            var campaign = Find(this.campaigns, campaignId, "Campaign");
            foreach (var contact in contacts)
            {
                this.AddMailDelivery(new MailDeliveryDto
                {
                    MailCampaignId = campaignId,
                    ContactId = (contact.Id == 0 ? this.AddContact(contact) : contact).Id,
                    Planned = campaign.Planned,
                    Logs = new List<MailDeliveryLogDto>(),
                });
            }

            return this.Link(campaign);
        }

        public void SendPendingDeliveries(IMailingSender sender)
        {
            this.Send(this.GetPendingMailDeliveries(), sender, "SendPendingDeliveries");
        }

        /// <summary>
        /// A deactivated campaign is only linked and returned. StartedSending is set on the first
        /// call only. FinishedSending is set once every delivery of the campaign has a Delivered
        /// time, so a delivery not yet due or one that failed keeps it unset, while a campaign with
        /// no deliveries finishes at once.
        /// </summary>
        public MailCampaignDto SendPendingCampaign(int id, IMailingSender sender)
        {
            var campaign = Find(this.campaigns, id, "Campaign");
            if (campaign.DeactivatedDate == null)
            {
                campaign.StartedSending ??= DateTimeOffset.Now;
                this.Send(this.GetPendingMailDeliveries().Where(d => d.MailCampaignId == id), sender, "SendPendingCampaign");
                if (this.deliveries.Values.All(d => d.MailCampaignId != id || d.Delivered != null))
                {
                    campaign.FinishedSending = DateTimeOffset.Now;
                }
            }

            return this.Link(campaign);
        }

        public ICollection<MailCampaignDto> SendPendingCampaigns(IMailingSender sender)
        {
            var now = DateTimeOffset.Now;
            return this.campaigns.Values
                .Where(c => c.DeactivatedDate == null && c.FinishedSending == null && !(c.Planned > now))
                .ToList()
                .Select(c => this.SendPendingCampaign(c.Id, sender))
                .ToList();
        }

        /// <summary>
        /// Links first so the note counts the current deliveries; with one delivery never sent the
        /// note reads "Deactivated with 1 of 1 deliveries unsent.", and a second call overwrites
        /// the date and note.
        /// </summary>
        public MailCampaignDto DeactivateCampaign(int campaignId)
        {
            var campaign = this.Link(Find(this.campaigns, campaignId, "Campaign"));
            campaign.DeactivatedDate = DateTimeOffset.Now;
            campaign.DeactivateNote = $"Deactivated with {campaign.MailDeliveries.Count(d => d.Delivered == null)} of {campaign.MailDeliveries.Count} deliveries unsent.";
            return campaign;
        }

        /// <summary>
        /// Each delivery is tried on its own, so one failure doesn't stop the rest. The indexer
        /// lookups throw inside the try for a missing record, which is logged like a send failure.
        /// Delivered is set only after SendHtmlEmail returns, so a failed delivery stays pending.
        /// </summary>
        private void Send(IEnumerable<MailDeliveryDto> pending, IMailingSender sender, string operation)
        {
            var process = Logg.BeginProcess(operation);
            foreach (var delivery in pending)
            {
                try
                {
                    var message = this.messages[this.campaigns[delivery.MailCampaignId].MessageId];
                    sender.SendHtmlEmail(message.Subject, message.Content, new List<string> { this.contacts[delivery.ContactId].To });
                    delivery.Delivered = DateTimeOffset.Now;
                    this.AddLog(delivery, "Sent", null);
                }
                catch (Exception ex)
                {
                    this.AddLog(delivery, "Error", ex.Message);
                    Logg.Error(ex, new Dictionary<string, string> { ["delivery"] = delivery.Id.ToString() });
                }
            }

            Logg.EndProcess(process);
        }

        /// <summary>
        /// A delivery stored through AddMailDelivery can lack a Logs list, hence the null check;
        /// the log also goes into the logs store to get its own id.
        /// </summary>
        private void AddLog(MailDeliveryDto delivery, string logCode, string data)
        {
            delivery.Logs ??= new List<MailDeliveryLogDto>();
            delivery.Logs.Add(Add(this.logs, new MailDeliveryLogDto { LogCode = logCode, LogDate = DateTimeOffset.Now, Data = data }));
        }

        /// <summary>
        /// Overwrites Message and MailDeliveries on the stored campaign itself, so each read
        /// refreshes them for every holder of that object.
        /// </summary>
        private MailCampaignDto Link(MailCampaignDto campaign)
        {
            campaign.Message = Get(this.messages, campaign.MessageId);
            campaign.MailDeliveries = this.deliveries.Values.Where(d => d.MailCampaignId == campaign.Id).Select(this.Link).ToList();
            return campaign;
        }

        private MailDeliveryDto Link(MailDeliveryDto delivery)
        {
            delivery.Contact = Get(this.contacts, delivery.ContactId);
            delivery.MailCampaign = Get(this.campaigns, delivery.MailCampaignId);
            return delivery;
        }

        /// <summary>
        /// Ids are the store's size plus one, so they run 1, 2, 3 in insertion order and stay
        /// unique because nothing here removes entries; any Id set by the caller is overwritten.
        /// </summary>
        private static T Add<T>(Dictionary<int, T> store, T item) where T : EntityDto<int>
        {
            item.Id = store.Count + 1;
            store[item.Id] = item;
            return item;
        }

        /// <summary>
        /// Find throws for an unknown id; otherwise the new object replaces the stored one whole,
        /// so fields the caller leaves unset are lost.
        /// </summary>
        private static T Update<T>(Dictionary<int, T> store, T item, string name) where T : EntityDto<int>
        {
            Find(store, item.Id, name);
            store[item.Id] = item;
            return item;
        }

        private static T Get<T>(Dictionary<int, T> store, int id) where T : EntityDto<int>
        {
            return store.TryGetValue(id, out var item) ? item : null;
        }

        /// <summary>
        /// For name "Contact" and id 9 the exception reads "Contact 9 does not exist." with one
        /// report entry coded "ContactNotFound".
        /// </summary>
        private static T Find<T>(Dictionary<int, T> store, int id, string name) where T : EntityDto<int>
        {
            return Get(store, id) ?? throw new BusinessRulesException(
                $"{name} {id} does not exist.", new BusinessReportEntry($"{name}NotFound", $"There is no {name.ToLowerInvariant()} with id {id}."));
        }
    }
}
