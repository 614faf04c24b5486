/*
 * Declares add-or-update, delete and listing of cluster configurations. Add and delete are keyed
 * by who acts, whether on premises, platform name and role name. There is a full and a limited
 * listing, and a lookup by cloud platform id and type.
 */
using BRARENEX.Workflow.Apis.Models.ClusterConfigurations;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IClusterConfigurationsTransaction
    {
        /// <summary>
        /// providerList is one string, and obj defaults to null.
        /// </summary>
        StatusDto AddUpdateClusterConfigurations(int addedBy, bool onPremisses, string platformName, string roleName, string providerList, object obj = null);

        StatusDto DeleteClusterConfigurations(int deletedBy, bool onPremisses, string platformName, string roleName);

        ClusterConfigurationsDto ListCluterConfigurations(ClusterConfigurationSearchDto searchDto);

        ClusterConfigurationsDto ListLimitedCluterConfigurations(ClusterConfigurationSearchDto searchDto);

        /// <summary>The cluster and data center of the cloud platform (IpAddressController's call).</summary>
        ClusterConfigurationDto GetClusterConfiguration(int cloudPlatformId, string cloudPlatformType);
    }
}
