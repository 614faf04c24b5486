/*
 * Paging request narrowed to one trigger entity and one trigger by id.
 */
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Triggers
{
    public class TriggerEntityTagsSearchDto : PaginationDto
    {
        public int TriggerEntityId { get; set; }
        public int TriggerId { get; set; }
    }
}
