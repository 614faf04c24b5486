/*
 * Holds a plan name and quantity for an email, each tagged with a placeholder, plus an
 * InvoiceDetail value paired with a start/end marker pair instead of a placeholder.
 */
#region

using BRARENEX.Workflow.Apis.Attributes;

#endregion

namespace BRARENEX.Workflow.Apis.Transactions.Helper.Emails
{
    public class SellPlan
    {
        [SimpleEmailTag(Name = "{{plan_name}}")]
        public string PlanName
        {
            get;
            set;
        }

        [SimpleEmailTag(Name = "{{plan_quantity}}")]
        public string PlanQuantity
        {
            get;
            set;
        }

        [ComplexEmailTag(Start = "<!--invoice_detail_start-->", End = "<!--invoice_detail_end-->")]
        public InvoiceDetail InvoiceDetail
        {
            get;
            set;
        }
    }
}
