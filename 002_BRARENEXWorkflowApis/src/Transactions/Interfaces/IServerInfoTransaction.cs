/*
 * Declares server information and control: server and system details, Windows services on a server
 * and their control, the install path, RBX backup analysis and server licence records. Services
 * are started, stopped, paused, continued, restarted or given a start mode. Service control comes
 * in two forms: by service name and serverIp returning StatusDto, and by cacheToken and serverIp
 * returning nothing.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Rbx;
using BRARENEX.Workflow.Apis.Models.ServerInfo;
using BRARENEX.Workflow.Apis.Models.Servers;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IServerInfoTransaction
    {
        ServerInfoDto GetServerInfo(ServerInfoDto serverInfo);

        /// <summary>
        /// isRemote is false when omitted.
        /// </summary>
        ServerInfoDto GetServerInfoForService(ServerInfoDto serverInfo, bool isRemote = false);

        SystemInfoDto GetSystemInformation();

        SystemServicesDto GetAllsystemServices(string serverIp);

        StatusDto StartSystemServices(string serviceName, string serverIp);

        StatusDto StopSystemServices(string serviceName, string serverIp);

        StatusDto PauseSystemServices(string serviceName, string serverIp);

        StatusDto ContinueSystemServices(string serviceName, string serverIp);

        StatusDto RestartSystemServices(string serviceName, string serverIp);

        /// <summary>
        /// The start mode is an int startupValue here; the cacheToken forms use three separate
        /// members, Manual, Automatic and Disable, instead.
        /// </summary>
        StatusDto SetServiceStatus(string serviceName, string serverIp, int startupValue);

        /// <summary>
        /// GetInstallPath is overloaded on an int serverId and a string serverIp.
        /// </summary>
        SystemInfoDto GetInstallPath(int serverId);

        SystemInfoDto GetInstallPath(string serverIp);

        RbxServerSummaryDto AnalyzeRbxServer(RbxBackupPathsDto backupPathsDto);

        ServerInfoDto GetServerSessionInformation(string cacheToken, SessionInformation sessionInformation);

        List<SystemServiceDto> GetAllSystemServices(string cacheToken, string serverIp);

        void StartSystemService(string cacheToken, string serverIp, UpdateSystemServiceDto serviceInfo);

        void StopSystemService(string cacheToken, string serverIp, UpdateSystemServiceDto serviceInfo);

        void PauseSystemService(string cacheToken, string serverIp, UpdateSystemServiceDto serviceInfo);

        void ContinueSystemService(string cacheToken, string serverIp, UpdateSystemServiceDto serviceInfo);

        void RestartSystemService(string cacheToken, string serverIp, UpdateSystemServiceDto serviceInfo);

        void SetServiceStatusManual(string cacheToken, string serverIp, string serviceName);

        void SetServiceStatusAutomatic(string cacheToken, string serverIp, string serviceName);

        void SetServiceStatusDisable(string cacheToken, string serverIp, string serviceName);
    
        /// <summary>
        /// A server with its licence: the local provisioning server, or one named by its id, IP or
        /// licence GUID, or by its licence group's GUID; null when there is none.
        /// </summary>
        ServerDto GetServerInformation();

        /// <summary>
        /// withLicensingDetail is false when omitted.
        /// </summary>
        ServerDto GetServerInformation(string server, bool withLicensingDetail = false);

        ServerDto GetServerInformationByGroupGuid(string groupGuid);

        /// <summary>Keeps the server's licence members; null when the server is not recorded.</summary>
        ServerDto SaveServerInformation(ServerDto serverDto, bool syncGroup = true);

        /// <summary>
        /// Licence updates by serverId, for the blocked state, the key and the feature list, each
        /// returning nothing.
        /// </summary>
        void UpdateLicenseStatus(int serverId, bool isBlocked);

        void UpdateLicenseKey(int serverId, string licenseKey);

        void UpdateLicenseFeatures(int serverId, List<string> features);

        StatusDto DeleteServer(int serverId);

        // As ServicesController calls them
        StatusDto SyncReseller();
        /// <summary>
        /// Like SyncReseller, it takes no input and reports through StatusDto.
        /// </summary>
        StatusDto SyncServerDetails();
    }
}
