/*
 * Reads a user's allocated quota for one resource through CallOperation and sums the "Allocated"
 * values of the returned quotas. It wraps the total, or the first error, in an
 * EntityDirectoryModel.
 */
using System.Linq;
using BRARENEX.Web.Models.Common;
using Core = BRARENEX.Servers.ServiceContracts.Core;
using Report = BRARENEX.Servers.ServiceContracts.ReportServiceReference;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>The users pages' calls of this client.</summary>
    public partial class ReportServiceClient : ServiceClientBase
    {
        /// <summary>What the user is given of the resource (GET reports/quota/{userId}/allocated-resource-report).</summary>
        public Core.EntityDirectoryModel<Report.ResourceModel> GetSoldPlanConsumedResource(PagedDataModel model)
        {
            var resource = model.Value("ResourceName");
            // Both route values come from the paged model as strings.
            var result = CallOperation("GET reports/quota/{0}/allocated-resource-report?resourceNames={1}", null, model.Value("UserId"), resource);
            // Failure is marked by ErrorCode -1, with the first error message in Value.
            if (result.OperationFailed()) return new Core.EntityDirectoryModel<Report.ResourceModel> { ErrorCode = -1, Value = result.ErrorList[0].Message };
            // A UserId that does not parse becomes 0 in the result.
            int.TryParse(model.Value("UserId"), out var userId);
            return new Core.EntityDirectoryModel<Report.ResourceModel>
            {
                LType = new Report.ResourceModel { UserId = userId, ResourceName = resource, TotalSize = result.Data["Quotas"]?.Sum(q => (double?)q["Allocated"] ?? 0) ?? 0 }
            };
        }
    }
}
