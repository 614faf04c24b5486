using BRARENEX.Workflow.Apis.Models.BillingConfig;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ITaxRuleTransaction
    {
        /// <summary>
        /// Creates a tax rule and returns the stored rule.
        /// </summary>
        TaxRuleDto AddTaxRule(TaxRuleDto taxRule, int apiUserId, int ownerId);

        StatusDto UpdateTaxRule(int taxRuleId, TaxRuleDto taxRule, int apiUserId, int ownerId);

        /// <summary>
        /// The calling user's id is passed with the rule id for the delete.
        /// </summary>
        StatusDto DeleteTaxRule(int taxRuleId, int apiUserId, int ownerId);

        TaxRuleDto GetTaxRuleDetails(int taxRuleId, int apiUserId, string currency);

        /// <summary>The owner's rules that apply to a customer of that state.</summary>
        System.Collections.Generic.List<TaxRuleDto> GetTaxRuleDetails(string state, int ownerId = 0);

        /// <summary>
        /// The rule type doubles as the search filter for the listing.
        /// </summary>
        TaxRulesDto GetAllTaxRules(int ownerId);

        // As AddOnsController calls them
        /// <summary>The rules assigned to the entities (of EntityTypeConstants' type): an add-on's are its owner's rules in force.</summary>
        TaxAssignmentsDto GetTaxAssignmentsOperation(int[] entityIds, int entityType);

        System.Collections.Generic.List<AssignedTaxDto> GetAllAssignedTaxesResponseByIds(System.Collections.Generic.List<int> taxRuleIds);
    }
}
