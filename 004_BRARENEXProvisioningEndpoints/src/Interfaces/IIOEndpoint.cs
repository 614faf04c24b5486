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

        // The websites' files (the API's file manager): read, written and changed on the server.

        byte[] ReadFile(string path);

        StatusPDto WriteFile(string path, byte[] content);

        StatusPDto CreateFolder(string path);

        StatusPDto RenameObject(string path, string newName);

        StatusPDto DeleteObject(string path);

        StatusPDto CopyObjects(string[] paths, string targetFolder);

        StatusPDto ZipObjects(string[] paths, string zipPath);

        StatusPDto UnzipFile(string zipPath);

        StatusPDto SetAccessRule(string path, string user, string permission, bool recursive);

        /// <summary>Whether the user holds the permission on the path.</summary>
        bool HasAccess(string path, string user, string permission);
    }
}
