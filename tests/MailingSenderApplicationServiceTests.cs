/*
 * Sends real mail through the sender to a local netDumbster SMTP server started for each test,
 * then checks what arrives. The tests cover the parts, addresses and attachment of an HTML mail,
 * the defaults set by Initialize, a plain-only mail, and the error when nothing listens.
 */
namespace VallaLio.Business.Mailing.Tests
{
    using System;
    using System.IO;
    using System.Net.Mail;

    using netDumbster.smtp;
    using VallaLio.Business.Mailing.Service.MailingContext;
    using Xunit;

    public class MailingSenderApplicationServiceTests : IDisposable
    {
        private readonly SimpleSmtpServer server = SimpleSmtpServer.Start();

        private readonly MailingSenderApplicationService sender = new MailingSenderApplicationService();

        public MailingSenderApplicationServiceTests()
        {
            // Default to and from addresses are set so a test can leave both out.
            this.sender.Initialize("default@to.test", "default@from.test", "127.0.0.1", this.server.Configuration.Port, false, null, null);
        }

        public void Dispose()
        {
            this.server.Stop();
        }

        [Fact]
        public void HtmlMailArrivesWithBothPartsRecipientsAndAttachment()
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, "attached text");

            this.sender.SendHtmlEmail("Hello", "<b>html body</b>", new[] { "a@to.test" }, "me@from.test",
                new[] { "c@cc.test" }, new[] { "b@bcc.test" }, new[] { file }, plainBody: "plain body");
            // SendHtmlEmail disposes the message, and with it the attachment, before returning, so
            // the file can be deleted straight away.
            File.Delete(file);

            var mail = Assert.Single(this.server.ReceivedEmail);
            Assert.Equal("Hello", mail.Subject);
            Assert.Equal("me@from.test", mail.FromAddress.Address);
            Assert.Equal("a@to.test", Assert.Single(mail.ToAddresses).Address);
            Assert.Equal("c@cc.test", Assert.Single(mail.CcAddresses).Address);
            Assert.Equal("b@bcc.test", Assert.Single(mail.BccAddresses).Address);
            Assert.Contains("Content-Type: text/plain", mail.Data);
            Assert.Contains("Content-Type: text/html", mail.Data);
            Assert.Contains($"name={Path.GetFileName(file)}", mail.Data);
            Assert.Contains("YXR0YWNoZWQgdGV4dA==", mail.Data);
        }

        [Fact]
        public void MailWithoutToAndFromUsesTheDefaults()
        {
            // No to or from is given, so both fall back to the defaults from Initialize.
            this.sender.SendHtmlEmail("Hello", "<b>html body</b>");

            var mail = Assert.Single(this.server.ReceivedEmail);
            Assert.Equal("default@from.test", mail.FromAddress.Address);
            Assert.Equal("default@to.test", Assert.Single(mail.ToAddresses).Address);
        }

        [Fact]
        public void PlainMailArrivesAsPlainText()
        {
            this.sender.SendPlainEmail("Hello", "plain body", new[] { "a@to.test" });

            var mail = Assert.Single(this.server.ReceivedEmail);
            Assert.Contains("Content-Type: text/plain", mail.Data);
            // SendPlainEmail adds only a plain view, so no HTML part is expected.
            Assert.DoesNotContain("text/html", mail.Data);
            Assert.Contains("plain body", mail.Data);
        }

        [Fact]
        public void SendToAPortWhereNothingListensThrows()
        {
            // The port is saved before the server stops so the sender can be pointed at the now
            // closed port. SmtpClient then throws SmtpException, and the sender lets it through.
            var port = this.server.Configuration.Port;
            this.server.Stop();
            this.sender.Initialize("default@to.test", "default@from.test", "127.0.0.1", port, false, null, null);

            Assert.Throws<SmtpException>(() => this.sender.SendPlainEmail("Hello", "plain body"));
        }
    }
}
