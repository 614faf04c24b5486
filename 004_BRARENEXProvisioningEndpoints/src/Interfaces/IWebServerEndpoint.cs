/*
 * Declares the operations a caller uses to administer a web server. These cover websites, host
 * headers, virtual directories, application pools and custom errors. They also cover installing
 * and removing scripting runtimes and filters, folder permissions and anonymous users, and
 * statistics sites, bandwidth parsing, SSL certificates, webmail and cron jobs. Composite calls
 * create a complete website or back up websites through the Rbx DTOs. Most calls take one DTO
 * describing the target and return a StatusPDto or a DTO of the requested data.
 */
using System;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.FtpServer;
using BRARENEX.Common.Provisioning.Dtos.WebServer;
using BRARENEX.Common.Provisioning.Dtos.IO;
using Rbx = BRARENEX.Common.Provisioning.Dtos.Rbx;

namespace BRARENEX.Provisioning.Endpoints.Interfaces
{
    /// <summary>
    /// Extends IDisposable, so whoever obtains an implementation is responsible for disposing it.
    /// </summary>
    public interface IWebServerEndpoint : IDisposable
    {
        /// <summary>
        /// Has the same void shape as the virtualization endpoint's ConnectTo, so any connection it
        /// sets up is held by the implementing instance.
        /// </summary>
        void ConnectTo(ServiceDetailDto serviceDetail);
        /// <summary>
        /// Takes a raw folder path string rather than a DTO and returns the permissions found on
        /// it.
        /// </summary>
        UserPermissionsPDto GetAclPermissions(string folderPath);
        /// <summary>
        /// Takes the domain controller name as a string, while GetDomainControllers takes nothing
        /// and returns the available controllers.
        /// </summary>
        SystemUsersPDto ListSystemUsers(string dcName);
        WebsiteListPDto GetAllWebsites(WebsitePDto website);
        ServerIpsPDto GetServerIpList(ServerIpPDto serverIpDto);
        /// <summary>
        /// Takes the path of a web server configuration file as a string instead of a website DTO.
        /// </summary>
        ServerWebsitesPDto GetServerWebsites(string webserverConfigFile);
        DomainControllersPDto GetDomainControllers();
        StatusPDto CreateWebsite(WebsitePDto websitePDto);
        StatusPDto RestoreDefault(WebsitePDto websitePDto);
        /// <summary>
        /// Returns an AnonymousUserPDto, the same type it takes, so any details filled in during
        /// creation come back in that object.
        /// </summary>
        AnonymousUserPDto CreateSiteAnonymousUser(AnonymousUserPDto anonymousUserPDto);
        StatusPDto ChangeUserPassword(AnonymousUserPDto anonymousUserPDto);
        StatusPDto AddHostHeader(HostHeaderPDto hostHeaderPDto);
        StatusPDto RemoveHostHeader(HostHeaderPDto hostHeaderPDto);
        HostHeadersPDto GetHostHeaders(HostHeaderPDto hostHeaderPDto);
        StatusPDto SetSiteInfo(WebsitePDto websitePDto);
        WebsiteStatePDto GetSiteStatus(WebsiteStatePDto websiteStatePDto);
        WebsitePDto GetSiteInfo(WebsitePDto websitePDto);
        CustomErrorsPDto GetCustomErrors(CustomErrorPDto customErrorPDto);
        StatusPDto UpdateCustomErrors(CustomErrorPDto customErrorPDto);
        /// <summary>
        /// Takes no arguments and reports the framework versions as a FrameworkVersionsPDto.
        /// </summary>
        FrameworkVersionsPDto GetFrameworkVersions();
        StatusPDto StartSite(WebsitePDto websitePDto);
        StatusPDto StopSite(WebsitePDto websitePDto);
        StatusPDto RecycleApplicationPool(WebsitePDto websitePDto);
        StatusPDto CreateVirtualDirectory(VirtualDirectoryPDto virtualDirectory);
        StatusPDto DeleteVirtualDirectory(VirtualDirectoryPDto virtualDirectory);
        /// <summary>
        /// Answers with a VirtualDirectoryPDto rather than a boolean, so the existence result is
        /// carried inside the returned DTO.
        /// </summary>
        VirtualDirectoryPDto VirtualDirectoryExists(VirtualDirectoryPDto virtualDirectory);
        VirtualDirectoryPDto GetVirtualDirectoryInfo(VirtualDirectoryPDto virtualDirectory);
        StatusPDto SetVirtualDirectoryInfo(VirtualDirectoryPDto virtualDirectory);
        VirtualDirectoriesPDto GetVirtualDirectoryList(VirtualDirectoryPDto virtualDirectory);
        StatusPDto SetApplicationPoolInfo(ApplicationPoolPDto appPoolPDto);
        ApplicationPoolPDto GetApplicationPoolInfo(ApplicationPoolPDto appPoolPDto);
        /// <summary>
        /// Looks up the application pool by a plain name string, unlike the other pool calls, which
        /// take a DTO.
        /// </summary>
        ApplicationPoolProcessInfoPDto GetApplicationPoolProcessInfo(string appPoolName);
        ApplicationPoolsWithVDPDto GetApplicationPoolList(ApplicationPoolWithVDPDto appPooldto);
        StatusPDto DotNetInstall(ScriptingPDto scriptingPDto);
        StatusPDto DotNetUnInstall(ScriptingPDto scriptingPDto);
        DotNetInstalledVersionsPDto GetInstalledDotnetVersion(ScriptingPDto scriptingPDto);
        StatusPDto PhpInstall(ScriptingPDto scriptingPDto);
        StatusPDto PhpUnInstall(ScriptingPDto scriptingPDto);
        StatusPDto ColdFusionInstall(ScriptingPDto scriptingPDto);
        StatusPDto ColdFusionUnInstall(ScriptingPDto scriptingPDto);
        /// <summary>
        /// The installed checks for ColdFusion and Perl return a ScriptingStatusPDto, while .NET
        /// uses GetInstalledDotnetVersion, which returns DotNetInstalledVersionsPDto.
        /// </summary>
        ScriptingStatusPDto IsColdFusionInstalled(ScriptingPDto scriptingPDto);
        StatusPDto PerlInstall(ScriptingPDto scriptingPDto);
        StatusPDto PerlUnInstall(ScriptingPDto scriptingPDto);
        ScriptingStatusPDto IsPerlInstalled(ScriptingPDto scriptingPDto);
        StatusPDto AddIsaApiFilter(ScriptingPDto scriptingPDto);
        StatusPDto RemoveIsaApiFilter(ScriptingPDto scriptingPDto);
        StatusPDto CreateApplicationPool(ApplicationPoolPDto appPoolPDto);
        StatusPDto DeleteApplicationPool(ApplicationPoolPDto appPoolPDto);
        StatusPDto DeleteWebsite(WebsitePDto websitePDto);
        StatusPDto DeleteAnonymousUser(AnonymousUserPDto anonymousUserPDto);
        StatusPDto SetPermissions(FolderSecurityPDto folderSecurity);
        StatusPDto CreateStatsSite(WebStatPDto statsPDto);
        StatusPDto UpdateSiteStats(WebStatPDto statsPDto);
        StatusPDto DeleteStatsSite(WebStatPDto statsPDto);
        StatSiteInfoPDto GetStatsSiteInfo(WebStatPDto statsPDto);
        /// <summary>
        /// Takes and returns a BandwidthFolerManagerPDto, so the parsed bandwidth figures come back
        /// in the same type as the input.
        /// </summary>
        BandwidthFolerManagerPDto ParseForUsedBandwidthEx(BandwidthFolerManagerPDto folderManager);
        WebsiteExistencePDto WebsiteExists(WebsiteExistencePDto inputPDto);
        AnonymousUserExistencePDto CheckAnonymousUserExistence(AnonymousUserExistencePDto inputPDto);
        /// <summary>
        /// SSL is handled through three separate pairs of calls: this pair takes a
        /// VirtualDirectoryPDto, InstallCertificate and UnInstallCertificate take a
        /// DedicatedSslPDto, and the automated calls take an AutomatedSslPDto.
        /// </summary>
        StatusPDto InstallSsl(VirtualDirectoryPDto sslVirDir);
        StatusPDto UnInstallSsl(VirtualDirectoryPDto sslVirDir);
        StatusPDto InstallCertificate(DedicatedSslPDto dedicatedSsl);
        StatusPDto UnInstallCertificate(DedicatedSslPDto sslHelper);
        StatusPDto InstallAutomatedSsl(AutomatedSslPDto input);
        StatusPDto UninstallAutomatedSsl(AutomatedSslPDto input);
        StatusPDto RenewAutomatedSslCertificates(AutomatedSslPDto input);
        StatusPDto EnableWebmail(WebMailPDto inputPDto);
        StatusPDto DisableWebmail(WebMailPDto inputPDto);
        WebserverSettingsPDto GetWebServerInfo(WebserverSettingsPDto wsSettingsPDto);
        StatusPDto SaveWebServerSettings(WebserverSettingsPDto inputDto);
        StatusPDto AddCronJob(CronJobPDto inputPDto);
        StatusPDto DeleteCronJob(CronJobPDto inputPDto);
        StatusPDto EditCronJob(CronJobPDto inputPDto);
        /// <summary>
        /// Takes the website description and a separate creation input, and returns a
        /// WebsiteCreationStatusPDto instead of a plain StatusPDto.
        /// </summary>
        WebsiteCreationStatusPDto CreateCompleteWebsite(WebsitePDto website, WebsiteCreationInputPDto input);
        /// <summary>
        /// Uses the Rbx namespace alias for both its input and the error DTO it returns.
        /// </summary>
        Rbx.RbxErrorsPDto RbxBackupWebServer(Rbx.RbxWebsitesPDto input);
        StatusPDto CreateCandIWebsite(CandISitePDto input);
        LetsencryptPDto GetLetsencryptSettings(WebServerInputPDto input);
        /// <summary>
        /// Takes and returns a GenerateCsrPDto, so the generated request comes back in the same
        /// type as its input.
        /// </summary>
        GenerateCsrPDto CreateCsr(GenerateCsrPDto sslHelper);
    }
}
