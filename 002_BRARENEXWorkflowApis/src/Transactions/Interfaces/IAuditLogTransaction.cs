using BRARENEX.Workflow.Apis.Models.Report;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// GetExchnageAuditLogsReport takes a flag string and an action name, and returns the daily
    /// resource usage report type.
    /// </summary>
    public partial interface IAuditLogTransaction
    {
        /// <summary>
        /// This method would
        ///     1- push the incoming request for Adding a new Audit Log to the underlying data layer
        /// </summary> 
        /// <param name="audit">AuditDto object, containing the details of the audit log</param>
        /// <returns>The status of the resposne</returns>
        StatusDto AddAuditLog(AuditLogDto audit);

        /// <summary>
        /// This method would
        ///     1- push the incoming request for retrieving Audit Logs to the underlying data layer
        /// </summary>
        /// <param name="audit">AuditSearachDto object, containing the search parameters for AuditLog</param>
        /// <returns>AuditsDto object</returns>
        AuditsDto GetAllAuditLogs(AuditLogSearchDto audit);

        /// <summary>
        /// This method would return details of specific AuditLog
        /// </summary>
        /// <param name="auditLogId"></param>
        /// <returns></returns>
        AuditLogDto GetAuditLogDetail(int auditLogId);

        /// <summary>
        /// This method returns Exchange Audit Log Report
        /// </summary>
        /// <param name="flag"></param>
        /// <param name="actionName"></param>
        /// <returns>DailyResUsageReportDto</returns>
        DailyResUsageReportDto GetExchnageAuditLogsReport(string flag, string actionName);
    }
}
