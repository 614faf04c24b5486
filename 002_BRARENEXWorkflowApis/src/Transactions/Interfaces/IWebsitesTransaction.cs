/*
 * Declares the operations on hosted websites that controllers and the scheduled services call. The
 * reads cover websites and their settings. The changes are pushed to a server resource: SSL,
 * parked domains, host headers, virtual directories, application pools, FTP users, scripting and
 * cron jobs. Most changing members take both the WebsiteDto and the ServerResourceDto, so the
 * caller loads both first and the change is made on that server. Several members report their
 * outcome through a bool or an out message instead of a return value.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Workflow.Apis.Models.FtpUser;
using BRARENEX.Workflow.Apis.Models.Servers;
using BRARENEX.Workflow.Apis.Models.Website;
using BRARENEX.Workflow.Apis.Models.WebsiteDns;
using BRARENEX.Workflow.Apis.Models.WebsiteDns.User;
using BRARENEX.Workflow.Constants.Helpers;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Contract for the websites of the panel, with the members its callers use.
    /// </summary>
    public interface IWebsitesTransaction
    {
        /// <summary>Null when there is no website of that id.</summary>
        WebsiteDto GetWebsiteDetails(int websiteId);

        /// <summary>The website's row; null when there is no website of that id.</summary>
        BRARENEX.DAL.Entities.Website GetEntityById(int websiteId);

        // The members WebsitesController calls, in the forms it calls them.
        WebsitesDto GetAllWebsites(WebsiteSearchDto websiteSearchDto);
        WebsitesDto GetSystemWebsites(ImportWebsiteSearchDto websiteSearchDto);
        WebsiteDto GetSystemWebsiteDetails(ImportWebsiteSearchDto websiteSearchDto);
        /// <summary>
        /// Both the server id and the website id are given.
        /// </summary>
        bool IsWebSiteMigrated(int serverId, int websiteId);
        /// <summary>
        /// Takes the server both as a resource and by id, along with the acting user, the owner and
        /// a cname string.
        /// </summary>
        void Migrate(ServerResourceDto server, int serverId, int websiteId, int userId, int ownerId, string cname);
        bool DeleteWebsite(int websiteId, int userId);
        /// <summary>
        /// Removes a dedicated SSL by the SSL's own id and the acting user, whereas
        /// DeleteDedicatedSsl works by website id on a given server.
        /// </summary>
        void DeleteWebsiteDedicatedSsl(int dedicatedSslId, int userId);
        void WriteToUserActionLog(int userId, string url, string action, string itemName, string message, string status);
        /// <summary>
        /// checkFiles is a flag for whether files are looked at too, not only the virtual
        /// directories.
        /// </summary>
        bool IsVDWithFilesExist(List<VirtualDirectoryElement> sites, int websiteId, bool checkFiles);
        /// <summary>
        /// Backup and restore both take the storage provider and the list of virtual directory
        /// elements. Restore also takes its own input DTO.
        /// </summary>
        void DoWebsiteBackup(WebsiteDto website, ServerResourceDto server, StorageProviderDto storageProvider, List<VirtualDirectoryElement> sites);
        void DoWebsiteRestore(WebsiteDto website, ServerResourceDto server, StorageProviderDto storageProvider, List<VirtualDirectoryElement> sites, WebsiteRestoreDto websiteRestoreDto);
        /// <summary>
        /// Takes the website id along with the loaded website and server.
        /// </summary>
        bool StartSite(int websiteId, WebsiteDto website, ServerResourceDto server);
        bool StopSite(int websiteId, WebsiteDto website, ServerResourceDto server);
        void TransferWebsite(WebsiteDto website, ServerResourceDto destination, int userId);
        void EnableStats(int websiteId, WebsiteDto website, ServerResourceDto server);
        void DisableStats(int websiteId, WebsiteDto website, ServerResourceDto server);
        /// <summary>
        /// Has two outputs: the response message, and an HttpResponseException in the out parameter
        /// for the caller to deal with.
        /// </summary>
        HttpResponseMessage ViewStats(WebsiteDto website, ServerResourceDto server, out HttpResponseException responseException);
        void AddSharedSsl(int websiteId, SslDto input, WebsiteDto website, ServerResourceDto server);
        /// <summary>
        /// A shared SSL is removed by its own id, not by the website id.
        /// </summary>
        void RemoveSharedSsl(int sslId, WebsiteDto website, ServerResourceDto server);
        IEnumerable<SslDto> GetAllSharedSslsByWebsiteId(int websiteId);
        bool AddDedicatedSsl(int websiteId, DedicatedSslDto input, ServerResourceDto server);
        void DeleteDedicatedSsl(int websiteId, ServerResourceDto server);
        /// <summary>
        /// Unlike the other setters, this one also receives an HttpResponseMessage beside its
        /// input.
        /// </summary>
        void UpdateIpAddress(WebsiteDto website, ServerResourceDto server, IPAddressDto input, HttpResponseMessage response);
        /// <summary>
        /// The tag id is nullable, so an update can leave the website without a tag.
        /// </summary>
        bool UpdateWebsite(int websiteId, int? websiteTagId, string notes, int userId);
        void AddParkedDomain(int websiteId, ParkedDomainDto input, WebsiteDto website, ServerResourceDto server);
        List<ParkedDomainDto> GetAllParkedDomains(int websiteId);
        void DeleteParkedDomain(int parkedDomainId, WebsiteDto website, ParkedDomainDto setting, ServerResourceDto server);
        void AddHostHeader(int websiteId, HostHeaderDto input, WebsiteDto website, ServerResourceDto server);
        List<HostHeaderDto> GetAllHostHeaders(int websiteId);
        void DeleteHostHeader(int hostHeaderId, WebsiteDto website, HostHeaderDto setting, ServerResourceDto server);
        void AddVirtualDirectory(WebsiteDto website, ServerResourceDto server, VirtualDirectoryDto input);
        List<VirtualDirectoryDto> GetAllVirtualDirectories(int websiteId);
        VirtualDirectoryDto GetVirtualDirectoryDetails(int websiteId, string virtualDirectoryName);
        void DeleteVirtualDirectory(WebsiteDto website, VirtualDirectorySettingDto setting, ServerResourceDto server);
        /// <summary>
        /// Returns a bool and also gives message text through the out errMessage.
        /// </summary>
        bool ChangeSysUserPassword(WebsiteDto website, SysUserChangePasswordDto input, int userId, out string errMessage);
        bool UpdateWebsiteAppPoolDetails(WebsiteDto website, ServerResourceDto server, ApplicationPoolDto input);
        bool RecycleWebsiteApplicationPool(WebsiteDto website, ServerResourceDto server);
        bool BatchRecycleApplicationPool(int websiteId, int userId);
        void SaveUrlRedirectionInfo(WebsiteDto website, ServerResourceDto server, UrlRedirectionDto input);
        UrlRedirectionDto GetUrlRedirectionSettings(WebsiteDto website);
        /// <summary>
        /// Returns nothing; any message text comes back in the out errorMessage.
        /// </summary>
        void SaveAccessPermissionsSettings(WebsiteDto website, ServerResourceDto server, AccessPermissionDto input, out string errorMessage);
        List<AccessPermissionDto> GetAccessPermissionsSettings(WebsiteDto website);
        void SaveCustomErrors(WebsiteDto website, ServerResourceDto server, CustomErrorDto input);
        CustomErrorsDto GetCustomErrorsList(WebsiteDto website);
        void SavePHPConfigurationsInfo(WebsiteDto website, ServerResourceDto server, PHPConfigurationDto input);
        PHPConfigurationDto GetPhpConfigSettings(WebsiteDto website);
        bool AddFtpUser(WebsiteDto website, ServerResourceDto server, FtpUserDto input);
        FtpUsersDto GetFtpUsersList(FtpUserSearchDto searchDto);
        /// <summary>
        /// Looks an FTP user up by a Filter together with a user id, whereas GetFtpUserById uses
        /// the FTP user's own id.
        /// </summary>
        FtpUserDto GetFtpUserDetail(Filter filter, int userId);
        FtpUserDto GetFtpUserById(int ftpUserId);
        bool UpdateFtpUserStatus(WebsiteDto website, ServerResourceDto server, UpdateFtpUserStatusDto input);
        bool UpdateFtpUserPassword(WebsiteDto website, ServerResourceDto server, UpdateFtpUserPasswordDto input);
        /// <summary>
        /// Unlike the status and password updates, this one takes no website or server, only the
        /// FTP user's id.
        /// </summary>
        bool UpdateFtpUserPermission(int ftpUserId, UpdateFtpUserPermissionDto input);
        void DeleteFtpUser(int ftpUserId);
        List<string> GetDotNetInstalledVersions(int serverId, string virtualDirectoryName);
        /// <summary>
        /// The scripting kind is chosen by the scriptingType string.
        /// </summary>
        bool Scripting(WebsiteDto website, ServerResourceDto server, ScriptingInputModel input, string scriptingType);
        void DoRestoreDefault(WebsiteDto website, ServerResourceDto server);
        WebsiteDto GetSysUsersByWebsiteId(int websiteId);
        void AddCronJob(WebsiteDto website, ServerResourceDto server, CronJobDto input);
        List<CronJobDto> GetWebsiteCronJobs(int websiteId);
        CronJobDto GetWebsiteCronJob(int cronJobId);
        /// <summary>
        /// The cron job is identified by cronJobId, separately from its input.
        /// </summary>
        bool UpdateCronJob(WebsiteDto website, ServerResourceDto server, int cronJobId, CronJobDto input);
        bool DeleteCronJob(WebsiteDto website, ServerResourceDto server, int cronJobId);
        /// <summary>
        /// Takes only the AutomatedSslDto, and uninstalling needs only the website id.
        /// </summary>
        bool InstallAutomatedSsl(AutomatedSslDto input);
        bool UninstallAutomatedSsl(int websiteId);
        // As ServicesController (the scheduled services) calls them
        Models.Shared.StatusDto ProcessWebsiteMove();
        /// <summary>
        /// Both batch members take no arguments and return a StatusDto.
        /// </summary>
        Models.Shared.StatusDto DeleteMovedWebsite();
        Models.Shared.StatusDto RenewAllAutomatedSsl(int daysBefore);
    }
}
