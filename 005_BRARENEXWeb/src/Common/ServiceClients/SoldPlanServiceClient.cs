using System.Web;
using BRARENEX.Web.Models.Common;
using BRARENEX.Web.Models.Plan;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// The sold plans through the API's sold-plans routes.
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
            return CallStatus("POST sold-plans", planDetail);
        }


        /// <summary>
        ///     Updates the sold plan.
        /// </summary>
        /// <param name="planDetail">The plan detail.</param>
        /// <returns></returns>
        public StatusModel UpdateSoldPlan(SoldPlanModel planDetail)
        {
            return CallStatus("PUT sold-plans/{0}", new { planDetail.IsDisabled }, planDetail.SoldPlanId);
        }


        /// <summary>
        ///     Deletes the sold plan.
        /// </summary>
        /// <param name="planId">The plan identifier.</param>
        /// <returns></returns>
        public StatusModel DeleteSoldPlan(int planId)
        {
            return CallStatus("DELETE sold-plans/{0}", null, planId);
        }


        /// <summary>
        ///     Gets the sold plan detail.
        /// </summary>
        /// <param name="planId">The plan identifier.</param>
        /// <returns></returns>
        public SoldPlanModel GetSoldPlanDetail(int planId)
        {
            return CallApi<SoldPlanModel>("GET sold-plans/{0}", null, planId);
        }


        /// <summary>
        ///     Gets all sold plans.
        /// </summary>
        /// <param name="planDetail">The plan detail.</param>
        /// <returns></returns>
        public SoldPlansModel GetAllSoldPlans(SoldPlanSearchModel planDetail)
        {
            return CallApi<SoldPlansModel>("GET sold-plans", planDetail);
        }

        /// <summary>
        /// Switches the plan.
        /// </summary>
        /// <param name="soldPlanId">The sold plan identifier.</param>
        /// <param name="switchToPlanId">The switch to plan identifier.</param>
        /// <returns></returns>
        public StatusModel SwitchPlan(int soldPlanId, int switchToPlanId)
        {
            return CallStatus("PUT sold-plans/{0}/switch/{1}", null, soldPlanId, switchToPlanId);
        }


        /// <summary>
        /// Updates the sold plan billing details.
        /// </summary>
        /// <param name="planDetail">The plan detail.</param>
        /// <returns></returns>
        public StatusModel UpdateSoldPlanBillingDetails(SoldPlanBillingDetailsModel planDetail)
        {
            return CallStatus("PUT sold-plans/billingdetail/{0}", planDetail, planDetail.SoldPlanId);
        }
    }
}
