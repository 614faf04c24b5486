/*
 * Declares dynamic distribution-list management: creation, recipient rules, advanced properties
 * and email addresses. It also covers the accepted, rejected, send-on-behalf and send-as sender
 * sets, each addressed by list id. Rules are read and updated as one ExchangeDynamicListRulesDto
 * and removed through a separate rule-removal DTO.
 */
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IExchangeDynamicDistributionListTransaction
    {
        ExchangeDynamicListDto AddExchangeDynamicDistributionList(ExchangeDynamicListDto input);
        StatusDto UpdateDynamicListRules(ExchangeDynamicListRulesDto rulesDto);
        ExchangeDynamicListRulesDto GetDynamicListRules(int listId);
        /// <summary>
        /// Like the static-list delete, it takes the acting apiUserId besides the list id.
        /// </summary>
        StatusDto DeleteExchangeDynamicDistributionList(int distributionListId, int apiUserId);
        ExchangeDynamicListAdvPropDto GetDynamicListAdvProp(int listId);
        /// <summary>
        /// Returns a StatusDto, while the static-list settings update returns the settings DTO.
        /// </summary>
        StatusDto UpdateDynamicListAdvProperties(ExchangeDynamicListAdvPropDto propDto);
        RecipientEmailAddressesDto GetDynamicListEmailAddresses(int listId);
        StatusDto AddDynamicListEmailAddress(AddRecipientEmailAddressDto listDet);
        StatusDto DeleteDynamicListEmailAddress(DeleteRecipientEmailAddressDto listDet);
        StatusDto SetDynamicListPrimaryEmailAddress(SetRecipientPrimaryEmailAddressDto listDet);
        ExchangeRecipientListDto GetDynamicListAcceptedSenders(int listId);
        /// <summary>
        /// Add and remove for each sender set share one ExchangeRecipientListDto shape.
        /// </summary>
        StatusDto AddDynamicListAcceptedSenders(ExchangeRecipientListDto listDet);
        StatusDto RemoveDynamicListAcceptedSenders(ExchangeRecipientListDto listDet);
        ExchangeRecipientListDto GetDynamicListRejectedSenders(int listId);
        StatusDto AddDynamicListRejectedSenders(ExchangeRecipientListDto listDet);
        StatusDto RemoveDynamicListRejectedSenders(ExchangeRecipientListDto listDet);
        ExchangeRecipientListDto GetDynamicListsSendOnBehalfUsers(int listId);
        StatusDto RemoveDynamicListSendOnBehalfUsers(ExchangeRecipientListDto listDet);
        StatusDto AddDynamicListSendOnBehalfUsers(ExchangeRecipientListDto listDet);
        StatusDto AddDynamicListSendAsPermission(ExchangeRecipientListDto listDet);
        StatusDto RemoveDynamicListSendAsPermission(ExchangeRecipientListDto listDet);
        ExchangeRecipientListDto GetDynamicListSendAsPermission(int listId);
        /// <summary>
        /// Removes a rule through its own DTO instead of sending a changed rule set to
        /// UpdateDynamicListRules.
        /// </summary>
        StatusDto RemoveDynamicListRule(ExchangeDynamicListRuleRemoveDto ruleDto);
        /// <summary>
        /// Returns the static ExchangeDistributionListDto type for a dynamic list id.
        /// </summary>
        ExchangeDistributionListDto GetExchangeDistributionListDetails(int listId);
    }
}
