/*
 * Declares Exchange journal-rule setup, search, delete and enable/disable. It adds controller
 * forms that take argument DTOs from the Exchange.Args namespace. The paged search of those forms
 * returns a PaginationSet instead of a rules DTO.
 */
using BRARENEX.Workflow.Apis.Http;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Transactions.Exchange.Args;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IExchangeJournalRuleTransaction
    {
        ExchangeJournalRuleDto SetupOrganizationJournalRule(ExchangeJournalRuleDto jRuleDetails);
        ExchangeJournalRulesDto GetAllJournalRules(ExchangeJournalRuleSearchDto searchDto);
        /// <summary>
        /// Addresses the rule by organizationId alone, with the acting apiUserId.
        /// </summary>
        StatusDto DeleteJournalRule(int organizationId, int apiUserId);
        StatusDto EnableDisableJournalRule(ExchangeJournalRuleEnableDisableDto input);
        /// <summary>
        /// The forms the journal-rule controller calls: null answers a failure.
        /// </summary>
        ExchangeJournalRuleDto AddJournalRule(AddExchangeJournalRuleArgsDto addParam);
        /// <summary>
        /// Paging comes in the args DTO, and the result is the generic PaginationSet of rule DTOs.
        /// </summary>
        PaginationSet<ExchangeJournalRuleDto> GetAllExchangeJournalRule(GetAllExchangeJournalRulePagedArgsDto searchParams);
        /// <summary>
        /// Deletes through the same kind of args DTO used to get a rule, and returns a StatusDto.
        /// </summary>
        StatusDto DeleteExchangeJournalRule(GetExchangeJournalRuleArgsDto delParam);
        /// <summary>
        /// Returns the rule DTO; going by the add form, null stands for a failure here as well.
        /// </summary>
        ExchangeJournalRuleDto UpdateJournalRule(UpdateExchangeJournalRuleArgsDto updParams);
    }
}
