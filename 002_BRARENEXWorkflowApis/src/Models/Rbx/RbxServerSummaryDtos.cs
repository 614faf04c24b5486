using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Rbx
{
    /// <summary>The server and backup path a backup analysis looks at, and what it covers.</summary>
    public class RbxBackupPathsDto
    {
        public string ServerIp { get; set; }
        public string BackupPath { get; set; }
        public bool WebEnabled { get; set; }
        public bool DatabaseEnabled { get; set; }
    }

    public class RbxServerSummaryDto : StatusDto
    {
        public string BackupPath { get; set; }
    }
}
