namespace BRARENEX.Provisioning.Endpoints.FtpServerService {
    
    // The client of IFtpServerService, in the form svcutil gives its siblings (it was not in the first commit).
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class FtpServerServiceClient : System.ServiceModel.ClientBase<IFtpServerService>, IFtpServerService {
        
        public FtpServerServiceClient() {
        }
        
        public FtpServerServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public BRARENEX.Common.Provisioning.Dtos.FtpServer.FtpSitesPDto GetFtpSites(BRARENEX.Common.Provisioning.Dtos.FtpServer.FtpSitePDto ftpSite) {
            return base.Channel.GetFtpSites(ftpSite);
        }
    }
}
