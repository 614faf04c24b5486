using System.Web;
using BRARENEX.Web.Models.Common;
using BRARENEX.Web.Models.Plan;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// The plans a user bought, through the API's sold-plans routes.
    /// </summary>
    public class PurchasedPlanServiceClient : ServiceClientBase
    {
        /// <summary>
        /// The plans sold to the user.
        /// </summary>
        public SoldPlansModel GetAllSoldPlans(PurchasedPlanModel userDetail)
        {
            return CallApi<SoldPlansModel>("GET sold-plans", new { userDetail.UserId });
        }

        public SoldPlanModel GetPurchasedPlanDetail(int soldPlanId)
        {
            return CallApi<SoldPlanModel>("GET sold-plans/{0}", null, soldPlanId);
        }

        /// <summary>
        /// Sells the plan to the user.
        /// </summary>
        public StatusModel PurchaseNow(PurchasedPlanModel planModel)
        {
            return CallStatus("POST sold-plans", planModel);
        }
    }
}
