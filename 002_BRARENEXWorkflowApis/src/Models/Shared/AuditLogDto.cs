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
    }
}
