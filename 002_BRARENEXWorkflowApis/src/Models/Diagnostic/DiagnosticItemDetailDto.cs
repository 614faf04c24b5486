/*
 * Carries one diagnostic check result: a component's name, its status text and a description.
 */
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Diagnostic
{
    public class DiagnosticItemDetailDto : StatusDto
    {
        public string ComponentName { get; set; }
        public string Status { get; set; }
        public string Description { get; set; }
    }
}
