/*
 * Declares file-system operations on a server, mostly named by an integer id. They browse folders;
 * create, rename, copy, zip and delete files and folders; and read and save file contents. They
 * also back the Rbx backup and restore helpers for webspaces, DNS files and MySQL files, and check
 * UNC and FTP connectivity. Most calls report a StatusDto, and several operations come in two
 * forms, one taking a DTO and one taking a server id and path.
 */
using BRARENEX.Common.FileTransfer;
using BRARENEX.Workflow.Apis.Models.Shared;
using System.Management;
using BRARENEX.Workflow.Apis.Models.IO;
using BRARENEX.Workflow.Apis.Models.Rbx;
using BRARENEX.Workflow.Apis.Models.WebsiteIO;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public partial interface IIOTransaction
    {
        FileFoldersDto GetSubFoldersStructure(FileFolderSearchDto fileFolderDto);
        FileFoldersDto GetRootFolders(FileFolderSearchDto fileFolderDto);

        StatusDto CreateFile(IOOperationDto inputDto);
        StatusDto CreateFolder(IOOperationDto inputDto);
        StatusDto RenameFile(RenameObjectDto inputDto);
        StatusDto RenameFolder(RenameObjectDto inputDto);

        StatusDto DeleteFile(IOOperationDto inputDto);
        StatusDto DeleteFile(int serverId, string filePath);
        /// <summary>
        /// A second overload below takes the server as a string IP; an int first argument binds
        /// here, a string binds there.
        /// </summary>
        StatusDto CheckExistence(int serverId, string path);

        StatusDto DeleteFolder(IOOperationDto inputDto);
        StatusDto DeleteFolder(int serverId, string path);
        StatusDto DeleteFolderListing(IOOperationDto inputDto);

        StatusDto Zip(FilesZipDto inputDto);
        StatusDto UnZip(IOOperationDto inputDto);

        FileContentOutDto GetFileContent(FileContentInputDto inputDto);
       
        StatusDto SaveFileContent(FileContentInputDto inputDto);
        StatusDto SaveBinaryFileContent(FileContentInputDto inputDto);

        StatusDto ZipFolder(int serverId, FolderZipDto inputDto);
        StatusDto WriteTextToFile(int serverId, string filePath, string textToWrite);
        /// <summary>
        /// Overload of CreateFolder(IOOperationDto) above that takes a server id and folder path
        /// directly.
        /// </summary>
        StatusDto CreateFolder(int serverId, string folderPath);
        StatusDto CopyFile(WebsiteObjectCopyDto inputDto);

        StatusDto ZipAndUpload(int serverId, RbxFtpCredentialsDto ftpCredentials);

        /// <summary>
        /// All four flags are required here, unlike RecurseCopyFolder, where overWrite is optional.
        /// </summary>
        StatusDto WaitForMySqlFileCreation(int serverId, string fullPath, string newPath, bool uncPath, bool overWrite, bool deleteAfterCopy);

        /// <summary>
        /// A call that omits overWrite leaves it false.
        /// </summary>
        StatusDto RecurseCopyFolder(int serverId, string sourcePath, string targetPath, bool overWrite = false);

        StatusDto CopyWebspace(int serverId, RbxWebspaceDto inputDto);

        string FindNextAvailableDriveLetter(int serverId);
        string GetTempPath(int serverId);

        RbxBackupFoldersDto CreateBackupFolders(int serverId, string roleName, string backupType, string backupPath);

        RbxDirectoryInfoDto GetDirectoryInfo(int serverId, string directoryPath);

        StatusDto CopyDnsFile(int serverId, string sourcePath, string targetpath, string zoneName, bool overWrite);

        RbxRestoreServerDto CheckRbxBackupExistence(RbxBackupExistenceDto input);

        StatusDto CheckUncConnectivity(UncConnectivityDto input);
        StatusDto CheckFtpConnectivity(FtpConnectivityDto input);
        /// <summary>
        /// Only serverId, backupType, backupPath and purgeDays are required; the FTP and UNC
        /// credentials default to empty strings, so a call that omits them passes empty values.
        /// </summary>
        StatusDto PurgeBackups(int serverId, string backupType, string backupPath, int purgeDays, string ftpServer = "", string ftpLogin="", string ftpPassword="", string uncUserName = "", string uncUserPassword = "");
        StatusDto DownloadFile(FileTransferDto inputDto);
        string GetOldWebspacePath(int serverId, string webserverBackupFilePath);
        RbxXmlDto GetRbxXmlData(int serverId, string backupPath, string backupType);

        /// <summary>
        /// Takes only a path, with no server id, unlike the server-scoped readers here.
        /// </summary>
        XmlFileDataDto ReadXmlFile(string fiePath);

        StatusDto CheckExistence(string serverIp, string path);

        StatusDto SetWSPermissoions(WsPermissionDto inputDto);

        StatusDto DeleteFiles(FilesDto inputDto);

    }
}
