/*
 * Search criteria for cluster configurations: a role name, a platform name and an on-premises
 * flag.
 */
namespace BRARENEX.Workflow.Apis.Models.ClusterConfigurations
{
    public class ClusterConfigurationSearchDto
    {
        public string RoleName { get; set; }
        public string PlatformName { get; set; }
        public bool OnPremises { get; set; }
    }
}
