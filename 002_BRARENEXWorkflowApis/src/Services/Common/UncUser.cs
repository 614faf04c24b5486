/*
 * Does file work on a server's disk by path through that server's IO endpoint: listing, writing,
 * reading, renaming, zipping, copying, deleting and access rules. Every call goes through On,
 * which opens the endpoint for the server id, runs one operation and disposes the endpoint. On
 * turns a service fault into an ApiException. Calls that answer with a status pass it to Done,
 * which throws an ApiException carrying the agent's errors when the status is missing or failed. A
 * void method that returns normally has therefore succeeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.IO;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Workflow.Apis.Exceptions;
using BRARENEX.Workflow.Apis.Transactions;

namespace BRARENEX.Workflow.Services.Common.Dto.Common
{
    /// <summary>A file or folder of a server (Extension is null for a folder).</summary>
    public class FileInformation
    {
        public string Name { get; set; }
        public string Path { get; set; }
        public string Extension { get; set; }
        public long Size { get; set; }
        public DateTime LastModified { get; set; }
    }

    public class UncFilesResponse
    {
        public List<FileInformation> FileInfoList { get; set; }
    }

    /// <summary>
    /// The account the web servers' shares are reached with (the impersonated administrator), and
    /// the file work on a server's share by physical path: it is done by the server's file-system
    /// agent (IIOEndpoint). What the agent refuses is the caller's mistake (ApiException, 400).
    /// </summary>
    public class UncUser
    {
        public string Username { get; set; }
        public string Password { get; set; }

        public UncFilesResponse GetFilesFromUncPathByServerId(string path, int serverId)
        {
            // A null item list from the agent gives an empty file list rather than an error.
            var items = On(serverId, x => x.GetAllFilesAndFolders(path)).Items ?? new List<FileFolderPDto>();
            // Folders get a null Extension. For a file, Extension is the name's extension with its
            // dot, such as ".txt" for "a.txt".
            return new UncFilesResponse
            {
                FileInfoList = items.Select(x => new FileInformation
                {
                    Name = x.Name, Path = x.FullPath, Size = x.Size, LastModified = x.LastModified,
                    Extension = x.IsFolder ? null : System.IO.Path.GetExtension(x.Name)
                }).ToList()
            };
        }

        /// <summary>
        /// Trailing slashes of either kind are trimmed before a backslash and the name are
        /// appended, so "D:\site\" and "D:\site" both give "D:\site\a.txt".
        /// </summary>
        public void AddFileInUncPathByServerId(string folderPath, string fileName, byte[] bytes, int serverId) =>
            Done(On(serverId, x => x.WriteFile(folderPath.TrimEnd('\\', '/') + "\\" + fileName, bytes)));

        public void CreateDirectoryInUncPathByServerId(string path, int serverId) => Done(On(serverId, x => x.CreateFolder(path)));

        /// <summary>
        /// Reading has no status to check, so only a service fault turns into an error here.
        /// </summary>
        public byte[] ReadBytesFromUncPathByIdServerId(string path, int serverId) => On(serverId, x => x.ReadFile(path));

        public void RenameObjectInUncPathByIdServerId(string path, string newName, int serverId) => Done(On(serverId, x => x.RenameObject(path, newName)));

        /// <summary>
        /// A null path list is passed on to the agent as null.
        /// </summary>
        public void ZipFilesInUncPath(IEnumerable<string> paths, string zipPath, int serverId) => Done(On(serverId, x => x.ZipObjects(paths?.ToArray(), zipPath)));

        public void UnzipFileInUncPath(string zipPath, int serverId) => Done(On(serverId, x => x.UnzipFile(zipPath)));

        public void DeleteFileObjectInUncPath(string path, int serverId) => Done(On(serverId, x => x.DeleteObject(path)));

        public void DeleteMultipleFileObjectInUncPath(IEnumerable<string> paths, int serverId)
        {
            // Each path is deleted in its own call with its own endpoint. The first failure
            // throws, so later paths stay undeleted while earlier ones remain deleted. A null list
            // deletes nothing.
            foreach (var path in paths ?? Enumerable.Empty<string>())
                DeleteFileObjectInUncPath(path, serverId);
        }

        public void CopyFilesInUncPath(IEnumerable<string> paths, string targetFolder, int serverId) => Done(On(serverId, x => x.CopyObjects(paths?.ToArray(), targetFolder)));

        /// <summary>True when the user does not hold the permission on the path.</summary>
        public bool GetUnauthorizedAccessFileObjectInUncPathByIdServerIdAndPermissions(string path, string user, string permission, int serverId) =>
            !On(serverId, x => x.HasAccess(path, user, permission));

        public void SetAclPermissionForDirectoryAndSubInUncPath(string path, string user, string permission, bool recursive, int serverId) =>
            Done(On(serverId, x => x.SetAccessRule(path, user, permission, recursive)));

        /// <summary>
        /// Opens a new endpoint for every call and disposes it when the work returns or throws.
        /// Only a FaultException becomes an ApiException with its message; any other exception
        /// passes through unchanged.
        /// </summary>
        private static T On<T>(int serverId, Func<IIOEndpoint, T> work)
        {
            try
            {
                using (var endpoint = new EndpointsTransaction().GetIOEndpoint(serverId))
                {
                    return work(endpoint);
                }
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new ApiException(ex.Message, true);
            }
        }

        private static void Done(StatusPDto status)
        {
            // A null status means the agent gave no answer, so a fixed text takes the place of its
            // errors. Otherwise the agent's errors are joined with spaces.
            if (status == null || !status.IsSucceed)
                throw new ApiException(string.Join(" ", status?.Errors ?? new List<string> { "The server did not answer." }), true);
        }
    }
}
