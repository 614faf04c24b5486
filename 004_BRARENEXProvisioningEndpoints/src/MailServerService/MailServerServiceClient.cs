namespace BRARENEX.Provisioning.Endpoints.MailServerService {
    
    // The client of IMailServerService, in the form svcutil gives its siblings (it was not in the first commit).
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class MailServerServiceClient : System.ServiceModel.ClientBase<IMailServerService>, IMailServerService {
        
        public MailServerServiceClient() {
        }
        
        public MailServerServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateMailDomain(BRARENEX.Common.Provisioning.Dtos.MailServer.MailDomainPDto mailDomain) {
            return base.Channel.CreateMailDomain(mailDomain);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteMailDomain(BRARENEX.Common.Provisioning.Dtos.MailServer.MailDomainPDto mailDomain) {
            return base.Channel.DeleteMailDomain(mailDomain);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.MailServer.MailDomainsPDto GetMailDomains(BRARENEX.Common.Provisioning.Dtos.MailServer.MailDomainPDto mailDomain) {
            return base.Channel.GetMailDomains(mailDomain);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateMailBox(BRARENEX.Common.Provisioning.Dtos.MailServer.MailBoxPDto mailBox) {
            return base.Channel.CreateMailBox(mailBox);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateMailBox(BRARENEX.Common.Provisioning.Dtos.MailServer.MailBoxPDto mailBox) {
            return base.Channel.UpdateMailBox(mailBox);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteMailBox(BRARENEX.Common.Provisioning.Dtos.MailServer.MailBoxPDto mailBox) {
            return base.Channel.DeleteMailBox(mailBox);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.MailServer.MailBoxesPDto GetMailBoxes(BRARENEX.Common.Provisioning.Dtos.MailServer.MailDomainPDto mailDomain) {
            return base.Channel.GetMailBoxes(mailDomain);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddMailBoxAlias(BRARENEX.Common.Provisioning.Dtos.MailServer.MailBoxPDto mailBox) {
            return base.Channel.AddMailBoxAlias(mailBox);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteMailBoxAlias(BRARENEX.Common.Provisioning.Dtos.MailServer.MailBoxPDto mailBox) {
            return base.Channel.DeleteMailBoxAlias(mailBox);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateDistributionList(BRARENEX.Common.Provisioning.Dtos.MailServer.DistributionListPDto distributionList) {
            return base.Channel.CreateDistributionList(distributionList);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateDistributionList(BRARENEX.Common.Provisioning.Dtos.MailServer.DistributionListPDto distributionList) {
            return base.Channel.UpdateDistributionList(distributionList);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteDistributionList(BRARENEX.Common.Provisioning.Dtos.MailServer.DistributionListPDto distributionList) {
            return base.Channel.DeleteDistributionList(distributionList);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.MailServer.DistributionListsPDto GetDistributionLists(BRARENEX.Common.Provisioning.Dtos.MailServer.MailDomainPDto mailDomain) {
            return base.Channel.GetDistributionLists(mailDomain);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.MailServer.MailServerInfoPDto GetMailServerInfo(BRARENEX.Common.Provisioning.Dtos.MailServer.MailDomainPDto mailDomain) {
            return base.Channel.GetMailServerInfo(mailDomain);
        }
    }
}
