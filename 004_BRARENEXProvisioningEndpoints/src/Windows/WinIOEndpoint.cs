/*
 * Forwards file-system requests to a remote IOService client: listings, drives, reads and writes,
 * copying, zipping, access rules and connectivity checks. ConnectTo is the only method that
 * assigns the client, and every other method calls it directly, so any call made first throws
 * NullReferenceException. Paths, credentials and flags pass through exactly as given, with no
 * checks here. Results and exceptions come back unchanged. Dispose passes the client to
 * AgentConnection.Release.
 */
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
        /// <summary>
        /// Null until the first ConnectTo, and still set after Dispose.
        /// </summary>
        IOServiceClient _client;

        public void ConnectTo(ServiceDetailDto serviceDetail)
        {
            // While NeedsNew returns false the current client is reused, so a second ConnectTo
            // with a different serviceDetail keeps the old address.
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

        /// <summary>
        /// The user name and password go to the client as plain parameters. Nothing here stores,
        /// checks or masks them; FTP connectivity below works the same way.
        /// </summary>
        public StatusPDto CheckUncConnectivity(string uncPath, string userName, string password)
        {
            return _client.CheckUncConnectivity(uncPath, userName, password);
        }

        public StatusPDto CheckFtpConnectivity(string ftpServer, string userName, string password)
        {
            return _client.CheckFtpConnectivity(ftpServer, userName, password);
        }

        /// <summary>
        /// The whole file comes back as one byte array from a single call. Nothing here splits or
        /// streams it, and WriteFile sends content the same way.
        /// </summary>
        public byte[] ReadFile(string path)
        {
            return _client.ReadFile(path);
        }

        public StatusPDto WriteFile(string path, byte[] content)
        {
            return _client.WriteFile(path, content);
        }

        public StatusPDto CreateFolder(string path)
        {
            return _client.CreateFolder(path);
        }

        public StatusPDto RenameObject(string path, string newName)
        {
            return _client.RenameObject(path, newName);
        }

        public StatusPDto DeleteObject(string path)
        {
            return _client.DeleteObject(path);
        }

        /// <summary>
        /// All paths go in one call with one target, so the only outcome the caller sees is the
        /// single StatusPDto. ZipObjects has the same shape.
        /// </summary>
        public StatusPDto CopyObjects(string[] paths, string targetFolder)
        {
            return _client.CopyObjects(paths, targetFolder);
        }

        public StatusPDto ZipObjects(string[] paths, string zipPath)
        {
            return _client.ZipObjects(paths, zipPath);
        }

        public StatusPDto UnzipFile(string zipPath)
        {
            return _client.UnzipFile(zipPath);
        }

        public StatusPDto SetAccessRule(string path, string user, string permission, bool recursive)
        {
            return _client.SetAccessRule(path, user, permission, recursive);
        }

        /// <summary>
        /// Returns the client's bool directly rather than a StatusPDto, so a failed check and a
        /// denied permission are not told apart here.
        /// </summary>
        public bool HasAccess(string path, string user, string permission)
        {
            return _client.HasAccess(path, user, permission);
        }

        public void Dispose()
        {
            AgentConnection.Release(_client);
        }
    }
}
