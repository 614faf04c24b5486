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
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateFtpUser(BRARENEX.Common.Provisioning.Dtos.FtpServer.FtpUserPDto ftpUser) {
            return base.Channel.CreateFtpUser(ftpUser);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.FtpServer.FtpUsersPDto GetFtpUsers(BRARENEX.Common.Provisioning.Dtos.FtpServer.FtpUserPDto ftpUser) {
            return base.Channel.GetFtpUsers(ftpUser);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateFtpUserStatus(BRARENEX.Common.Provisioning.Dtos.FtpServer.FtpUserPDto ftpUser) {
            return base.Channel.UpdateFtpUserStatus(ftpUser);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto ChangeFtpUserPassword(BRARENEX.Common.Provisioning.Dtos.FtpServer.FtpUserPDto ftpUser) {
            return base.Channel.ChangeFtpUserPassword(ftpUser);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateFtpUserPermission(BRARENEX.Common.Provisioning.Dtos.FtpServer.FtpUserPDto ftpUser) {
            return base.Channel.UpdateFtpUserPermission(ftpUser);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteFtpUser(BRARENEX.Common.Provisioning.Dtos.FtpServer.FtpUserPDto ftpUser) {
            return base.Channel.DeleteFtpUser(ftpUser);
        }
    }
}
