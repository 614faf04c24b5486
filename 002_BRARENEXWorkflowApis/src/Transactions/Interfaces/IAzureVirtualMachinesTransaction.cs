/*
 * Declares the contract for Azure virtual machines: adding, updating, transferring, reading,
 * listing and deleting them, powering them on, off and restarting, the scheduled versions of those
 * power calls, and steps that finish a VM creation job. The update, delete, power and state calls
 * take the Azure user name, password, subscription id and tenant id as separate strings, so
 * callers supply the credentials on every call. Add, transfer, detail and list calls take none of
 * them. GetMsAzureSettings returns an AzureConfigurationDto looked up by server, organization,
 * subscription and region.
 */
using BRARENEX.Workflow.Apis.Models.CloudVirtualization;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IAzureVirtualMachinesTransaction
    {
        /// <summary>
        /// Takes the VM details together with the server role settings. It returns the same result
        /// type as UpdateAzureVirtualMachine.
        /// </summary>
        CloudVmAddUpdateResultDto AddAzureVirtualMachine(CloudAddVmDto vmDetails, ServerRoleDto serverRoleSettings);

        CloudVmAddUpdateResultDto UpdateAzureVirtualMachine(string azureUserName, string azurePassword, string azureSubscriptionId, string tenantId, CloudAddVmDto input);

        CloudVirtualMachineDto TransferAzureVirtualMachine(TransferCloudVmDto input);

        CloudVirtualMachineDto GetAzureVmDetails(int virtualMachineId);

        StatusDto DeleteAzureVirtualMachine(string azureUserName, string azurePassword, string azureSubscriptionId, string tenantId,
            CloudVirtualMachineDto vmDetails);

        CloudVirtualMachinesDto GetAllAzureVirtualMachines(CloudVirtualMachineSearchDto searchDetails);

        /// <summary>
        /// Of the three power calls, start is the only one that also takes an Azure location. Each
        /// of them takes the current vmStatus as a string next to the machine name.
        /// </summary>
        StatusDto StartAzureVirtualMachine(int virtualMachineId, string azureUserName, string azurePassword,
            string azureSubscriptionId, string azureLocation, string tenantId, string machineName, string vmStatus);

        StatusDto RestartAzureVirtualMachine(int virtualMachineId, string azureUserName, string azurePassword,
            string azureSubscriptionId, string tenantId, string machineName, string vmStatus);

        StatusDto ShutDownAzureVirtualMachine(int virtualMachineId, string azureUserName, string azurePassword,
            string azureSubscriptionId, string tenantId, string machineName, string vmStatus);

        /// <summary>
        /// Reads the state of the machine named machineName under the given credentials. It returns
        /// a status DTO instead of a StatusDto.
        /// </summary>
        CloudVirtualMachineStatusDto GetAzureVmCurrentState(int virtualMachineId, string azureUserName, string azurePassword,
           string azureSubscriptionId, string tenantId, string machineName);

        AzureConfigurationDto GetMsAzureSettings(int serverId, int organizationId, string subscriptionId, string region);
        /// <summary>
        /// The three scheduled calls take no arguments, so the machines they act on are not chosen
        /// by the caller.
        /// </summary>
        StatusDto StartSechduledAzureVirtualMachine();
        StatusDto ShutDownSechduledAzureVirtualMachine();
        StatusDto RestartAzureSechduledVirtualMachine();
        // As ServicesController calls them
        void MarkServersAsStarted(System.Collections.Generic.List<int> serverIds);
        /// <summary>
        /// Takes the storage host and an AzureCreationResult for the server being created.
        /// </summary>
        StatusDto CompleteCreationJob(int serverId, string storageHost, BRARENEX.Workflow.Apis.Models.Servers.AzureCreationResult result);
        bool AddSecondaryDisk(int serverId);
        /// <summary>
        /// serverIds defaults to null, so callers may pass the server alone.
        /// </summary>
        void TryCompleteVmCreationJob(BRARENEX.Workflow.Apis.Models.Servers.ServerDto server, System.Collections.Generic.List<int> serverIds = null);
        void InstallLmUsingSsh(int serverId);
    }
}
