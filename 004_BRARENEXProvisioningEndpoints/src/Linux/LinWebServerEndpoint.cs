/*
 * Implements IWebServerEndpoint and IDisposable for the Linux endpoints namespace. Its only state
 * is the ServiceDetailDto that ConnectTo stores, and no other member reads that field. Every
 * operation returns null without reading its arguments, so the result is the same whether or not
 * ConnectTo ran first, and callers need no particular call order. Dispose releases nothing.
 */
#region

using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.FtpServer;
using BRARENEX.Common.Provisioning.Dtos.IO;
using BRARENEX.Common.Provisioning.Dtos.Rbx;
using BRARENEX.Common.Provisioning.Dtos.WebServer;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using System.Management;
using BRARENEX.Common.Helpers;
using BRARENEX.Common.FileTransfer;
#endregion

namespace BRARENEX.Provisioning.Endpoints.Linux
{
    /// <summary>
    /// Holds no resources besides one reference. An instance can be reused across ConnectTo calls
    /// because each call overwrites the stored details.
    /// </summary>
    public class LinWebServerEndpoint : IWebServerEndpoint, IDisposable
    {
        #region Class members

        /// <summary>
        /// Set only by ConnectTo and read by no member here. It stays null until ConnectTo runs,
        /// and a later ConnectTo replaces the earlier value.
        /// </summary>
        private ServiceDetailDto _serviceDetail;

        #endregion
        // contains connection details, Hostname, Username, Password

        #region Public Methods

        public void ConnectTo(ServiceDetailDto serviceDetail)
        {
            // Stores the reference as given, with no null check or validation, so passing null
            // resets the field to null. No connection is opened here, so this call cannot fail on
            // an unreachable host.
            _serviceDetail = serviceDetail;
        }

        public UserPermissionsPDto GetAclPermissions(string folderPath)
        {
            // Returns null without touching folderPath or the stored details, so no ACL data is
            // read. Null, empty and real paths all give the same result.
            return null;
        }

        public SystemUsersPDto ListSystemUsers(string dcName)
        {
            return null;
        }

        public WebsiteListPDto GetAllWebsites(WebsitePDto website)
        {
            return null;
        }

        public ServerIpsPDto GetServerIpList(ServerIpPDto serverIpDto)
        {
            return null;
        }

        public ServerWebsitesPDto GetServerWebsites(string webserverConfigFile)
        {
            return null;
        }

        /// <summary>
        /// Takes no argument and returns null, so no domain controllers are listed even after
        /// ConnectTo.
        /// </summary>
        public DomainControllersPDto GetDomainControllers()
        {
            return null;
        }

        /// <summary>
        /// Returns null instead of a StatusPDto. A caller that reads a property off the result gets
        /// a NullReferenceException, and the same holds for each StatusPDto-returning member in
        /// this class.
        /// </summary>
        public StatusPDto CreateWebsite(WebsitePDto websitePDto)
        {
            return null;
        }

        public StatusPDto RestoreDefault(WebsitePDto websitePDto)
        {
            return null;
        }

        public AnonymousUserPDto CreateSiteAnonymousUser(AnonymousUserPDto anonymousUserPDto)
        {
            return null;
        }

        public StatusPDto ChangeUserPassword(AnonymousUserPDto anonymousUserPDto)
        {
            return null;
        }

        public StatusPDto AddHostHeader(HostHeaderPDto hostHeaderPDto)
        {
            return null;
        }

        public StatusPDto RemoveHostHeader(HostHeaderPDto hostHeaderPDto)
        {
            return null;
        }

        public HostHeadersPDto GetHostHeaders(HostHeaderPDto hostHeaderPDto)
        {
            return null;
        }

        public StatusPDto SetSiteInfo(WebsitePDto websitePDto)
        {
            return null;
        }

        /// <summary>
        /// Receives a WebsiteStatePDto but returns null rather than handing the input back. The
        /// caller's object keeps whatever state values it held before the call.
        /// </summary>
        public WebsiteStatePDto GetSiteStatus(WebsiteStatePDto websiteStatePDto)
        {
            return null;
        }

        public WebsitePDto GetSiteInfo(WebsitePDto websitePDto)
        {
            return null;
        }

        public CustomErrorsPDto GetCustomErrors(CustomErrorPDto customErrorPDto)
        {
            return null;
        }

        public StatusPDto UpdateCustomErrors(CustomErrorPDto customErrorPDto)
        {
            return null;
        }

        /// <summary>
        /// Takes no argument and returns null, so no framework versions are reported.
        /// </summary>
        public FrameworkVersionsPDto GetFrameworkVersions()
        {
            return null;
        }

        public StatusPDto StartSite(WebsitePDto websitePDto)
        {
            return null;
        }

        public StatusPDto StopSite(WebsitePDto websitePDto)
        {
            return null;
        }

        public StatusPDto RecycleApplicationPool(WebsitePDto websitePDto)
        {
            return null;
        }

        public StatusPDto CreateVirtualDirectory(VirtualDirectoryPDto websitePDto)
        {
            return null;
        }

        public StatusPDto DeleteVirtualDirectory(VirtualDirectoryPDto virtualDirectory)
        {
            return null;
        }

        /// <summary>
        /// The result is null, not a VirtualDirectoryPDto carrying an existence flag, so neither
        /// existence nor absence of the directory is reported.
        /// </summary>
        public VirtualDirectoryPDto VirtualDirectoryExists(VirtualDirectoryPDto virtualDirectory)
        {
            return null;
        }

        public VirtualDirectoryPDto GetVirtualDirectoryInfo(VirtualDirectoryPDto virtualDirectory)
        {
            return null;
        }

        public StatusPDto SetVirtualDirectoryInfo(VirtualDirectoryPDto websitePDto)
        {
            return null;
        }

        public VirtualDirectoriesPDto GetVirtualDirectoryList(VirtualDirectoryPDto virtualDirectory)
        {
            return null;
        }

        public ApplicationPoolsWithVDPDto GetApplicationPoolList(ApplicationPoolWithVDPDto appPooldto)
        {
            return null;
        }

        public StatusPDto SetApplicationPoolInfo(ApplicationPoolPDto appPoolPDto)
        {
            return null;
        }

        public ApplicationPoolPDto GetApplicationPoolInfo(ApplicationPoolPDto appPoolPDto)
        {
            return null;
        }

        public ApplicationPoolProcessInfoPDto GetApplicationPoolProcessInfo(string appPoolName)
        {
            return null;
        }

        public StatusPDto DotNetInstall(ScriptingPDto scriptingPDto)
        {
            return null;
        }

        public StatusPDto DotNetUnInstall(ScriptingPDto scriptingPDto)
        {
            return null;
        }

        public DotNetInstalledVersionsPDto GetInstalledDotnetVersion(ScriptingPDto scriptingPDto)
        {
            return null;
        }

        public StatusPDto PhpInstall(ScriptingPDto scriptingPDto)
        {
            return null;
        }

        public StatusPDto PhpUnInstall(ScriptingPDto scriptingPDto)
        {
            return null;
        }

        public StatusPDto ColdFusionInstall(ScriptingPDto scriptingPDto)
        {
            return null;
        }

        public StatusPDto ColdFusionUnInstall(ScriptingPDto scriptingPDto)
        {
            return null;
        }

        public ScriptingStatusPDto IsColdFusionInstalled(ScriptingPDto scriptingPDto)
        {
            return null;
        }

        public StatusPDto PerlInstall(ScriptingPDto scriptingPDto)
        {
            return null;
        }

        public StatusPDto PerlUnInstall(ScriptingPDto scriptingPDto)
        {
            return null;
        }

        public ScriptingStatusPDto IsPerlInstalled(ScriptingPDto scriptingPDto)
        {
            return null;
        }

        public StatusPDto AddIsaApiFilter(ScriptingPDto scriptingPDto)
        {
            return null;
        }

        public StatusPDto RemoveIsaApiFilter(ScriptingPDto scriptingPDto)
        {
            return null;
        }

        public StatusPDto CreateApplicationPool(ApplicationPoolPDto appPoolPDto)
        {
            return null;
        }

        public StatusPDto DeleteApplicationPool(ApplicationPoolPDto appPoolPDto)
        {
            return null;
        }

        public StatusPDto DeleteWebsite(WebsitePDto websitePDto)
        {
            return null;
        }

        public StatusPDto DeleteAnonymousUser(AnonymousUserPDto anonymousUserPDto)
        {
            return null;
        }

        public StatusPDto SetPermissions(FolderSecurityPDto folderSecurity)
        {
            return null;
        }

        public StatusPDto CreateStatsSite(WebStatPDto statsPDto)
        {
            return null;
        }

        public StatusPDto UpdateSiteStats(WebStatPDto statsPDto)
        {
            return null;
        }

        public StatusPDto DeleteStatsSite(WebStatPDto statsPDto)
        {
            return null;
        }

        public StatSiteInfoPDto GetStatsSiteInfo(WebStatPDto statsPDto)
        {
            return null;
        }

        /// <summary>
        /// Neither this method nor ParseForUsedBandwidthEx writes into the folderManager it
        /// receives. Both return null instead of a filled object, so the input stays exactly as the
        /// caller built it.
        /// </summary>
        public BandwidthFolerManagerPDto ParseForUsedBandwidth(BandwidthFolerManagerPDto folderManager)
        {
            return null;
        }

        public BandwidthFolerManagerPDto ParseForUsedBandwidthEx(BandwidthFolerManagerPDto folderManager)
        {
            return null;
        }

        /// <summary>
        /// Like CheckAnonymousUserExistence, this returns null rather than the input object with a
        /// result filled in.
        /// </summary>
        public WebsiteExistencePDto WebsiteExists(WebsiteExistencePDto inputPDto)
        {
            return null;
        }

        public StatusPDto InstallSsl(VirtualDirectoryPDto sslVirDir)
        {
            return null;
        }

        public StatusPDto UnInstallSsl(VirtualDirectoryPDto sslVirDir)
        {
            return null;
        }

        public AnonymousUserExistencePDto CheckAnonymousUserExistence(AnonymousUserExistencePDto inputPDto)
        {
            return null;
        }

        public StatusPDto EnableWebmail(WebMailPDto inputPDto)
        {
            return null;
        }

        public StatusPDto DisableWebmail(WebMailPDto inputPDto)
        {
            return null;
        }

        public WebserverSettingsPDto GetWebServerInfo(WebserverSettingsPDto wsSettingsPDto)
        {
            return null;
        }

        public LetsencryptPDto GetLetsencryptSettings(WebServerInputPDto input)
        {
            return null;
        }

        public StatusPDto SaveWebServerSettings(WebserverSettingsPDto inputDto)
        {
            return null;
        }

        /// <summary>
        /// AddCronJob, DeleteCronJob and EditCronJob all return null and leave the CronJobPDto
        /// unread, so none of them depends on the others having run.
        /// </summary>
        public StatusPDto AddCronJob(CronJobPDto inputPDto)
        {
            return null;
        }

        public StatusPDto DeleteCronJob(CronJobPDto inputPDto)
        {
            return null;
        }

        public StatusPDto EditCronJob(CronJobPDto inputPDto)
        {
            return null;
        }

        /// <summary>
        /// Reads neither the website nor the input argument and returns null. No
        /// WebsiteCreationStatusPDto is produced, whether creation would have succeeded or failed.
        /// </summary>
        public WebsiteCreationStatusPDto CreateCompleteWebsite(WebsitePDto website, WebsiteCreationInputPDto input)
        {
            return null;
        }

        /// <summary>
        /// Returns null rather than an RbxErrorsPDto, not even one that lists no errors.
        /// </summary>
        public RbxErrorsPDto RbxBackupWebServer(RbxWebsitesPDto input)
        {
            return null;
        }

        public StatusPDto CreateCandIWebsite(CandISitePDto input)
        {
            return null;
        }

        public StatusPDto CreateFtpUser(FtpUserPDto ftpUser)
        {
            return null;
        }

        public StatusPDto InstallCertificate(DedicatedSslPDto dedicatedSsl)
        {
            return null;
        }

        /// <summary>
        /// Returns null instead of the GenerateCsrPDto it received, so no request data comes back
        /// to the caller.
        /// </summary>
        public GenerateCsrPDto CreateCsr(GenerateCsrPDto sslHelper)
        {
            return null;
        }

        public StatusPDto UnInstallCertificate(DedicatedSslPDto dedicatedSsl)
        {
            return null;
        }

        public StatusPDto InstallAutomatedSsl(AutomatedSslPDto input)
        {
            return null;
        }

        public StatusPDto UninstallAutomatedSsl(AutomatedSslPDto input)
        {
            return null;
        }

        /// <summary>
        /// Returns null for renewal, as InstallAutomatedSsl and UninstallAutomatedSsl do for
        /// install and uninstall. None of the three reads the AutomatedSslPDto.
        /// </summary>
        public StatusPDto RenewAutomatedSslCertificates(AutomatedSslPDto input)
        {
            return null;
        }

        /// <summary>
        /// The body is empty because the class owns no handles, and _serviceDetail is not cleared.
        /// Calling Dispose more than once, or using the object afterwards, behaves the same as
        /// before disposal.
        /// </summary>
        public void Dispose()
        {
        }
        #endregion
    }
}
