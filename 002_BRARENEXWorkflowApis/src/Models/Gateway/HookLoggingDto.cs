/*
 * Plain data holder pairing a Path string with an Enabled flag.
 */
namespace BRARENEX.Workflow.Apis.Models.Gateway
{
    public class HookLoggingDto
    {
        public string Path { get; set; }
        public bool Enabled { get; set; }
    }
}
