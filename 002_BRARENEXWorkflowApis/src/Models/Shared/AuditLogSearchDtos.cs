/*
 * Describes audit-log searches and their answers: a search adds an optional user, module, action
 * and date range to the paging it inherits from PaginationDto.
 */
using System;
using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Models.Shared
{
    /// <summary>Audit-log entries matching a search, newest first.</summary>
    public class AuditsDto : StatusDto
    {
        public List<AuditLogDto> AuditLogs { get; set; }

        /// <summary>
        /// TotalRecords is held apart from AuditLogs, so it can exceed the number of entries
        /// returned.
        /// </summary>
        public int TotalRecords { get; set; }
    }

    public class AuditLogSearchDto : PaginationDto
    {
        public int? UserId { get; set; }

        public string Module { get; set; }

        public string ActionName { get; set; }

        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }
    }
}
