/*
 * Paged trigger search filter that narrows results to one trigger entity id.
 */
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Triggers
{
    public class TriggerSearchDto : PaginationDto
    {
        public int TriggerEntityId { get; set; }
    }
}
