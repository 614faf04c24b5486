using System.Text;
using BRARENEX.Web.Models.AuditLog;
using BRARENEX.Web.Models.Reports;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// The routes start with "api/AuditLog", unlike the lower-case prefixes in the other clients,
    /// and the strings are sent as written.
    /// </summary>
    public class AuditLogsServiceClient : ServiceClientBase
    {
        #region AuditLogs
        /// <summary>
        /// The search model travels in the body, and the parameter name is used as it stands.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public AuditLogsModel GetAllAuditLogs(AuditLogsSearchModel AuditlogDetail)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            return GetContent<AuditLogsSearchModel, AuditLogsModel>("api/AuditLog/GetAllAuditLogs/", AuditlogDetail, accept, byteArray);
        }
        #endregion
        #region GetAuditLogDetail
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public AuditLogModel GetAuditLogDetail(int auditlogId)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            return GetContent<AuditLogModel>("api/AuditLog/GetAuditLogDetail/" + auditlogId, accept, byteArray);
        }
        #endregion
        #region GetDailyActivityObjectReport
        /// <summary>
        /// The daily, weekly and monthly reports share one model type and differ only by route.
        /// actionName goes into the query string unescaped, so a null gives "actionName=" with an
        /// empty value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DailyResUsageReportModel GetDailyActivityObjectReport(string actionName)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            return GetContent<DailyResUsageReportModel>("api/AuditLog/GetDailyActivityObjectReport?actionName=" + actionName, accept, byteArray);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DailyResUsageReportModel GetMonthlyActivityObjectReport(string actionName)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            return GetContent<DailyResUsageReportModel>("api/AuditLog/GetMonthlyActivityObjectReport?actionName=" + actionName, accept, byteArray);
        }

        /// <summary>
        /// Same query shape as the daily and monthly calls. With actionName "Create" the path is
        /// "api/AuditLog/GetWeeklyActivityObjectReport?actionName=Create".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DailyResUsageReportModel GetWeeklyActivityObjectReport(string actionName)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            return GetContent<DailyResUsageReportModel>("api/AuditLog/GetWeeklyActivityObjectReport?actionName=" + actionName, accept, byteArray);
        }
        #endregion
    }
}
