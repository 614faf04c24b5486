/*
 * Declares the mail-contact operations of the transaction layer in two groups. The first group
 * takes and returns whole DTOs: it adds, reads, updates and deletes a contact, lists and changes
 * its accepted and rejected senders and its e-mail addresses, and checks bulk lists before adding
 * them. The second group works on a contact id with the acting apiUserId. Its reads take a column
 * list, and most of its writes return void, so they give the caller no status value.
 */
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IExchangeMailContactTransaction
    {
        /// <summary>
        /// Returns a contact DTO rather than a StatusDto, unlike the sender and address writes
        /// below, so the caller gets the contact object back from the add.
        /// </summary>
        ExchangeMailContactDto AddExchangeMailContact(ExchangeMailContactDto mailContactDto);
        ExchangeMailContactsDto GetAllExchangeMailContacts(ExchangeMailContactSearchDto searchDetails);
        ExchangeMailContactDto GetExchangeMailContactDetails(int contactId);
        /// <summary>
        /// Accepted and rejected senders use ExchangeRecipientListDto for reads and writes alike.
        /// The Add and Remove methods take no separate contact id, so the list DTO itself must
        /// identify the contact.
        /// </summary>
        ExchangeRecipientListDto GetMailContactAcceptedSenders(int contactId);
        StatusDto AddContactAcceptedSenders(ExchangeRecipientListDto contactDet);
        StatusDto RemoveContactAcceptedSenders(ExchangeRecipientListDto contactDet);
        ExchangeRecipientListDto GetMailContactRejectedSenders(int contactId);
        StatusDto AddContactRejectedSenders(ExchangeRecipientListDto contactDet);
        StatusDto RemoveContactRejectedSenders(ExchangeRecipientListDto contactDet);
        /// <summary>
        /// Addresses are read as RecipientEmailAddressesDto, but add, remove and set each take
        /// their own input DTO type.
        /// </summary>
        RecipientEmailAddressesDto GetContactEmailAddresses(int contactId);
        StatusDto AddContactEmailAddress(AddRecipientEmailAddressDto contactDet);
        StatusDto RemoveContactEmailAddress(DeleteRecipientEmailAddressDto contactDet);
        StatusDto SetContactPrimaryEmailAddress(SetRecipientPrimaryEmailAddressDto contactDet);
        /// <summary>
        /// Takes the same input type as SetContactPrimaryEmailAddress, so at this interface only
        /// the method called tells the primary request from the external one.
        /// </summary>
        StatusDto SetContactExternalEmailAddress(SetRecipientPrimaryEmailAddressDto contactDet);
        /// <summary>
        /// Has no DTO to carry the acting user, so apiUserId is passed beside the contact id.
        /// </summary>
        StatusDto DeleteMailContact(int contactId, int apiUserId);
        ExchangeMailContactDto UpdateExchangeMailContact(ExchangeMailContactDto mailContactDto);
        ExchangeMailContactGeneralPropertiesDto GetMailContactGeneralSettings(int contactId);
        StatusDto UpdateMailContactGeneralSettings(ExchangeMailContactGeneralPropertiesDto mailContactSettings);
        ExchangeMailContactAdvancedPropertiesDto GetMailContactAdvanceedSettings(int contactId);
        StatusDto UpdateMailContactAdvancedSettings(ExchangeMailContactAdvancedPropertiesDto mailContactSettings);
        /// <summary>
        /// Takes and returns ExchangeBulkMailContactListDto, as AddBulkMailContacts does, so the
        /// checked list can be handed straight to the add.
        /// </summary>
        ExchangeBulkMailContactListDto CheckBulkMailContactFeasibility(ExchangeBulkMailContactListDto inputDto);
        ExchangeBulkMailContactListDto AddBulkMailContacts(ExchangeBulkMailContactListDto inputDto);

        // The forms ExchangeMailContactController calls: a contact by its id, on its organization's Exchange server
        int? AddExchangeMailContact(int? organizationId, Models.Shared.ApiUserContext apiUser, string contactName, string displayName, string failedServers, string confirmationUid, int apiUserId);
        /// <summary>
        /// Uses the same search and result types as GetAllExchangeMailContacts.
        /// </summary>
        ExchangeMailContactsDto GetMailContactsReport(ExchangeMailContactSearchDto searchDto);
        /// <summary>The contact's row; the column list names what the caller reads of it.</summary>
        ExchangeMailContactDto GetMailContactDetails(int mailContactId, string columns);
        /// <summary>
        /// conditionalApiUserId is a bool flag, not an id. The result is a bool, which callers can
        /// test before acting on the contact.
        /// </summary>
        bool CheckMailContactOwnership(int mailContactId, bool conditionalApiUserId, int partnerId);
        ExchangeRecipientListDto GetMailContactsAcceptedSendersList(int mailContactId, string columns);
        ExchangeRecipientListDto GetMailContactRejectedSendersList(int mailContactId, string columns);
        /// <summary>
        /// isAccepted defaults to true, so a call for the rejected side must pass false explicitly.
        /// </summary>
        void AddMailContactSenderRecipients(System.Collections.Generic.IList<ExchangeRecipientDto> recipients, int mailContactId, int connectorId, string connectorName, int apiUserId, int? blvId, bool isAccepted = true);
        /// <summary>
        /// The first two arguments are in the opposite order to AddMailContactSenderRecipients,
        /// with mailContactId first and the recipient list second. Both are typed, so the compiler
        /// catches a swap.
        /// </summary>
        void RemoveMailContactSenderRecipients(int mailContactId, System.Collections.Generic.IList<ExchangeRecipientDto> recipients, int connectorId, string connectorName, int apiUserId, int? blvId, bool isAccepted = true);
        RecipientEmailAddressesDto GetMailContactEmailAddressesList(int mailContactId, string columns);
        /// <summary>
        /// Address changes in this group take the bare address string and the acting apiUserId, and
        /// return nothing.
        /// </summary>
        void AddRecipientEmailAddress(int mailContactId, string emailAddress, int apiUserId);
        void DeleteRecipientEmailAddress(int mailContactId, string emailAddress, int apiUserId);
        /// <summary>Sets the contact's primary address (type 0) or its external address (type 60).</summary>
        void SetRecipientPrimaryEmailAddress(int mailContactId, string emailAddress, int apiUserId, int emailType);
        StatusDto UpdateMailContactDetails(ExchangeMailContactDto mailContact);
        /// <summary>
        /// values maps field names to object, so the value types are not checked by the compiler at
        /// this boundary.
        /// </summary>
        void UpdateMailContactGeneralPropDetails(int mailContactId, int apiUserId, System.Collections.Generic.Dictionary<string, object> values);
        /// <summary>
        /// Returns object, so a caller has to cast the result to the configuration type it expects.
        /// </summary>
        object GetUserOrgConf(int? organizationId);
        /// <summary>
        /// Like the queue-block methods, it takes a nullable organizationId together with an int
        /// recipient type.
        /// </summary>
        bool GetDeleteEnableOnHoldPolicy(int mailContactId, int? organizationId, int recipientType);
        void DeleteMailContactWithParameters(int mailContactId, int apiUserId, bool isBulk);
        int GetEnableMailContactsCount(int organizationId, int apiUserId, int isDisabled, int recipientType);
        int GetResourceExchangeMailboxCounts(int organizationId, int mailContactId);
        void UpdateMailContactDisabledStatus(int organizationId, int mailContactId, int apiUserId, int isEnabled);
        void UpdateMailContactLastUpdatedCol(int mailContactId, int apiUserId);
        MailContactUserDetailsDto GetEnableUserMailContactDtls(int mailContactId, int teamsFlag);
        MailContactUserDetailsDto GetDisableUserMailContactDtls(int mailContactId, int teamsFlag);
        void EnableMailContactQueueBlock(int mailContactId, int? organizationId, int recipientTypeId);
        void DisableMailContactQueueBlock(int mailContactId, int? organizationId, int recipientTypeId);
        /// <summary>
        /// Takes a bare List of bulk contacts, whereas CheckBulkMailContactFeasibility takes the
        /// wrapping list DTO. Both return that list DTO.
        /// </summary>
        ExchangeBulkMailContactListDto CheckMailContactBulkFeasibility(System.Collections.Generic.List<ExchangeBulkMailContactDto> mailContacts);
        void SetDashboardNotifer(int count, int organizationId, int apiUserId, int notifierType);
        bool CheckforDefaultMC(int organizationId);
        /// <summary>
        /// Takes a single activity DTO, even though the name speaks of bulk.
        /// </summary>
        void SendDashBoardNotifierActivityLogsBulk(Models.SignalrActivityDto activity);
        /// <summary>
        /// Neither this method nor DeleteBulkMailContactWithParameters takes an apiUserId, unlike
        /// DeleteMailContactWithParameters.
        /// </summary>
        void RemoveExchangeMailContact(int mailContactId, bool isBulk);
        void DeleteBulkMailContactWithParameters(int mailContactId, bool isBulk);
    }
}
