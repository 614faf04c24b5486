using System;
using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Models.Shared
{
    /// <summary>An error to log: where it happened, what it says, its details and the user.</summary>
    public class ErrorLogDto
    {
        public string Source { get; set; }
        public string Message { get; set; }
        public string Details { get; set; }
        public int UserId { get; set; }
    }

    public class ErrorLogDetailDto : StatusDto
    {
        public int Id { get; set; }
        public string Source { get; set; }
        public string Details { get; set; }
        public int UserId { get; set; }
        public DateTime CreatedDate { get; set; }
    }

    /// <summary>One page of error logs, newest first.</summary>
    public class ErrorLogSearchDto
    {
        public int Limit { get; set; }
        public int Offset { get; set; }
    }

    public class ErrorLogsDto : StatusDto
    {
        public List<ErrorLogDetailDto> ErrorLogs { get; set; }
        public int TotalRecords { get; set; }
    }
}
