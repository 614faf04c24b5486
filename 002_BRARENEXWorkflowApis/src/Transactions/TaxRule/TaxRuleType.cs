namespace BRARENEX.Workflow.Apis.Transactions.TaxRule
{
    /// <summary>How a tax is reckoned: a fixed amount or a percent of the price (the panel's rules are percents).</summary>
    public enum TaxRuleType
    {
        PERCENT,
        FIXED
    }
}
