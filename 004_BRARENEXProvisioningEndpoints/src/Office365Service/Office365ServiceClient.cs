namespace BRARENEX.Provisioning.Endpoints.Office365Service {
    
    // The client of IOffice365Service, in the form svcutil gives its siblings (it was not in the first commit).
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class Office365ServiceClient : System.ServiceModel.ClientBase<IOffice365Service>, IOffice365Service {
        
        public Office365ServiceClient() {
        }
        
        public Office365ServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateTenant(BRARENEX.Common.Provisioning.Dtos.Office365.Office365TenantPDto tenant) {
            return base.Channel.CreateTenant(tenant);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteTenant(BRARENEX.Common.Provisioning.Dtos.Office365.Office365TenantPDto tenant) {
            return base.Channel.DeleteTenant(tenant);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddObject(BRARENEX.Common.Provisioning.Dtos.Office365.Office365ObjectPDto item) {
            return base.Channel.AddObject(item);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateObject(BRARENEX.Common.Provisioning.Dtos.Office365.Office365ObjectPDto item) {
            return base.Channel.UpdateObject(item);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveObject(BRARENEX.Common.Provisioning.Dtos.Office365.Office365ObjectPDto item) {
            return base.Channel.RemoveObject(item);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Office365.Office365ObjectsPDto GetObjects(BRARENEX.Common.Provisioning.Dtos.Office365.Office365ObjectPDto filter) {
            return base.Channel.GetObjects(filter);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto VerifyDomain(BRARENEX.Common.Provisioning.Dtos.Office365.Office365ObjectPDto domain) {
            return base.Channel.VerifyDomain(domain);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AssignLicense(BRARENEX.Common.Provisioning.Dtos.Office365.Office365ObjectPDto license) {
            return base.Channel.AssignLicense(license);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveLicense(BRARENEX.Common.Provisioning.Dtos.Office365.Office365ObjectPDto license) {
            return base.Channel.RemoveLicense(license);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Office365.Office365OrderPDto PlaceOrder(BRARENEX.Common.Provisioning.Dtos.Office365.Office365OrderPDto order) {
            return base.Channel.PlaceOrder(order);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto NewMigrationObject(BRARENEX.Common.Provisioning.Dtos.Office365.Office365ObjectPDto item) {
            return base.Channel.NewMigrationObject(item);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto SetMigrationBatchState(BRARENEX.Common.Provisioning.Dtos.Office365.Office365ObjectPDto batch) {
            return base.Channel.SetMigrationBatchState(batch);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveMigrationObject(BRARENEX.Common.Provisioning.Dtos.Office365.Office365ObjectPDto item) {
            return base.Channel.RemoveMigrationObject(item);
        }
        
        public BRARENEX.Common.Provisioning.Dtos.Office365.Office365ObjectsPDto GetMigrationObjects(BRARENEX.Common.Provisioning.Dtos.Office365.Office365ObjectPDto filter) {
            return base.Channel.GetMigrationObjects(filter);
        }
    }
}
