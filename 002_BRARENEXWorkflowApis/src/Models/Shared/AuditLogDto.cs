using System;

namespace BRARENEX.Workflow.Apis.Models.Shared
{
    /// <summary>One audit-log entry: the module and action audited, the entity's name, and whether its values and the activity are tracked.</summary>
    public class AuditLogDto
    {
        public string Module { get; set; }

        public string ActionName { get; set; }

        public string Name { get; set; }

        public bool ShouldAuditValue { get; set; }

        public bool ShouldTrackActivity { get; set; }

        public int AuditLogId { get; set; }

        public int UserId { get; set; }

        public string UserName { get; set; }

        /// <summary>The id of the object acted on, as the request named it (0 when none).</summary>
        public int ActionObjectId { get; set; }

        public string RequestUri { get; set; }

        public string HttpMethod { get; set; }

        public string HttpResponseCode { get; set; }

        public string IPAddress { get; set; }

        public DateTime DateAdded { get; set; }
    }
}
