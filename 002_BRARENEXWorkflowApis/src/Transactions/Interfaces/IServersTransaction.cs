using BRARENEX.Workflow.Apis.Models.Roles;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Models.ServerInfo;
using BRARENEX.Workflow.Apis.Models.Servers;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Contract for servers, their roles, credentials and summaries.
    /// </summary>
    public interface IServersTransaction
    {
        /// <summary>
        /// Licensing detail is included by default here but excluded by default in
        /// GetServerDetails.
        /// </summary>
        ServersDto GetAllServers(ServersSearchDto server, bool withLicensingDetail = true);

        /// <summary>Every server (GetAllServers with no search).</summary>
        ServersDto GetServers();

        DownServersDto GetAllDownServers();

        ServerDto GetServerDetails(int serverId, bool withLicensingDetail = false);

        /// <summary>
        /// The server with its credential of the given binding and remote-PowerShell role.
        /// </summary>
        /// <summary>As CustomerSettingsController and WebsiteIOController call it: GetServerDetails for the acting user.</summary>
        ServerDto GetServerById(int serverId, int apiUserId = 0);

        ServerDto GetServerDetailsByServerId(int serverId, string bindingName, bool isRemote);

        ServerDto AddUpdateServer(ServerDto server);

        StatusDto DeleteServer(int serverId, int apiUserId);

        /// <summary>
        /// roleName defaults to empty and clusterEnabled to false.
        /// </summary>
        RolesDto GetRolesNew(string rolesType, string roleName = "", bool clusterEnabled = false);

        /// <summary>
        /// roleId 0 and configuredOnly false are the defaults; flag defaults to empty.
        /// </summary>
        ServerRolesDto GetAllServerRoles(int serverId, int roleId = 0, bool configuredOnly = false, string flag = "");

        StatusDto DeleteServerRole(int serverId, int roleId, int apiUserId);

        /// <summary>
        /// roleId and roleName are passed beside the DTO rather than inside it.
        /// </summary>
        ServerRoleDto AddUpdateServerRole(ServerRoleDto serverRole, int roleId, string roleName);

        ServerRoleDto GetServerRoleDetails(int serverId, int roleId);

        /// <summary>
        /// Overload that finds the role by its server role id instead of server and role ids.
        /// </summary>
        ServerRoleDto GetServerRoleDetails(int serverRoleId);

        /// <summary>The network of the server's IP pool (IpAddressController's subnet check).</summary>
        ServerAddressInformationDto GetServerAddressInformation(int serverId, ApiUserContext apiUser);

        /// <summary>The first server holding the role, null when none does.</summary>
        ServerRoleDto GetServerRoleBy(int roleId);

        StatusDto UpdateServerCredentials(ServerUpdateDto updateServerDto);

        string GetRoleNameByRoleId(int userId, int roleId);

        StatusDto UpdateServerInfo(ServerUpdateDto updateServerDto);

        ServersDto LoadBalancerServersList(ServersSearchDto server, bool manualLoadBalancing);

        DotNetFrameworkVersionsDto GetDotNetFrameworkVersions(int serverId);

        ServerRolesStatsListDto ListStats(StatsSearchDto statsSearchDto);

        ServersDto RbxServersList();

        RamSummaryDto GetRamUsageSummary(int serverId);

        SystemSummaryDto GetProcessorUsageSummary(int serverId);

        SystemDto GetServerSummary(int serverId);

        StatusDto RestartServer(int serverId);

        ExchangeNetworkSharedPathDto GetNetworkSharedPathDetails(int serverRoleId);

        ServersDto GetAllLicenseExpiredServers();

        SystemMoniteringDto GetSystemMoniteringDetails();

        /// <summary>
        /// The server of the IP (the local provisioning server when it is empty) with its
        /// remote-desktop account.
        /// </summary>
        RdpServerDto GetRdpServer(string cacheToken, string serverIp);
    
        /// <summary>The Exchange mailbox server roles of a server (of roleName when given).</summary>
        System.Collections.Generic.List<BRARENEX.Workflow.Apis.Models.ServerResourcesReport.MailboxServerDto> GetMailboxServers(string roleName, int serverId);

        /// <summary>The mailbox databases of a mailbox server role.</summary>
        System.Collections.Generic.List<string> GetExchangeServerMailboxList(int mailboxServerId);

        /// <summary>The site of the registrar pool of a Skype server role; null when it cannot be read.</summary>
        Models.Skype.SkypeRegistrarPoolSiteDto GetServerSite(int serverRoleId);

        /// <summary>The servers that serve the organization's mail (those holding its server role).</summary>
        Models.Servers.Inputs.EssentialsServersDto GetEssentialsServers(Models.Servers.Inputs.EssentialsInput essentialsInput);

        // As O365OrganizationsController calls them
        ServerRoleDto GetServerRoleById(int serverRoleId);
        string GetMicrosoftOfficeScriptExeUrl(int serverId, int serverRoleId);
        Models.Office365.O365IntegrationDetailsDto GetO365EnterpriseConfigAccessibleForApiUser(string identity, string organizationCode, BRARENEX.Common.Constants.GetOrganizationIntegrationUrlRequiredFor requiredFor, BRARENEX.Common.Constants.ServerRoleType roleType);
        /// <summary>A Skype registrar pool (a Skype server role) and the organization of its first SIP domain; null when no SIP domain is on it.</summary>
        Models.Servers.Api_Pool GetPoolFromPoolId(int poolId);

        // The servers as resources of the websites (WebsitesController): a website's web server
        // with the role it was given and what its agent holds.
        ServerResourceDto GetServerDetailsByWebsiteId(int websiteId, string action);
        ServerResourceDto GetServerDetailsForSharedSslByWebsiteId(int websiteId, string action);
        ServerResourceDto GetServerDetailsWithoutClaimsCheck(int? serverId);
        ServerResourceDto GetServerModuleById(int serverId);
        ServerResourceDto GetServerResourceDetails(int serverId);
        /// <summary>The state a server's web agent holds (T: WindowsServerHelper); null when the server is not known.</summary>
        T GetServerSocketState<T>(int serverId) where T : class;
        void MergeSocketState<T>(ResourceRecordDto resourceRecord, string socketState);
        ServerResourceDto GetServersByResource(int serverId, string resourceType, int ownerId, int userId);
        /// <summary>The web server holding the website of that id (imported or not); null when there is none.</summary>
        ServerResourceDto GetTargetServerResourceByWebsiteId(int websiteId, int apiUserId);
        ServerResourceDto GetTargetServerRoleResourceByWebsiteId(int websiteId);
        IpAddressRecordDto GetIPAddressRecordDetails(int ipAddressRecordId);
        bool IsValidIPAddress(int ipAddressId, int ownerId);
        void ReleaseIpAddress(IpAddressRecordDto ipAddress);
        bool RemoveWebsiteFromServersResources(Models.Website.WebsiteDto website, int userId, ServerResourceDto server);
        void SaveResourceChanges(ResourceRecordDto resourceRecord);
        void TransferWebsite(Models.Website.WebsiteDto website, ServerResourceDto destination, int userId);
        bool ValidateMaxVirtualDirectories(ServerResourceDto server);
        bool ValidateMaxVirtualDirectories(DatacenterDetailsDto datacenter);
        bool ValidateServerCapacity(ServerResourceDto server);
        // As ServicesController (the scheduled services) calls them
        System.Collections.Generic.List<ServerDto> GetVmsForResourceSync();
        System.Collections.Generic.List<ServiceResourceUsageDto> GetServicesResourceUsage(System.Collections.Generic.List<int> virtualMachineIds);
        void SetServicesResourceUsage(System.Collections.Generic.List<ServiceResourceUsageDto> usage);
        ServerDto GetServer(int serverId);
        System.Collections.Generic.List<ServerWebsiteStatsDto> GetServerWebsiteStatsRequestStats();
        void UpdateWebAssesmentStats();
        StatusDto CalculateVmResourceStats();
        // The Office 365 sync's servers (Office365ServicesTransaction).
        Models.Organization.ServerResourceDetailsDto GetServerDetailsById(int serverId);
        Models.Organization.ServerResourceDetailsDto GetProvisionedServer(int resourceTypeId);
    }
}
