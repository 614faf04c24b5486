namespace BRARENEX.Provisioning.Endpoints.Office365Service {
    
    // The contract of the Office 365 partner service, in the form svcutil gives the agents' contracts (it was not in the first commit).
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="Office365Service.IOffice365Service")]
    public interface IOffice365Service {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOffice365Service/CreateTenant", ReplyAction="http://tempuri.org/IOffice365Service/CreateTenantResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateTenant(BRARENEX.Common.Provisioning.Dtos.Office365.Office365TenantPDto tenant);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOffice365Service/DeleteTenant", ReplyAction="http://tempuri.org/IOffice365Service/DeleteTenantResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteTenant(BRARENEX.Common.Provisioning.Dtos.Office365.Office365TenantPDto tenant);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOffice365Service/AddObject", ReplyAction="http://tempuri.org/IOffice365Service/AddObjectResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddObject(BRARENEX.Common.Provisioning.Dtos.Office365.Office365ObjectPDto item);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOffice365Service/UpdateObject", ReplyAction="http://tempuri.org/IOffice365Service/UpdateObjectResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateObject(BRARENEX.Common.Provisioning.Dtos.Office365.Office365ObjectPDto item);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOffice365Service/RemoveObject", ReplyAction="http://tempuri.org/IOffice365Service/RemoveObjectResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveObject(BRARENEX.Common.Provisioning.Dtos.Office365.Office365ObjectPDto item);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOffice365Service/GetObjects", ReplyAction="http://tempuri.org/IOffice365Service/GetObjectsResponse")]
        BRARENEX.Common.Provisioning.Dtos.Office365.Office365ObjectsPDto GetObjects(BRARENEX.Common.Provisioning.Dtos.Office365.Office365ObjectPDto filter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOffice365Service/VerifyDomain", ReplyAction="http://tempuri.org/IOffice365Service/VerifyDomainResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto VerifyDomain(BRARENEX.Common.Provisioning.Dtos.Office365.Office365ObjectPDto domain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOffice365Service/AssignLicense", ReplyAction="http://tempuri.org/IOffice365Service/AssignLicenseResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AssignLicense(BRARENEX.Common.Provisioning.Dtos.Office365.Office365ObjectPDto license);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOffice365Service/RemoveLicense", ReplyAction="http://tempuri.org/IOffice365Service/RemoveLicenseResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveLicense(BRARENEX.Common.Provisioning.Dtos.Office365.Office365ObjectPDto license);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOffice365Service/PlaceOrder", ReplyAction="http://tempuri.org/IOffice365Service/PlaceOrderResponse")]
        BRARENEX.Common.Provisioning.Dtos.Office365.Office365OrderPDto PlaceOrder(BRARENEX.Common.Provisioning.Dtos.Office365.Office365OrderPDto order);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOffice365Service/NewMigrationObject", ReplyAction="http://tempuri.org/IOffice365Service/NewMigrationObjectResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto NewMigrationObject(BRARENEX.Common.Provisioning.Dtos.Office365.Office365ObjectPDto item);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOffice365Service/SetMigrationBatchState", ReplyAction="http://tempuri.org/IOffice365Service/SetMigrationBatchStateResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto SetMigrationBatchState(BRARENEX.Common.Provisioning.Dtos.Office365.Office365ObjectPDto batch);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOffice365Service/RemoveMigrationObject", ReplyAction="http://tempuri.org/IOffice365Service/RemoveMigrationObjectResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveMigrationObject(BRARENEX.Common.Provisioning.Dtos.Office365.Office365ObjectPDto item);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOffice365Service/GetMigrationObjects", ReplyAction="http://tempuri.org/IOffice365Service/GetMigrationObjectsResponse")]
        BRARENEX.Common.Provisioning.Dtos.Office365.Office365ObjectsPDto GetMigrationObjects(BRARENEX.Common.Provisioning.Dtos.Office365.Office365ObjectPDto filter);
    }
}
