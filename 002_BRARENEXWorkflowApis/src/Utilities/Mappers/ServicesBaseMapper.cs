using System.Collections.Generic;
using System.Linq;
using BRARENEX.Workflow.Apis.Models.QueuedOperation;

namespace BRARENEX.Workflow.Apis.Utilities.Mappers
{
    /// <summary>The mappers of the scheduled services (ServicesBaseTransaction).</summary>
    public static class ServicesBaseMapper
    {
        /// <summary>The queued operations as the list answers them, oldest first.</summary>
        public static List<QueuedOperationDto> ToQueuedOperationList(List<QueuedOperationDto> queuedOperations) =>
            (queuedOperations ?? new List<QueuedOperationDto>()).OrderBy(x => x.DateQueuedUtc).ThenBy(x => x.Id).ToList();
    }
}
