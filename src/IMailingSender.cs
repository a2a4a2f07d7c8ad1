/*
 * Defines one contract for sending email as HTML or as plain text, with recipients, sender,
 * copies, attachments and System.Net.Mail linked resources passed as optional arguments.
 */
using System.Collections.Generic;
using System.Net.Mail;

namespace VallaLio.Business.Mailing.Service.MailingContext
{
    public interface IMailingSender
    {
        /// <summary>
        /// Only this variant takes a separate plain-text body besides the HTML one; omitted
        /// optional arguments arrive as null.
        /// </summary>
        void SendHtmlEmail(
            string subject,
            string htmlBody,
            ICollection<string> to = null,
            string from = null,
            ICollection<string> cc = null,
            ICollection<string> bcc = null,
            ICollection<string> attachment = null,
            ICollection<LinkedResource> resources = null,
            string plainBody = null
        );
        
        void SendPlainEmail(
            string subject,
            string body,
            ICollection<string> to = null,
            string from = null,
            ICollection<string> cc = null,
            ICollection<string> bcc = null,
            ICollection<string> attachment = null,
            ICollection<LinkedResource> resources = null
        );
    }
}
