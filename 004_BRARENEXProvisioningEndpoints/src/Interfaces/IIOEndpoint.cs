using System;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.IO;

namespace BRARENEX.Provisioning.Endpoints.Interfaces
{
    /// <summary>
    /// Contract for a connector to file and folder operations on a server, handed out by the API's
    /// IEndpointsTransaction: browsing its folders and drives, and whether it reaches a share or an
    /// FTP server.
    /// </summary>
    public interface IIOEndpoint : IDisposable
    {
        void ConnectTo(ServiceDetailDto serviceDetail);

        FileFoldersPDto GetAllFilesAndFolders(string path);

        FileFoldersPDto GetAllSystemDrives();

        StatusPDto CheckUncConnectivity(string uncPath, string userName, string password);

        StatusPDto CheckFtpConnectivity(string ftpServer, string userName, string password);
    }
}
