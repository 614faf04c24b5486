namespace BRARENEX.Provisioning.Endpoints.WebServerService {
    
    // The client of IWebServerService, in the form svcutil gives its siblings (it was not in the first commit).
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class WebServerServiceClient : System.ServiceModel.ClientBase<IWebServerService>, IWebServerService {
        
        public WebServerServiceClient() {
        }
        
        public WebServerServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public BRARENEX.Common.Provisioning.Dtos.IO.UserPermissionsPDto GetAclPermissions(string folderPath) {
            return base.Channel.GetAclPermissions(folderPath);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.WebServer.SystemUsersPDto ListSystemUsers(string dcName) {
            return base.Channel.ListSystemUsers(dcName);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.WebServer.WebsiteListPDto GetAllWebsites(BRARENEX.Common.Provisioning.Dtos.WebServer.WebsitePDto website) {
            return base.Channel.GetAllWebsites(website);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.WebServer.ServerIpsPDto GetServerIpList(BRARENEX.Common.Provisioning.Dtos.WebServer.ServerIpPDto serverIpDto) {
            return base.Channel.GetServerIpList(serverIpDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.WebServer.ServerWebsitesPDto GetServerWebsites(string webserverConfigFile) {
            return base.Channel.GetServerWebsites(webserverConfigFile);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.WebServer.DomainControllersPDto GetDomainControllers() {
            return base.Channel.GetDomainControllers();
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateWebsite(BRARENEX.Common.Provisioning.Dtos.WebServer.WebsitePDto websitePDto) {
            return base.Channel.CreateWebsite(websitePDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RestoreDefault(BRARENEX.Common.Provisioning.Dtos.WebServer.WebsitePDto websitePDto) {
            return base.Channel.RestoreDefault(websitePDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.WebServer.AnonymousUserPDto CreateSiteAnonymousUser(BRARENEX.Common.Provisioning.Dtos.WebServer.AnonymousUserPDto anonymousUserPDto) {
            return base.Channel.CreateSiteAnonymousUser(anonymousUserPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto ChangeUserPassword(BRARENEX.Common.Provisioning.Dtos.WebServer.AnonymousUserPDto anonymousUserPDto) {
            return base.Channel.ChangeUserPassword(anonymousUserPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddHostHeader(BRARENEX.Common.Provisioning.Dtos.WebServer.HostHeaderPDto hostHeaderPDto) {
            return base.Channel.AddHostHeader(hostHeaderPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveHostHeader(BRARENEX.Common.Provisioning.Dtos.WebServer.HostHeaderPDto hostHeaderPDto) {
            return base.Channel.RemoveHostHeader(hostHeaderPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.WebServer.HostHeadersPDto GetHostHeaders(BRARENEX.Common.Provisioning.Dtos.WebServer.HostHeaderPDto hostHeaderPDto) {
            return base.Channel.GetHostHeaders(hostHeaderPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto SetSiteInfo(BRARENEX.Common.Provisioning.Dtos.WebServer.WebsitePDto websitePDto) {
            return base.Channel.SetSiteInfo(websitePDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.WebServer.WebsiteStatePDto GetSiteStatus(BRARENEX.Common.Provisioning.Dtos.WebServer.WebsiteStatePDto websiteStatePDto) {
            return base.Channel.GetSiteStatus(websiteStatePDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.WebServer.WebsitePDto GetSiteInfo(BRARENEX.Common.Provisioning.Dtos.WebServer.WebsitePDto websitePDto) {
            return base.Channel.GetSiteInfo(websitePDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.WebServer.CustomErrorsPDto GetCustomErrors(BRARENEX.Common.Provisioning.Dtos.WebServer.CustomErrorPDto customErrorPDto) {
            return base.Channel.GetCustomErrors(customErrorPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateCustomErrors(BRARENEX.Common.Provisioning.Dtos.WebServer.CustomErrorPDto customErrorPDto) {
            return base.Channel.UpdateCustomErrors(customErrorPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.WebServer.FrameworkVersionsPDto GetFrameworkVersions() {
            return base.Channel.GetFrameworkVersions();
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto StartSite(BRARENEX.Common.Provisioning.Dtos.WebServer.WebsitePDto websitePDto) {
            return base.Channel.StartSite(websitePDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto StopSite(BRARENEX.Common.Provisioning.Dtos.WebServer.WebsitePDto websitePDto) {
            return base.Channel.StopSite(websitePDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RecycleApplicationPool(BRARENEX.Common.Provisioning.Dtos.WebServer.WebsitePDto websitePDto) {
            return base.Channel.RecycleApplicationPool(websitePDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateVirtualDirectory(BRARENEX.Common.Provisioning.Dtos.WebServer.VirtualDirectoryPDto virtualDirectory) {
            return base.Channel.CreateVirtualDirectory(virtualDirectory);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteVirtualDirectory(BRARENEX.Common.Provisioning.Dtos.WebServer.VirtualDirectoryPDto virtualDirectory) {
            return base.Channel.DeleteVirtualDirectory(virtualDirectory);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.WebServer.VirtualDirectoryPDto VirtualDirectoryExists(BRARENEX.Common.Provisioning.Dtos.WebServer.VirtualDirectoryPDto virtualDirectory) {
            return base.Channel.VirtualDirectoryExists(virtualDirectory);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.WebServer.VirtualDirectoryPDto GetVirtualDirectoryInfo(BRARENEX.Common.Provisioning.Dtos.WebServer.VirtualDirectoryPDto virtualDirectory) {
            return base.Channel.GetVirtualDirectoryInfo(virtualDirectory);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto SetVirtualDirectoryInfo(BRARENEX.Common.Provisioning.Dtos.WebServer.VirtualDirectoryPDto virtualDirectory) {
            return base.Channel.SetVirtualDirectoryInfo(virtualDirectory);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.WebServer.VirtualDirectoriesPDto GetVirtualDirectoryList(BRARENEX.Common.Provisioning.Dtos.WebServer.VirtualDirectoryPDto virtualDirectory) {
            return base.Channel.GetVirtualDirectoryList(virtualDirectory);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto SetApplicationPoolInfo(BRARENEX.Common.Provisioning.Dtos.WebServer.ApplicationPoolPDto appPoolPDto) {
            return base.Channel.SetApplicationPoolInfo(appPoolPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.WebServer.ApplicationPoolPDto GetApplicationPoolInfo(BRARENEX.Common.Provisioning.Dtos.WebServer.ApplicationPoolPDto appPoolPDto) {
            return base.Channel.GetApplicationPoolInfo(appPoolPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.WebServer.ApplicationPoolProcessInfoPDto GetApplicationPoolProcessInfo(string appPoolName) {
            return base.Channel.GetApplicationPoolProcessInfo(appPoolName);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.WebServer.ApplicationPoolsWithVDPDto GetApplicationPoolList(BRARENEX.Common.Provisioning.Dtos.WebServer.ApplicationPoolWithVDPDto appPooldto) {
            return base.Channel.GetApplicationPoolList(appPooldto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DotNetInstall(BRARENEX.Common.Provisioning.Dtos.WebServer.ScriptingPDto scriptingPDto) {
            return base.Channel.DotNetInstall(scriptingPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DotNetUnInstall(BRARENEX.Common.Provisioning.Dtos.WebServer.ScriptingPDto scriptingPDto) {
            return base.Channel.DotNetUnInstall(scriptingPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.WebServer.DotNetInstalledVersionsPDto GetInstalledDotnetVersion(BRARENEX.Common.Provisioning.Dtos.WebServer.ScriptingPDto scriptingPDto) {
            return base.Channel.GetInstalledDotnetVersion(scriptingPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto PhpInstall(BRARENEX.Common.Provisioning.Dtos.WebServer.ScriptingPDto scriptingPDto) {
            return base.Channel.PhpInstall(scriptingPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto PhpUnInstall(BRARENEX.Common.Provisioning.Dtos.WebServer.ScriptingPDto scriptingPDto) {
            return base.Channel.PhpUnInstall(scriptingPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto ColdFusionInstall(BRARENEX.Common.Provisioning.Dtos.WebServer.ScriptingPDto scriptingPDto) {
            return base.Channel.ColdFusionInstall(scriptingPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto ColdFusionUnInstall(BRARENEX.Common.Provisioning.Dtos.WebServer.ScriptingPDto scriptingPDto) {
            return base.Channel.ColdFusionUnInstall(scriptingPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.WebServer.ScriptingStatusPDto IsColdFusionInstalled(BRARENEX.Common.Provisioning.Dtos.WebServer.ScriptingPDto scriptingPDto) {
            return base.Channel.IsColdFusionInstalled(scriptingPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto PerlInstall(BRARENEX.Common.Provisioning.Dtos.WebServer.ScriptingPDto scriptingPDto) {
            return base.Channel.PerlInstall(scriptingPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto PerlUnInstall(BRARENEX.Common.Provisioning.Dtos.WebServer.ScriptingPDto scriptingPDto) {
            return base.Channel.PerlUnInstall(scriptingPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.WebServer.ScriptingStatusPDto IsPerlInstalled(BRARENEX.Common.Provisioning.Dtos.WebServer.ScriptingPDto scriptingPDto) {
            return base.Channel.IsPerlInstalled(scriptingPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddIsaApiFilter(BRARENEX.Common.Provisioning.Dtos.WebServer.ScriptingPDto scriptingPDto) {
            return base.Channel.AddIsaApiFilter(scriptingPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveIsaApiFilter(BRARENEX.Common.Provisioning.Dtos.WebServer.ScriptingPDto scriptingPDto) {
            return base.Channel.RemoveIsaApiFilter(scriptingPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateApplicationPool(BRARENEX.Common.Provisioning.Dtos.WebServer.ApplicationPoolPDto appPoolPDto) {
            return base.Channel.CreateApplicationPool(appPoolPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteApplicationPool(BRARENEX.Common.Provisioning.Dtos.WebServer.ApplicationPoolPDto appPoolPDto) {
            return base.Channel.DeleteApplicationPool(appPoolPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteWebsite(BRARENEX.Common.Provisioning.Dtos.WebServer.WebsitePDto websitePDto) {
            return base.Channel.DeleteWebsite(websitePDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteAnonymousUser(BRARENEX.Common.Provisioning.Dtos.WebServer.AnonymousUserPDto anonymousUserPDto) {
            return base.Channel.DeleteAnonymousUser(anonymousUserPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto SetPermissions(BRARENEX.Common.Provisioning.Dtos.IO.FolderSecurityPDto folderSecurity) {
            return base.Channel.SetPermissions(folderSecurity);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateStatsSite(BRARENEX.Common.Provisioning.Dtos.WebServer.WebStatPDto statsPDto) {
            return base.Channel.CreateStatsSite(statsPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateSiteStats(BRARENEX.Common.Provisioning.Dtos.WebServer.WebStatPDto statsPDto) {
            return base.Channel.UpdateSiteStats(statsPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteStatsSite(BRARENEX.Common.Provisioning.Dtos.WebServer.WebStatPDto statsPDto) {
            return base.Channel.DeleteStatsSite(statsPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.WebServer.StatSiteInfoPDto GetStatsSiteInfo(BRARENEX.Common.Provisioning.Dtos.WebServer.WebStatPDto statsPDto) {
            return base.Channel.GetStatsSiteInfo(statsPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.WebServer.BandwidthFolerManagerPDto ParseForUsedBandwidthEx(BRARENEX.Common.Provisioning.Dtos.WebServer.BandwidthFolerManagerPDto folderManager) {
            return base.Channel.ParseForUsedBandwidthEx(folderManager);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.WebServer.WebsiteExistencePDto WebsiteExists(BRARENEX.Common.Provisioning.Dtos.WebServer.WebsiteExistencePDto inputPDto) {
            return base.Channel.WebsiteExists(inputPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.WebServer.AnonymousUserExistencePDto CheckAnonymousUserExistence(BRARENEX.Common.Provisioning.Dtos.WebServer.AnonymousUserExistencePDto inputPDto) {
            return base.Channel.CheckAnonymousUserExistence(inputPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto InstallSsl(BRARENEX.Common.Provisioning.Dtos.WebServer.VirtualDirectoryPDto sslVirDir) {
            return base.Channel.InstallSsl(sslVirDir);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UnInstallSsl(BRARENEX.Common.Provisioning.Dtos.WebServer.VirtualDirectoryPDto sslVirDir) {
            return base.Channel.UnInstallSsl(sslVirDir);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto InstallCertificate(BRARENEX.Common.Provisioning.Dtos.WebServer.DedicatedSslPDto dedicatedSsl) {
            return base.Channel.InstallCertificate(dedicatedSsl);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UnInstallCertificate(BRARENEX.Common.Provisioning.Dtos.WebServer.DedicatedSslPDto sslHelper) {
            return base.Channel.UnInstallCertificate(sslHelper);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto InstallAutomatedSsl(BRARENEX.Common.Provisioning.Dtos.WebServer.AutomatedSslPDto input) {
            return base.Channel.InstallAutomatedSsl(input);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UninstallAutomatedSsl(BRARENEX.Common.Provisioning.Dtos.WebServer.AutomatedSslPDto input) {
            return base.Channel.UninstallAutomatedSsl(input);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RenewAutomatedSslCertificates(BRARENEX.Common.Provisioning.Dtos.WebServer.AutomatedSslPDto input) {
            return base.Channel.RenewAutomatedSslCertificates(input);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto EnableWebmail(BRARENEX.Common.Provisioning.Dtos.WebServer.WebMailPDto inputPDto) {
            return base.Channel.EnableWebmail(inputPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DisableWebmail(BRARENEX.Common.Provisioning.Dtos.WebServer.WebMailPDto inputPDto) {
            return base.Channel.DisableWebmail(inputPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.WebServer.WebserverSettingsPDto GetWebServerInfo(BRARENEX.Common.Provisioning.Dtos.WebServer.WebserverSettingsPDto wsSettingsPDto) {
            return base.Channel.GetWebServerInfo(wsSettingsPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto SaveWebServerSettings(BRARENEX.Common.Provisioning.Dtos.WebServer.WebserverSettingsPDto inputDto) {
            return base.Channel.SaveWebServerSettings(inputDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddCronJob(BRARENEX.Common.Provisioning.Dtos.WebServer.CronJobPDto inputPDto) {
            return base.Channel.AddCronJob(inputPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteCronJob(BRARENEX.Common.Provisioning.Dtos.WebServer.CronJobPDto inputPDto) {
            return base.Channel.DeleteCronJob(inputPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto EditCronJob(BRARENEX.Common.Provisioning.Dtos.WebServer.CronJobPDto inputPDto) {
            return base.Channel.EditCronJob(inputPDto);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.WebServer.WebsiteCreationStatusPDto CreateCompleteWebsite(BRARENEX.Common.Provisioning.Dtos.WebServer.WebsitePDto website, BRARENEX.Common.Provisioning.Dtos.WebServer.WebsiteCreationInputPDto input) {
            return base.Channel.CreateCompleteWebsite(website, input);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Rbx.RbxErrorsPDto RbxBackupWebServer(BRARENEX.Common.Provisioning.Dtos.Rbx.RbxWebsitesPDto input) {
            return base.Channel.RbxBackupWebServer(input);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateCandIWebsite(BRARENEX.Common.Provisioning.Dtos.WebServer.CandISitePDto input) {
            return base.Channel.CreateCandIWebsite(input);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.WebServer.LetsencryptPDto GetLetsencryptSettings(BRARENEX.Common.Provisioning.Dtos.WebServer.WebServerInputPDto input) {
            return base.Channel.GetLetsencryptSettings(input);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.WebServer.GenerateCsrPDto CreateCsr(BRARENEX.Common.Provisioning.Dtos.WebServer.GenerateCsrPDto sslHelper) {
            return base.Channel.CreateCsr(sslHelper);
        }
    }
}
