/*
 * Returns a list of triggers with a separate TotalRecords count and inherited status fields.
 */
using BRARENEX.Workflow.Apis.Models.Shared;
using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Models.Triggers
{
    public class TriggersDto : StatusDto
    {
        public TriggersDto()
        {
        }

        public IList<TriggerDto> Triggers { get; set; }
        public int TotalRecords { get; set; }
    }
}
