/*
 * Declares the contract for Office 365 mail contact operations: creating, listing and reading
 * contacts, managing each contact's accepted and rejected senders and its email addresses, reading
 * and updating its general and advanced settings, and deleting it. Reads take the integer contact
 * id. Changes take a DTO and return a StatusDto, except creation, which returns an
 * O365MailContactDto.
 */
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IOffice365MailContactTransaction
    {
        O365MailContactDto AddO365MailContact(O365MailContactDto mailContactDto);
        O365MailContactsDto GetAllO365MailContacts(O365MailContactSearchDto searchDetails);
        O365MailContactDto GetO365MailContactDetails(int contactId);

        /// <summary>
        /// Accepted and rejected senders share one shape: the Get method returns an
        /// ExchangeRecipientListDto, and the Add and Remove methods take that same type.
        /// </summary>
        ExchangeRecipientListDto GetMailContactAcceptedSenders(int contactId);
        StatusDto AddContactAcceptedSenders(ExchangeRecipientListDto contactDet);
        StatusDto RemoveContactAcceptedSenders(ExchangeRecipientListDto contactDet);
        
        ExchangeRecipientListDto GetMailContactRejectedSenders(int contactId);
        StatusDto AddContactRejectedSenders(ExchangeRecipientListDto contactDet);
        StatusDto RemoveContactRejectedSenders(ExchangeRecipientListDto contactDet);

        RecipientEmailAddressesDto GetContactEmailAddresses(int contactId);
        StatusDto AddContactEmailAddress(AddRecipientEmailAddressDto contactDet);
        StatusDto RemoveContactEmailAddress(DeleteRecipientEmailAddressDto contactDet);
        StatusDto SetContactPrimaryEmailAddress(SetRecipientPrimaryEmailAddressDto contactDet);
        /// <summary>
        /// Setting the external address takes the same SetRecipientPrimaryEmailAddressDto as
        /// setting the primary address.
        /// </summary>
        StatusDto SetContactExternalEmailAddress(SetRecipientPrimaryEmailAddressDto contactDet);

        /// <summary>
        /// Deletion is the only member here that takes an apiUserId alongside the contact id.
        /// </summary>
        StatusDto DeleteMailContact(int contactId, int apiUserId);
        
        ExchangeMailContactGeneralPropertiesDto GetMailContactGeneralSettings(int contactId);
        StatusDto UpdateMailContactGeneralSettings(ExchangeMailContactGeneralPropertiesDto mailContactSettings);

        ExchangeMailContactAdvancedPropertiesDto GetMailContactAdvanceedSettings(int contactId);
        StatusDto UpdateMailContactAdvancedSettings(ExchangeMailContactAdvancedPropertiesDto mailContactSettings);
    }
}
