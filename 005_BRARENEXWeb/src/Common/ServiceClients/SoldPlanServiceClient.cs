using System.Web;
using BRARENEX.Web.Models.Common;
using BRARENEX.Web.Models.Plan;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// Every member returns default(T) for its result type and reads none of its arguments.
    /// </summary>
    public class SoldPlanServiceClient : ServiceClientBase
    {
        /// <summary>
        /// Adds the sold plan.
        /// </summary>
        /// <param name="planDetail">The plan detail.</param>
        /// <returns></returns>
        public StatusModel AddSoldPlan(SoldPlanModel planDetail)
        {
            return default(StatusModel);
        }


        /// <summary>
        ///     Updates the sold plan.
        /// </summary>
        /// <param name="planDetail">The plan detail.</param>
        /// <returns></returns>
        public StatusModel UpdateSoldPlan(SoldPlanModel planDetail)
        {
            return default(StatusModel);
        }


        /// <summary>
        ///     Deletes the sold plan.
        /// </summary>
        /// <param name="planId">The plan identifier.</param>
        /// <returns></returns>
        public StatusModel DeleteSoldPlan(int planId)
        {
            return default(StatusModel);
        }


        /// <summary>
        ///     Gets the sold plan detail.
        /// </summary>
        /// <param name="planId">The plan identifier.</param>
        /// <returns></returns>
        public SoldPlanModel GetSoldPlanDetail(int planId)
        {
            return default(SoldPlanModel);
        }


        /// <summary>
        ///     Gets all sold plans.
        /// </summary>
        /// <param name="planDetail">The plan detail.</param>
        /// <returns></returns>
        public SoldPlansModel GetAllSoldPlans(SoldPlanSearchModel planDetail)
        {
            return default(SoldPlansModel);
        }

        /// <summary>
        /// Switches the plan.
        /// </summary>
        /// <param name="soldPlanId">The sold plan identifier.</param>
        /// <param name="switchToPlanId">The switch to plan identifier.</param>
        /// <returns></returns>
        public StatusModel SwitchPlan(int soldPlanId, int switchToPlanId)
        {
            return default(StatusModel);
        }


        /// <summary>
        /// Updates the sold plan billing details.
        /// </summary>
        /// <param name="planDetail">The plan detail.</param>
        /// <returns></returns>
        public StatusModel UpdateSoldPlanBillingDetails(SoldPlanBillingDetailsModel planDetail)
        {
            return default(StatusModel);
        }
    }
}
