/*
 * One action tied to a trigger entity by TriggerEntityId, carrying its id, method, name and
 * display name alongside inherited status.
 */
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Triggers
{
    public class TriggerActionDto : StatusDto
    {
        public int TriggerEntityId { get; set; }
        public int ActionId { get; set; }
        public string ActionMethod { get; set; }
        public string ActionName { get; set; }
        public string DisplayName { get; set; }
    }
}
