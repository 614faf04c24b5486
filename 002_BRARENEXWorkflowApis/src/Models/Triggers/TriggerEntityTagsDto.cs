/*
 * Returns entity tags under TriggersTags with status, plus a TotalRecords value kept apart from
 * the list.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Triggers
{
    public class TriggerEntityTagsDto : StatusDto
    {
        public IList<TriggerEntityTagDto> TriggersTags { get; set; }
        public int TotalRecords { get; set; }
    }
}
