namespace BRARENEX.Provisioning.Endpoints.FtpServerService {
    
    // The agent contract of the FTP server, in the form svcutil gives its siblings (it was not in the first commit).
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="FtpServerService.IFtpServerService")]
    public interface IFtpServerService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFtpServerService/GetFtpSites", ReplyAction="http://tempuri.org/IFtpServerService/GetFtpSitesResponse")]
        BRARENEX.Common.Provisioning.Dtos.FtpServer.FtpSitesPDto GetFtpSites(BRARENEX.Common.Provisioning.Dtos.FtpServer.FtpSitePDto ftpSite);
    }
}
