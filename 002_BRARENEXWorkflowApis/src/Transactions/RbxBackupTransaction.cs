using System;
using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Servers;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Website;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Backups of websites: a website's folder is zipped on its web server, through the server's
    /// file-system agent, into the backups folder beside the websites' folders
    /// (backups/{system user}_{UTC time}.zip). A server backup backs up each website it hosts.
    /// </summary>
    public class RbxBackupTransaction : HostingTransactionBase, IRbxBackupTransaction
    {
        public RbxBackupTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public StatusDto PerformServerBackup(ServerDto serverDetails)
        {
            var websites = new UnitOfWork().Repository<Website>().Where(x => x.ServerId == serverDetails.Id && !x.LogicallyDeleted).ToList();
            var failed = websites.Select(x => BackupWebsite(WebsitesTransaction.ToDto(x))).Where(x => !x.Success).Select(x => x.Message).ToList();
            return failed.Any() ? Status(HttpStatusCode.BadRequest, "some websites were not backed up", failed)
                : Status(HttpStatusCode.OK, websites.Count + " websites backed up");
        }

        /// <summary>Backs up the recorded server's websites; a server that is not recorded is refused (404).</summary>
        public StatusDto ProcessPendingBackupRequests(int serverId)
        {
            var server = new UnitOfWork().Repository<Server>().FirstOrDefault(x => x.Id == serverId);
            return server == null ? Status(HttpStatusCode.NotFound, "server " + serverId + " not found") : PerformServerBackup(new ServerDto { Id = server.Id, Name = server.Name, Ip = server.Ip });
        }

        /// <summary>No off-site backup server is provisioned here: the made machine's backups are its host's.</summary>
        public System.Threading.Tasks.Task<StatusDto> CreateOffsiteBackupServerAsync(int serverId, bool isDefaultTimeInterval = false) =>
            System.Threading.Tasks.Task.FromResult(Status(HttpStatusCode.NotImplemented, "no off-site backup server is provisioned for " + serverId));

        public StatusDto BackupWebsite(WebsiteDto websiteDetails)
        {
            if (string.IsNullOrEmpty(websiteDetails?.Path))
            {
                return Status(HttpStatusCode.BadRequest, "the website has no folder");
            }
            var path = websiteDetails.Path.TrimEnd('/', '\\');
            var separator = path.Contains("\\") ? "\\" : "/";
            var backups = path.Substring(0, Math.Max(path.LastIndexOfAny(new[] { '/', '\\' }), 0)) + separator + "backups";
            var zip = backups + separator + websiteDetails.SystemUserName + "_" + DateTime.UtcNow.ToString("yyyyMMddHHmmss") + ".zip";
            using (var io = Endpoints.GetIOEndpoint(Convert.ToInt32(websiteDetails.ServerId)))
            {
                io.CreateFolder(backups);
                return FromAgent(new StatusDto(), io.ZipObjects(new[] { path }, zip), "website backed up to " + zip);
            }
        }
    }
}
