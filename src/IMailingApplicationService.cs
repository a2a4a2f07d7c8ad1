/*
 * Declares the mailing service contract over contacts, messages, deliveries and campaigns, all
 * exchanged as DTOs. Contacts, messages and deliveries can be added, updated and fetched by id.
 * Campaigns are built from a message, a contact collection and a planned time. Sending goes
 * through an IMailingSender passed in on each sending call.
 */
namespace VallaLio.Business.Mailing.Service.MailingContext
{
    using System;
    using System.Collections.Generic;

    public interface IMailingApplicationService
    {
        MailContactDto AddContact(MailContactDto contact);

        MailCampaignDto GetMailCampaign(int id);

        MailContactDto UpdateContact(MailContactDto contact);

        MailContactDto GetContact(int id);

        ICollection<MailContactDto> GetContactList(string query);

        ICollection<MailContactDto> AddContactList(ICollection<MailContactDto> contacts);

        ICollection<MailContactDto> UpdateContactList(ICollection<MailContactDto> contacts);

        MailMessageDto AddMailMessage(MailMessageDto message);

        MailMessageDto UpdateMailMessage(MailMessageDto message);

        MailMessageDto GetMailMessage(int id);

        MailDeliveryDto AddMailDelivery(MailDeliveryDto delivery);

        MailDeliveryDto UpdateMailDelivery(MailDeliveryDto delivery);

        MailDeliveryDto GetMailDelivery(int id);

        ICollection<MailDeliveryDto> GetPendingMailDeliveries();

        /// <summary>
        /// The overloads take either a full message DTO or only a message id, and both return the
        /// created campaign.
        /// </summary>
        MailCampaignDto CreateMailCampaign(MailMessageDto mesagge, ICollection<MailContactDto> contacts, DateTimeOffset planned);

        MailCampaignDto CreateMailCampaign(int messageId, ICollection<MailContactDto> contacts, DateTimeOffset planned);

        MailCampaignDto AddDeliveriesToMailCampaign(int campaignId, ICollection<MailContactDto> contacts);

        void SendPendingDeliveries(IMailingSender sender);

        MailCampaignDto SendPendingCampaign(int id, IMailingSender sender);

        /// <summary>
        /// The plural form returns a collection of campaigns, while SendPendingDeliveries returns
        /// nothing.
        /// </summary>
        ICollection<MailCampaignDto> SendPendingCampaigns(IMailingSender sender);

        ICollection<MailContactDto> GetContactListForApp(string appCode);

        MailCampaignDto DeactivateCampaign(int campaignId);
    }
}
