namespace BRARENEX.Workflow.Apis.Transactions.Helper.Emails
{
    /// <summary>The invoice section of the plan-sale mail (SellPlan); nothing fills it yet, so it carries no tags.</summary>
    public class InvoiceDetail
    {
    }
}
