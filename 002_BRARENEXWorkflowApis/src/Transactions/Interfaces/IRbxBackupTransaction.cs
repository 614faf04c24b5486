/*
 * Declares backups of a whole server from ServerDto and of one website from WebsiteDto, processing
 * a server's pending requests, and creating an offsite backup server.
 */
using BRARENEX.Workflow.Apis.Models.Servers;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Website;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IRbxBackupTransaction
    {
        StatusDto PerformServerBackup(ServerDto serverDetails);

        StatusDto BackupWebsite(WebsiteDto websiteDetails);

        // As ServicesController calls them
        StatusDto ProcessPendingBackupRequests(int serverId);

        /// <summary>
        /// Asynchronous, returning a Task; isDefaultTimeInterval is false when omitted.
        /// </summary>
        System.Threading.Tasks.Task<StatusDto> CreateOffsiteBackupServerAsync(int serverId, bool isDefaultTimeInterval = false);
    }
}
