using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Workflow.Apis.Models.ServerInfo;
using BRARENEX.Workflow.Apis.Models.Servers;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Contract for obtaining provisioning endpoints of each server role, looked up by IP, by id or
    /// from a ServerDto.
    /// </summary>
    public interface IEndpointsTransaction
    {
        /// <summary>The licence service (LicenseTransaction).</summary>
        ILicenseEndpoint LicenseEndpoint { get; }

        IVirtualizationEndpoint GetVirtualizationEndpoint(string serverIp);

        /// <summary>
        /// isRemote defaults to true here, but the server info overloads below default it to false,
        /// so omitting it gives different behaviour per endpoint kind.
        /// </summary>
        IVirtualizationEndpoint GetVirtualizationEndpoint(int serverId, bool isRemote = true);

        /// <summary>
        /// Get Virtualization endpoint by passing server details
        /// </summary>
        IVirtualizationEndpoint GetVirtualizationEndpoint(ServerDto serverDetails);

        /// <summary>The agent of a failover cluster at its address, signed into with the cluster's administrator.</summary>
        IVirtualizationEndpoint GetFailoverClusterEndpoint(string clusterIp, string userName, string password);

        /// <summary>
        /// Get IO Endpoint
        /// </summary>
        IIOEndpoint GetIOEndpoint(string serverIp, string userName = "", string userPasword = "");

        /// <summary>
        /// Get IO Endpoint
        /// </summary>
        IIOEndpoint GetIOEndpoint(int serverId);

        /// <summary>
        /// Overload with an explicit isRemote; the single-argument version above does not take this
        /// flag.
        /// </summary>
        IIOEndpoint GetIOEndpoint(int serverId, bool isRemote);

        /// <summary>
        /// Get IO endpoint by passing server details
        /// </summary>
        IIOEndpoint GetIOEndpoint(ServerDto serverDetails);

        /// <summary>
        /// Get Ftp Endpoint for a particular server by passing server id
        /// </summary>
        IFtpServerEndpoint GetFtpEndpoint(int serverId);

        /// <summary>
        /// Get databases endpoint
        /// </summary>
        IDatabasesEndpoint GetDatabasesEndpoint(string serverIp);

        /// <summary>
        /// Overload without isRemote; a separate overload below takes the flag explicitly.
        /// </summary>
        IDatabasesEndpoint GetDatabasesEndpoint(int serverId);

        /// <summary>
        /// Get databases endpoint by server id
        /// </summary>
        IDatabasesEndpoint GetDatabasesEndpoint(int serverId, bool isRemote);

        /// <summary>
        /// Get Web Server Endpoint
        /// </summary>
        IWebServerEndpoint GetWebServerEndpoint(int serverId);

        /// <summary>
        /// Get Web Server Endpoint
        /// </summary>
        IWebServerEndpoint GetWebServerEndpoint(string serverIp);

        /// <summary>
        /// Exchange endpoint looked up by server IP.
        /// </summary>
        IExchangeServerEndpoint GetExchangeServerEndpoint(string serverIp);

        /// <summary>
        /// Get SharePoint server endpoint
        /// </summary>
        ISharePointServerEndpoint GetSharePointServerEndpoint(string serverIp);

        /// <summary>
        /// Get exchange endpoint by server details
        /// </summary>
        IExchangeServerEndpoint GetExchangeServerEndpoint(ServerDto serverDetails);

        /// <summary>
        /// Get Active Directory server role endpoint
        /// </summary>
        IActiveDirectoryEndpoint GetActiveDirectoryEndpoint(string serverIp, bool isRemote = true);

        /// <summary>
        /// Get active directory endpoint by server details
        /// </summary>
        IActiveDirectoryEndpoint GetActiveDirectoryEndpoint(ServerDto serverDetails);

        /// <summary>
        /// Get logging endpoint using Server IP
        /// </summary>
        ILoggingEndpoint GetLoggingEndpoint(string serverIp);

        /// <summary>
        /// Get logging endpoint by passing server details
        /// </summary>
        ILoggingEndpoint GetLoggingEndpoint(ServerDto serverDetails);

        /// <summary>
        /// Get Dns endpoint by ServerId
        /// </summary>
        IDnsServerEndpoint GetDnsServerEndpoint(int serverId);

        /// <summary>
        /// Get server info endpoint by server ip
        /// </summary>
        IServerInfoEndpoint GetServerInfoEndpoint(string serverIp, bool isRemote = false);

        /// <summary>
        /// Get Server info endpoint by Server id
        /// </summary>
        IServerInfoEndpoint GetServerInfoEndpoint(int serverId, bool isRemote = false);

        /// <summary>
        /// Get server info endpoint by Server Details
        /// </summary>
        IServerInfoEndpoint GetServerInfoEndpoint(ServerDto serverDetails);

        /// <summary>
        /// Get server info endpoint by server info details
        /// </summary>
        IServerInfoEndpoint GetServerInfoEndpoint(ServerInfoDto serverInfo);

        /// <summary>
        /// Mail Server Endpoint
        /// </summary>
        IMailServerEndpoint GetMailServerEndpoint(int serverId);

        /// <summary>
        /// Get Office365 endpoint
        /// </summary>
        IOffice365Endpoint GetOffice365Endpoint(string serverIp = "");

        /// <summary>The Exchange Online side of the organizations' Office 365 tenants (their public folders).</summary>
        Helpers.Office365ExchangeServer ExchangeServer { get; }

        /// <summary>
        /// Get Skype endpoint for a particular server
        /// </summary>
        ISkypeEndpoint GetSkypeEndpoint(string serverIp);

        /// <summary>
        /// Get Skype endpoint by server role 
        /// </summary>
        ISkypeEndpoint GetSkypeEndpoint(int serverRoleId, bool isRemote);

        /// <summary>
        /// Get Skype endpoint by server details
        /// </summary>
        ISkypeEndpoint GetSkypeEndpoint(ServerDto serverDetails);

        /// <summary>
        /// Get Skype endpoint
        /// </summary>
        ISkypeEndpoint GetSkypeEndpoint(int serverRoleId);

        /// <summary>
        /// Get cloud virtualization endpoint
        /// </summary>
        ICloudVirtualizationEndpoint GetCloudVirtualizationEndpoint();

        /// <summary>The location policies of the Skype servers of a location.</summary>
        SkypeLocationPolicyEndpoint SkypeLocationPolicyPolicy { get; }
    }
}
