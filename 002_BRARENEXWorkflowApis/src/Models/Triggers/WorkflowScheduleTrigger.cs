namespace BRARENEX.Workflow.Apis.Models.Triggers
{
    /// <summary>When a scheduled task runs: its cron expression and optional time (UTC text).</summary>
    public class WorkflowScheduleTrigger
    {
        public string Expression { get; set; }
        public WorkflowScheduleTriggerType ScheduleType { get; set; }
        public string Time { get; set; }
    }

    public enum WorkflowScheduleTriggerType
    {
        Cron
    }

    /// <summary>The kinds of value a trigger carries.</summary>
    public enum TriggerValueType
    {
    }
}
