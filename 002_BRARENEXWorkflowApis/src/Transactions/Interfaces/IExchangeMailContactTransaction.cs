using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IExchangeMailContactTransaction
    {
        /// <summary>
        /// Adding a contact hands back a contact DTO rather than a bare status, so callers read the
        /// stored record from the return value and not from the object they passed in.
        /// </summary>
        ExchangeMailContactDto AddExchangeMailContact(ExchangeMailContactDto mailContactDto);
        /// <summary>
        /// Search criteria arrive as one DTO, so adding a filter changes this contract and not the
        /// parameter list.
        /// </summary>
        ExchangeMailContactsDto GetAllExchangeMailContacts(ExchangeMailContactSearchDto searchDetails);
        ExchangeMailContactDto GetExchangeMailContactDetails(int contactId);
        /// <summary>
        /// Accepted and rejected sender lists share ExchangeRecipientListDto, and the add and
        /// remove methods take that same type.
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
        /// The external address setter reuses the primary address DTO, so both operations carry the
        /// same fields.
        /// </summary>
        StatusDto SetContactExternalEmailAddress(SetRecipientPrimaryEmailAddressDto contactDet);
        /// <summary>
        /// The deleting API user is passed beside the contact id, so callers must supply both.
        /// </summary>
        StatusDto DeleteMailContact(int contactId, int apiUserId);
        ExchangeMailContactDto UpdateExchangeMailContact(ExchangeMailContactDto mailContactDto);
        ExchangeMailContactGeneralPropertiesDto GetMailContactGeneralSettings(int contactId);
        StatusDto UpdateMailContactGeneralSettings(ExchangeMailContactGeneralPropertiesDto mailContactSettings);
        /// <summary>
        /// The misspelt name is part of this contract and must match in every implementation and
        /// caller.
        /// </summary>
        ExchangeMailContactAdvancedPropertiesDto GetMailContactAdvanceedSettings(int contactId);
        StatusDto UpdateMailContactAdvancedSettings(ExchangeMailContactAdvancedPropertiesDto mailContactSettings);
        /// <summary>
        /// The feasibility check and the bulk add take and return the same list type, so a checked
        /// list can be passed straight to AddBulkMailContacts.
        /// </summary>
        ExchangeBulkMailContactListDto CheckBulkMailContactFeasibility(ExchangeBulkMailContactListDto inputDto);
        ExchangeBulkMailContactListDto AddBulkMailContacts(ExchangeBulkMailContactListDto inputDto);
    }
}
