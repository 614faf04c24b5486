/*
 * Wraps trigger entities with status; TotalRecords is stored apart from the list, not computed
 * from it.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Triggers
{
    public class TriggerEntitiesDto : StatusDto
    {
        public IList<TriggerEntityDto> TriggerEntities { get; set; }
        public int TotalRecords { get; set; }
    }
}
