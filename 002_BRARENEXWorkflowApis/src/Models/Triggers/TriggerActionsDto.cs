/*
 * Wraps trigger actions with status; TotalRecords is set separately and need not equal the list's
 * count.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Triggers
{
    public class TriggerActionsDto : StatusDto
    {
        public IList<TriggerActionDto> TriggerActions { get; set; }
        public int TotalRecords { get; set; }
    }
}
