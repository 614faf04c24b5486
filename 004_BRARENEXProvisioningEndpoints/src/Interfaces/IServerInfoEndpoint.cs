/*
 * Declares a disposable contract for a server endpoint that reads server, service, process,
 * memory, processor and update information and acts on system services and on the server itself.
 * ConnectTo is the only member taking a ServiceDetailDto; the others take a PDto, strings, bools
 * or nothing.
 */
using System;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.ServerInfo;

namespace BRARENEX.Provisioning.Endpoints.Interfaces
{
    public interface IServerInfoEndpoint : IDisposable
    {
        void ConnectTo(ServiceDetailDto serviceDetail);
        
        ServerInfoPDto GetServerInfo(ServerInfoPDto serverInfo);
        SystemServicesPDto GetAllSystemServices();

        /// <summary>
        /// All six service actions down to SetServiceStatus take and return a SystemServicePDto.
        /// </summary>
        SystemServicePDto StopSystemServices(SystemServicePDto serviceStatusInfo);
        SystemServicePDto StartSystemServices(SystemServicePDto serviceStatusInfo);
        SystemServicePDto PauseSystemServices(SystemServicePDto serviceStatusInfo);
        SystemServicePDto ContinueSystemServices(SystemServicePDto serviceStatusInfo);
        SystemServicePDto RestartSystemServices(SystemServicePDto serviceStatusInfo);
        SystemServicePDto SetServiceStatus(SystemServicePDto serviceStatusInfo);

        ProcessInfoPDto GetAppPoolProcessInfo(string applicationPool);

        string GetInstallerPath();
        RbxServerSummaryPDto RbxAnalyzeWebServer(string backupPath, bool webEnabled, bool databaseEnabled);
        bool SetSSUPDate(string SetSSUPDate);

        RamSummaryPDto GetRamUsageSummary();
        SystemSummaryPDto GetProcessorUsageSummary();
        SystemPDto GetServerSummary();
        StatusPDto RestartServer();
        SystemMoniterPDto GetLastUpdateDateTime();
    }
}
