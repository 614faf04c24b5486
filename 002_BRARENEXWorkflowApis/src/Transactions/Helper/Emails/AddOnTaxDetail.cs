using BRARENEX.Workflow.Apis.Attributes;

namespace BRARENEX.Workflow.Apis.Transactions.Helper.Emails
{
    /// <summary>A tax of a sold add-on, for the add-on order mails.</summary>
    public class AddOnTaxDetail
    {
        [SimpleEmailTag(Name = "{{tax_name}}")]
        public string TaxName { get; set; }

        [SimpleEmailTag(Name = "{{tax_description}}")]
        public string Description { get; set; }

        [SimpleEmailTag(Name = "{{tax_percentage}}")]
        public string TaxPercent { get; set; }

        public bool IsRemovable { get; set; }
    }
}
