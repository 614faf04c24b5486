/*
 * Performs file operations on a managed server through its file-system agent, an IIOEndpoint
 * fetched from EndpointsTransaction for each call by server id or IP. Changing operations go
 * through Do, which disposes the endpoint after its one call and maps the agent's StatusPDto to
 * 200, or to 400 with the agent's errors. Listings go through Read from the other part of the
 * class. Paths are built by trimming trailing separators and joining with the separator the base
 * path already uses. Deletions of several items stop at the first failure and return it, and
 * operations the agent cannot perform answer 501.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using BRARENEX.Common.FileTransfer;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.IO;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Workflow.Apis.Models.IO;
using BRARENEX.Workflow.Apis.Models.Rbx;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.WebsiteIO;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The first commit's file operations of IIOTransaction (files, folders, zips, backup folders),
    /// each carried out on the server's file-system agent (IIOEndpoint). A path is a full path on
    /// that server; a failure answers 400 with the agent's errors.
    /// </summary>
    public partial class IOTransaction
    {
        public FileFoldersDto GetSubFoldersStructure(FileFolderSearchDto fileFolderDto)
        {
            var all = Read(fileFolderDto.ServerId, x => x.GetAllFilesAndFolders(fileFolderDto.Path));
            // Reuses the full listing and keeps only folders, so the agent does no filtering.
            all.FileFolders = all.FileFolders.Where(x => x.IsFolder).ToList();
            return all;
        }

        public FileFoldersDto GetRootFolders(FileFolderSearchDto fileFolderDto) => Read(fileFolderDto.ServerId, x => x.GetAllSystemDrives());

        public StatusDto CreateFile(IOOperationDto inputDto) => Do(inputDto.ServerId, x => x.WriteFile(inputDto.Path, new byte[0]));
        public StatusDto CreateFolder(IOOperationDto inputDto) => CreateFolder(inputDto.ServerId, inputDto.Path);
        public StatusDto CreateFolder(int serverId, string folderPath) => Do(serverId, x => x.CreateFolder(folderPath));
        public StatusDto RenameFile(RenameObjectDto inputDto) => Do(inputDto.ServerId, x => x.RenameObject(inputDto.Path, inputDto.NewName));
        public StatusDto RenameFolder(RenameObjectDto inputDto) => RenameFile(inputDto);
        public StatusDto DeleteFile(IOOperationDto inputDto) => DeleteFile(inputDto.ServerId, inputDto.Path);
        public StatusDto DeleteFile(int serverId, string filePath) => Do(serverId, x => x.DeleteObject(filePath));
        /// <summary>
        /// Folders are removed with the same agent DeleteObject call as files.
        /// </summary>
        public StatusDto DeleteFolder(IOOperationDto inputDto) => DeleteFile(inputDto.ServerId, inputDto.Path);
        public StatusDto DeleteFolder(int serverId, string path) => DeleteFile(serverId, path);

        /// <summary>Empties the folder: each of its files and folders is deleted, the folder stays.</summary>
        public StatusDto DeleteFolderListing(IOOperationDto inputDto)
        {
            var items = Read(inputDto.ServerId, x => x.GetAllFilesAndFolders(inputDto.Path)).FileFolders;
            // Select is lazy, so FirstOrDefault stops at the first failed deletion. For items a, b
            // and c where b fails, c is never deleted and b's status is returned. An empty folder,
            // or a run where every deletion succeeds, gives 200.
            return items.Select(i => DeleteFile(inputDto.ServerId, i.FullPath)).FirstOrDefault(s => !s.Success) ?? Status(HttpStatusCode.OK, null);
        }

        /// <summary>
        /// Follows the same stop-at-first-failure rule. Each path goes to DeleteFile with server id
        /// 0, and a null list gives 200.
        /// </summary>
        public StatusDto DeleteFiles(FilesDto inputDto) =>
            (inputDto.Files ?? new List<string>()).Select(f => DeleteFile(0, f)).FirstOrDefault(s => !s.Success) ?? Status(HttpStatusCode.OK, null);

        public StatusDto CheckExistence(int serverId, string path) => Exists(EndpointsTransaction.GetIOEndpoint(serverId), path);
        public StatusDto CheckExistence(string serverIp, string path) => Exists(EndpointsTransaction.GetIOEndpoint(serverIp), path);

        public StatusDto Zip(FilesZipDto inputDto) => Do(inputDto.ServerId, x => x.ZipObjects(inputDto.Paths, inputDto.Path));
        public StatusDto UnZip(IOOperationDto inputDto) => Do(inputDto.ServerId, x => x.UnzipFile(inputDto.Path));
        public StatusDto ZipFolder(int serverId, FolderZipDto inputDto) => Do(serverId, x => x.ZipObjects(new[] { inputDto.FolderPath }, inputDto.ZipPath));

        public FileContentOutDto GetFileContent(FileContentInputDto inputDto)
        {
            using (var io = EndpointsTransaction.GetIOEndpoint(inputDto.ServerId))
            {
                var content = io.ReadFile(inputDto.Path);
                // A null reply from the agent means no such file. Otherwise the bytes are decoded
                // as UTF-8 only.
                return content == null ? new FileContentOutDto { Code = "404", Message = "no such file" }
                    : new FileContentOutDto { Content = Encoding.UTF8.GetString(content), Code = "200", Success = true };
            }
        }

        public StatusDto SaveFileContent(FileContentInputDto inputDto) => WriteTextToFile(inputDto.ServerId, inputDto.Path, inputDto.Content);
        public StatusDto SaveBinaryFileContent(FileContentInputDto inputDto) => Do(inputDto.ServerId, x => x.WriteFile(inputDto.Path, inputDto.BinaryContent ?? new byte[0]));
        /// <summary>
        /// A null text writes an empty file.
        /// </summary>
        public StatusDto WriteTextToFile(int serverId, string filePath, string textToWrite) => Do(serverId, x => x.WriteFile(filePath, Encoding.UTF8.GetBytes(textToWrite ?? "")));

        public StatusDto CopyFile(WebsiteObjectCopyDto inputDto)
        {
            // Without a list of sources, the single FilePath is copied.
            var sources = inputDto.SourceVirtualPaths ?? new List<string> { inputDto.FilePath };
            var copied = Do(inputDto.ServerId, x => x.CopyObjects(sources.ToArray(), inputDto.NewPath));
            // Sources are deleted only after the whole copy succeeded. A failed deletion stops the
            // remaining ones, and its status replaces the copy's 200.
            return copied.Success && inputDto.DeleteAfterCopy ? sources.Select(s => DeleteFile(inputDto.ServerId, s)).FirstOrDefault(s => !s.Success) ?? copied : copied;
        }

        /// <summary>The file-system agent uploads nothing by FTP: answered 501.</summary>
        public StatusDto ZipAndUpload(int serverId, RbxFtpCredentialsDto ftpCredentials) => Status(HttpStatusCode.NotImplemented, "the server's file-system agent has no FTP upload");

        public StatusDto WaitForMySqlFileCreation(int serverId, string fullPath, string newPath, bool uncPath, bool overWrite, bool deleteAfterCopy)
        {
            // Existence is checked once; a missing file returns its 404 status and nothing is
            // copied.
            var exists = CheckExistence(serverId, fullPath);
            if (!exists.Success)
            {
                return exists;
            }
            // The copy target is the folder part of newPath, so D:\db\dump.sql gives D:\db.
            return CopyFile(new WebsiteObjectCopyDto { ServerId = serverId, FilePath = fullPath, NewPath = Parent(newPath), DeleteAfterCopy = deleteAfterCopy, Overwrite = overWrite });
        }

        public StatusDto RecurseCopyFolder(int serverId, string sourcePath, string targetPath, bool overWrite = false) => Do(serverId, x => x.CopyObjects(new[] { sourcePath }, targetPath));
        public StatusDto CopyWebspace(int serverId, RbxWebspaceDto inputDto) => RecurseCopyFolder(serverId, inputDto.SourcePath, inputDto.TargetPath, true);

        /// <summary>The first letter from D on that none of the server's drives holds.</summary>
        public string FindNextAvailableDriveLetter(int serverId)
        {
            // Takes each drive's first letter, upper-cased. A drive with no name contributes a
            // space, which matches no letter.
            var used = Read(serverId, x => x.GetAllSystemDrives()).FileFolders.Select(x => char.ToUpperInvariant((x.Name ?? " ")[0])).ToList();
            // Range('D', 23) yields D through Z. With drives C, D and E in use the answer is F;
            // when D to Z are all taken it is null.
            return Enumerable.Range('D', 23).Select(x => ((char)x).ToString()).FirstOrDefault(x => !used.Contains(x[0]));
        }

        /// <summary>The Temp folder of the server's first drive.</summary>
        public string GetTempPath(int serverId)
        {
            var drive = Read(serverId, x => x.GetAllSystemDrives()).FileFolders.FirstOrDefault()?.FullPath;
            // Joins with the drive's own separator, so a first drive C:\ gives C:\Temp. The result
            // is null when the agent lists no drives.
            return drive == null ? null : drive.TrimEnd('/', '\\') + Separator(drive) + "Temp";
        }

        /// <summary>Makes backupPath/roleName/backupType on the server.</summary>
        public RbxBackupFoldersDto CreateBackupFolders(int serverId, string roleName, string backupType, string backupPath)
        {
            // For backupPath D:\Backups\, role web and type full, the folder is
            // D:\Backups\web\full; the separator comes from backupPath.
            var folder = backupPath.TrimEnd('/', '\\') + Separator(backupPath) + roleName + Separator(backupPath) + backupType;
            var made = CreateFolder(serverId, folder);
            return new RbxBackupFoldersDto { BackupFolder = folder, Code = made.Code, Success = made.Success, Message = made.Message, Errors = made.Errors };
        }

        public RbxDirectoryInfoDto GetDirectoryInfo(int serverId, string directoryPath)
        {
            var items = Read(serverId, x => x.GetAllFilesAndFolders(directoryPath));
            // Exists only reflects whether the listing succeeded. A failed listing gives empty
            // file and folder lists with Read's 404 code.
            return new RbxDirectoryInfoDto
            {
                Path = directoryPath, Exists = items.Success, Code = items.Code, Success = items.Success, Message = items.Message,
                Files = items.FileFolders.Where(x => !x.IsFolder).Select(x => x.Name).ToList(),
                Folders = items.FileFolders.Where(x => x.IsFolder).Select(x => x.Name).ToList()
            };
        }

        /// <summary>Copies the zone's file (zoneName.dns) from the source folder into the target folder.</summary>
        public StatusDto CopyDnsFile(int serverId, string sourcePath, string targetpath, string zoneName, bool overWrite) =>
            Do(serverId, x => x.CopyObjects(new[] { sourcePath.TrimEnd('/', '\\') + Separator(sourcePath) + zoneName + ".dns" }, targetpath));

        public RbxRestoreServerDto CheckRbxBackupExistence(RbxBackupExistenceDto input)
        {
            // Checks only the type folder under the backup path, through the parent-folder listing
            // that CheckExistence uses.
            var path = input.BackupPath.TrimEnd('/', '\\') + Separator(input.BackupPath) + input.BackupType;
            var exists = CheckExistence(input.ServerId, path);
            return new RbxRestoreServerDto { ServerId = input.ServerId, BackupPath = input.BackupPath, BackupType = input.BackupType, Exists = exists.Success, Code = exists.Code, Success = exists.Success, Message = exists.Message };
        }

        public StatusDto CheckUncConnectivity(UncConnectivityDto input) => Do(input.ServerId, x => x.CheckUncConnectivity(input.UncPath, input.UserName, input.Password));
        public StatusDto CheckFtpConnectivity(FtpConnectivityDto input) => Do(input.ServerId, x => x.CheckFtpConnectivity(input.FtpServer, input.UserName, input.Password));

        /// <summary>Deletes what the backup folder (backupPath/backupType) holds that is older than purgeDays; FTP and UNC backups are not reached by the agent (501).</summary>
        public StatusDto PurgeBackups(int serverId, string backupType, string backupPath, int purgeDays, string ftpServer = "", string ftpLogin = "", string ftpPassword = "", string uncUserName = "", string uncUserPassword = "")
        {
            // If any FTP server is given, the answer is 501 from ZipAndUpload and the local folder
            // is not touched.
            if (!string.IsNullOrEmpty(ftpServer))
            {
                return ZipAndUpload(serverId, null);
            }
            var folder = backupPath.TrimEnd('/', '\\') + Separator(backupPath) + backupType;
            // Only direct entries of the folder are compared by LastModified with the local clock.
            // With purgeDays 30, entries last changed more than 30 days ago are deleted, and a
            // folder goes with everything it holds.
            var old = Read(serverId, x => x.GetAllFilesAndFolders(folder)).FileFolders.Where(x => x.LastModified < DateTime.Now.AddDays(-purgeDays));
            return old.Select(x => DeleteFile(serverId, x.FullPath)).FirstOrDefault(s => !s.Success) ?? Status(HttpStatusCode.OK, null);
        }

        public StatusDto DownloadFile(FileTransferDto inputDto) => Do(inputDto.ServerId, x => x.CopyObjects(new[] { inputDto.Path }, inputDto.TargetPath));

        /// <summary>The webspace folder a web server backup file was taken from: the folder that holds it.</summary>
        public string GetOldWebspacePath(int serverId, string webserverBackupFilePath) => Parent(webserverBackupFilePath);

        /// <summary>The backup's description (backupPath/backupType/rbx.xml) as the server holds it.</summary>
        public RbxXmlDto GetRbxXmlData(int serverId, string backupPath, string backupType)
        {
            // Reads the file through GetFileContent, so a missing file gives a 404 result with a
            // null Xml.
            var content = GetFileContent(new FileContentInputDto { ServerId = serverId, Path = backupPath.TrimEnd('/', '\\') + Separator(backupPath) + backupType + Separator(backupPath) + "rbx.xml" });
            return new RbxXmlDto { Xml = content.Content, Code = content.Code, Success = content.Success, Message = content.Message };
        }

        /// <summary>A file of the machine the API runs on.</summary>
        public XmlFileDataDto ReadXmlFile(string fiePath) => File.Exists(fiePath)
            ? new XmlFileDataDto { Content = File.ReadAllText(fiePath), Code = "200", Success = true }
            : new XmlFileDataDto { Code = "404", Message = "no such file" };

        /// <summary>
        /// Grants the user a Modify access rule on the path, on the agent found by the web server's
        /// IP rather than by id.
        /// </summary>
        public StatusDto SetWSPermissoions(WsPermissionDto inputDto) =>
            Do(EndpointsTransaction.GetIOEndpoint(inputDto.WebServerIp), x => x.SetAccessRule(inputDto.Path, inputDto.Username, "Modify", true));

        /// <summary>
        /// Sends the web server's agent a request of WebsitesController: the application pool's
        /// process information (the request names the pool). The SSL requests are texts of a format
        /// this code does not hold (their tags' values are not in it): refused (501).
        /// </summary>
        public StatusDto InvokeIoOperation(string hostname, BRARENEX.Workflow.Constants.Helpers.WindowsServerHelper socketState, int userId, int serverId, string request,
            BRARENEX.Workflow.Constants.AmazonOperationList operation, bool wait = false)
        {
            // Every operation except application pool process information answers 501 before any
            // endpoint is opened.
            if (operation != BRARENEX.Workflow.Constants.AmazonOperationList.GetApplicationPoolProcessInformation)
                return Status(HttpStatusCode.NotImplemented, "the request format of " + operation + " is not held here");
            using (var webServer = EndpointsTransaction.GetWebServerEndpoint(serverId))
            {
                // A null reply for the named pool answers 404. Any other reply answers 200, and
                // its content is not passed on.
                return webServer.GetApplicationPoolProcessInfo(request) == null ? Status(HttpStatusCode.NotFound, "no application pool " + request) : Status(HttpStatusCode.OK, null);
            }
        }

        private StatusDto Do(int serverId, Func<IIOEndpoint, StatusPDto> work) => Do(EndpointsTransaction.GetIOEndpoint(serverId), work);

        private static StatusDto Do(IIOEndpoint endpoint, Func<IIOEndpoint, StatusPDto> work)
        {
            using (endpoint)
            {
                var answer = work(endpoint);
                // A null answer counts as a refusal, and the 400 then carries no errors.
                return answer != null && answer.IsSucceed ? Status(HttpStatusCode.OK, null)
                    : new StatusDto { Code = "400", Message = "the server refused", Errors = answer?.Errors };
            }
        }

        private static StatusDto Exists(IIOEndpoint endpoint, string path)
        {
            using (endpoint)
            {
                // Lists the parent and compares names without case: C:\Sites\App gives parent
                // C:\Sites and name App, so C:\Sites\app also counts as existing.
                var parent = Parent(path);
                var name = path.TrimEnd('/', '\\').Substring(parent.Length).TrimStart('/', '\\');
                var found = (endpoint.GetAllFilesAndFolders(parent).Items ?? new List<FileFolderPDto>()).Any(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
                return found ? Status(HttpStatusCode.OK, null) : Status(HttpStatusCode.NotFound, "no such file or folder: " + path);
            }
        }

        private static string Parent(string path)
        {
            var trimmed = (path ?? "").TrimEnd('/', '\\');
            // Cuts at the last slash or backslash after trailing ones are trimmed, so C:\a\b\
            // gives C:\a. A null path, or one with no separator, gives an empty string.
            return trimmed.Substring(0, Math.Max(trimmed.LastIndexOfAny(new[] { '/', '\\' }), 0));
        }

        /// <summary>
        /// Any backslash in the path selects a backslash; otherwise a forward slash is used.
        /// </summary>
        private static string Separator(string path) => (path ?? "").Contains("\\") ? "\\" : "/";
    }
}
