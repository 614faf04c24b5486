using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IExchangeTransportRuleTransaction
    {
        /// <summary>
        /// Conditions, actions and condition dependencies are read without parameters, so they do
        /// not depend on organization.
        /// </summary>
        ExchangeTransRuleConditionsListDto GetTransportRuleConditions();
        ExchangeTransRuleActionsListDto GetTransportRuleActions();
        ExchangeTransportRuleDto AddExchangeTransRule(ExchangeTransportRuleDto transRuleDetails);
        ExchangeTransportRuleListDto ListExchangeTransportRules(ExchangeTransRuleSearchDto searchDetails);
        /// <summary>
        /// Deletion needs the API user id along with the rule id.
        /// </summary>
        StatusDto DeleteExchangeTransportRules(int transportRuleId, int apiUserId);
        /// <summary>
        /// Enabling and disabling take the full rule DTO.
        /// </summary>
        StatusDto EnableDisableMailFlowRule(ExchangeTransportRuleDto transRuleDetails);
        ExchangeTransportRuleDto GetExchangeTransportRuleDetails(int transportRuleId);
        ExchangeTransRuleCondDependencyListDto GetAllConditionDependencies();
    }
}
