/*
 * Forwards server information, system-service control, process lookup, resource usage and restart
 * requests to a remote ServerInfoService client. ConnectTo is the only assignment of the client,
 * and the other methods call it directly, so any call before ConnectTo throws
 * NullReferenceException. The service-control methods each take and return a SystemServicePDto.
 * All results and exceptions come back unchanged, and Dispose passes the client to
 * AgentConnection.Release.
 */
using System;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.ServerInfo;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Provisioning.Endpoints.ServerInfoService;

namespace BRARENEX.Provisioning.Endpoints.Windows
{
    /// <summary>
    /// Server-information endpoint for a Windows server: each operation calls the agent's IServerInfoService.
    /// </summary>
    public class WinServerInfoEndpoint : IServerInfoEndpoint, IDisposable
    {
        /// <summary>
        /// Null until ConnectTo runs; Dispose leaves the field set.
        /// </summary>
        ServerInfoServiceClient _client;

        /// <summary>
        /// Keeps the existing client whenever NeedsNew returns false, so a changed serviceDetail
        /// takes effect only once the old client needs replacing.
        /// </summary>
        public void ConnectTo(ServiceDetailDto serviceDetail)
        {
            if (AgentConnection.NeedsNew(_client))
                _client = new ServerInfoServiceClient(AgentConnection.Binding(), AgentConnection.Address(serviceDetail, "ServerInfoService"));
        }

        /// <summary>
        /// Sends a ServerInfoPDto as input and returns the client's ServerInfoPDto; the input
        /// object itself is not changed here.
        /// </summary>
        public ServerInfoPDto GetServerInfo(ServerInfoPDto serverInfo)
        {
            return _client.GetServerInfo(serverInfo);
        }

        public SystemServicesPDto GetAllSystemServices()
        {
            return _client.GetAllSystemServices();
        }

        /// <summary>
        /// Stop, start, pause, continue and restart all send the DTO and return the client's
        /// SystemServicePDto. SetServiceStatus below has the same shape.
        /// </summary>
        public SystemServicePDto StopSystemServices(SystemServicePDto serviceStatusInfo)
        {
            return _client.StopSystemServices(serviceStatusInfo);
        }

        public SystemServicePDto StartSystemServices(SystemServicePDto serviceStatusInfo)
        {
            return _client.StartSystemServices(serviceStatusInfo);
        }

        public SystemServicePDto PauseSystemServices(SystemServicePDto serviceStatusInfo)
        {
            return _client.PauseSystemServices(serviceStatusInfo);
        }

        public SystemServicePDto ContinueSystemServices(SystemServicePDto serviceStatusInfo)
        {
            return _client.ContinueSystemServices(serviceStatusInfo);
        }

        public SystemServicePDto RestartSystemServices(SystemServicePDto serviceStatusInfo)
        {
            return _client.RestartSystemServices(serviceStatusInfo);
        }

        public SystemServicePDto SetServiceStatus(SystemServicePDto serviceStatusInfo)
        {
            return _client.SetServiceStatus(serviceStatusInfo);
        }

        /// <summary>
        /// The application pool is named by a plain string; no DTO wraps it.
        /// </summary>
        public ProcessInfoPDto GetAppPoolProcessInfo(string applicationPool)
        {
            return _client.GetAppPoolProcessInfo(applicationPool);
        }

        public string GetInstallerPath()
        {
            return _client.GetInstallerPath();
        }

        /// <summary>
        /// The path and both independent flags go to the client unchanged, and the summary DTO
        /// comes back as received.
        /// </summary>
        public RbxServerSummaryPDto RbxAnalyzeWebServer(string backupPath, bool webEnabled, bool databaseEnabled)
        {
            return _client.RbxAnalyzeWebServer(backupPath, webEnabled, databaseEnabled);
        }

        /// <summary>
        /// The parameter has the same name as the method. It is passed through as the only
        /// argument, and the client's bool is returned.
        /// </summary>
        public bool SetSSUPDate(string SetSSUPDate)
        {
            return _client.SetSSUPDate(SetSSUPDate);
        }

        public RamSummaryPDto GetRamUsageSummary()
        {
            return _client.GetRamUsageSummary();
        }

        public SystemSummaryPDto GetProcessorUsageSummary()
        {
            return _client.GetProcessorUsageSummary();
        }

        public SystemPDto GetServerSummary()
        {
            return _client.GetServerSummary();
        }

        /// <summary>
        /// Sends the restart request and returns the client's StatusPDto. This method does not wait
        /// for the server, reconnect or replace the client afterwards.
        /// </summary>
        public StatusPDto RestartServer()
        {
            return _client.RestartServer();
        }

        public SystemMoniterPDto GetLastUpdateDateTime()
        {
            return _client.GetLastUpdateDateTime();
        }

        public void Dispose()
        {
            AgentConnection.Release(_client);
        }
    }
}
