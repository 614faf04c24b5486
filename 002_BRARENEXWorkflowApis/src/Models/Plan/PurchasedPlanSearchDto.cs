namespace BRARENEX.Workflow.Apis.Models.Plan
{
    /// <summary>The search IPurchasedPlanTransaction names (it is called by nothing yet, so it carries no members).</summary>
    public class PurchasedPlanSearchDto
    {
    }
}
