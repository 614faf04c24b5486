namespace BRARENEX.Workflow.Apis.Services.Plan
{
    /// <summary>Who may manage a plan.</summary>
    public static class PlanHelper
    {
        /// <summary>A plan is managed by its owner only.</summary>
        public static bool IsUserAllowedToManagePlan(int apiUserId, int ownerId)
        {
            return apiUserId > 0 && apiUserId == ownerId;
        }
    }
}

namespace BRARENEX.Workflow.Apis.Helpers
{
    // The namespace the plan routes import; the API's helpers live in BRARENEX.Workflow.Apis.Helper.
}
