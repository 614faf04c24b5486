using System.Text;
using BRARENEX.Web.Models.AuditLog;
using BRARENEX.Web.Models.Reports;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// The audit logs through the API's audit-logs routes.
    /// </summary>
    public class AuditLogsServiceClient : ServiceClientBase
    {
        #region AuditLogs
        /// <summary>
        /// The search model travels in the query, and the parameter name is used as it stands.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public AuditLogsModel GetAllAuditLogs(AuditLogsSearchModel AuditlogDetail)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            return GetContent<AuditLogsSearchModel, AuditLogsModel>("GET audit-logs", AuditlogDetail, accept, byteArray);
        }
        #endregion
        #region GetAuditLogDetail
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public AuditLogModel GetAuditLogDetail(int auditlogId)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            return GetContent<AuditLogModel>("GET audit-logs/" + auditlogId, accept, byteArray);
        }
        #endregion
        #region GetDailyActivityObjectReport
        /// <summary>
        /// The daily, weekly and monthly reports share one model type and differ only by route.
        /// actionName is a segment of the route.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DailyResUsageReportModel GetDailyActivityObjectReport(string actionName)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            return GetContent<DailyResUsageReportModel>("GET audit-logs/" + System.Uri.EscapeDataString(actionName ?? string.Empty) + "/daily-created", accept, byteArray);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DailyResUsageReportModel GetMonthlyActivityObjectReport(string actionName)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            return GetContent<DailyResUsageReportModel>("GET audit-logs/" + System.Uri.EscapeDataString(actionName ?? string.Empty) + "/monthly-created", accept, byteArray);
        }

        /// <summary>
        /// Same route shape as the daily and monthly calls. With actionName "Create" the path is
        /// "audit-logs/Create/weekly-created".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DailyResUsageReportModel GetWeeklyActivityObjectReport(string actionName)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            return GetContent<DailyResUsageReportModel>("GET audit-logs/" + System.Uri.EscapeDataString(actionName ?? string.Empty) + "/weekly-created", accept, byteArray);
        }
        #endregion
    }
}
