using BRARENEX.Workflow.Apis.Models.Shared;
using System.Web;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    /// <summary>
    /// Pairs an export request name with its queued-operation status.
    /// </summary>
    public class ExgMbPstFileExportDetailsDto 
    {
        public string RequestNameGuid { get; set; }
        public string RequestQueuedOpStatus { get; set; }
    }
}
