/*
 * Describes an IIS website and its application pool, with run states as flags, the pool's version
 * as text and its 32-bit setting.
 */
namespace BRARENEX.Workflow.Apis.Models.Diagnostic
{
    public class IisWebsiteDetailDto
    {
        public string SiteName { get; set; }
        public bool SiteStatus { get; set; }
        public string SiteAppPool { get; set; }
        public bool SiteAppPoolStatus { get; set; }
        public string SiteAppPoolVersion { get; set; }
        public bool Is32BitEnabled { get; set; }
    }
}
