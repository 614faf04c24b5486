/*
 * Defines the audit log search, which adds filters to PaginationModel's paging, and the page of
 * logs it returns along with TotalRecords.
 */
using System;
using System.Collections.Generic;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.AuditLog
{
    /// <summary>The audit log search (GET audit-logs).</summary>
    public class AuditLogsSearchModel : PaginationModel
    {
        /// <summary>
        /// The filters are nullable or strings, so an unset filter stays null rather than becoming
        /// 0 or DateTime.MinValue.
        /// </summary>
        public int? UserId { get; set; }

        public string Module { get; set; }

        public string ActionName { get; set; }

        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }
    }

    public class AuditLogsModel
    {
        public List<AuditLogModel> AuditLogs { get; set; }

        public int TotalRecords { get; set; }
    }
}
