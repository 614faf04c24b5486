using BRARENEX.Workflow.Apis.Models.BillingConfig;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ITaxRuleTransaction
    {
        /// <summary>
        /// Creates a tax rule and returns the stored rule.
        /// </summary>
        TaxRuleDto AddTaxRule(TaxRuleDto taxRule);

        StatusDto UpdateTaxRule(TaxRuleDto taxRule);

        /// <summary>
        /// The calling user's id is passed with the rule id for the delete.
        /// </summary>
        StatusDto DeleteTaxRule(int taxRuleId, int apiUserId);

        TaxRuleDto GetTaxRuleDetails(int taxRuleId);

        /// <summary>
        /// The rule type doubles as the search filter for the listing.
        /// </summary>
        TaxRulesDto GetAllTaxRules(TaxRuleDto taxRulesDto);
    }
}
