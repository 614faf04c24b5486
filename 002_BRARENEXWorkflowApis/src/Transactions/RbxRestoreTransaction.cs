using System;
using System.Linq;
using System.Net;
using BRARENEX.Workflow.Apis.Models.Rbx;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Website;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Restores: a website's folder is restored from one of its backups (the zips RbxBackupTransaction
    /// makes in the backups folder beside the websites' folders), unzipped over it on its web server.
    /// </summary>
    public class RbxRestoreTransaction : HostingTransactionBase, IRbxRestoreTransaction
    {
        public IWebsitesTransaction WebsitesTransaction { get; set; }

        public RbxRestoreTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>A whole server is not restored here (its backups are the websites'): refused.</summary>
        public StatusDto RestoreServer(RbxRestoreServerDto inputDto) => Status(HttpStatusCode.NotImplemented, "a server is restored website by website");

        /// <summary>The backup named, else the website's newest, is unzipped into the folder that holds the website's.</summary>
        public StatusDto RestoreWebsite(int websiteId, WebsiteRestoreDto websiteRestoreDto)
        {
            var website = WebsitesTransaction.GetWebsiteDetails(websiteId);
            if (website == null)
                return Status(HttpStatusCode.NotFound, "no website " + websiteId);
            var path = website.Path.TrimEnd('/', '\\');
            var separator = path.Contains("\\") ? "\\" : "/";
            var parent = path.Substring(0, Math.Max(path.LastIndexOfAny(new[] { '/', '\\' }), 0));
            using (var io = Endpoints.GetIOEndpoint(Convert.ToInt32(website.ServerId)))
            {
                var backups = (io.GetAllFilesAndFolders(parent + separator + "backups").Items ?? new System.Collections.Generic.List<Common.Provisioning.Dtos.IO.FileFolderPDto>())
                    .Where(x => x.Name.StartsWith(website.SystemUserName + "_") && (websiteRestoreDto?.BackupFile == null || x.Name == websiteRestoreDto.BackupFile))
                    .OrderByDescending(x => x.Name).FirstOrDefault();
                if (backups == null)
                    return Status(HttpStatusCode.NotFound, "the website has no such backup");
                var copy = parent + separator + backups.Name;
                var copied = io.CopyObjects(new[] { backups.FullPath }, parent);
                if (!copied.IsSucceed)
                    return FromAgent(new StatusDto(), copied, "restore");
                var unzipped = io.UnzipFile(copy);
                io.DeleteObject(copy);
                return FromAgent(new StatusDto(), unzipped, "website restored from " + backups.Name);
            }
        }
    }
}
