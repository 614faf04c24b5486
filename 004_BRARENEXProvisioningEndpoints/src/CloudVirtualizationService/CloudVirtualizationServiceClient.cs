/*
 * Client proxy for the cloud virtualization service. Each method hands its arguments unchanged to
 * the channel that ClientBase opens on the binding and address given to the constructor, and
 * returns the deserialized reply. Calls block until the reply arrives or the binding's timeout
 * passes. Service faults and communication failures reach the caller as exceptions. Once the
 * channel is faulted, this client instance can't be used again and callers need a new one.
 */
namespace BRARENEX.Provisioning.Endpoints.CloudVirtualizationService {

    public class CloudVirtualizationServiceClient : System.ServiceModel.ClientBase<ICloudVirtualizationService>, ICloudVirtualizationService {

        /// <summary>
        /// The only constructor. The binding and address come from the caller, so no endpoint entry
        /// is read from configuration for this client.
        /// </summary>
        public CloudVirtualizationServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        /// <summary>
        /// Takes AzureSettingsPDto, a different type from the MicrosoftAzurePDto the other machine
        /// calls take, and returns the machine's address DTO.
        /// </summary>
        public BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.AzureMachineIpAddressPDto AddVirtualMachine(BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.AzureSettingsPDto azureSettings, BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.AzureAddVmPDto input) {
            return base.Channel.AddVirtualMachine(azureSettings, input);
        }

        /// <summary>
        /// Delete takes its own AzureDeleteVmPDto input, while the edit, stop, reboot and status
        /// calls share AzureEditVmPDto.
        /// </summary>
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteVirtualMachine(BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.MicrosoftAzurePDto azureSettings, BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.AzureDeleteVmPDto input) {
            return base.Channel.DeleteVirtualMachine(azureSettings, input);
        }

        /// <summary>
        /// Unlike the other lifecycle calls, it takes OS template settings instead of cloud
        /// settings. Like AddVirtualMachine, it returns an address DTO rather than a status.
        /// </summary>
        public BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.AzureMachineIpAddressPDto StartVirtualMachine(BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.AzureOsTemplatePDto tempSettings, BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.AzureEditVmPDto input) {
            return base.Channel.StartVirtualMachine(tempSettings, input);
        }

        public BRARENEX.Common.Provisioning.Dtos.StatusPDto EditVirtualMachine(BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.MicrosoftAzurePDto azureSettings, BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.AzureEditVmPDto input) {
            return base.Channel.EditVirtualMachine(azureSettings, input);
        }

        public BRARENEX.Common.Provisioning.Dtos.StatusPDto StopVirtualMachine(BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.MicrosoftAzurePDto azureSettings, BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.AzureEditVmPDto input) {
            return base.Channel.StopVirtualMachine(azureSettings, input);
        }

        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RebootVirtualMachine(BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.MicrosoftAzurePDto azureSettings, BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.AzureEditVmPDto input) {
            return base.Channel.RebootVirtualMachine(azureSettings, input);
        }

        public BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.AzureVmStatusPDto GetVMStatus(BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.MicrosoftAzurePDto azureSettings, BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.AzureEditVmPDto input) {
            return base.Channel.GetVMStatus(azureSettings, input);
        }

        public BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.MicrosoftAzureDetailsPDto GetAzureSettings(BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.MicrosoftAzurePDto inputModel) {
            return base.Channel.GetAzureSettings(inputModel);
        }

        public BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.AzureOsTemplateDetailsPDto GetOsTemplateSettings(BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.AzureOsTemplatePDto inputModel) {
            return base.Channel.GetOsTemplateSettings(inputModel);
        }

        /// <summary>
        /// The only call that takes no settings object, just a provider string.
        /// </summary>
        public BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.AzureRegionsPDto ListAzureRegions(string provider) {
            return base.Channel.ListAzureRegions(provider);
        }

        /// <summary>
        /// The snapshot is requested by name. ApplySnapshot and DeleteSnapshot take a snapshot id
        /// string instead, and DeleteSnapshot sends no machine input.
        /// </summary>
        public BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.CloudSnapshotPDto CreateSnapshot(BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.MicrosoftAzurePDto cloudSettings, BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.AzureEditVmPDto input, string snapshotName) {
            return base.Channel.CreateSnapshot(cloudSettings, input, snapshotName);
        }

        public BRARENEX.Common.Provisioning.Dtos.StatusPDto ApplySnapshot(BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.MicrosoftAzurePDto cloudSettings, BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.AzureEditVmPDto input, string snapshotId) {
            return base.Channel.ApplySnapshot(cloudSettings, input, snapshotId);
        }

        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteSnapshot(BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.MicrosoftAzurePDto cloudSettings, string snapshotId) {
            return base.Channel.DeleteSnapshot(cloudSettings, snapshotId);
        }

        /// <summary>
        /// privateKey goes into the request message as an ordinary string argument, next to the
        /// settings and the machine input.
        /// </summary>
        public BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.CloudMachinePasswordPDto GetMachinePassword(BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.MicrosoftAzurePDto cloudSettings, BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.AzureEditVmPDto input, string privateKey) {
            return base.Channel.GetMachinePassword(cloudSettings, input, privateKey);
        }

        /// <summary>
        /// Returns a new list deserialized from the reply. WCF sends arguments by value, so nothing
        /// in cloudSettings or bucketName is changed by the call.
        /// </summary>
        public System.Collections.Generic.List<BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.CloudUsageRecordPDto> GetBucketUsage(BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.MicrosoftAzurePDto cloudSettings, string bucketName) {
            return base.Channel.GetBucketUsage(cloudSettings, bucketName);
        }
    }
}
