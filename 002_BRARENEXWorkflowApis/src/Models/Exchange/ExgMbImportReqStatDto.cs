/*
 * Reports the progress of one mailbox import request on top of StatusDto; nothing here limits
 * PercentComplete to 0–100.
 */
using BRARENEX.Workflow.Apis.Models.Shared;
using System.Web;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class ExgMbImportReqStatDto : StatusDto
    {
        public string TargetAlias { get; set; }
        public string Name { get; set; }
        public string StatusDetail { get; set; }
        public int PercentComplete { get; set; }
    }
}
