using System.Web;
using BRARENEX.Web.Models.Common;
using BRARENEX.Web.Models.Plan;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// Each member returns the default value of its result type and does not read its arguments, so
    /// callers receive no data or status from it.
    /// </summary>
    public class PurchasedPlanServiceClient : ServiceClientBase
    {
        /// <summary>
        /// The argument is not read; the result is default(SoldPlansModel), so callers must handle
        /// a null result.
        /// </summary>
        public SoldPlansModel GetAllSoldPlans(PurchasedPlanModel userDetail)
        {
            return default(SoldPlansModel);
        }

        public SoldPlanModel GetPurchasedPlanDetail(int soldPlanId)
        {
            return default(SoldPlanModel);
        }

        /// <summary>
        /// The result is default(StatusModel) whatever the plan, so a caller cannot tell success
        /// from failure through it.
        /// </summary>
        public StatusModel PurchaseNow(PurchasedPlanModel planModel)
        {
            return default(StatusModel);
        }
    }
}
