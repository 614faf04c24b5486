namespace BRARENEX.Provisioning.Endpoints.MailServerService {
    
    // The agent contract of the mail server, in the form svcutil gives its siblings (it was not in the first commit).
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="MailServerService.IMailServerService")]
    public interface IMailServerService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMailServerService/CreateMailDomain", ReplyAction="http://tempuri.org/IMailServerService/CreateMailDomainResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateMailDomain(BRARENEX.Common.Provisioning.Dtos.MailServer.MailDomainPDto mailDomain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMailServerService/DeleteMailDomain", ReplyAction="http://tempuri.org/IMailServerService/DeleteMailDomainResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteMailDomain(BRARENEX.Common.Provisioning.Dtos.MailServer.MailDomainPDto mailDomain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMailServerService/GetMailDomains", ReplyAction="http://tempuri.org/IMailServerService/GetMailDomainsResponse")]
        BRARENEX.Common.Provisioning.Dtos.MailServer.MailDomainsPDto GetMailDomains(BRARENEX.Common.Provisioning.Dtos.MailServer.MailDomainPDto mailDomain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMailServerService/CreateMailBox", ReplyAction="http://tempuri.org/IMailServerService/CreateMailBoxResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateMailBox(BRARENEX.Common.Provisioning.Dtos.MailServer.MailBoxPDto mailBox);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMailServerService/UpdateMailBox", ReplyAction="http://tempuri.org/IMailServerService/UpdateMailBoxResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateMailBox(BRARENEX.Common.Provisioning.Dtos.MailServer.MailBoxPDto mailBox);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMailServerService/DeleteMailBox", ReplyAction="http://tempuri.org/IMailServerService/DeleteMailBoxResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteMailBox(BRARENEX.Common.Provisioning.Dtos.MailServer.MailBoxPDto mailBox);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMailServerService/GetMailBoxes", ReplyAction="http://tempuri.org/IMailServerService/GetMailBoxesResponse")]
        BRARENEX.Common.Provisioning.Dtos.MailServer.MailBoxesPDto GetMailBoxes(BRARENEX.Common.Provisioning.Dtos.MailServer.MailDomainPDto mailDomain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMailServerService/AddMailBoxAlias", ReplyAction="http://tempuri.org/IMailServerService/AddMailBoxAliasResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddMailBoxAlias(BRARENEX.Common.Provisioning.Dtos.MailServer.MailBoxPDto mailBox);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMailServerService/DeleteMailBoxAlias", ReplyAction="http://tempuri.org/IMailServerService/DeleteMailBoxAliasResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteMailBoxAlias(BRARENEX.Common.Provisioning.Dtos.MailServer.MailBoxPDto mailBox);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMailServerService/CreateDistributionList", ReplyAction="http://tempuri.org/IMailServerService/CreateDistributionListResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateDistributionList(BRARENEX.Common.Provisioning.Dtos.MailServer.DistributionListPDto distributionList);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMailServerService/UpdateDistributionList", ReplyAction="http://tempuri.org/IMailServerService/UpdateDistributionListResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateDistributionList(BRARENEX.Common.Provisioning.Dtos.MailServer.DistributionListPDto distributionList);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMailServerService/DeleteDistributionList", ReplyAction="http://tempuri.org/IMailServerService/DeleteDistributionListResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteDistributionList(BRARENEX.Common.Provisioning.Dtos.MailServer.DistributionListPDto distributionList);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMailServerService/GetDistributionLists", ReplyAction="http://tempuri.org/IMailServerService/GetDistributionListsResponse")]
        BRARENEX.Common.Provisioning.Dtos.MailServer.DistributionListsPDto GetDistributionLists(BRARENEX.Common.Provisioning.Dtos.MailServer.MailDomainPDto mailDomain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMailServerService/GetMailServerInfo", ReplyAction="http://tempuri.org/IMailServerService/GetMailServerInfoResponse")]
        BRARENEX.Common.Provisioning.Dtos.MailServer.MailServerInfoPDto GetMailServerInfo(BRARENEX.Common.Provisioning.Dtos.MailServer.MailDomainPDto mailDomain);
    }
}
