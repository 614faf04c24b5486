/*
 * Reports a named service's state as two flags: whether it exists and whether it is running.
 */
namespace BRARENEX.Workflow.Apis.Models.Diagnostic
{
    public class HCWinServiceDetailDto
    {
        public string ServiceName { get; set; }
        public bool IsRunning { get; set; }
        public bool IsExist { get; set; }
    }
}
