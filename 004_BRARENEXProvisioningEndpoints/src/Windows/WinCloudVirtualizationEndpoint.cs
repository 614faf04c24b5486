/*
 * Forwards cloud virtual-machine, region, snapshot, password and bucket-usage requests to the
 * agent through one CloudVirtualizationServiceClient held in _client. ConnectTo must run first,
 * because until then _client is null and every forwarding method throws NullReferenceException.
 * Each forwarding method passes its arguments unchanged and returns the client's result as is,
 * with no checks, retries or exception handling, so agent and transport failures reach the caller.
 * LoadSubscriptionsDetail, ExpandHardDisk and PerformCSPActions always throw
 * NotSupportedException, even with no connection, and never touch _client.
 */
using System;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure;
using BRARENEX.Provisioning.Endpoints.CloudVirtualizationService;
using BRARENEX.Provisioning.Endpoints.Interfaces;

namespace BRARENEX.Provisioning.Endpoints.Windows
{
    /// <summary>
    /// Cloud virtualization endpoint (Azure, Amazon): each operation the agent's ICloudVirtualizationService holds
    /// calls it; the others have no operation there and are refused.
    /// </summary>
    public class WinCloudVirtualizationEndpoint : ICloudVirtualizationEndpoint, IDisposable
    {
        /// <summary>
        /// Set only in ConnectTo, and only when AgentConnection.NeedsNew asks for a new client;
        /// every operation shares this one instance until then, and Dispose does not clear it.
        /// </summary>
        CloudVirtualizationServiceClient _client;

        /// <summary>Opens the client to the agent at the address in serviceDetail, replacing a faulted or closed one.</summary>
        public void ConnectTo(ServiceDetailDto serviceDetail)
        {
            // When NeedsNew returns false the existing client is kept and serviceDetail is not
            // read, so calling ConnectTo again with a different address does not redirect an open
            // client.
            if (AgentConnection.NeedsNew(_client))
                _client = new CloudVirtualizationServiceClient(AgentConnection.Binding(), AgentConnection.Address(serviceDetail, "CloudVirtualizationService"));
        }

        public MicrosoftAzureDetailsPDto GetAzureSettings(MicrosoftAzurePDto inputModel)
        {
            return _client.GetAzureSettings(inputModel);
        }

        public MicrosoftAzureDetailsPDto LoadSubscriptionsDetail(MicrosoftAzurePDto inputModel)
        {
            throw new NotSupportedException("LoadSubscriptionsDetail has no operation in the agent's CloudVirtualizationService contract");
        }

        public AzureOsTemplateDetailsPDto GetOsTemplateSettings(AzureOsTemplatePDto inputModel)
        {
            return _client.GetOsTemplateSettings(inputModel);
        }

        public StatusPDto DeleteVirtualMachine(MicrosoftAzurePDto azureSettings, AzureDeleteVmPDto input)
        {
            return _client.DeleteVirtualMachine(azureSettings, input);
        }

        /// <summary>
        /// AddVirtualMachine takes AzureSettingsPDto rather than the MicrosoftAzurePDto most other
        /// VM operations use, and it returns an AzureMachineIpAddressPDto.
        /// </summary>
        public AzureMachineIpAddressPDto AddVirtualMachine(AzureSettingsPDto azureSettings, AzureAddVmPDto input)
        {
            return _client.AddVirtualMachine(azureSettings, input);
        }

        public StatusPDto EditVirtualMachine(MicrosoftAzurePDto azureSettings, AzureEditVmPDto input)
        {
            return _client.EditVirtualMachine(azureSettings, input);
        }

        public StatusPDto ExpandHardDisk(MicrosoftAzurePDto azureSettings, AzureExpandHardDrivePDto input)
        {
            throw new NotSupportedException("ExpandHardDisk has no operation in the agent's CloudVirtualizationService contract");
        }

        /// <summary>
        /// StartVirtualMachine takes the OS template settings instead of the account settings, and
        /// like AddVirtualMachine it returns AzureMachineIpAddressPDto.
        /// </summary>
        public AzureMachineIpAddressPDto StartVirtualMachine(AzureOsTemplatePDto tempSettings, AzureEditVmPDto input)
        {
            return _client.StartVirtualMachine(tempSettings, input);
        }

        public StatusPDto StopVirtualMachine(MicrosoftAzurePDto azureSettings, AzureEditVmPDto input)
        {
            return _client.StopVirtualMachine(azureSettings, input);
        }

        public StatusPDto RebootVirtualMachine(MicrosoftAzurePDto azureSettings, AzureEditVmPDto input)
        {
            return _client.RebootVirtualMachine(azureSettings, input);
        }

        public AzureVmStatusPDto GetVMStatus(MicrosoftAzurePDto azureSettings, AzureEditVmPDto input)
        {
            return _client.GetVMStatus(azureSettings, input);
        }

        public StatusPDto PerformCSPActions(CSPAzurePDto input)
        {
            throw new NotSupportedException("PerformCSPActions has no operation in the agent's CloudVirtualizationService contract");
        }

        /// <summary>
        /// The provider string is sent as given and is not checked here.
        /// </summary>
        public AzureRegionsPDto ListAzureRegions(string provider)
        {
            return _client.ListAzureRegions(provider);
        }

        public CloudSnapshotPDto CreateSnapshot(MicrosoftAzurePDto cloudSettings, AzureEditVmPDto input, string snapshotName)
        {
            return _client.CreateSnapshot(cloudSettings, input, snapshotName);
        }

        public StatusPDto ApplySnapshot(MicrosoftAzurePDto cloudSettings, AzureEditVmPDto input, string snapshotId)
        {
            return _client.ApplySnapshot(cloudSettings, input, snapshotId);
        }

        public StatusPDto DeleteSnapshot(MicrosoftAzurePDto cloudSettings, string snapshotId)
        {
            return _client.DeleteSnapshot(cloudSettings, snapshotId);
        }

        public CloudMachinePasswordPDto GetMachinePassword(MicrosoftAzurePDto cloudSettings, AzureEditVmPDto input, string privateKey)
        {
            return _client.GetMachinePassword(cloudSettings, input, privateKey);
        }

        public System.Collections.Generic.List<CloudUsageRecordPDto> GetBucketUsage(MicrosoftAzurePDto cloudSettings, string bucketName)
        {
            return _client.GetBucketUsage(cloudSettings, bucketName);
        }

        /// <summary>
        /// Release gets _client as it stands, which is null if ConnectTo never ran; the field keeps
        /// its reference afterwards, so a later ConnectTo relies on NeedsNew to build a new client.
        /// </summary>
        public void Dispose()
        {
            AgentConnection.Release(_client);
        }
    }
}
