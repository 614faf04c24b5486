namespace BRARENEX.Provisioning.Endpoints.WebServerService {
    
    // The agent contract of the web server (IIS), rebuilt from IWebServerEndpoint in the form svcutil gives its siblings (it was not in the first commit).
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="WebServerService.IWebServerService")]
    public interface IWebServerService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/GetAclPermissions", ReplyAction="http://tempuri.org/IWebServerService/GetAclPermissionsResponse")]
        BRARENEX.Common.Provisioning.Dtos.IO.UserPermissionsPDto GetAclPermissions(string folderPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/ListSystemUsers", ReplyAction="http://tempuri.org/IWebServerService/ListSystemUsersResponse")]
        BRARENEX.Common.Provisioning.Dtos.WebServer.SystemUsersPDto ListSystemUsers(string dcName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/GetAllWebsites", ReplyAction="http://tempuri.org/IWebServerService/GetAllWebsitesResponse")]
        BRARENEX.Common.Provisioning.Dtos.WebServer.WebsiteListPDto GetAllWebsites(BRARENEX.Common.Provisioning.Dtos.WebServer.WebsitePDto website);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/GetServerIpList", ReplyAction="http://tempuri.org/IWebServerService/GetServerIpListResponse")]
        BRARENEX.Common.Provisioning.Dtos.WebServer.ServerIpsPDto GetServerIpList(BRARENEX.Common.Provisioning.Dtos.WebServer.ServerIpPDto serverIpDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/GetServerWebsites", ReplyAction="http://tempuri.org/IWebServerService/GetServerWebsitesResponse")]
        BRARENEX.Common.Provisioning.Dtos.WebServer.ServerWebsitesPDto GetServerWebsites(string webserverConfigFile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/GetDomainControllers", ReplyAction="http://tempuri.org/IWebServerService/GetDomainControllersResponse")]
        BRARENEX.Common.Provisioning.Dtos.WebServer.DomainControllersPDto GetDomainControllers();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/CreateWebsite", ReplyAction="http://tempuri.org/IWebServerService/CreateWebsiteResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateWebsite(BRARENEX.Common.Provisioning.Dtos.WebServer.WebsitePDto websitePDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/RestoreDefault", ReplyAction="http://tempuri.org/IWebServerService/RestoreDefaultResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RestoreDefault(BRARENEX.Common.Provisioning.Dtos.WebServer.WebsitePDto websitePDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/CreateSiteAnonymousUser", ReplyAction="http://tempuri.org/IWebServerService/CreateSiteAnonymousUserResponse")]
        BRARENEX.Common.Provisioning.Dtos.WebServer.AnonymousUserPDto CreateSiteAnonymousUser(BRARENEX.Common.Provisioning.Dtos.WebServer.AnonymousUserPDto anonymousUserPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/ChangeUserPassword", ReplyAction="http://tempuri.org/IWebServerService/ChangeUserPasswordResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto ChangeUserPassword(BRARENEX.Common.Provisioning.Dtos.WebServer.AnonymousUserPDto anonymousUserPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/AddHostHeader", ReplyAction="http://tempuri.org/IWebServerService/AddHostHeaderResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddHostHeader(BRARENEX.Common.Provisioning.Dtos.WebServer.HostHeaderPDto hostHeaderPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/RemoveHostHeader", ReplyAction="http://tempuri.org/IWebServerService/RemoveHostHeaderResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveHostHeader(BRARENEX.Common.Provisioning.Dtos.WebServer.HostHeaderPDto hostHeaderPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/GetHostHeaders", ReplyAction="http://tempuri.org/IWebServerService/GetHostHeadersResponse")]
        BRARENEX.Common.Provisioning.Dtos.WebServer.HostHeadersPDto GetHostHeaders(BRARENEX.Common.Provisioning.Dtos.WebServer.HostHeaderPDto hostHeaderPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/SetSiteInfo", ReplyAction="http://tempuri.org/IWebServerService/SetSiteInfoResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto SetSiteInfo(BRARENEX.Common.Provisioning.Dtos.WebServer.WebsitePDto websitePDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/GetSiteStatus", ReplyAction="http://tempuri.org/IWebServerService/GetSiteStatusResponse")]
        BRARENEX.Common.Provisioning.Dtos.WebServer.WebsiteStatePDto GetSiteStatus(BRARENEX.Common.Provisioning.Dtos.WebServer.WebsiteStatePDto websiteStatePDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/GetSiteInfo", ReplyAction="http://tempuri.org/IWebServerService/GetSiteInfoResponse")]
        BRARENEX.Common.Provisioning.Dtos.WebServer.WebsitePDto GetSiteInfo(BRARENEX.Common.Provisioning.Dtos.WebServer.WebsitePDto websitePDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/GetCustomErrors", ReplyAction="http://tempuri.org/IWebServerService/GetCustomErrorsResponse")]
        BRARENEX.Common.Provisioning.Dtos.WebServer.CustomErrorsPDto GetCustomErrors(BRARENEX.Common.Provisioning.Dtos.WebServer.CustomErrorPDto customErrorPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/UpdateCustomErrors", ReplyAction="http://tempuri.org/IWebServerService/UpdateCustomErrorsResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateCustomErrors(BRARENEX.Common.Provisioning.Dtos.WebServer.CustomErrorPDto customErrorPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/GetFrameworkVersions", ReplyAction="http://tempuri.org/IWebServerService/GetFrameworkVersionsResponse")]
        BRARENEX.Common.Provisioning.Dtos.WebServer.FrameworkVersionsPDto GetFrameworkVersions();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/StartSite", ReplyAction="http://tempuri.org/IWebServerService/StartSiteResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto StartSite(BRARENEX.Common.Provisioning.Dtos.WebServer.WebsitePDto websitePDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/StopSite", ReplyAction="http://tempuri.org/IWebServerService/StopSiteResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto StopSite(BRARENEX.Common.Provisioning.Dtos.WebServer.WebsitePDto websitePDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/RecycleApplicationPool", ReplyAction="http://tempuri.org/IWebServerService/RecycleApplicationPoolResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RecycleApplicationPool(BRARENEX.Common.Provisioning.Dtos.WebServer.WebsitePDto websitePDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/CreateVirtualDirectory", ReplyAction="http://tempuri.org/IWebServerService/CreateVirtualDirectoryResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateVirtualDirectory(BRARENEX.Common.Provisioning.Dtos.WebServer.VirtualDirectoryPDto virtualDirectory);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/DeleteVirtualDirectory", ReplyAction="http://tempuri.org/IWebServerService/DeleteVirtualDirectoryResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteVirtualDirectory(BRARENEX.Common.Provisioning.Dtos.WebServer.VirtualDirectoryPDto virtualDirectory);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/VirtualDirectoryExists", ReplyAction="http://tempuri.org/IWebServerService/VirtualDirectoryExistsResponse")]
        BRARENEX.Common.Provisioning.Dtos.WebServer.VirtualDirectoryPDto VirtualDirectoryExists(BRARENEX.Common.Provisioning.Dtos.WebServer.VirtualDirectoryPDto virtualDirectory);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/GetVirtualDirectoryInfo", ReplyAction="http://tempuri.org/IWebServerService/GetVirtualDirectoryInfoResponse")]
        BRARENEX.Common.Provisioning.Dtos.WebServer.VirtualDirectoryPDto GetVirtualDirectoryInfo(BRARENEX.Common.Provisioning.Dtos.WebServer.VirtualDirectoryPDto virtualDirectory);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/SetVirtualDirectoryInfo", ReplyAction="http://tempuri.org/IWebServerService/SetVirtualDirectoryInfoResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto SetVirtualDirectoryInfo(BRARENEX.Common.Provisioning.Dtos.WebServer.VirtualDirectoryPDto virtualDirectory);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/GetVirtualDirectoryList", ReplyAction="http://tempuri.org/IWebServerService/GetVirtualDirectoryListResponse")]
        BRARENEX.Common.Provisioning.Dtos.WebServer.VirtualDirectoriesPDto GetVirtualDirectoryList(BRARENEX.Common.Provisioning.Dtos.WebServer.VirtualDirectoryPDto virtualDirectory);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/SetApplicationPoolInfo", ReplyAction="http://tempuri.org/IWebServerService/SetApplicationPoolInfoResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto SetApplicationPoolInfo(BRARENEX.Common.Provisioning.Dtos.WebServer.ApplicationPoolPDto appPoolPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/GetApplicationPoolInfo", ReplyAction="http://tempuri.org/IWebServerService/GetApplicationPoolInfoResponse")]
        BRARENEX.Common.Provisioning.Dtos.WebServer.ApplicationPoolPDto GetApplicationPoolInfo(BRARENEX.Common.Provisioning.Dtos.WebServer.ApplicationPoolPDto appPoolPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/GetApplicationPoolProcessInfo", ReplyAction="http://tempuri.org/IWebServerService/GetApplicationPoolProcessInfoResponse")]
        BRARENEX.Common.Provisioning.Dtos.WebServer.ApplicationPoolProcessInfoPDto GetApplicationPoolProcessInfo(string appPoolName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/GetApplicationPoolList", ReplyAction="http://tempuri.org/IWebServerService/GetApplicationPoolListResponse")]
        BRARENEX.Common.Provisioning.Dtos.WebServer.ApplicationPoolsWithVDPDto GetApplicationPoolList(BRARENEX.Common.Provisioning.Dtos.WebServer.ApplicationPoolWithVDPDto appPooldto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/DotNetInstall", ReplyAction="http://tempuri.org/IWebServerService/DotNetInstallResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DotNetInstall(BRARENEX.Common.Provisioning.Dtos.WebServer.ScriptingPDto scriptingPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/DotNetUnInstall", ReplyAction="http://tempuri.org/IWebServerService/DotNetUnInstallResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DotNetUnInstall(BRARENEX.Common.Provisioning.Dtos.WebServer.ScriptingPDto scriptingPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/GetInstalledDotnetVersion", ReplyAction="http://tempuri.org/IWebServerService/GetInstalledDotnetVersionResponse")]
        BRARENEX.Common.Provisioning.Dtos.WebServer.DotNetInstalledVersionsPDto GetInstalledDotnetVersion(BRARENEX.Common.Provisioning.Dtos.WebServer.ScriptingPDto scriptingPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/PhpInstall", ReplyAction="http://tempuri.org/IWebServerService/PhpInstallResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto PhpInstall(BRARENEX.Common.Provisioning.Dtos.WebServer.ScriptingPDto scriptingPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/PhpUnInstall", ReplyAction="http://tempuri.org/IWebServerService/PhpUnInstallResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto PhpUnInstall(BRARENEX.Common.Provisioning.Dtos.WebServer.ScriptingPDto scriptingPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/ColdFusionInstall", ReplyAction="http://tempuri.org/IWebServerService/ColdFusionInstallResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto ColdFusionInstall(BRARENEX.Common.Provisioning.Dtos.WebServer.ScriptingPDto scriptingPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/ColdFusionUnInstall", ReplyAction="http://tempuri.org/IWebServerService/ColdFusionUnInstallResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto ColdFusionUnInstall(BRARENEX.Common.Provisioning.Dtos.WebServer.ScriptingPDto scriptingPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/IsColdFusionInstalled", ReplyAction="http://tempuri.org/IWebServerService/IsColdFusionInstalledResponse")]
        BRARENEX.Common.Provisioning.Dtos.WebServer.ScriptingStatusPDto IsColdFusionInstalled(BRARENEX.Common.Provisioning.Dtos.WebServer.ScriptingPDto scriptingPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/PerlInstall", ReplyAction="http://tempuri.org/IWebServerService/PerlInstallResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto PerlInstall(BRARENEX.Common.Provisioning.Dtos.WebServer.ScriptingPDto scriptingPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/PerlUnInstall", ReplyAction="http://tempuri.org/IWebServerService/PerlUnInstallResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto PerlUnInstall(BRARENEX.Common.Provisioning.Dtos.WebServer.ScriptingPDto scriptingPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/IsPerlInstalled", ReplyAction="http://tempuri.org/IWebServerService/IsPerlInstalledResponse")]
        BRARENEX.Common.Provisioning.Dtos.WebServer.ScriptingStatusPDto IsPerlInstalled(BRARENEX.Common.Provisioning.Dtos.WebServer.ScriptingPDto scriptingPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/AddIsaApiFilter", ReplyAction="http://tempuri.org/IWebServerService/AddIsaApiFilterResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddIsaApiFilter(BRARENEX.Common.Provisioning.Dtos.WebServer.ScriptingPDto scriptingPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/RemoveIsaApiFilter", ReplyAction="http://tempuri.org/IWebServerService/RemoveIsaApiFilterResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveIsaApiFilter(BRARENEX.Common.Provisioning.Dtos.WebServer.ScriptingPDto scriptingPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/CreateApplicationPool", ReplyAction="http://tempuri.org/IWebServerService/CreateApplicationPoolResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateApplicationPool(BRARENEX.Common.Provisioning.Dtos.WebServer.ApplicationPoolPDto appPoolPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/DeleteApplicationPool", ReplyAction="http://tempuri.org/IWebServerService/DeleteApplicationPoolResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteApplicationPool(BRARENEX.Common.Provisioning.Dtos.WebServer.ApplicationPoolPDto appPoolPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/DeleteWebsite", ReplyAction="http://tempuri.org/IWebServerService/DeleteWebsiteResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteWebsite(BRARENEX.Common.Provisioning.Dtos.WebServer.WebsitePDto websitePDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/DeleteAnonymousUser", ReplyAction="http://tempuri.org/IWebServerService/DeleteAnonymousUserResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteAnonymousUser(BRARENEX.Common.Provisioning.Dtos.WebServer.AnonymousUserPDto anonymousUserPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/SetPermissions", ReplyAction="http://tempuri.org/IWebServerService/SetPermissionsResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto SetPermissions(BRARENEX.Common.Provisioning.Dtos.IO.FolderSecurityPDto folderSecurity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/CreateStatsSite", ReplyAction="http://tempuri.org/IWebServerService/CreateStatsSiteResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateStatsSite(BRARENEX.Common.Provisioning.Dtos.WebServer.WebStatPDto statsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/UpdateSiteStats", ReplyAction="http://tempuri.org/IWebServerService/UpdateSiteStatsResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateSiteStats(BRARENEX.Common.Provisioning.Dtos.WebServer.WebStatPDto statsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/DeleteStatsSite", ReplyAction="http://tempuri.org/IWebServerService/DeleteStatsSiteResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteStatsSite(BRARENEX.Common.Provisioning.Dtos.WebServer.WebStatPDto statsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/GetStatsSiteInfo", ReplyAction="http://tempuri.org/IWebServerService/GetStatsSiteInfoResponse")]
        BRARENEX.Common.Provisioning.Dtos.WebServer.StatSiteInfoPDto GetStatsSiteInfo(BRARENEX.Common.Provisioning.Dtos.WebServer.WebStatPDto statsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/ParseForUsedBandwidthEx", ReplyAction="http://tempuri.org/IWebServerService/ParseForUsedBandwidthExResponse")]
        BRARENEX.Common.Provisioning.Dtos.WebServer.BandwidthFolerManagerPDto ParseForUsedBandwidthEx(BRARENEX.Common.Provisioning.Dtos.WebServer.BandwidthFolerManagerPDto folderManager);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/WebsiteExists", ReplyAction="http://tempuri.org/IWebServerService/WebsiteExistsResponse")]
        BRARENEX.Common.Provisioning.Dtos.WebServer.WebsiteExistencePDto WebsiteExists(BRARENEX.Common.Provisioning.Dtos.WebServer.WebsiteExistencePDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/CheckAnonymousUserExistence", ReplyAction="http://tempuri.org/IWebServerService/CheckAnonymousUserExistenceResponse")]
        BRARENEX.Common.Provisioning.Dtos.WebServer.AnonymousUserExistencePDto CheckAnonymousUserExistence(BRARENEX.Common.Provisioning.Dtos.WebServer.AnonymousUserExistencePDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/InstallSsl", ReplyAction="http://tempuri.org/IWebServerService/InstallSslResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto InstallSsl(BRARENEX.Common.Provisioning.Dtos.WebServer.VirtualDirectoryPDto sslVirDir);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/UnInstallSsl", ReplyAction="http://tempuri.org/IWebServerService/UnInstallSslResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UnInstallSsl(BRARENEX.Common.Provisioning.Dtos.WebServer.VirtualDirectoryPDto sslVirDir);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/InstallCertificate", ReplyAction="http://tempuri.org/IWebServerService/InstallCertificateResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto InstallCertificate(BRARENEX.Common.Provisioning.Dtos.WebServer.DedicatedSslPDto dedicatedSsl);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/UnInstallCertificate", ReplyAction="http://tempuri.org/IWebServerService/UnInstallCertificateResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UnInstallCertificate(BRARENEX.Common.Provisioning.Dtos.WebServer.DedicatedSslPDto sslHelper);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/InstallAutomatedSsl", ReplyAction="http://tempuri.org/IWebServerService/InstallAutomatedSslResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto InstallAutomatedSsl(BRARENEX.Common.Provisioning.Dtos.WebServer.AutomatedSslPDto input);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/UninstallAutomatedSsl", ReplyAction="http://tempuri.org/IWebServerService/UninstallAutomatedSslResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UninstallAutomatedSsl(BRARENEX.Common.Provisioning.Dtos.WebServer.AutomatedSslPDto input);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/RenewAutomatedSslCertificates", ReplyAction="http://tempuri.org/IWebServerService/RenewAutomatedSslCertificatesResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RenewAutomatedSslCertificates(BRARENEX.Common.Provisioning.Dtos.WebServer.AutomatedSslPDto input);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/EnableWebmail", ReplyAction="http://tempuri.org/IWebServerService/EnableWebmailResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto EnableWebmail(BRARENEX.Common.Provisioning.Dtos.WebServer.WebMailPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/DisableWebmail", ReplyAction="http://tempuri.org/IWebServerService/DisableWebmailResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DisableWebmail(BRARENEX.Common.Provisioning.Dtos.WebServer.WebMailPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/GetWebServerInfo", ReplyAction="http://tempuri.org/IWebServerService/GetWebServerInfoResponse")]
        BRARENEX.Common.Provisioning.Dtos.WebServer.WebserverSettingsPDto GetWebServerInfo(BRARENEX.Common.Provisioning.Dtos.WebServer.WebserverSettingsPDto wsSettingsPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/SaveWebServerSettings", ReplyAction="http://tempuri.org/IWebServerService/SaveWebServerSettingsResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto SaveWebServerSettings(BRARENEX.Common.Provisioning.Dtos.WebServer.WebserverSettingsPDto inputDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/AddCronJob", ReplyAction="http://tempuri.org/IWebServerService/AddCronJobResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddCronJob(BRARENEX.Common.Provisioning.Dtos.WebServer.CronJobPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/DeleteCronJob", ReplyAction="http://tempuri.org/IWebServerService/DeleteCronJobResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteCronJob(BRARENEX.Common.Provisioning.Dtos.WebServer.CronJobPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/EditCronJob", ReplyAction="http://tempuri.org/IWebServerService/EditCronJobResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto EditCronJob(BRARENEX.Common.Provisioning.Dtos.WebServer.CronJobPDto inputPDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/CreateCompleteWebsite", ReplyAction="http://tempuri.org/IWebServerService/CreateCompleteWebsiteResponse")]
        BRARENEX.Common.Provisioning.Dtos.WebServer.WebsiteCreationStatusPDto CreateCompleteWebsite(BRARENEX.Common.Provisioning.Dtos.WebServer.WebsitePDto website, BRARENEX.Common.Provisioning.Dtos.WebServer.WebsiteCreationInputPDto input);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/RbxBackupWebServer", ReplyAction="http://tempuri.org/IWebServerService/RbxBackupWebServerResponse")]
        BRARENEX.Common.Provisioning.Dtos.Rbx.RbxErrorsPDto RbxBackupWebServer(BRARENEX.Common.Provisioning.Dtos.Rbx.RbxWebsitesPDto input);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/CreateCandIWebsite", ReplyAction="http://tempuri.org/IWebServerService/CreateCandIWebsiteResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateCandIWebsite(BRARENEX.Common.Provisioning.Dtos.WebServer.CandISitePDto input);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/GetLetsencryptSettings", ReplyAction="http://tempuri.org/IWebServerService/GetLetsencryptSettingsResponse")]
        BRARENEX.Common.Provisioning.Dtos.WebServer.LetsencryptPDto GetLetsencryptSettings(BRARENEX.Common.Provisioning.Dtos.WebServer.WebServerInputPDto input);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWebServerService/CreateCsr", ReplyAction="http://tempuri.org/IWebServerService/CreateCsrResponse")]
        BRARENEX.Common.Provisioning.Dtos.WebServer.GenerateCsrPDto CreateCsr(BRARENEX.Common.Provisioning.Dtos.WebServer.GenerateCsrPDto sslHelper);
    }
}
