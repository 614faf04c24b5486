using BRARENEX.Web.Models.CustomerSettings;
namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Contract for dedicated server and load balancer settings, with DTOs from the web models
    /// namespace.
    /// </summary>
    public interface ICustomerSettingTransaction
    {
        /// <summary>
        /// Saving by server and saving by user both take the plural settings DTO and return a
        /// single setting.
        /// </summary>
        DedicatedServerSettingDto SaveDedicatedServerSettingByServer(DedicatedServerSettingsDto dedicatedServerSetting );

        DedicatedServerSettingDto SaveDedicatedServerSettingByUser(DedicatedServerSettingsDto dedicatedServerSetting);

        DedicatedServerSettingsDto GetAllDedicatedServerSettings(DedicatedServerSettingsDto dedicatedServerSettings);

        // As CustomerSettingsController calls them: the id of the route fills the settings' own.
        DedicatedServerSettingDto SaveDedicatedServerSettingByServer(int serverId, DedicatedServerSettingsDto dedicatedServerSetting);
        DedicatedServerSettingDto SaveDedicatedServerSettingByUser(int userId, DedicatedServerSettingsDto dedicatedServerSetting);
        DedicatedServerSettingsDto GetDedicatedServerSettingsByServer(int serverId);
        DedicatedServerSettingsDto GetDedicatedServerSettingsByUser(int userId);

        LoadBalancerSettingDto SaveLoadBalancerSetting(LoadBalancerSettingDto loadBalancerSetting);

        /// <summary>
        /// Load balancer settings are looked up per user.
        /// </summary>
        LoadBalancerSettingDto GetLoadBalancerSettings(int userId);
    
        /// <summary>The certificates of the server roles given.</summary>
        System.Collections.Generic.IEnumerable<BRARENEX.Workflow.Apis.Models.Exchange.CertificateDto> GetCertificates(System.Collections.Generic.List<int> serverRoleIds);
    }
}
