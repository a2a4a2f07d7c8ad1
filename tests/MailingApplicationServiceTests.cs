/*
 * Runs the in-memory mailing service end to end: each test gets a fresh service and a real sender
 * pointed at a local netDumbster SMTP server, and the server's received mail shows what was
 * actually sent. The tests cover contact queries and missing ids, campaign creation, sending only
 * due active campaigns, and a failed send.
 */
namespace VallaLio.Business.Mailing.Tests
{
    using System;
    using System.Linq;

    using netDumbster.smtp;
    using VallaLio.Business.Mailing.Service.MailingContext;
    using VallaLio.Seed.NLayer.ExceptionHandling;
    using Xunit;

    public class MailingApplicationServiceTests : IDisposable
    {
        private readonly SimpleSmtpServer server = SimpleSmtpServer.Start();

        private readonly MailingSenderApplicationService sender = new MailingSenderApplicationService();

        private readonly MailingApplicationService service = new MailingApplicationService();

        public MailingApplicationServiceTests()
        {
            // No default recipient is needed because the service always passes the contact's
            // address.
            this.sender.Initialize(null, "news@from.test", "127.0.0.1", this.server.Configuration.Port, false, null, null);
        }

        public void Dispose()
        {
            this.server.Stop();
        }

        /// <summary>
        /// These contacts have Id 0, so the service stores them and assigns ids.
        /// </summary>
        private static MailContactDto[] Contacts(params string[] to) => to.Select(t => new MailContactDto { To = t }).ToArray();

        private static MailMessageDto Message() => new MailMessageDto { Subject = "News", Content = "<p>news</p>" };

        [Fact]
        public void ContactsAreQueriedByAddressAndApp()
        {
            this.service.AddContactList(Contacts("Ann@a.test", "bob@b.test"));
            // The two contacts got ids 1 and 2 in order, so this replaces bob's record and adds
            // the app code.
            this.service.UpdateContact(new MailContactDto { Id = 2, To = "bob@b.test", AppCode = "shop" });

            Assert.Equal("Ann@a.test", Assert.Single(this.service.GetContactList("ann")).To);
            Assert.Equal(2, this.service.GetContactList("").Count);
            Assert.Equal(2, Assert.Single(this.service.GetContactListForApp("shop")).Id);
            var refused = Assert.Throws<BusinessRulesException>(() => this.service.UpdateContact(new MailContactDto { Id = 9 }));
            Assert.Equal("ContactNotFound", Assert.Single(refused.Report).Code);
        }

        [Fact]
        public void CampaignHasOneDeliveryPerContactPlannedAsTheCampaign()
        {
            var planned = DateTimeOffset.Now.AddDays(1);
            var existing = this.service.AddContact(new MailContactDto { To = "ann@a.test" });

            // The existing contact keeps id 1, while bob and later cid are added, which makes
            // three contacts. The address change made afterwards still shows in the deliveries
            // because reads link the current contact record.
            var campaign = this.service.CreateMailCampaign(Message(), new[] { existing, Contacts("bob@b.test")[0] }, planned);
            this.service.AddDeliveriesToMailCampaign(campaign.Id, Contacts("cid@c.test"));
            this.service.UpdateContact(new MailContactDto { Id = existing.Id, To = "ann@new.test" });

            campaign = this.service.GetMailCampaign(campaign.Id);
            Assert.Equal("News", campaign.Message.Subject);
            Assert.Equal(new[] { "ann@new.test", "bob@b.test", "cid@c.test" }, campaign.MailDeliveries.Select(d => d.Contact.To));
            Assert.All(campaign.MailDeliveries, d => Assert.Equal(planned, d.Planned));
            Assert.Equal(3, this.service.GetContactList(null).Count);
        }

        [Fact]
        public void DueCampaignsAreSentAndLaterOrDeactivatedOnesAreNot()
        {
            var due = this.service.CreateMailCampaign(Message(), Contacts("ann@a.test", "bob@b.test"), DateTimeOffset.Now);
            var later = this.service.CreateMailCampaign(due.MessageId, Contacts("later@c.test"), DateTimeOffset.Now.AddDays(1));
            var deactivated = this.service.CreateMailCampaign(due.MessageId, Contacts("off@d.test"), DateTimeOffset.Now);
            // The deactivated campaign's one delivery was never sent, hence "1 of 1".
            Assert.Equal("Deactivated with 1 of 1 deliveries unsent.", this.service.DeactivateCampaign(deactivated.Id).DeactivateNote);

            var sent = this.service.SendPendingCampaigns(this.sender);

            // Only the due campaign is sent: the later one is planned for tomorrow, and the
            // deactivated one is filtered out.
            Assert.Equal(due.Id, Assert.Single(sent).Id);
            Assert.Equal(new[] { "ann@a.test", "bob@b.test" }, this.server.ReceivedEmail.Select(m => m.ToAddresses[0].Address).OrderBy(a => a));
            due = this.service.GetMailCampaign(due.Id);
            Assert.NotNull(due.FinishedSending);
            Assert.All(due.MailDeliveries, d => Assert.Equal("Sent", Assert.Single(d.Logs).LogCode));
            Assert.All(due.MailDeliveries, d => Assert.NotNull(d.Delivered));
            // Sending the later campaign directly sends nothing because its delivery is not due,
            // so it stays unfinished and the server count stays at two.
            Assert.Null(this.service.SendPendingCampaign(later.Id, this.sender).FinishedSending);
            Assert.Equal(2, this.server.ReceivedEmailCount);
        }

        [Fact]
        public void FailedSendLeavesTheDeliveryPendingWithAnErrorLog()
        {
            // With the server stopped the sender throws. The service catches it, logs Error with
            // the exception message and leaves Delivered unset, so the delivery stays pending.
            this.server.Stop();
            this.service.CreateMailCampaign(Message(), Contacts("ann@a.test"), DateTimeOffset.Now);

            this.service.SendPendingDeliveries(this.sender);

            var delivery = Assert.Single(this.service.GetPendingMailDeliveries());
            Assert.Null(delivery.Delivered);
            var log = Assert.Single(delivery.Logs);
            Assert.Equal("Error", log.LogCode);
            Assert.NotEmpty(log.Data);
        }
    }
}
