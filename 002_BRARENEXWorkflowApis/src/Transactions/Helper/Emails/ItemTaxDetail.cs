using BRARENEX.Workflow.Apis.Attributes;

namespace BRARENEX.Workflow.Apis.Transactions.Helper.Emails
{
    /// <summary>A tax of a sold plan, for the plan-purchase mail.</summary>
    public class itemTaxDetail
    {
        [SimpleEmailTag(Name = "{{tax_name}}")]
        public string TaxName { get; set; }

        [SimpleEmailTag(Name = "{{tax_description}}")]
        public string Description { get; set; }

        [SimpleEmailTag(Name = "{{tax_percentage}}")]
        public decimal Rate { get; set; }
    }
}
