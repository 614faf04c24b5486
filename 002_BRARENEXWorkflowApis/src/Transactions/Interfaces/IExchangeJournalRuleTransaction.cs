using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Contract for the journal rule of an Exchange organization.
    /// </summary>
    public interface IExchangeJournalRuleTransaction
    {
        ExchangeJournalRuleDto SetupOrganizationJournalRule(ExchangeJournalRuleDto jRuleDetails);
        ExchangeJournalRulesDto GetAllJournalRules(ExchangeJournalRuleSearchDto searchDto);
        /// <summary>
        /// Keyed by organization id, not by a rule id.
        /// </summary>
        StatusDto DeleteJournalRule(int organizationId, int apiUserId);
        StatusDto EnableDisableJournalRule(ExchangeJournalRuleEnableDisableDto input);
    }
}
