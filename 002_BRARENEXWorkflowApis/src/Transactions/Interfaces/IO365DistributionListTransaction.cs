using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Exchange distribution list contract. Reads take a list id; changes to members, senders,
    /// permissions and addresses take a list DTO and return a status.
    /// </summary>
    public interface IO365DistributionListTransaction
    {
        /// <summary>
        /// This method is used to create an exchange distribution list
        /// </summary>
        /// <param name="listDetails"></param>
        /// <returns></returns>
        O365DistributionListDto AddExchangeDistributionList(O365DistributionListDto listDetails);

        /// <summary>
        /// This method is used to list exchange distribution lists
        /// </summary>
        /// <param name="searchDetails"></param>
        /// <returns></returns>
        O365DistributionListsDto GetAllExchangeDistributionLists(O365DistributionListSearchDto searchDetails);

        /// <summary>
        /// This method is used to update exchange dl administrator
        /// </summary>
        /// <param name="listAdminDto"></param>
        /// <returns></returns>
        StatusDto UpdateExchangeDLAdministrator(UpdateO365DLAdminDto listAdminDto);

        /// <summary>
        /// This method is used to get exchange distribution lists details
        /// </summary>
        /// <param name="listId"></param>
        /// <returns></returns>
        O365DistributionListDto GetExchangeDistributionListDetails(int listId);

        /// <summary>
        /// This method is used to get exchange distribution list members
        /// </summary>
        /// <param name="listId"></param>
        /// <returns></returns>
        O365DistributionListMembersDto GetExchangeListMembers(int listId);

        /// <summary>
        /// This method is used to add exchange distribution list members
        /// </summary>
        /// <param name="listMembersDetails"></param>
        /// <returns></returns>
        StatusDto AddExchangeDLMembers(O365DistributionListMembersDto listMembersDetails);

        /// <summary>
        /// This method is used to get exchange distribution lists accepted senders
        /// </summary>
        /// <param name="listId"></param>
        /// <returns></returns>
        ExchangeRecipientListDto GetListAcceptedSenders(int listId);

        /// <summary>
        /// This method is used to add exchange distribution lists accepted senders
        /// </summary>
        /// <param name="listDet"></param>
        /// <returns></returns>
        StatusDto AddListAcceptedSenders(ExchangeRecipientListDto listDet);

        /// <summary>
        /// This method is used to remove exchange distribution lists accepted senders
        /// </summary>
        /// <param name="listDet"></param>
        /// <returns></returns>
        StatusDto RemoveListAcceptedSenders(ExchangeRecipientListDto listDet);

        /// <summary>
        /// This method is used to get dl rejected senders
        /// </summary>
        /// <param name="listId"></param>
        /// <returns></returns>
        ExchangeRecipientListDto GetListRejectedSenders(int listId);

        /// <summary>
        /// This method is used to add dl rejected senders
        /// </summary>
        /// <param name="listDet"></param>
        /// <returns></returns>
        StatusDto AddListRejectedSenders(ExchangeRecipientListDto listDet);

        /// <summary>
        /// This method is used to remove dl rejected senders
        /// </summary>
        /// <param name="listDet"></param>
        /// <returns></returns>
        StatusDto RemoveListRejectedSenders(ExchangeRecipientListDto listDet);

        /// <summary>
        /// This method is used to get dl's send on behalf of users
        /// </summary>
        /// <param name="listId"></param>
        /// <returns></returns>
        ExchangeRecipientListDto GetListsSendOnBehalfUsers(int listId);

        /// <summary>
        /// This method is used to remove dl's send on behalf of users
        /// </summary>
        /// <param name="listDet"></param>
        /// <returns></returns>
        StatusDto RemoveListSendOnBehalfUsers(ExchangeRecipientListDto listDet);

        /// <summary>
        /// This method is used to add dl's send on behalf of users
        /// </summary>
        /// <param name="listDet"></param>
        /// <returns></returns>
        StatusDto AddListSendOnBehalfUsers(ExchangeRecipientListDto listDet);

        /// <summary>
        /// This method is used to add dl's send as permission
        /// </summary>
        /// <param name="listDet"></param>
        /// <returns></returns>
        StatusDto AddListSendAsPermission(ExchangeRecipientListDto listDet);

        /// <summary>
        /// This method is used to remove dl's send as permission
        /// </summary>
        /// <param name="listDet"></param>
        /// <returns></returns>
        StatusDto RemoveListSendAsPermission(ExchangeRecipientListDto listDet);

        /// <summary>
        /// This method is used to get dl's send as permission
        /// </summary>
        /// <param name="listId"></param>
        /// <returns></returns>
        ExchangeRecipientListDto GetListSendAsPermission(int listId);

        /// <summary>
        /// This method is used to get email addresses of exchange dl
        /// </summary>
        /// <param name="listId"></param>
        /// <returns></returns>
        RecipientEmailAddressesDto GetListEmailAddresses(int listId);

        /// <summary>
        /// This method is used to add email address for exchange dl
        /// </summary>
        /// <param name="listDet"></param>
        /// <returns></returns>
        StatusDto AddListEmailAddress(AddRecipientEmailAddressDto listDet);

        /// <summary>
        /// This method is used to delete email address for exchange dl
        /// </summary>
        /// <param name="listDet"></param>
        /// <returns></returns>
        StatusDto DeleteListEmailAddress(DeleteRecipientEmailAddressDto listDet);

        /// <summary>
        /// This method is used to set primary email address for exchange dl
        /// </summary>
        /// <param name="listDet"></param>
        /// <returns></returns>
        StatusDto SetListPrimaryEmailAddress(SetRecipientPrimaryEmailAddressDto listDet);

        /// <summary>
        /// This method is used to get exchange distribution lists advanced setting details
        /// </summary>
        /// <param name="listId"></param>
        /// <returns></returns>
        O365DistributionListAdvancePropertiesDto GetListSettings(int listId);

        /// <summary>
        /// This method is used to update exchange distribution lists advanced setting details
        /// </summary>
        /// <param name="listSettings"></param>
        /// <returns></returns>
        O365DistributionListAdvancePropertiesDto UpdateListSettings(O365DistributionListAdvancePropertiesDto listSettings);

        /// <summary>
        /// This method is used to remove list members
        /// </summary>
        /// <param name="listDet"></param>
        /// <returns></returns>
        StatusDto RemoveExchangeListMembers(ExchangeRecipientListDto listDet);

        /// <summary>
        /// This method is used to delete exchange distribution list
        /// </summary>
        /// <param name="distributionlistId"></param>
        /// <param name="apiUserId"></param>
        /// <returns></returns>
        StatusDto DeleteExchangeDistributionList(int distributionlistId, int apiUserId);

        O365DistributionListDto AddO365DistributionList(O365DistributionListDto listDetails, int apiUserId);
        O365DistributionListsDto GetAllO365DistributionLists(O365DistributionListSearchDto searchDetails, int apiUserId);
        StatusDto UpdateExchangeDLAdministrator(int listId, UpdateO365DLAdminDto listAdminDto, int apiUserId);
        O365DistributionListDto GetOffice365DLDetails(int listId, int apiUserId);
        IList<ExchangeRecipientDto> GetOffice365DLMembers(int listId, int apiUserId);
        bool DeleteExchangeDL(int listId, int apiUserId);
        bool UpdateExchangeDLMembers(int listId, IList<ExchangeRecipientDto> members, int apiUserId);
        bool RemoveExchangeDLMembers(int listId, IList<ExchangeRecipientDto> members, int apiUserId);
        ExchangeRecipientListDto GetO365ListAcceptedSenders(int listId, int apiUserId);
        bool AddOffice365ListAcceptedSenders(int listId, IList<ExchangeRecipientDto> senders, int apiUserId);
        bool RemoveOffice365ListAcceptedSenders(int listId, IList<ExchangeRecipientDto> senders, int apiUserId);
        ExchangeRecipientListDto GetO365ListRejectedSenders(int listId, int apiUserId);
        bool AddO365ListRejectedSenders(int listId, IList<ExchangeRecipientDto> senders, int apiUserId);
        bool RemoveO365ListRejectedSenders(int listId, IList<ExchangeRecipientDto> senders, int apiUserId);
        ExchangeRecipientListDto GetO365ListSendOnBehalfUsers(int listId, int apiUserId);
        bool AddO365ListSendOnBehalfUsers(int listId, IList<ExchangeRecipientDto> users, int apiUserId);
        bool RemoveO365ListSendOnBehalfUsers(int listId, IList<ExchangeRecipientDto> users, int apiUserId);
        ExchangeRecipientListDto GetO365ListSendAsPermissionUsers(int listId, int apiUserId);
        bool AddO365ListSendAsPermission(int listId, IList<ExchangeRecipientDto> users, int apiUserId);
        bool RemoveO365ListSendAsPermission(int listId, IList<ExchangeRecipientDto> users, int apiUserId);
        RecipientEmailAddressesDto GetO365ListEmailAddresses(int listId, int apiUserId);
        RecipientEmailAddressesDto AddO365ListEmailAddress(int listId, string email, bool isPrimaryEmailAddress, int apiUserId);
        bool DeleteO365ListEmailAddress(int listId, string email, int apiUserId);
        bool SetO365ListPrimaryEmailAddress(int listId, string email, int apiUserId);
        O365DistributionListAdvancePropertiesDto GetO365ListAdvancePropertiesDetails(int listId, int apiUserId);
        bool UpdateO365ListParameters(int listId, O365DistributionListAdvancePropertiesDto listSettings, int apiUserId);
    }
}
