/*
 * Declares add, search, update, get, delete and enable/disable for Exchange blocked-domain rules.
 * Delete and get address a rule by organizationId alone, not by a rule id.
 */
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IExchangeBlockedDomainRuleTransaction
    {
        ExchangeBlockedDomainRuleDto AddBlockedDomainRule(ExchangeBlockedDomainRuleDto jRuleDetails);
        ExchangeBlockedDomainRulesDto GetAllBlockedDomainRules(ExchangeBlockedDomainRuleSearchDto searchDto);
        /// <summary>
        /// apiUserId names the acting user alongside the organization whose rule is removed.
        /// </summary>
        StatusDto DeleteBlockedDomainRule(int organizationId, int apiUserId);
        StatusDto EnableDisableBlockedDomainRule(ExchangeBlockedDomainEnableDisableDto input);
        ExchangeBlockedDomainRuleDto UpdateBlockedDomainRule(ExchangeBlockedDomainRuleDto blockedDomainRuleDetails);
        ExchangeBlockedDomainRuleDto GetBlockedDomainRuleDetails(int organizationId);
    }
}
