/*
 * Forwards web-server administration requests (sites, host headers, virtual directories,
 * application pools, scripting runtimes, SSL, statistics, webmail and cron jobs) to the agent
 * through one WebServerServiceClient held in _client. ConnectTo has to be called first, because
 * _client starts null and every method dereferences it. Every method is a straight pass-through
 * with no checking, caching, retry or exception handling, so replies and client exceptions reach
 * the caller unchanged. Unlike the virtualization endpoint, no operation here is refused, and
 * serviceDetail is not kept after the address is built. Dispose gives the client to
 * AgentConnection.Release.
 */
using System;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.IO;
using BRARENEX.Common.Provisioning.Dtos.WebServer;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Provisioning.Endpoints.WebServerService;
using Rbx = BRARENEX.Common.Provisioning.Dtos.Rbx;

namespace BRARENEX.Provisioning.Endpoints.Windows
{
    /// <summary>
    /// Web server endpoint for a Windows (IIS) web server: each operation calls the agent's IWebServerService.
    /// </summary>
    public class WinWebServerEndpoint : IWebServerEndpoint, IDisposable
    {
        /// <summary>
        /// Shared by all operations. ConnectTo builds it only when AgentConnection.NeedsNew asks
        /// for a new one; otherwise it is reused across calls and across repeated ConnectTo calls.
        /// </summary>
        WebServerServiceClient _client;

        /// <summary>
        /// Opens the client to the agent at the address in serviceDetail, replacing a faulted or
        /// closed one.
        /// </summary>
        public void ConnectTo(ServiceDetailDto serviceDetail)
        {
            // serviceDetail serves only to form the address with the string "WebServerService". If
            // the existing client is kept, a new serviceDetail has no effect at all, so reaching a
            // different agent depends on NeedsNew returning true.
            if (AgentConnection.NeedsNew(_client))
                _client = new WebServerServiceClient(AgentConnection.Binding(), AgentConnection.Address(serviceDetail, "WebServerService"));
        }
        /// <summary>
        /// The folder path goes to the agent as given, and null or empty values are not rejected
        /// here. The same holds for the other string inputs: dcName, webserverConfigFile and
        /// appPoolName.
        /// </summary>
        public UserPermissionsPDto GetAclPermissions(string folderPath)
        {
            return _client.GetAclPermissions(folderPath);
        }

        public SystemUsersPDto ListSystemUsers(string dcName)
        {
            return _client.ListSystemUsers(dcName);
        }

        public WebsiteListPDto GetAllWebsites(WebsitePDto website)
        {
            return _client.GetAllWebsites(website);
        }

        public ServerIpsPDto GetServerIpList(ServerIpPDto serverIpDto)
        {
            return _client.GetServerIpList(serverIpDto);
        }

        public ServerWebsitesPDto GetServerWebsites(string webserverConfigFile)
        {
            return _client.GetServerWebsites(webserverConfigFile);
        }

        /// <summary>
        /// One of two parameterless operations, with GetFrameworkVersions. Neither sends per-site
        /// input, so the result depends only on which agent _client reaches.
        /// </summary>
        public DomainControllersPDto GetDomainControllers()
        {
            return _client.GetDomainControllers();
        }

        public StatusPDto CreateWebsite(WebsitePDto websitePDto)
        {
            return _client.CreateWebsite(websitePDto);
        }

        public StatusPDto RestoreDefault(WebsitePDto websitePDto)
        {
            return _client.RestoreDefault(websitePDto);
        }

        /// <summary>
        /// Takes and returns AnonymousUserPDto. The result is the client's return value; this
        /// method neither changes the argument nor returns it itself, so callers must use the
        /// returned object.
        /// </summary>
        public AnonymousUserPDto CreateSiteAnonymousUser(AnonymousUserPDto anonymousUserPDto)
        {
            return _client.CreateSiteAnonymousUser(anonymousUserPDto);
        }

        public StatusPDto ChangeUserPassword(AnonymousUserPDto anonymousUserPDto)
        {
            return _client.ChangeUserPassword(anonymousUserPDto);
        }

        public StatusPDto AddHostHeader(HostHeaderPDto hostHeaderPDto)
        {
            return _client.AddHostHeader(hostHeaderPDto);
        }

        public StatusPDto RemoveHostHeader(HostHeaderPDto hostHeaderPDto)
        {
            return _client.RemoveHostHeader(hostHeaderPDto);
        }

        public HostHeadersPDto GetHostHeaders(HostHeaderPDto hostHeaderPDto)
        {
            return _client.GetHostHeaders(hostHeaderPDto);
        }

        public StatusPDto SetSiteInfo(WebsitePDto websitePDto)
        {
            return _client.SetSiteInfo(websitePDto);
        }

        /// <summary>
        /// Request and reply share one DTO type; as with CreateSiteAnonymousUser, read the returned
        /// instance, not the argument.
        /// </summary>
        public WebsiteStatePDto GetSiteStatus(WebsiteStatePDto websiteStatePDto)
        {
            return _client.GetSiteStatus(websiteStatePDto);
        }

        public WebsitePDto GetSiteInfo(WebsitePDto websitePDto)
        {
            return _client.GetSiteInfo(websitePDto);
        }

        public CustomErrorsPDto GetCustomErrors(CustomErrorPDto customErrorPDto)
        {
            return _client.GetCustomErrors(customErrorPDto);
        }

        public StatusPDto UpdateCustomErrors(CustomErrorPDto customErrorPDto)
        {
            return _client.UpdateCustomErrors(customErrorPDto);
        }

        public FrameworkVersionsPDto GetFrameworkVersions()
        {
            return _client.GetFrameworkVersions();
        }

        /// <summary>
        /// StartSite, StopSite and RecycleApplicationPool each pass the whole WebsitePDto; nothing
        /// here picks out the site or pool.
        /// </summary>
        public StatusPDto StartSite(WebsitePDto websitePDto)
        {
            return _client.StartSite(websitePDto);
        }

        public StatusPDto StopSite(WebsitePDto websitePDto)
        {
            return _client.StopSite(websitePDto);
        }

        public StatusPDto RecycleApplicationPool(WebsitePDto websitePDto)
        {
            return _client.RecycleApplicationPool(websitePDto);
        }

        public StatusPDto CreateVirtualDirectory(VirtualDirectoryPDto virtualDirectory)
        {
            return _client.CreateVirtualDirectory(virtualDirectory);
        }

        public StatusPDto DeleteVirtualDirectory(VirtualDirectoryPDto virtualDirectory)
        {
            return _client.DeleteVirtualDirectory(virtualDirectory);
        }

        /// <summary>
        /// Existence is reported in the returned VirtualDirectoryPDto rather than as a bool, and
        /// this method adds no interpretation of it.
        /// </summary>
        public VirtualDirectoryPDto VirtualDirectoryExists(VirtualDirectoryPDto virtualDirectory)
        {
            return _client.VirtualDirectoryExists(virtualDirectory);
        }

        public VirtualDirectoryPDto GetVirtualDirectoryInfo(VirtualDirectoryPDto virtualDirectory)
        {
            return _client.GetVirtualDirectoryInfo(virtualDirectory);
        }

        public StatusPDto SetVirtualDirectoryInfo(VirtualDirectoryPDto virtualDirectory)
        {
            return _client.SetVirtualDirectoryInfo(virtualDirectory);
        }

        public VirtualDirectoriesPDto GetVirtualDirectoryList(VirtualDirectoryPDto virtualDirectory)
        {
            return _client.GetVirtualDirectoryList(virtualDirectory);
        }

        public StatusPDto SetApplicationPoolInfo(ApplicationPoolPDto appPoolPDto)
        {
            return _client.SetApplicationPoolInfo(appPoolPDto);
        }

        public ApplicationPoolPDto GetApplicationPoolInfo(ApplicationPoolPDto appPoolPDto)
        {
            return _client.GetApplicationPoolInfo(appPoolPDto);
        }

        public ApplicationPoolProcessInfoPDto GetApplicationPoolProcessInfo(string appPoolName)
        {
            return _client.GetApplicationPoolProcessInfo(appPoolName);
        }

        public ApplicationPoolsWithVDPDto GetApplicationPoolList(ApplicationPoolWithVDPDto appPooldto)
        {
            return _client.GetApplicationPoolList(appPooldto);
        }

        /// <summary>
        /// All the scripting-runtime installs, uninstalls and checks below take ScriptingPDto. The
        /// method chosen decides which client operation runs, and the DTO is passed unchanged.
        /// </summary>
        public StatusPDto DotNetInstall(ScriptingPDto scriptingPDto)
        {
            return _client.DotNetInstall(scriptingPDto);
        }

        public StatusPDto DotNetUnInstall(ScriptingPDto scriptingPDto)
        {
            return _client.DotNetUnInstall(scriptingPDto);
        }

        public DotNetInstalledVersionsPDto GetInstalledDotnetVersion(ScriptingPDto scriptingPDto)
        {
            return _client.GetInstalledDotnetVersion(scriptingPDto);
        }

        public StatusPDto PhpInstall(ScriptingPDto scriptingPDto)
        {
            return _client.PhpInstall(scriptingPDto);
        }

        public StatusPDto PhpUnInstall(ScriptingPDto scriptingPDto)
        {
            return _client.PhpUnInstall(scriptingPDto);
        }

        public StatusPDto ColdFusionInstall(ScriptingPDto scriptingPDto)
        {
            return _client.ColdFusionInstall(scriptingPDto);
        }

        public StatusPDto ColdFusionUnInstall(ScriptingPDto scriptingPDto)
        {
            return _client.ColdFusionUnInstall(scriptingPDto);
        }

        /// <summary>
        /// Returns ScriptingStatusPDto rather than StatusPDto, as IsPerlInstalled does. For .NET,
        /// GetInstalledDotnetVersion returns a version list instead.
        /// </summary>
        public ScriptingStatusPDto IsColdFusionInstalled(ScriptingPDto scriptingPDto)
        {
            return _client.IsColdFusionInstalled(scriptingPDto);
        }

        public StatusPDto PerlInstall(ScriptingPDto scriptingPDto)
        {
            return _client.PerlInstall(scriptingPDto);
        }

        public StatusPDto PerlUnInstall(ScriptingPDto scriptingPDto)
        {
            return _client.PerlUnInstall(scriptingPDto);
        }

        public ScriptingStatusPDto IsPerlInstalled(ScriptingPDto scriptingPDto)
        {
            return _client.IsPerlInstalled(scriptingPDto);
        }

        public StatusPDto AddIsaApiFilter(ScriptingPDto scriptingPDto)
        {
            return _client.AddIsaApiFilter(scriptingPDto);
        }

        public StatusPDto RemoveIsaApiFilter(ScriptingPDto scriptingPDto)
        {
            return _client.RemoveIsaApiFilter(scriptingPDto);
        }

        public StatusPDto CreateApplicationPool(ApplicationPoolPDto appPoolPDto)
        {
            return _client.CreateApplicationPool(appPoolPDto);
        }

        public StatusPDto DeleteApplicationPool(ApplicationPoolPDto appPoolPDto)
        {
            return _client.DeleteApplicationPool(appPoolPDto);
        }

        /// <summary>
        /// Runs only the client's DeleteWebsite. Application pools and anonymous users have their
        /// own delete calls in this class, and this method does not call them.
        /// </summary>
        public StatusPDto DeleteWebsite(WebsitePDto websitePDto)
        {
            return _client.DeleteWebsite(websitePDto);
        }

        public StatusPDto DeleteAnonymousUser(AnonymousUserPDto anonymousUserPDto)
        {
            return _client.DeleteAnonymousUser(anonymousUserPDto);
        }

        public StatusPDto SetPermissions(FolderSecurityPDto folderSecurity)
        {
            return _client.SetPermissions(folderSecurity);
        }

        public StatusPDto CreateStatsSite(WebStatPDto statsPDto)
        {
            return _client.CreateStatsSite(statsPDto);
        }

        public StatusPDto UpdateSiteStats(WebStatPDto statsPDto)
        {
            return _client.UpdateSiteStats(statsPDto);
        }

        public StatusPDto DeleteStatsSite(WebStatPDto statsPDto)
        {
            return _client.DeleteStatsSite(statsPDto);
        }

        public StatSiteInfoPDto GetStatsSiteInfo(WebStatPDto statsPDto)
        {
            return _client.GetStatsSiteInfo(statsPDto);
        }

        /// <summary>
        /// The folder-manager DTO is both input and output type. The returned object carries
        /// whatever the agent computed, and this method does not update the argument.
        /// </summary>
        public BandwidthFolerManagerPDto ParseForUsedBandwidthEx(BandwidthFolerManagerPDto folderManager)
        {
            return _client.ParseForUsedBandwidthEx(folderManager);
        }

        public WebsiteExistencePDto WebsiteExists(WebsiteExistencePDto inputPDto)
        {
            return _client.WebsiteExists(inputPDto);
        }

        public AnonymousUserExistencePDto CheckAnonymousUserExistence(AnonymousUserExistencePDto inputPDto)
        {
            return _client.CheckAnonymousUserExistence(inputPDto);
        }

        /// <summary>
        /// There are four SSL routes. InstallSsl and UnInstallSsl take a VirtualDirectoryPDto, and
        /// InstallCertificate and UnInstallCertificate take a DedicatedSslPDto. The automated
        /// install, uninstall and renewal take an AutomatedSslPDto, and each route calls its own
        /// client operation.
        /// </summary>
        public StatusPDto InstallSsl(VirtualDirectoryPDto sslVirDir)
        {
            return _client.InstallSsl(sslVirDir);
        }

        public StatusPDto UnInstallSsl(VirtualDirectoryPDto sslVirDir)
        {
            return _client.UnInstallSsl(sslVirDir);
        }

        public StatusPDto InstallCertificate(DedicatedSslPDto dedicatedSsl)
        {
            return _client.InstallCertificate(dedicatedSsl);
        }

        public StatusPDto UnInstallCertificate(DedicatedSslPDto sslHelper)
        {
            return _client.UnInstallCertificate(sslHelper);
        }

        public StatusPDto InstallAutomatedSsl(AutomatedSslPDto input)
        {
            return _client.InstallAutomatedSsl(input);
        }

        public StatusPDto UninstallAutomatedSsl(AutomatedSslPDto input)
        {
            return _client.UninstallAutomatedSsl(input);
        }

        public StatusPDto RenewAutomatedSslCertificates(AutomatedSslPDto input)
        {
            return _client.RenewAutomatedSslCertificates(input);
        }

        public StatusPDto EnableWebmail(WebMailPDto inputPDto)
        {
            return _client.EnableWebmail(inputPDto);
        }

        public StatusPDto DisableWebmail(WebMailPDto inputPDto)
        {
            return _client.DisableWebmail(inputPDto);
        }

        public WebserverSettingsPDto GetWebServerInfo(WebserverSettingsPDto wsSettingsPDto)
        {
            return _client.GetWebServerInfo(wsSettingsPDto);
        }

        public StatusPDto SaveWebServerSettings(WebserverSettingsPDto inputDto)
        {
            return _client.SaveWebServerSettings(inputDto);
        }

        public StatusPDto AddCronJob(CronJobPDto inputPDto)
        {
            return _client.AddCronJob(inputPDto);
        }

        public StatusPDto DeleteCronJob(CronJobPDto inputPDto)
        {
            return _client.DeleteCronJob(inputPDto);
        }

        public StatusPDto EditCronJob(CronJobPDto inputPDto)
        {
            return _client.EditCronJob(inputPDto);
        }

        /// <summary>
        /// The only two-argument call: both DTOs go to the client in one call, and the reply is a
        /// WebsiteCreationStatusPDto rather than a StatusPDto.
        /// </summary>
        public WebsiteCreationStatusPDto CreateCompleteWebsite(WebsitePDto website, WebsiteCreationInputPDto input)
        {
            return _client.CreateCompleteWebsite(website, input);
        }

        /// <summary>
        /// Both input and output types come through the Rbx alias, and the reply is an errors DTO,
        /// not a StatusPDto.
        /// </summary>
        public Rbx.RbxErrorsPDto RbxBackupWebServer(Rbx.RbxWebsitesPDto input)
        {
            return _client.RbxBackupWebServer(input);
        }

        public StatusPDto CreateCandIWebsite(CandISitePDto input)
        {
            return _client.CreateCandIWebsite(input);
        }

        public LetsencryptPDto GetLetsencryptSettings(WebServerInputPDto input)
        {
            return _client.GetLetsencryptSettings(input);
        }

        /// <summary>
        /// The CSR DTO is both argument and result; read the returned instance.
        /// </summary>
        public GenerateCsrPDto CreateCsr(GenerateCsrPDto sslHelper)
        {
            return _client.CreateCsr(sslHelper);
        }

        /// <summary>
        /// Releases _client through AgentConnection.Release but leaves the field set, so an
        /// operation called afterwards still uses that reference. A later ConnectTo asks NeedsNew
        /// before building another.
        /// </summary>
        public void Dispose()
        {
            AgentConnection.Release(_client);
        }
    }
}
