/*
 * Declares a mail-sending contract: one call takes default sender and recipient addresses plus
 * SMTP host, port, SSL flag and credentials, and two send calls take a subject and body, with
 * every address list, attachment list and linked resource list optional and null by default.
 */
using VallaLio.Seed.NLayer.Application;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;

namespace VallaLio.Business.Mailing.Service.MailingContext
{
    public interface IMailingSenderApplicationService
    {
        void Initialize(string defaultEmailTo, string defaultEmailFrom, string smtpServerHost, int smtpMailPort, bool enableSsl, string smtpUser, string smtpPassword);

        /// <summary>
        /// Unlike SendPlainEmail, this takes an optional plainBody alongside the HTML body.
        /// </summary>
        void SendHtmlEmail(string subject, string htmlBody, ICollection<string> to = null, string from = null, ICollection<string> cc = null, ICollection<string> bcc = null, ICollection<string> attachment = null, ICollection<LinkedResource> resources = null, string plainBody = null);

        void SendPlainEmail(string subject, string body, ICollection<string> to = null, string from = null, ICollection<string> cc = null, ICollection<string> bcc = null, ICollection<string> attachment = null, ICollection<LinkedResource> resources = null);
    }
}
