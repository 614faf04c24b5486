/*
 * Carries the inputs and answers of backup and restore work. These are a backup path and type per
 * server, whether a backup exists, FTP credentials with a source path, the source and target paths
 * of a webspace, a backup folder, a directory listing and raw XML. Types that derive from
 * StatusDto carry a status beside their data.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Rbx
{
    // The backup and restore DTOs that IIOTransaction and IRbxRestoreTransaction name.

    public class RbxRestoreServerDto : StatusDto
    {
        public int ServerId { get; set; }
        public string BackupPath { get; set; }
        public string BackupType { get; set; }
        public bool Exists { get; set; }
    }

    /// <summary>
    /// Holds the same three fields as RbxRestoreServerDto, without Exists and without a status.
    /// </summary>
    public class RbxBackupExistenceDto
    {
        public int ServerId { get; set; }
        public string BackupPath { get; set; }
        public string BackupType { get; set; }
    }

    public class RbxFtpCredentialsDto
    {
        public string FtpServer { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string SourcePath { get; set; }
    }

    public class RbxWebspaceDto
    {
        public string SourcePath { get; set; }
        public string TargetPath { get; set; }
    }

    public class RbxBackupFoldersDto : StatusDto
    {
        public string BackupFolder { get; set; }
    }

    public class RbxDirectoryInfoDto : StatusDto
    {
        public string Path { get; set; }
        public bool Exists { get; set; }
        /// <summary>
        /// Files and Folders have no initializer, so both are null until set.
        /// </summary>
        public List<string> Files { get; set; }
        public List<string> Folders { get; set; }
    }

    public class RbxXmlDto : StatusDto
    {
        public string Xml { get; set; }
    }
}
