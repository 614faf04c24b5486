/*
 * Keeps the panel's website rows in step with the web servers and sends site work to each site's
 * web server agent. Listing system websites first calls RecordSystemWebsites, which asks each web
 * server for its sites and adds NotImported rows for those no row holds. It then pages those rows;
 * Migrate later gives a row its owner and makes it active or stopped. Site operations open an
 * endpoint by the row's server id and address the site by its DisplayName. Check turns any
 * unsuccessful answer into an ApiException carrying the errors, and row edits go through Change,
 * one scope per edit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.WebServer;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Workflow.Apis.Exceptions;
using BRARENEX.Workflow.Apis.Models.Servers;
using BRARENEX.Workflow.Apis.Models.Website;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Constants.Helpers;
using WebsiteStatus = BRARENEX.Workflow.Constants.WebsiteStatus;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The websites' own jobs (WebsitesController): a website is a site of a web server (a server
    /// given the WebServer role) that the panel imported. The sites of the web servers that the
    /// panel does not hold yet are recorded, without an owner, as not imported when they are
    /// listed (GET websites/system); importing one gives it its owner. The work on the site goes
    /// to its web server's agent (IWebServerEndpoint, by the site's name); a refusal answers 400.
    /// </summary>
    public partial class WebsitesTransaction
    {
        public IRbxBackupTransaction RbxBackupTransaction { get; set; }
        public IRbxRestoreTransaction RbxRestoreTransaction { get; set; }

        public WebsitesDto GetAllWebsites(WebsiteSearchDto websiteSearchDto)
        {
            // Convert.ToInt32 turns a null filter value into 0. NotImported and logically deleted
            // rows are always left out.
            var ownerId = Convert.ToInt32(websiteSearchDto.FilterValue("OwnerId"));
            var creator = websiteSearchDto.FilterValue("conditionalApiUserId");
            var query = new UnitOfWork().Repository<Website>().Where(x => x.OwnerId == ownerId && !x.LogicallyDeleted && x.StatusId != (int)WebsiteStatus.NotImported);
            if (creator != null)
            {
                // The optional conditionalApiUserId filter narrows the list to the websites that
                // user created.
                var creatorId = Convert.ToInt32(creator);
                query = query.Where(x => x.CreatedBy == creatorId);
            }
            return List(query, websiteSearchDto);
        }

        public WebsitesDto GetSystemWebsites(ImportWebsiteSearchDto websiteSearchDto)
        {
            // Recording runs on every listing, so this GET also writes rows. Only servers whose
            // agent answered are listed, so the rows of an unreachable server stay hidden until it
            // answers again.
            var servers = RecordSystemWebsites();
            return List(new UnitOfWork().Repository<Website>().Where(x => x.StatusId == (int)WebsiteStatus.NotImported && !x.LogicallyDeleted && servers.Contains(x.ServerId)), websiteSearchDto);
        }

        /// <summary>The not imported website of the id (filter WebsiteId) or site name (filter DisplayName) asked; null when there is none.</summary>
        public WebsiteDto GetSystemWebsiteDetails(ImportWebsiteSearchDto websiteSearchDto)
        {
            var id = websiteSearchDto.FilterValue("WebsiteId");
            var name = websiteSearchDto.FilterValue("DisplayName");
            // Listing here records new sites again before searching. The id is compared as text,
            // so a filter of "12" matches website 12 and a null id matches nothing. A name match
            // needs the DisplayName filter to be present.
            return GetSystemWebsites(new ImportWebsiteSearchDto()).Items.FirstOrDefault(x => x.WebsiteId.ToString() == id || (name != null && x.DisplayName == name));
        }

        /// <summary>
        /// True once a row with that id on that server has left the NotImported state, and that
        /// includes stopped or logically deleted rows.
        /// </summary>
        public bool IsWebSiteMigrated(int serverId, int websiteId) =>
            new UnitOfWork().Repository<Website>().Any(x => x.Id == websiteId && x.ServerId == serverId && x.StatusId != (int)WebsiteStatus.NotImported);

        /// <summary>The website becomes the owner's, running or stopped as its site is.</summary>
        public void Migrate(ServerResourceDto server, int serverId, int websiteId, int userId, int ownerId, string cname)
        {
            Change(websiteId, x =>
            {
                x.OwnerId = ownerId;
                x.CreatedBy = userId;
                x.CreatedDate = DateTime.Now;
                // The State stored when the site was listed decides the status: "Stopped" gives
                // Stopped, and anything else, null included, gives Active.
                x.StatusId = (int)(x.State == "Stopped" ? WebsiteStatus.Stopped : WebsiteStatus.Active);
            });
        }

        /// <summary>The website's row goes, with its bindings, FTP users and cron jobs.</summary>
        public bool DeleteWebsite(int websiteId, int userId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var website = uow.Repository<Website>().FirstOrDefault(x => x.Id == websiteId);
                if (website == null)
                    return false;
                // Parked domains, FTP users and cron jobs of the website are removed before its
                // own row, all in the one scope completed at the end. An unknown id returns false
                // and removes nothing.
                uow.Repository<ParkedDomain>().Where(x => x.WebsiteId == websiteId).ToList().ForEach(x => uow.Repository<ParkedDomain>().Delete(x));
                uow.Repository<FtpUser>().Where(x => x.WebsiteId == websiteId).ToList().ForEach(x => uow.Repository<FtpUser>().Delete(x));
                uow.Repository<CronJob>().Where(x => x.WebsiteId == websiteId).ToList().ForEach(x => uow.Repository<CronJob>().Delete(x));
                uow.Repository<Website>().Delete(website);
                scope.Complete();
                return true;
            }
        }

        /// <summary>The panel keeps no dedicated certificates of websites.</summary>
        public void DeleteWebsiteDedicatedSsl(int dedicatedSslId, int userId)
        {
        }

        /// <summary>The user's action on a website, in the audit log (module Websites).</summary>
        public void WriteToUserActionLog(int userId, string url, string action, string itemName, string message, string status)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // Action and message are joined into ActionName, so "Stop" with "done" is stored
                // as "Stop: done".
                new UnitOfWork().Repository<AuditLog>().Add(new AuditLog
                {
                    UserId = userId, UserName = UserName(userId), Module = "Websites", ActionName = action + ": " + message, ActionObjectName = itemName,
                    RequestUri = url, HttpResponseCode = status, DateAdded = DateTime.Now
                });
                scope.Complete();
            }
        }

        /// <summary>Whether the web server holds the website's site.</summary>
        public bool IsVDWithFilesExist(List<VirtualDirectoryElement> sites, int websiteId, bool checkFiles)
        {
            var website = GetEntityById(websiteId);
            // Site names are matched ignoring case. An unknown website id gives false.
            return website != null && sites.Any(x => string.Equals(x.SiteName, website.DisplayName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Only the website goes to the backup transaction. A status without Success throws through
        /// the StatusDto overload of Check, with its message and errors.
        /// </summary>
        public void DoWebsiteBackup(WebsiteDto website, ServerResourceDto server, StorageProviderDto storageProvider, List<VirtualDirectoryElement> sites) =>
            Check(RbxBackupTransaction.BackupWebsite(website));

        public void DoWebsiteRestore(WebsiteDto website, ServerResourceDto server, StorageProviderDto storageProvider, List<VirtualDirectoryElement> sites, WebsiteRestoreDto websiteRestoreDto) =>
            Check(RbxRestoreTransaction.RestoreWebsite(website.WebsiteId, websiteRestoreDto));

        /// <summary>
        /// Both StartSite and StopSite report true only when the web server, asked after the
        /// change, names the expected state.
        /// </summary>
        public bool StartSite(int websiteId, WebsiteDto website, ServerResourceDto server) => SetState(website, x => x.StartSite(Site(website)), "Started", WebsiteStatus.Active);

        public bool StopSite(int websiteId, WebsiteDto website, ServerResourceDto server) => SetState(website, x => x.StopSite(Site(website)), "Stopped", WebsiteStatus.Stopped);

        /// <summary>The site's state as its web server answers it after the change, kept on the row.</summary>
        private bool SetState(WebsiteDto website, Func<IWebServerEndpoint, StatusPDto> change, string state, WebsiteStatus status)
        {
            using (var webServer = WebServer(website))
            {
                // A refused change throws before the row is touched, so the stored state only
                // moves after the agent has accepted.
                Check(change(webServer));
                // The state is read back rather than assumed. Traced for StopSite: an answer of
                // "Stopped" stores Stopped and returns true; "Started" stores Active and returns
                // false. If the agent gives no state, "Stopped" is stored, yet false is returned
                // because now is null.
                var now = webServer.GetSiteStatus(new WebsiteStatePDto { SiteName = website.DisplayName })?.State;
                Change(website.WebsiteId, x =>
                {
                    x.State = now ?? state;
                    x.StatusId = (int)(x.State == "Stopped" ? WebsiteStatus.Stopped : WebsiteStatus.Active);
                });
                return now == state;
            }
        }

        /// <summary>
        /// Always throws an ApiException, whatever the input.
        /// </summary>
        public void TransferWebsite(WebsiteDto website, ServerResourceDto destination, int userId) =>
            throw new ApiException("A website is not moved between web servers here.", true);

        /// <summary>Statistics: the web server's statistics site of the website.</summary>
        public void EnableStats(int websiteId, WebsiteDto website, ServerResourceDto server)
        {
            // The statistics site is built from DisplayName, DomainName and every host header
            // name, and a refusal throws.
            using (var webServer = WebServer(website))
                Check(webServer.CreateStatsSite(Stats(website)));
        }

        public void DisableStats(int websiteId, WebsiteDto website, ServerResourceDto server)
        {
            using (var webServer = WebServer(website))
                Check(webServer.DeleteStatsSite(Stats(website)));
        }

        public HttpResponseMessage ViewStats(WebsiteDto website, ServerResourceDto server, out HttpResponseException responseException)
        {
            responseException = null;
            using (var webServer = WebServer(website))
            {
                // A null answer is reported through the out parameter as 400 and the method
                // returns null, so callers must check responseException before they use the
                // message.
                var info = webServer.GetStatsSiteInfo(Stats(website));
                if (info == null)
                {
                    responseException = new HttpResponseException(HttpStatusCode.BadRequest);
                    return null;
                }
                return new HttpResponseMessage(HttpStatusCode.OK) { Content = new ObjectContent<StatSiteInfoPDto>(info, new System.Net.Http.Formatting.JsonMediaTypeFormatter()) };
            }
        }

        /// <summary>The site's statistics on its web server, counting the website's domain and host headers.</summary>
        private static WebStatPDto Stats(WebsiteDto website) =>
            new WebStatPDto { SiteName = website.DisplayName, DomainName = website.DomainName, Aliases = website.HostHeaders.Select(x => x.HostHeaderName).ToList() };

        // The panel keeps no shared or dedicated certificates, IP address records or automated
        // (Let's Encrypt) certificates of websites: the certificate jobs ask the web server only
        // for what it holds (the site's binding requiring SSL, the site's certificate).
        public void AddSharedSsl(int websiteId, SslDto input, WebsiteDto website, ServerResourceDto server) => RequireSsl(website, true);

        /// <summary>
        /// Both shared-certificate calls ignore the SSL record. They only switch RequireSsl on or
        /// off through the agent's InstallSsl or UnInstallSsl.
        /// </summary>
        public void RemoveSharedSsl(int sslId, WebsiteDto website, ServerResourceDto server) => RequireSsl(website, false);

        /// <summary>The certificates the web server holds for the website's site.</summary>
        public IEnumerable<SslDto> GetAllSharedSslsByWebsiteId(int websiteId)
        {
            // Certificates come from the Certificates of the GetLetsencryptSettings answer. A null
            // answer or a null list gives an empty result.
            var website = GetWebsiteDetails(websiteId);
            using (var webServer = WebServer(website))
                return (webServer.GetLetsencryptSettings(new WebServerInputPDto { SiteName = website.DisplayName })?.Certificates ?? new List<DedicatedSslPDto>())
                    .Select(x => new SslDto { Subject = x.Subject, Thumbprint = x.Thumbprint, Automated = x.Automated, IssuedDate = x.IssuedDate, ExpiryDate = x.ExpiryDate }).ToList();
        }

        public bool AddDedicatedSsl(int websiteId, DedicatedSslDto input, ServerResourceDto server)
        {
            var website = GetWebsiteDetails(websiteId);
            // Certificate and private key text pass straight to the agent. True only means Check
            // did not throw.
            using (var webServer = WebServer(website))
                Check(webServer.InstallCertificate(new DedicatedSslPDto { SiteName = website.DisplayName, CertificateText = input.CertificateText, PrivateKeyText = input.PrivateKeyText }));
            return true;
        }

        public void DeleteDedicatedSsl(int websiteId, ServerResourceDto server)
        {
            var website = GetWebsiteDetails(websiteId);
            using (var webServer = WebServer(website))
                Check(webServer.UnInstallCertificate(new DedicatedSslPDto { SiteName = website.DisplayName }));
        }

        public bool InstallAutomatedSsl(AutomatedSslDto input)
        {
            // The certificate is requested for the website's DomainName alone; host headers are
            // not passed.
            var website = GetWebsiteDetails(input.WebsiteId);
            using (var webServer = WebServer(website))
                Check(webServer.InstallAutomatedSsl(new AutomatedSslPDto { SiteName = website.DisplayName, DomainName = website.DomainName }));
            return true;
        }

        public bool UninstallAutomatedSsl(int websiteId)
        {
            var website = GetWebsiteDetails(websiteId);
            using (var webServer = WebServer(website))
                Check(webServer.UninstallAutomatedSsl(new AutomatedSslPDto { SiteName = website.DisplayName }));
            return true;
        }

        private void RequireSsl(WebsiteDto website, bool require)
        {
            using (var webServer = WebServer(website))
            {
                // Both directions send the same directory record, which differs only in RequireSsl
                // and in the agent call chosen.
                var root = new VirtualDirectoryPDto { SiteName = website.DisplayName, Name = "", RequireSsl = require };
                Check(require ? webServer.InstallSsl(root) : webServer.UnInstallSsl(root));
            }
        }

        /// <summary>The panel keeps no IP address records: the address is the website's own binding.</summary>
        public void UpdateIpAddress(WebsiteDto website, ServerResourceDto server, IPAddressDto input, HttpResponseMessage response)
        {
        }

        /// <summary>
        /// Only the tag and notes change; false when no row has the id.
        /// </summary>
        public bool UpdateWebsite(int websiteId, int? websiteTagId, string notes, int userId) =>
            Change(websiteId, x =>
            {
                x.WebsiteTagId = websiteTagId;
                x.Notes = notes;
            });

        public WebsiteDto GetSysUsersByWebsiteId(int websiteId) => GetWebsiteDetails(websiteId);

        /// <summary>The site's folder back to its default content: the web server's default site content.</summary>
        public void DoRestoreDefault(WebsiteDto website, ServerResourceDto server)
        {
            using (var webServer = WebServer(website))
                Check(webServer.RestoreDefault(Site(website)));
        }

        /// <summary>The sites of the web servers (servers given the WebServer role) that no website row holds are recorded as not imported; the web servers' ids.</summary>
        private List<int> RecordSystemWebsites()
        {
            var uow = new UnitOfWork();
            // If no role is named WebServer, role is 0 and no settings match, so nothing is
            // recorded and the returned list is empty.
            var role = uow.Repository<ServerRole>().Where(x => x.Name == ServerRoleNames.WebServer).Select(x => x.Id).FirstOrDefault();
            // GroupBy keeps the first setting per server, so a server with several WebServer
            // settings is asked only once. Its new rows carry that setting's id as ServerRoleId.
            var settings = uow.Repository<ServerRoleSetting>().Where(x => x.ServerRoleId == role).ToList().GroupBy(x => x.ServerId).Select(x => x.First()).ToList();
            var servers = new List<int>();
            foreach (var setting in settings)
            {
                List<WebsitePDto> sites;
                try
                {
                    using (var webServer = Endpoints.GetWebServerEndpoint(setting.ServerId))
                        sites = webServer.GetAllWebsites(new WebsitePDto())?.Websites ?? new List<WebsitePDto>();
                }
                catch (Exception ex) when (ex is System.ServiceModel.CommunicationException || ex is TimeoutException)
                {
                    // An unreachable or slow agent is skipped and its server left out of the
                    // result. Any other exception propagates and stops the whole listing.
                    continue;
                }
                servers.Add(setting.ServerId);
                using (var scope = new UnitOfWorkScope())
                {
                    var websites = new UnitOfWork().Repository<Website>();
                    // Held names include both imported and NotImported rows, so repeated listings
                    // add no duplicates. Names are compared ignoring case.
                    var held = websites.Where(x => x.ServerId == setting.ServerId && !x.LogicallyDeleted).Select(x => x.DisplayName).ToList();
                    // A site without a domain takes its site name as DomainName. The application
                    // pool name is stored as SystemUserName.
                    foreach (var site in sites.Where(s => !held.Contains(s.SiteName, StringComparer.OrdinalIgnoreCase)))
                        websites.Add(new Website
                        {
                            DisplayName = site.SiteName, DomainName = string.IsNullOrEmpty(site.DomainName) ? site.SiteName : site.DomainName, ServerId = setting.ServerId,
                            ServerRoleId = setting.Id, IpAddress = site.IpAddress, Path = site.PhysicalPath, SystemUserName = site.ApplicationPoolName, State = site.State,
                            StatusId = (int)WebsiteStatus.NotImported, CreatedDate = DateTime.Now
                        });
                    scope.Complete();
                }
            }
            return servers;
        }

        private static WebsitesDto List(IQueryable<Website> query, FilteredSearchDto search)
        {
            // All matching rows are loaded and ordered by id before paging in memory, so
            // TotalCount is the full count. For example, 45 matching rows give TotalCount 45
            // however few items the page holds.
            var rows = query.OrderBy(x => x.Id).ToList();
            var page = Page(rows.AsQueryable(), search).ToList();
            return Status(new WebsitesDto { Items = page.Select(ToDto).ToList(), TotalCount = rows.Count }, HttpStatusCode.OK, null);
        }

        private static bool Change(int websiteId, Action<Website> change)
        {
            // One row is loaded, edited and saved in its own scope. A missing id returns false
            // without calling the edit.
            using (var scope = new UnitOfWorkScope())
            {
                var websites = new UnitOfWork().Repository<Website>();
                var website = websites.FirstOrDefault(x => x.Id == websiteId);
                if (website == null)
                    return false;
                change(website);
                websites.Update(website);
                scope.Complete();
                return true;
            }
        }

        /// <summary>
        /// Each call opens a new endpoint, which the callers dispose through using.
        /// </summary>
        private IWebServerEndpoint WebServer(WebsiteDto website) => Endpoints.GetWebServerEndpoint(Convert.ToInt32(website.ServerId));

        private static WebsitePDto Site(WebsiteDto website) => new WebsitePDto { SiteName = website.DisplayName };

        /// <summary>The errors of the web server's answer when it refused (or gave none); null when it succeeded.</summary>
        private static string Refusal(StatusPDto answer) => answer?.IsSucceed == true ? null : string.Join("; ", answer?.Errors ?? new List<string> { "no answer" });

        /// <summary>A refusal of the web server answers 400 with its errors.</summary>
        private static void Check(StatusPDto answer)
        {
            // A null answer counts as a refusal, and its message reads "no answer", as it also
            // does for a refusal with no Errors.
            if (answer == null || !answer.IsSucceed)
                throw new ApiException("The web server refused: " + Refusal(answer), true);
        }

        private static void Check(Models.Shared.StatusDto status)
        {
            // With null Errors only the message is used; otherwise the errors follow it after a
            // colon, joined with "; ".
            if (!status.Success)
                throw new ApiException(status.Message + (status.Errors == null ? "" : ": " + string.Join("; ", status.Errors)), true);
        }
    }
}
