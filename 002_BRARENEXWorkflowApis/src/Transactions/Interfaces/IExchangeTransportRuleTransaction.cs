/*
 * Declares mail-flow rule operations: reading the condition, action and condition-dependency
 * catalogues, and adding, listing, reading, enabling or disabling and deleting rules. Later
 * overloads take the caller's permissions instead of a bare apiUserId. The permissioned add also
 * takes the directory server role and a callback that builds the HTTP refusal. It returns object,
 * so its result is not typed at compile time.
 */
using System;
using System.Net.Http;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IExchangeTransportRuleTransaction
    {
        ExchangeTransRuleConditionsListDto GetTransportRuleConditions();
        ExchangeTransRuleActionsListDto GetTransportRuleActions();
        ExchangeTransportRuleDto AddExchangeTransRule(ExchangeTransportRuleDto transRuleDetails);
        ExchangeTransportRuleListDto ListExchangeTransportRules(ExchangeTransRuleSearchDto searchDetails);
        /// <summary>
        /// This delete takes the acting apiUserId, and its overload below takes the full user
        /// context.
        /// </summary>
        StatusDto DeleteExchangeTransportRules(int transportRuleId, int apiUserId);
        StatusDto EnableDisableMailFlowRule(ExchangeTransportRuleDto transRuleDetails);
        ExchangeTransportRuleDto GetExchangeTransportRuleDetails(int transportRuleId);
        ExchangeTransRuleCondDependencyListDto GetAllConditionDependencies();
        /// <summary>
        /// Adds the rule; a refusal is answered through notAcceptable.
        /// </summary>
        object AddExchangeTransRule(ExchangeTransportRuleDto transRuleDetails, ApiUserContext userPermissions, ServerRoleDto activeDirectoryServer, Func<string, HttpResponseMessage> notAcceptable);
        /// <summary>
        /// The rule, null when there is none (organizationId 0: of any organization).
        /// </summary>
        ExchangeTransportRuleDto GetExchangeTransportRuleBy(int transportRuleId, int organizationId);
        StatusDto DeleteExchangeTransportRule(int transportRuleId, ApiUserContext userPermissions);
        /// <summary>
        /// The target state comes as ruleState beside the rule DTO, together with the acting user
        /// and permissions.
        /// </summary>
        StatusDto EnableDisableMailFlowRule(ExchangeTransportRuleDto transRuleDetails, bool ruleState, int apiUserId, ApiUserContext userPermissions);
    }
}
