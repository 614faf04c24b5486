using System;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.IO;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Provisioning.Endpoints.IOService;

namespace BRARENEX.Provisioning.Endpoints.Windows
{
    /// <summary>
    /// File-system endpoint for a Windows server: each operation calls the agent's IIOService.
    /// </summary>
    public class WinIOEndpoint : IIOEndpoint, IDisposable
    {
        IOServiceClient _client;

        public void ConnectTo(ServiceDetailDto serviceDetail)
        {
            if (AgentConnection.NeedsNew(_client))
                _client = new IOServiceClient(AgentConnection.Binding(), AgentConnection.Address(serviceDetail, "IOService"));
        }

        public FileFoldersPDto GetAllFilesAndFolders(string path)
        {
            return _client.GetAllFilesAndFolders(path);
        }

        public FileFoldersPDto GetAllSystemDrives()
        {
            return _client.GetAllSystemDrives();
        }

        public StatusPDto CheckUncConnectivity(string uncPath, string userName, string password)
        {
            return _client.CheckUncConnectivity(uncPath, userName, password);
        }

        public StatusPDto CheckFtpConnectivity(string ftpServer, string userName, string password)
        {
            return _client.CheckFtpConnectivity(ftpServer, userName, password);
        }

        public void Dispose()
        {
            AgentConnection.Release(_client);
        }
    }
}
