namespace BRARENEX.Provisioning.Endpoints.FtpServerService {
    
    // The agent contract of the FTP server, in the form svcutil gives its siblings (it was not in the first commit).
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="FtpServerService.IFtpServerService")]
    public interface IFtpServerService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFtpServerService/GetFtpSites", ReplyAction="http://tempuri.org/IFtpServerService/GetFtpSitesResponse")]
        BRARENEX.Common.Provisioning.Dtos.FtpServer.FtpSitesPDto GetFtpSites(BRARENEX.Common.Provisioning.Dtos.FtpServer.FtpSitePDto ftpSite);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFtpServerService/CreateFtpUser", ReplyAction="http://tempuri.org/IFtpServerService/CreateFtpUserResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateFtpUser(BRARENEX.Common.Provisioning.Dtos.FtpServer.FtpUserPDto ftpUser);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFtpServerService/GetFtpUsers", ReplyAction="http://tempuri.org/IFtpServerService/GetFtpUsersResponse")]
        BRARENEX.Common.Provisioning.Dtos.FtpServer.FtpUsersPDto GetFtpUsers(BRARENEX.Common.Provisioning.Dtos.FtpServer.FtpUserPDto ftpUser);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFtpServerService/UpdateFtpUserStatus", ReplyAction="http://tempuri.org/IFtpServerService/UpdateFtpUserStatusResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateFtpUserStatus(BRARENEX.Common.Provisioning.Dtos.FtpServer.FtpUserPDto ftpUser);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFtpServerService/ChangeFtpUserPassword", ReplyAction="http://tempuri.org/IFtpServerService/ChangeFtpUserPasswordResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto ChangeFtpUserPassword(BRARENEX.Common.Provisioning.Dtos.FtpServer.FtpUserPDto ftpUser);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFtpServerService/UpdateFtpUserPermission", ReplyAction="http://tempuri.org/IFtpServerService/UpdateFtpUserPermissionResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateFtpUserPermission(BRARENEX.Common.Provisioning.Dtos.FtpServer.FtpUserPDto ftpUser);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFtpServerService/DeleteFtpUser", ReplyAction="http://tempuri.org/IFtpServerService/DeleteFtpUserResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteFtpUser(BRARENEX.Common.Provisioning.Dtos.FtpServer.FtpUserPDto ftpUser);
    }
}
