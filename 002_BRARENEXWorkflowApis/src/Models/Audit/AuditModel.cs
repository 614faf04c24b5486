using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Models.Audit
{
    /// <summary>An audit entry an action hands to the audit filter: its kind and the user's and server's details.</summary>
    public class AuditModel
    {
        public int LogId { get; set; }
        public Dictionary<string, string> UserProperties { get; set; } = new Dictionary<string, string>();
        public Dictionary<string, string> ServerProperties { get; set; } = new Dictionary<string, string>();
    }
}
