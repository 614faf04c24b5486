/*
 * Reads the panel's websites into DTOs and runs three scheduled jobs against the web servers'
 * agents. A website move is a queued operation whose JSON Data carries the state between jobs.
 * ProcessWebsiteMove copies the folder, repoints the website and records SourceServerId.
 * DeleteMovedWebsite later removes the old copy and records SourceDeleted, so the two jobs must
 * run in that order. RenewAllAutomatedSsl opens one web-server endpoint per server and renews only
 * the automated certificates that belong to that server's websites. Each job keeps going past a
 * failing item and answers BadGateway with the failures listed when any item failed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.Common.Provisioning.Dtos.WebServer;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Website;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The websites of the panel (Website rows), each hosted on the web server its role runs on;
    /// the work on that server goes through its agent (IWebServerEndpoint).
    /// </summary>
    public partial class WebsitesTransaction : HostingTransactionBase, IWebsitesTransaction
    {
        public WebsitesTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>
        /// Answers null when no row has the id; otherwise the DTO is wrapped by Status with OK and
        /// no message.
        /// </summary>
        public WebsiteDto GetWebsiteDetails(int websiteId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var website = new UnitOfWork().Repository<Website>().FirstOrDefault(x => x.Id == websiteId);
                scope.Complete();
                return website == null ? null : Status(ToDto(website), HttpStatusCode.OK, null);
            }
        }

        /// <summary>
        /// Returns the raw Website row, or null when the id is unknown; each call opens and
        /// completes its own scope, which the jobs below rely on when they look up a website by id.
        /// </summary>
        public Website GetEntityById(int websiteId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var website = new UnitOfWork().Repository<Website>().FirstOrDefault(x => x.Id == websiteId);
                scope.Complete();
                return website;
            }
        }

        /// <summary>
        /// Fills the DTO from the row plus three lookups: owner and server names, the host-header
        /// bindings (only ParkedDomain rows flagged IsHostHeader) and the names of the website's
        /// FTP users. SetupCompleted is true for every status except NotImported.
        /// </summary>
        internal static WebsiteDto ToDto(Website x)
        {
            var bindings = new UnitOfWork().Repository<ParkedDomain>().Where(b => b.WebsiteId == x.Id && b.IsHostHeader).ToList();
            return new WebsiteDto
            {
                WebsiteId = x.Id, DisplayName = x.DisplayName, DomainName = x.DomainName, OwnerId = x.OwnerId, OwnerName = UserName(x.OwnerId),
                ServerId = x.ServerId.ToString(), ServerName = ServerName(x.ServerId), ServerRoleId = x.ServerRoleId, IpAddress = x.IpAddress, Path = x.Path,
                SystemUserName = x.SystemUserName, SysUserPassword = x.SysUserPassword, State = x.State, StatusId = x.StatusId, CreatedDate = x.CreatedDate,
                Notes = x.Notes, WebsiteTagId = x.WebsiteTagId, SetupCompleted = x.StatusId != (int)BRARENEX.Workflow.Constants.WebsiteStatus.NotImported,
                HostHeaders = bindings.Select(b => new Models.WebsiteDns.HostHeaderDto { HostHeaderId = b.Id, WebsiteId = b.WebsiteId, HostHeaderName = b.Name }).ToList(),
                FtpUsers = new UnitOfWork().Repository<FtpUser>().Where(f => f.WebsiteId == x.Id).Select(f => f.UserName).ToList()
            };
        }

        #region As ServicesController (the scheduled services) calls them

        /// <summary>
        /// Each queued website move (MOVE_WEBSITE, Data {"WebsiteId":..,"TargetServerId":..}): the website's folder
        /// is copied to the target server's websites folder through its file-system agent and the website recorded
        /// there; the server it left is noted in the operation's Data (SourceServerId) until its copy is deleted.
        /// </summary>
        public Models.Shared.StatusDto ProcessWebsiteMove()
        {
            var uow = new UnitOfWork();
            // Only operations still Queued are picked up; each one is set to Completed or Failed
            // below, so an operation is never processed twice.
            var operations = uow.Repository<QueuedOperation>().Where(x => x.OperationTypeId == (int)Common.Constants.OperationTypes.MOVE_WEBSITE && x.StatusId == (int)Common.Constants.QueuedOperationStatus.Queued).ToList();
            var failed = new System.Collections.Generic.List<string>();
            foreach (var operation in operations)
            {
                // A null Data parses as an empty object, so the missing WebsiteId and
                // TargetServerId read as 0 and the operation fails as naming no website or server.
                var move = Newtonsoft.Json.Linq.JObject.Parse(operation.Data ?? "{}");
                var website = GetEntityById((int?)move["WebsiteId"] ?? 0);
                var target = (int?)move["TargetServerId"] ?? 0;
                string error = website == null || target == 0 ? "the move names no website or server" : null;
                if (error == null)
                {
                    // Takes the parent of the website folder as the copy destination. For example,
                    // "C:\sites\site1\" trims to "C:\sites\site1", whose last backslash is at
                    // index 8, giving "C:\sites". A path with no separator gives -1, which
                    // Math.Max turns into 0 and so an empty folder.
                    var folder = website.Path.Substring(0, Math.Max(website.Path.TrimEnd('/', '\\').LastIndexOfAny(new[] { '/', '\\' }), 0));
                    using (var io = Endpoints.GetIOEndpoint(target))
                    {
                        var copied = io.CopyObjects(new[] { website.Path }, folder);
                        error = copied.IsSucceed ? null : string.Join("; ", copied.Errors);
                    }
                }
                // The result is saved on both success and failure, so a failed move leaves the
                // Queued state for good and gets a log line.
                using (var scope = new UnitOfWorkScope())
                {
                    var work = new UnitOfWork();
                    if (error == null)
                    {
                        // The old server id has to be written into Data before ServerId is
                        // overwritten on the next lines; DeleteMovedWebsite uses it to find the
                        // copy to delete.
                        move["SourceServerId"] = website.ServerId;
                        operation.Data = move.ToString(Newtonsoft.Json.Formatting.None);
                        website.ServerId = target;
                        work.Repository<Website>().Update(website);
                    }
                    operation.StatusId = (int)(error == null ? Common.Constants.QueuedOperationStatus.Completed : Common.Constants.QueuedOperationStatus.Failed);
                    // Appends rather than replaces, so the log keeps one UTC-stamped line per run,
                    // holding either the error or "moved".
                    operation.Log += DateTime.UtcNow.ToString("u") + " " + (error ?? "moved") + Environment.NewLine;
                    work.Repository<QueuedOperation>().Update(operation);
                    scope.Complete();
                }
                if (error != null)
                {
                    failed.Add(operation.Id + ": " + error);
                }
            }
            // For example, 3 operations with 1 failure give BadGateway with "2 of 3 website(s)
            // moved" and that failure's "id: error" entry.
            return Status(failed.Count == 0 ? HttpStatusCode.OK : HttpStatusCode.BadGateway, (operations.Count - failed.Count) + " of " + operations.Count + " website(s) moved", failed);
        }

        /// <summary>Deletes the folder each moved website left on its former server (SourceDeleted is then noted).</summary>
        public Models.Shared.StatusDto DeleteMovedWebsite()
        {
            var uow = new UnitOfWork();
            // Picks completed moves that recorded a source server and have not yet been marked
            // SourceDeleted. The filter runs in memory after ToList because Data has to be parsed
            // as JSON.
            var moves = uow.Repository<QueuedOperation>().Where(x => x.OperationTypeId == (int)Common.Constants.OperationTypes.MOVE_WEBSITE && x.StatusId == (int)Common.Constants.QueuedOperationStatus.Completed).ToList()
                .Select(x => new { Operation = x, Move = Newtonsoft.Json.Linq.JObject.Parse(x.Data ?? "{}") }).Where(x => x.Move["SourceServerId"] != null && x.Move["SourceDeleted"] == null).ToList();
            var failed = new System.Collections.Generic.List<string>();
            foreach (var moved in moves)
            {
                var website = GetEntityById((int?)moved.Move["WebsiteId"] ?? 0);
                // When the website row is gone, nothing is deleted, but the move is still marked
                // below so it is not picked up again.
                if (website != null)
                {
                    using (var io = Endpoints.GetIOEndpoint((int)moved.Move["SourceServerId"]))
                    {
                        var deleted = io.DeleteObject(website.Path);
                        if (!deleted.IsSucceed)
                        {
                            failed.Add(website.DomainName + ": " + string.Join("; ", deleted.Errors));
                            // Skips the marking, so a failed deletion is tried again on the next
                            // run.
                            continue;
                        }
                    }
                }
                using (var scope = new UnitOfWorkScope())
                {
                    moved.Move["SourceDeleted"] = true;
                    moved.Operation.Data = moved.Move.ToString(Newtonsoft.Json.Formatting.None);
                    new UnitOfWork().Repository<QueuedOperation>().Update(moved.Operation);
                    scope.Complete();
                }
            }
            return Status(failed.Count == 0 ? HttpStatusCode.OK : HttpStatusCode.BadGateway, (moves.Count - failed.Count) + " moved website(s) deleted from their former server", failed);
        }

        /// <summary>
        /// The automated (Let's Encrypt) certificates that the web servers hold for the panel's websites and that expire
        /// within daysBefore days, each renewed by its web server; the answer names the sites renewed.
        /// </summary>
        public Models.Shared.StatusDto RenewAllAutomatedSsl(int daysBefore)
        {
            // Ids of all known servers; websites whose ServerId is not among them are left out.
            var servers = new UnitOfWork().Repository<Server>().Select(x => x.Id).ToList();
            var websites = new UnitOfWork().Repository<Website>().Where(x => x.StatusId != (int)BRARENEX.Workflow.Constants.WebsiteStatus.NotImported && !x.LogicallyDeleted && servers.Contains(x.ServerId)).ToList();
            var renewed = new List<string>();
            var failed = new List<string>();
            // One endpoint per server, reused for every certificate of that server. A null
            // settings answer counts as no certificates.
            foreach (var server in websites.GroupBy(x => x.ServerId))
                using (var webServer = Endpoints.GetWebServerEndpoint(server.Key))
                    foreach (var certificate in (webServer.GetLetsencryptSettings(new WebServerInputPDto())?.Certificates ?? new List<DedicatedSslPDto>())
                        .Where(x => x.Automated && x.ExpiryDate <= DateTime.UtcNow.AddDays(daysBefore) && server.Any(w => string.Equals(w.DisplayName, x.SiteName, StringComparison.OrdinalIgnoreCase))))
                    {
                        // A null refusal counts as renewed. A certificate is renewed when it is
                        // automated, expires within daysBefore days (with 30, one expiring in 20
                        // days qualifies and one in 40 does not) and its SiteName matches,
                        // ignoring case, the DisplayName of a website on that server.
                        var refusal = Refusal(webServer.RenewAutomatedSslCertificates(new AutomatedSslPDto { SiteName = certificate.SiteName }));
                        if (refusal == null) renewed.Add(certificate.SiteName);
                        else failed.Add(certificate.SiteName + ": " + refusal);
                    }
            // The message names the renewed sites; failures go in the list as "site: refusal" and
            // turn the status into BadGateway.
            return Status(failed.Count == 0 ? HttpStatusCode.OK : HttpStatusCode.BadGateway,
                renewed.Count + " automated certificate(s) expiring within " + daysBefore + " days renewed" + (renewed.Count > 0 ? ": " + string.Join(", ", renewed) : ""), failed);
        }

        #endregion
    }
}
