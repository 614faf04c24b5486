namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>The client of the API's resources; the virtual machine dashboard reads a machine's provisioned resources.</summary>
    public class ResourceServiceClient : ServiceClientBase
    {
        /// <summary>The API keeps no provisioned-resource history of a machine: none.</summary>
        public Models.Availablity.ProvisionedResourcesModel GetProvisionedResourcesDetailsForViewByVmId(int virtualMachineId, string filterDate) => new Models.Availablity.ProvisionedResourcesModel();

        public Models.Availablity.ProvisionedResourcesModel GetProvisionedResources(int filterType, System.DateTime fromDate, System.DateTime toDate, int ownerId, int resourceTypeId, int serverId, int virtualMachineId, int organizationId, int status) => new Models.Availablity.ProvisionedResourcesModel();
    
        /// <summary>The API keeps no tree of the users' resources: none.</summary>
        public System.Collections.Generic.List<Models.Resource.ResourceModel> GetOwnAndChildResources(BRARENEX.Model.UserInputModel user, string[] userNames, int hcoid) =>
            new System.Collections.Generic.List<Models.Resource.ResourceModel>();

        /// <summary>The API keeps no hosted-server statistics of the Office 365 organizations: none.</summary>
        public System.Collections.Generic.List<Models.Resource.HostedServerModel> GetO365HostedServers(int hcoid, int userId) =>
            new System.Collections.Generic.List<Models.Resource.HostedServerModel>();

        /// <summary>The customer agreement the organization accepted (empty fields when none was).</summary>
        public Models.Resource.CustomerAgreementResourceModel GetCustomerAgreementResource(int organizationId)
        {
            var result = CallOperation("GET office365/organizations/{0}/customer-agreement", null, organizationId);
            var agreement = result.OperationFailed() ? null : result.Data?.ToObject<Models.Resource.CustomerAgreementResourceModel>();
            return agreement == null ? new Models.Resource.CustomerAgreementResourceModel { OrgId = organizationId }
                : Set(agreement, organizationId, (string)result.Data["EmailAddress"]);
        }

        private static Models.Resource.CustomerAgreementResourceModel Set(Models.Resource.CustomerAgreementResourceModel agreement, int organizationId, string email)
        {
            agreement.OrgId = organizationId;
            agreement.Email = email;
            agreement.AgreementAccepted = !string.IsNullOrEmpty(email);
            return agreement;
        }

        public Models.Shared.StatusModel CreateCustomerAgreement(Models.Office365.CustomerAgreementModel model) =>
            CallStatus("PUT office365/organizations/{0}/customer-agreement", new { model.FirstName, model.LastName, EmailAddress = model.Email, model.PhoneNumber, DateAgreed = System.DateTime.UtcNow }, model.OrganizationId);

        /// <summary>The agreement read again: whether one is accepted, and who accepted it (else why not).</summary>
        public (bool Result, string Value) RefreshCustomerAgreementResource(int organizationId)
        {
            var agreement = GetCustomerAgreementResource(organizationId);
            return agreement.AgreementAccepted ? (true, agreement.FirstName + " " + agreement.LastName + " <" + agreement.Email + ">") : (false, "No customer agreement is accepted");
        }
    }
}
