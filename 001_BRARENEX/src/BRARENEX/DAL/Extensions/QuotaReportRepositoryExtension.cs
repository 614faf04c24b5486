using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
using MongoDB.Driver;
using System.Linq;


namespace BRARENEX.DAL.Extensions
{
    /// <summary>
    /// Repository extension class for QuotaReport.
    /// </summary>
    public static class QuotaReportRepositoryExtension
    {
        /// <summary>
        /// Determines whether [is violated resource] [the specified repo].
        /// </summary>
        /// <param name="repo">The repo.</param>
        /// <param name="userId">The user id.</param>
        /// <param name="resourceName">Name of the resource.</param>
        /// <param name="usedQuantity">The used quantity.</param>
        /// <param name="allocatedQuantity">The allocated quantity.</param>
        /// <returns>
        ///   <c>true</c> if [is violated resource] [the specified repo]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsViolatedResource(this IRepository<QuotaReport> repo, int userId, string resourceName, ref int usedQuantity, ref int allocatedQuantity)
        {
            // ToList loads every match before taking the first. The name is compared exactly, and
            // no visibility criteria are applied.
            var quotaReport = repo.MongoCollection.Find(Builders<QuotaReport>.Filter.Where(q => q.Name == resourceName && q.UserId == userId)).ToList().FirstOrDefault();
            if (quotaReport != null)
            {
                // Both ref values are filled from the report before the result is computed.
                usedQuantity = quotaReport.Used;
                allocatedQuantity = quotaReport.Allocated;
                // Reaching the allocation counts as a violation. For example, Used 10 and
                // Allocated 10 give true.
                return quotaReport.Allocated <= quotaReport.Used;
            }
            // -1 in both outputs marks that no report exists.
            usedQuantity = -1;
            allocatedQuantity = -1;
            // A missing report is treated as a violation.
            return true;
        }
    }
}
