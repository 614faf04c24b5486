/*
 * Declares Exchange distribution-list management: single and bulk creation, members,
 * administrators and sender restrictions. The restrictions are accepted, rejected, send-on-behalf
 * and send-as, and there are also email addresses and advanced settings. Each sender-restriction
 * add and remove takes an ExchangeRecipientListDto, while address changes use separate add, delete
 * and set-primary DTOs. Feasibility can be checked for a whole bulk request or one list of it.
 * BuildDistributionListCommand returns the command DTO type that NewExchangeDistributionList
 * takes.
 */
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IExchangeDistributionListTransaction
    {
        ExchangeDistributionListDto AddExchangeDistributionList(ExchangeDistributionListDto listDetails);
        /// <summary>
        /// Takes and returns the same bulk DTO, so per-list results come back in the request's
        /// shape.
        /// </summary>
        ExchangeBulkDistributionListDto AddExchangeBulkDistributionList(ExchangeBulkDistributionListDto inputDto);
        ExchangeDistributionListsDto GetAllExchangeDistributionLists(ExchangeDistributionListSearchDto searchDetails);
        StatusDto UpdateExchangeDLAdministrator(UpdateExchangeDLAdminDto listAdminDto);
        ExchangeDistributionListDto GetExchangeDistributionListDetails(int listId);
        ExchangeDistributionListMembersDto GetExchangeListMembers(int listId);
        /// <summary>
        /// Adds members from a members DTO, while RemoveExchangeListMembers takes an
        /// ExchangeRecipientListDto.
        /// </summary>
        StatusDto AddExchangeDLMembers(ExchangeDistributionListMembersDto listMembersDetails);
        ExchangeRecipientListDto GetListAcceptedSenders(int listId);
        StatusDto AddListAcceptedSenders(ExchangeRecipientListDto listDet);
        StatusDto RemoveListAcceptedSenders(ExchangeRecipientListDto listDet);
        ExchangeRecipientListDto GetListRejectedSenders(int listId);
        StatusDto AddListRejectedSenders(ExchangeRecipientListDto listDet);
        StatusDto RemoveListRejectedSenders(ExchangeRecipientListDto listDet);
        ExchangeRecipientListDto GetListsSendOnBehalfUsers(int listId);
        StatusDto RemoveListSendOnBehalfUsers(ExchangeRecipientListDto listDet);
        StatusDto AddListSendOnBehalfUsers(ExchangeRecipientListDto listDet);
        StatusDto AddListSendAsPermission(ExchangeRecipientListDto listDet);
        StatusDto RemoveListSendAsPermission(ExchangeRecipientListDto listDet);
        ExchangeRecipientListDto GetListSendAsPermission(int listId);
        RecipientEmailAddressesDto GetListEmailAddresses(int listId);
        StatusDto AddListEmailAddress(AddRecipientEmailAddressDto listDet);
        StatusDto DeleteListEmailAddress(DeleteRecipientEmailAddressDto listDet);
        StatusDto SetListPrimaryEmailAddress(SetRecipientPrimaryEmailAddressDto listDet);
        ExchangeDistributionListAdvancePropertiesDto GetListSettings(int listId);
        /// <summary>
        /// Takes and returns the same advanced-properties DTO.
        /// </summary>
        ExchangeDistributionListAdvancePropertiesDto UpdateListSettings(ExchangeDistributionListAdvancePropertiesDto listSettings);
        StatusDto RemoveExchangeListMembers(ExchangeRecipientListDto listDet);
        /// <summary>
        /// Needs the acting apiUserId besides the list id.
        /// </summary>
        StatusDto DeleteExchangeDistributionList(int distributionlistId, int apiUserId);
        ExchangeDistributionLisAdministratorsDto GetExchangeListAdministrators(int listId);
        /// <summary>
        /// Adding and removing administrators share the administrators DTO that
        /// GetExchangeListAdministrators returns.
        /// </summary>
        StatusDto AddExchangeListAdministrators(ExchangeDistributionLisAdministratorsDto listAdmins);
        StatusDto RemoveExchangeListAdministrators(ExchangeDistributionLisAdministratorsDto listAdmins);
        /// <summary>
        /// Finds lists by administrator through a DTO; GetExchangeListByAdmin does the same from a
        /// bare address and returns a plain List.
        /// </summary>
        ExchangeDistributionListsDto GetExchangeListsByAdministrator(GetExchangeDistributionListByAdministratorDto administratorDto);
        /// <summary>
        /// Takes a member DTO and answers in a separate output DTO.
        /// </summary>
        IsUserListMemberOutputDto IsUserDistributionListMember(IsUserListMemberDto memberDto);

        /// <summary>
        /// Checks a whole bulk request and returns the same type; the overload below checks one
        /// list.
        /// </summary>
        ExchangeBulkDistributionListDto CheckBulkDistributionListFeasibility(ExchangeBulkDistributionListDto inputDto);

        /// <summary>One list of a bulk request, checked.</summary>
        ExchangeDistributionListDto CheckBulkDistributionListFeasibility(ExchangeDistributionListDto listDetails);
        /// <summary>The id of the organization's list of that address, 0 when there is none.</summary>
        int IsExchangeListExist(int organizationId, string email);
        /// <summary>
        /// Overloaded: by id it returns one list, and by search DTO it returns the list collection.
        /// </summary>
        ExchangeDistributionListDto GetExchangeList(int listId);
        ExchangeDistributionListsDto GetExchangeList(ExchangeDistributionListSearchDto searchDetails);
        /// <summary>
        /// Looks a list up by address and organization name instead of by id.
        /// </summary>
        ExchangeDistributionListDto GetExchangeListDetails(string email, string organizationName);
        System.Collections.Generic.List<ExchangeDistributionListDto> GetExchangeListByAdmin(string administratorEmail);
        /// <summary>The members of the self-managed lists (those holding the self-managed address).</summary>
        System.Collections.Generic.List<ExchangeRecipientListDto> GetRALMEFENDistributionListByMembers();
        /// <summary>
        /// Only builds the command from the details; provisioning happens when the result is passed
        /// to NewExchangeDistributionList.
        /// </summary>
        ExchangeDistributionListCommandDto BuildDistributionListCommand(ExchangeDistributionListDto listDetails);
        /// <summary>
        /// Takes the built command and returns a provisioning DTO rather than a StatusDto.
        /// </summary>
        ExchangeDistributionListProvisionDto NewExchangeDistributionList(ExchangeDistributionListCommandDto command);
    }
}
