namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>The client of the API's resources; the virtual machine dashboard reads a machine's provisioned resources.</summary>
    public class ResourceServiceClient : ServiceClientBase
    {
        /// <summary>The API keeps no provisioned-resource history of a machine: none.</summary>
        public Models.Availablity.ProvisionedResourcesModel GetProvisionedResourcesDetailsForViewByVmId(int virtualMachineId, string filterDate) => new Models.Availablity.ProvisionedResourcesModel();

        public Models.Availablity.ProvisionedResourcesModel GetProvisionedResources(int filterType, System.DateTime fromDate, System.DateTime toDate, int ownerId, int resourceTypeId, int serverId, int virtualMachineId, int organizationId, int status) => new Models.Availablity.ProvisionedResourcesModel();
    }
}
