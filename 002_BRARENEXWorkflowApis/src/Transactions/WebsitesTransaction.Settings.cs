/*
 * Carries out a website's settings through its web server's agent and, where a setting is stored
 * in the database, through its row. Most writes open the agent with WebServer(website), send one
 * request keyed by the site's DisplayName and pass the answer to Check. FTP users go through the
 * FTP endpoint of the website's ServerId instead. For parked domains, host headers and FTP users
 * the agent call comes first, so a row is written or deleted only after that call has returned and
 * passed Check. Cron jobs add their row first, because the task's name is built from the row's Id.
 * Virtual directories, permissions and custom errors are read live from the agent and never
 * stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.Common.Provisioning.Dtos.FtpServer;
using BRARENEX.Common.Provisioning.Dtos.WebServer;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Exceptions;
using BRARENEX.Workflow.Apis.Models.FtpUser;
using BRARENEX.Workflow.Apis.Models.Servers;
using BRARENEX.Workflow.Apis.Models.Website;
using BRARENEX.Workflow.Apis.Models.WebsiteDns;
using BRARENEX.Workflow.Apis.Models.WebsiteDns.User;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// A website's settings on its web server: its other bindings (parked domains and host headers,
    /// kept as ParkedDomain rows), virtual directories, application pool, custom errors, FTP users
    /// (FtpUser rows, each an FTP user of its site) and cron jobs (CronJob rows, each a scheduled
    /// task of its site named cron-{id}).
    /// </summary>
    public partial class WebsitesTransaction
    {
        /// <summary>
        /// A parked domain is a ParkedDomain row with IsHostHeader false. Host headers share the
        /// same table with IsHostHeader true.
        /// </summary>
        public void AddParkedDomain(int websiteId, ParkedDomainDto input, WebsiteDto website, ServerResourceDto server) => AddBinding(website, input.ParkedDomainName, false);

        /// <summary>
        /// The list is ordered by Id and holds only this website's rows of the parked-domain kind.
        /// </summary>
        public List<ParkedDomainDto> GetAllParkedDomains(int websiteId) =>
            Bindings(websiteId, false).Select(x => new ParkedDomainDto { ParkedDomainId = x.Id, WebsiteId = x.WebsiteId, ParkedDomainName = x.Name }).ToList();

        /// <summary>
        /// A null setting becomes id 0 before the lookup in RemoveBinding.
        /// </summary>
        public void DeleteParkedDomain(int parkedDomainId, WebsiteDto website, ParkedDomainDto setting, ServerResourceDto server) => RemoveBinding(website, setting?.ParkedDomainId ?? 0, false);

        public void AddHostHeader(int websiteId, HostHeaderDto input, WebsiteDto website, ServerResourceDto server) => AddBinding(website, input.HostHeaderName, true);

        public List<HostHeaderDto> GetAllHostHeaders(int websiteId) =>
            Bindings(websiteId, true).Select(x => new HostHeaderDto { HostHeaderId = x.Id, WebsiteId = x.WebsiteId, HostHeaderName = x.Name }).ToList();

        /// <summary>
        /// Unlike DeleteParkedDomain, the id comes from the hostHeaderId argument, not from
        /// setting.
        /// </summary>
        public void DeleteHostHeader(int hostHeaderId, WebsiteDto website, HostHeaderDto setting, ServerResourceDto server) => RemoveBinding(website, hostHeaderId, true);

        /// <summary>
        /// Filters by both website and kind. RemoveBinding looks ids up here, so it can only remove
        /// a binding that belongs to that website and is of that kind.
        /// </summary>
        private static List<ParkedDomain> Bindings(int websiteId, bool hostHeaders) =>
            new UnitOfWork().Repository<ParkedDomain>().Where(x => x.WebsiteId == websiteId && x.IsHostHeader == hostHeaders).OrderBy(x => x.Id).ToList();

        /// <summary>The name is bound to the website's site on the web server (port 80, every address), then recorded.</summary>
        private void AddBinding(WebsiteDto website, string name, bool hostHeader)
        {
            // Both kinds go through the agent's AddHostHeader call, with IsParkedDomain set to the
            // opposite of hostHeader.
            using (var webServer = WebServer(website))
                Check(webServer.AddHostHeader(new HostHeaderPDto { SiteName = website.DisplayName, HostHeader = name, IpAddress = "*", Port = 80, IsParkedDomain = !hostHeader }));
            using (var scope = new UnitOfWorkScope())
            {
                // CreatedDate takes the server's local time.
                new UnitOfWork().Repository<ParkedDomain>().Add(new ParkedDomain { WebsiteId = website.WebsiteId, Name = name, IsHostHeader = hostHeader, CreatedDate = DateTime.Now });
                scope.Complete();
            }
        }

        /// <summary>The website's binding of that id is removed from its site, then forgotten; 400 when the website has none.</summary>
        private void RemoveBinding(WebsiteDto website, int id, bool hostHeader)
        {
            // Because the lookup stays within this website's bindings of one kind, an id from
            // another website or of the other kind falls through to the ApiException.
            var binding = Bindings(website.WebsiteId, hostHeader).FirstOrDefault(x => x.Id == id)
                ?? throw new ApiException("The website has no such " + (hostHeader ? "host header." : "parked domain."), true);
            using (var webServer = WebServer(website))
                Check(webServer.RemoveHostHeader(new HostHeaderPDto { SiteName = website.DisplayName, HostHeader = binding.Name, IpAddress = "*", Port = 80, IsParkedDomain = !hostHeader }));
            using (var scope = new UnitOfWorkScope())
            {
                // The row is deleted only after the agent call has returned past Check.
                new UnitOfWork().Repository<ParkedDomain>().Delete(binding);
                scope.Complete();
            }
        }

        public void AddVirtualDirectory(WebsiteDto website, ServerResourceDto server, VirtualDirectoryDto input)
        {
            // With no PhysicalPath given, the folder is the website's Path plus the directory
            // name. For example, Path "C:\web\site\" and name "blog" give "C:\web\site/blog".
            // Nothing is stored in the database.
            using (var webServer = WebServer(website))
                Check(webServer.CreateVirtualDirectory(new VirtualDirectoryPDto
                {
                    SiteName = website.DisplayName, Name = input.VirtualDirectoryName,
                    PhysicalPath = string.IsNullOrEmpty(input.PhysicalPath) ? website.Path.TrimEnd('/', '\\') + "/" + input.VirtualDirectoryName : input.PhysicalPath
                }));
        }

        public List<VirtualDirectoryDto> GetAllVirtualDirectories(int websiteId)
        {
            var website = GetWebsiteDetails(websiteId);
            using (var webServer = WebServer(website))
                return (webServer.GetVirtualDirectoryList(new VirtualDirectoryPDto { SiteName = website.DisplayName })?.VirtualDirectories ?? new List<VirtualDirectoryPDto>())
                    .Select(x => new VirtualDirectoryDto { VirtualDirectoryName = x.Name, PhysicalPath = x.PhysicalPath }).ToList();
        }

        /// <summary>
        /// Reads the whole list from the agent and matches the name ignoring case, so "Blog" finds
        /// "blog". Returns null when nothing matches.
        /// </summary>
        public VirtualDirectoryDto GetVirtualDirectoryDetails(int websiteId, string virtualDirectoryName) =>
            GetAllVirtualDirectories(websiteId).FirstOrDefault(x => string.Equals(x.VirtualDirectoryName, virtualDirectoryName, StringComparison.OrdinalIgnoreCase));

        public void DeleteVirtualDirectory(WebsiteDto website, VirtualDirectorySettingDto setting, ServerResourceDto server)
        {
            using (var webServer = WebServer(website))
                Check(webServer.DeleteVirtualDirectory(new VirtualDirectoryPDto { SiteName = website.DisplayName, Name = setting.VirtualDirectoryName }));
        }

        /// <summary>The password of the website's system user (its site's anonymous user) on the web server, then on the row.</summary>
        public bool ChangeSysUserPassword(WebsiteDto website, SysUserChangePasswordDto input, int userId, out string errMessage)
        {
            using (var webServer = WebServer(website))
            {
                // The agent changes the password of the site's anonymous user, named by
                // SystemUserName.
                var answer = webServer.ChangeUserPassword(new AnonymousUserPDto { SiteName = website.DisplayName, UserName = website.SystemUserName, Password = input.NewPassword });
                errMessage = Refusal(answer);
                // Because of the short-circuit, the row's SysUserPassword is changed only when
                // Refusal gave null. The result is then whatever Change returns.
                return errMessage == null && Change(website.WebsiteId, x => x.SysUserPassword = input.NewPassword);
            }
        }

        public bool UpdateWebsiteAppPoolDetails(WebsiteDto website, ServerResourceDto server, ApplicationPoolDto input)
        {
            // An empty pool name falls back to the website's SystemUserName. The result is true
            // only when the agent answers IsSucceed true, so a null answer gives false.
            using (var webServer = WebServer(website))
                return webServer.SetApplicationPoolInfo(new ApplicationPoolPDto
                {
                    Name = string.IsNullOrEmpty(input.ApplicationPoolName) ? website.SystemUserName : input.ApplicationPoolName, FrameworkVersion = input.FrameworkVersion, PipelineMode = input.PipelineMode
                })?.IsSucceed == true;
        }

        public bool RecycleWebsiteApplicationPool(WebsiteDto website, ServerResourceDto server)
        {
            // The request is built by Site(website). A null answer counts as false.
            using (var webServer = WebServer(website))
                return webServer.RecycleApplicationPool(Site(website))?.IsSucceed == true;
        }

        public bool BatchRecycleApplicationPool(int websiteId, int userId)
        {
            var website = GetWebsiteDetails(websiteId);
            // An unknown website gives false instead of an exception. server is passed on as null.
            return website != null && RecycleWebsiteApplicationPool(website, null);
        }

        // Settings the web server's agent keeps no operation for (URL redirection, PHP configuration): refused as not offered.
        public void SaveUrlRedirectionInfo(WebsiteDto website, ServerResourceDto server, UrlRedirectionDto input) => throw NotOffered("URL redirection");

        /// <summary>
        /// Always answers a new, empty UrlRedirectionDto, so reading gives defaults while saving
        /// throws the not-offered ApiException.
        /// </summary>
        public UrlRedirectionDto GetUrlRedirectionSettings(WebsiteDto website) => new UrlRedirectionDto();

        /// <summary>The user's right (Read, Modify, FullControl...) on the website's folder, or a folder in it (Path).</summary>
        public void SaveAccessPermissionsSettings(WebsiteDto website, ServerResourceDto server, AccessPermissionDto input, out string errorMessage)
        {
            using (var webServer = WebServer(website))
            {
                // Folder joins the website's Path with the optional Path. errorMessage is whatever
                // Refusal makes of the answer; ChangeSysUserPassword treats null from Refusal as
                // success.
                var answer = webServer.SetPermissions(new Common.Provisioning.Dtos.IO.FolderSecurityPDto { FolderPath = Folder(website, input.Path), UserName = input.UserName, Permission = input.Permission });
                errorMessage = Refusal(answer);
            }
        }

        public List<AccessPermissionDto> GetAccessPermissionsSettings(WebsiteDto website)
        {
            // A null website gives null instead of an empty list. So does a null answer or a null
            // Permissions from the agent.
            if (website == null)
                return null;
            var folder = Folder(website, null);
            // Each entry's Path is made relative by cutting the folder's length off the front and
            // trimming '/'. For example, folder "C:\web\site" and entry "C:\web\site/img" give
            // "img".
            using (var webServer = WebServer(website))
                return webServer.GetAclPermissions(folder)?.Permissions?
                    .Select(x => new AccessPermissionDto { Path = x.FolderPath.Substring(folder.Length).TrimStart('/'), UserName = x.UserName, Permission = x.Permission }).ToList();
        }

        /// <summary>
        /// Path "C:\web\site\" with path "/img/" gives "C:\web\site/img". A null path, an empty
        /// path or one made only of slashes adds nothing.
        /// </summary>
        private static string Folder(WebsiteDto website, string path) => website.Path.TrimEnd('/', '\\') + (string.IsNullOrEmpty(path?.Trim('/', '\\')) ? "" : "/" + path.Trim('/', '\\'));

        public void SaveCustomErrors(WebsiteDto website, ServerResourceDto server, CustomErrorDto input)
        {
            // StatusCode, Path and ResponseMode are sent as given, and nothing is stored.
            using (var webServer = WebServer(website))
                Check(webServer.UpdateCustomErrors(new CustomErrorPDto { SiteName = website.DisplayName, StatusCode = input.StatusCode, Path = input.Path, ResponseMode = input.ResponseMode }));
        }

        public CustomErrorsDto GetCustomErrorsList(WebsiteDto website)
        {
            // A null answer gives an empty list, and the DTO is wrapped by Status with 200.
            using (var webServer = WebServer(website))
                return Status(new CustomErrorsDto
                {
                    CustomErrors = (webServer.GetCustomErrors(new CustomErrorPDto { SiteName = website.DisplayName })?.CustomErrors ?? new List<CustomErrorPDto>())
                        .Select(x => new CustomErrorDto { StatusCode = x.StatusCode, Path = x.Path, ResponseMode = x.ResponseMode }).ToList()
                }, HttpStatusCode.OK, null);
        }

        public void SavePHPConfigurationsInfo(WebsiteDto website, ServerResourceDto server, PHPConfigurationDto input) => throw NotOffered("PHP configuration");

        /// <summary>
        /// Reading PHP settings gives null, while saving throws the not-offered ApiException.
        /// </summary>
        public PHPConfigurationDto GetPhpConfigSettings(WebsiteDto website) => null;

        public List<string> GetDotNetInstalledVersions(int serverId, string virtualDirectoryName)
        {
            // The pool list is only checked for a null ApplicationPools, which makes the result
            // null. Otherwise the result holds at most one entry: the FrameworkVersion of the pool
            // named virtualDirectoryName, or nothing when that is empty.
            using (var webServer = Endpoints.GetWebServerEndpoint(serverId))
                return webServer.GetApplicationPoolList(new ApplicationPoolWithVDPDto())?.ApplicationPools == null ? null
                    : new[] { webServer.GetApplicationPoolInfo(new ApplicationPoolPDto { Name = virtualDirectoryName })?.FrameworkVersion }.Where(x => !string.IsNullOrEmpty(x)).ToList();
        }

        /// <summary>
        /// Installs (Command install) or removes (uninstall) php, perl, coldfusion or dotnet on the website's site,
        /// its arguments (Version=...) sent with it; true when the web server's check, where it has one, agrees.
        /// </summary>
        public bool Scripting(WebsiteDto website, ServerResourceDto server, ScriptingInputModel input, string scriptingType)
        {
            // Command is matched ignoring case. Anything other than install or uninstall is
            // refused before the agent is opened.
            var install = string.Equals(input.Command, "install", StringComparison.OrdinalIgnoreCase);
            if (!install && !string.Equals(input.Command, "uninstall", StringComparison.OrdinalIgnoreCase))
                throw new ApiException("The scripting command is install or uninstall.", true);
            // Version comes from the first argument named Version, in any case. Every argument,
            // Version included, is also sent as Name=Value, so name "A" with value "1" gives
            // "A=1".
            var script = new ScriptingPDto
            {
                SiteName = website.DisplayName, Version = input.ArgumentsList.FirstOrDefault(x => string.Equals(x.Name, "Version", StringComparison.OrdinalIgnoreCase))?.Value,
                Arguments = input.ArgumentsList.Select(x => x.Name + "=" + x.Value).ToList()
            };
            using (var webServer = WebServer(website))
                switch ((scriptingType ?? "").ToLowerInvariant())
                {
                    case "php":
                        Check(install ? webServer.PhpInstall(script) : webServer.PhpUnInstall(script));
                        // PHP has no install check here, so returning past Check is reported as
                        // true.
                        return true;
                    case "perl":
                        Check(install ? webServer.PerlInstall(script) : webServer.PerlUnInstall(script));
                        // IsInstalled is compared with the command. A null answer gives false for
                        // install and for uninstall.
                        return webServer.IsPerlInstalled(script)?.IsInstalled == install;
                    case "coldfusion":
                        Check(install ? webServer.ColdFusionInstall(script) : webServer.ColdFusionUnInstall(script));
                        return webServer.IsColdFusionInstalled(script)?.IsInstalled == install;
                    case "dotnet":
                        Check(install ? webServer.DotNetInstall(script) : webServer.DotNetUnInstall(script));
                        // Any listed .NET version counts as installed. A null answer or list reads
                        // as not installed, which gives true when uninstalling and false when
                        // installing.
                        return webServer.GetInstalledDotnetVersion(script)?.Versions?.Count > 0 == install;
                    default:
                        throw new ApiException("Unknown scripting type " + scriptingType + ": php, perl, coldfusion or dotnet.", true);
                }
        }

        /// <summary>
        /// Builds the exception but does not throw it, so callers write throw NotOffered(...). For
        /// example, it gives "URL redirection is not offered by the web server's agent."
        /// </summary>
        private static ApiException NotOffered(string what) => new ApiException(what + " is not offered by the web server's agent.", true);

        #region FTP users

        /// <summary>The FTP user is made on the website's site (home: the website's folder, or a folder in it), then recorded.</summary>
        public bool AddFtpUser(WebsiteDto website, ServerResourceDto server, FtpUserDto input)
        {
            // Home is the website's Path plus HomeFolder with its slashes trimmed. For example,
            // Path "C:\web\site" and HomeFolder "/files/" give "C:\web\site/files".
            var home = website.Path.TrimEnd('/', '\\') + (string.IsNullOrEmpty(input.HomeFolder) ? "" : "/" + input.HomeFolder.Trim('/', '\\'));
            // An empty permission becomes ReadWrite, and the same value is both sent and stored.
            var permission = string.IsNullOrEmpty(input.Permission) ? "ReadWrite" : input.Permission;
            using (var ftp = Endpoints.GetFtpEndpoint(Convert.ToInt32(website.ServerId)))
                Check(ftp.CreateFtpUser(new FtpUserPDto { SiteName = website.DisplayName, UserName = input.FtpUserName, Password = input.Password, HomeFolder = home, Permission = permission, IsEnabled = input.IsEnabled }));
            using (var scope = new UnitOfWorkScope())
            {
                // The password goes only to the FTP server and is not kept on the row. CreatedBy
                // is the API context's user.
                new UnitOfWork().Repository<FtpUser>().Add(new FtpUser
                {
                    WebsiteId = website.WebsiteId, UserName = input.FtpUserName, HomeFolder = home, Permission = permission, IsEnabled = input.IsEnabled, CreatedBy = ApisContext(), CreatedDate = DateTime.Now
                });
                scope.Complete();
            }
            // This method returns only true, so a failure can leave it only as an exception.
            return true;
        }

        public FtpUsersDto GetFtpUsersList(FtpUserSearchDto searchDto)
        {
            var rows = new UnitOfWork().Repository<FtpUser>().Where(x => x.WebsiteId == searchDto.WebsiteId).OrderBy(x => x.Id).ToList();
            // All of the website's rows are loaded and Page picks from them in memory. TotalCount
            // counts every row of the website, not just the page.
            return Status(new FtpUsersDto { Items = Page(rows.AsQueryable(), searchDto).Select(ToDto).ToList(), TotalCount = rows.Count }, HttpStatusCode.OK, null);
        }

        /// <summary>The FTP user of the filter's id (FtpUserId); null when there is none.</summary>
        public FtpUserDto GetFtpUserDetail(Filter filter, int userId) => GetFtpUserById(Convert.ToInt32(filter.Value));

        public FtpUserDto GetFtpUserById(int ftpUserId)
        {
            var row = new UnitOfWork().Repository<FtpUser>().FirstOrDefault(x => x.Id == ftpUserId);
            return row == null ? null : ToDto(row);
        }

        /// <summary>
        /// ChangeFtpUser calls the FTP server and sets IsEnabled on the row only when the answer
        /// succeeds.
        /// </summary>
        public bool UpdateFtpUserStatus(WebsiteDto website, ServerResourceDto server, UpdateFtpUserStatusDto input) =>
            ChangeFtpUser(input.FtpUserId, (ftp, x) => ftp.UpdateFtpUserStatus(new FtpUserPDto { SiteName = website.DisplayName, UserName = x.UserName, IsEnabled = input.IsEnabled }), x => x.IsEnabled = input.IsEnabled);

        public bool UpdateFtpUserPassword(WebsiteDto website, ServerResourceDto server, UpdateFtpUserPasswordDto input) =>
            ChangeFtpUser(input.FtpUserId, (ftp, x) => ftp.ChangeFtpUserPassword(new FtpUserPDto { SiteName = website.DisplayName, UserName = x.UserName, Password = input.Password }), x => { });

        /// <summary>The permission of the user on the web server, the user kept.</summary>
        public bool UpdateFtpUserPermission(int ftpUserId, UpdateFtpUserPermissionDto input)
        {
            // An unknown FTP user gives false. The website is looked up only to put its
            // DisplayName in the request.
            var user = GetFtpUserById(ftpUserId);
            if (user == null)
                return false;
            var website = GetWebsiteDetails(user.WebsiteId);
            return ChangeFtpUser(ftpUserId, (ftp, x) => ftp.UpdateFtpUserPermission(new FtpUserPDto { SiteName = website.DisplayName, UserName = x.UserName, Permission = input.Permission }), x => x.Permission = input.Permission);
        }

        /// <summary>The FTP user is deleted from the website's site, then forgotten.</summary>
        public void DeleteFtpUser(int ftpUserId)
        {
            var user = GetFtpUserById(ftpUserId);
            var website = GetWebsiteDetails(user.WebsiteId);
            // The endpoint is the FTP server of the website's ServerId. The row is deleted only
            // after Check has passed.
            using (var ftp = Endpoints.GetFtpEndpoint(Convert.ToInt32(website.ServerId)))
                Check(ftp.DeleteFtpUser(new FtpUserPDto { SiteName = website.DisplayName, UserName = user.FtpUserName }));
            using (var scope = new UnitOfWorkScope())
            {
                var users = new UnitOfWork().Repository<FtpUser>();
                // First throws if the row is gone by the time of the delete.
                users.Delete(users.First(x => x.Id == ftpUserId));
                scope.Complete();
            }
        }

        private bool ChangeFtpUser(int ftpUserId, Func<Provisioning.Endpoints.Interfaces.IFtpServerEndpoint, FtpUser, Common.Provisioning.Dtos.StatusPDto> change, Action<FtpUser> keep)
        {
            // Runs in one scope. It loads the user and its Website row, lets change call the FTP
            // endpoint of that website's ServerId, and only when IsSucceed is true applies keep
            // and updates the row. An unknown user, or a failed or null answer, returns false
            // before Complete.
            using (var scope = new UnitOfWorkScope())
            {
                var users = new UnitOfWork().Repository<FtpUser>();
                var user = users.FirstOrDefault(x => x.Id == ftpUserId);
                if (user == null)
                    return false;
                // First throws when the user's Website row is missing.
                var website = new UnitOfWork().Repository<Website>().First(x => x.Id == user.WebsiteId);
                using (var ftp = Endpoints.GetFtpEndpoint(website.ServerId))
                    if (change(ftp, user)?.IsSucceed != true)
                        return false;
                keep(user);
                users.Update(user);
                scope.Complete();
                return true;
            }
        }

        /// <summary>
        /// Maps the row as stored, with no password field.
        /// </summary>
        private static FtpUserDto ToDto(FtpUser x) => new FtpUserDto
        {
            FtpUserId = x.Id, WebsiteId = x.WebsiteId, FtpUserName = x.UserName, HomeFolder = x.HomeFolder, Permission = x.Permission, IsEnabled = x.IsEnabled
        };

        /// <summary>
        /// The user id taken from the shared ApisContext, recorded as CreatedBy.
        /// </summary>
        private static int ApisContext() => Models.Shared.ApisContext.UserId;

        #endregion

        #region Cron jobs

        /// <summary>The job is recorded, then scheduled on the website's site as cron-{id}; its schedule: every RepeatEveryCount RepeatEveryInterval.</summary>
        public void AddCronJob(WebsiteDto website, ServerResourceDto server, CronJobDto input)
        {
            // The row is added inside the scope before the agent call, because Job names the task
            // from job.Id. Complete follows the call, so it is not reached when the call or Check
            // throws.
            using (var scope = new UnitOfWorkScope())
            {
                var job = new UnitOfWork().Repository<CronJob>().Add(new CronJob
                {
                    WebsiteId = website.WebsiteId, Command = input.Command, RepeatEveryCount = input.RepeatEveryCount, RepeatEveryInterval = (int)input.RepeatEveryInterval,
                    IsEnabled = input.IsEnabled, CreatedDate = DateTime.Now
                });
                using (var webServer = WebServer(website))
                    Check(webServer.AddCronJob(Job(website, job)));
                scope.Complete();
            }
        }

        public List<CronJobDto> GetWebsiteCronJobs(int websiteId) =>
            new UnitOfWork().Repository<CronJob>().Where(x => x.WebsiteId == websiteId).OrderBy(x => x.Id).ToList().Select(ToDto).ToList();

        public CronJobDto GetWebsiteCronJob(int cronJobId)
        {
            var job = new UnitOfWork().Repository<CronJob>().FirstOrDefault(x => x.Id == cronJobId);
            return job == null ? null : ToDto(job);
        }

        public bool UpdateCronJob(WebsiteDto website, ServerResourceDto server, int cronJobId, CronJobDto input)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var jobs = new UnitOfWork().Repository<CronJob>();
                // The job must belong to the given website; otherwise the result is false.
                var job = jobs.FirstOrDefault(x => x.Id == cronJobId && x.WebsiteId == website.WebsiteId);
                if (job == null)
                    return false;
                // The new values are set on the row before the call, because Job builds the
                // request from the row.
                job.Command = input.Command;
                job.RepeatEveryCount = input.RepeatEveryCount;
                job.RepeatEveryInterval = (int)input.RepeatEveryInterval;
                job.IsEnabled = input.IsEnabled;
                // A failed or null answer returns false before Update and Complete are reached.
                using (var webServer = WebServer(website))
                    if (webServer.EditCronJob(Job(website, job))?.IsSucceed != true)
                        return false;
                jobs.Update(job);
                scope.Complete();
                return true;
            }
        }

        public bool DeleteCronJob(WebsiteDto website, ServerResourceDto server, int cronJobId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var jobs = new UnitOfWork().Repository<CronJob>();
                // As in UpdateCronJob, a job of another website gives false.
                var job = jobs.FirstOrDefault(x => x.Id == cronJobId && x.WebsiteId == website.WebsiteId);
                if (job == null)
                    return false;
                // The task is removed on the server first. The row goes only after IsSucceed is
                // true.
                using (var webServer = WebServer(website))
                    if (webServer.DeleteCronJob(Job(website, job))?.IsSucceed != true)
                        return false;
                jobs.Delete(job);
                scope.Complete();
                return true;
            }
        }

        /// <summary>The site's scheduled task of the job; a disabled job's schedule is empty.</summary>
        private static CronJobPDto Job(WebsiteDto website, CronJob job) => new CronJobPDto
        {
            SiteName = website.DisplayName, Name = "cron-" + job.Id, Command = job.Command,
            Schedule = job.IsEnabled ? "every " + job.RepeatEveryCount + " " + ((CronJobInterval)job.RepeatEveryInterval).ToString().ToLowerInvariant() : ""
        };

        /// <summary>
        /// The stored int is cast back to CronJobInterval.
        /// </summary>
        private static CronJobDto ToDto(CronJob x) => new CronJobDto
        {
            CronJobId = x.Id, WebsiteId = x.WebsiteId, Command = x.Command, RepeatEveryCount = x.RepeatEveryCount, RepeatEveryInterval = (CronJobInterval)x.RepeatEveryInterval, IsEnabled = x.IsEnabled
        };

        #endregion
    }
}
