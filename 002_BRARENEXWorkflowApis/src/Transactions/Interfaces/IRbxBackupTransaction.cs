using BRARENEX.Workflow.Apis.Models.Servers;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Website;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Contract for running server and website backups.
    /// </summary>
    public interface IRbxBackupTransaction
    {
        StatusDto PerformServerBackup(ServerDto serverDetails);

        StatusDto BackupWebsite(WebsiteDto websiteDetails);
    }
}
