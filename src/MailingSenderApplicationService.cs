/*
 * Builds a MailMessage from the subject, addresses and attachment file paths, adds the body as an
 * alternate view, and sends it through a new SmtpClient that is disposed after each send.
 * Initialize stores the default addresses and server settings that every send reads, so it must
 * run first. Calling it again changes those settings for later sends.
 */
namespace VallaLio.Business.Mailing.Service.MailingContext
{
    using System.Collections.Generic;
    using System.Net;
    using System.Net.Mail;
    using System.Net.Mime;

    /// <summary>
    /// Sends mail through the one SMTP server given to Initialize.
    /// </summary>
    public class MailingSenderApplicationService : IMailingSenderApplicationService, IMailingSender
    {
        private string defaultEmailTo;
        private string defaultEmailFrom;
        private string smtpServerHost;
        private int smtpMailPort;
        private bool enableSsl;
        private string smtpUser;
        private string smtpPassword;

        public void Initialize(string defaultEmailTo, string defaultEmailFrom, string smtpServerHost, int smtpMailPort, bool enableSsl, string smtpUser, string smtpPassword)
        {
            this.defaultEmailTo = defaultEmailTo;
            this.defaultEmailFrom = defaultEmailFrom;
            this.smtpServerHost = smtpServerHost;
            this.smtpMailPort = smtpMailPort;
            this.enableSsl = enableSsl;
            this.smtpUser = smtpUser;
            this.smtpPassword = smtpPassword;
        }

        /// <summary>
        /// With plainBody the message gets a plain view before the HTML one, and mail readers
        /// prefer the last alternative, so they show the HTML when they can. Resources go only to
        /// the HTML view. The using block disposes the message and its attachments whether the send
        /// succeeds or fails.
        /// </summary>
        public void SendHtmlEmail(string subject, string htmlBody, ICollection<string> to = null, string from = null, ICollection<string> cc = null, ICollection<string> bcc = null, ICollection<string> attachment = null, ICollection<LinkedResource> resources = null, string plainBody = null)
        {
            using (var message = this.CreateMessage(subject, to, from, cc, bcc, attachment))
            {
                if (plainBody != null)
                {
                    message.AlternateViews.Add(CreateView(plainBody, MediaTypeNames.Text.Plain, null));
                }

                message.AlternateViews.Add(CreateView(htmlBody, MediaTypeNames.Text.Html, resources));
                this.Send(message);
            }
        }

        public void SendPlainEmail(string subject, string body, ICollection<string> to = null, string from = null, ICollection<string> cc = null, ICollection<string> bcc = null, ICollection<string> attachment = null, ICollection<LinkedResource> resources = null)
        {
            using (var message = this.CreateMessage(subject, to, from, cc, bcc, attachment))
            {
                message.AlternateViews.Add(CreateView(body, MediaTypeNames.Text.Plain, resources));
                this.Send(message);
            }
        }

        private static AlternateView CreateView(string body, string mediaType, ICollection<LinkedResource> resources)
        {
            var view = AlternateView.CreateAlternateViewFromString(body, null, mediaType);
            foreach (var resource in resources ?? new LinkedResource[0])
            {
                view.LinkedResources.Add(resource);
            }

            return view;
        }

        /// <summary>
        /// Defaults apply only to null: a null from uses defaultEmailFrom and a null to sends to
        /// defaultEmailTo alone, while an empty to collection gives no To address. Each address
        /// string goes through MailAddressCollection.Add, which also accepts a comma-separated
        /// list, and each attachment is read from its file path.
        /// </summary>
        private MailMessage CreateMessage(string subject, ICollection<string> to, string from, ICollection<string> cc, ICollection<string> bcc, ICollection<string> attachment)
        {
            var message = new MailMessage { From = new MailAddress(from ?? this.defaultEmailFrom), Subject = subject };
            foreach (var address in to ?? new[] { this.defaultEmailTo })
            {
                message.To.Add(address);
            }

            foreach (var address in cc ?? new string[0])
            {
                message.CC.Add(address);
            }

            foreach (var address in bcc ?? new string[0])
            {
                message.Bcc.Add(address);
            }

            foreach (var path in attachment ?? new string[0])
            {
                message.Attachments.Add(new Attachment(path));
            }

            return message;
        }

        /// <summary>
        /// Credentials are set only when a user is given, so otherwise the client connects without
        /// logging in. Send failures, such as no server listening, reach the caller as exceptions.
        /// </summary>
        private void Send(MailMessage message)
        {
            using (var client = new SmtpClient(this.smtpServerHost, this.smtpMailPort) { EnableSsl = this.enableSsl })
            {
                if (this.smtpUser != null)
                {
                    client.Credentials = new NetworkCredential(this.smtpUser, this.smtpPassword);
                }

                client.Send(message);
            }
        }
    }
}
