/*
 * Pairs a trigger id with a trigger entity id.
 */
namespace BRARENEX.Workflow.Apis.Models.Triggers
{
    public class TriggerTagsDto
    {
        public int TriggerId { get; set; }
        public int TriggerEntityId { get; set; }
    }
}
