// The cloud (Azure, Amazon) agent's service contract, written as the other agents' contracts are: the
// operations that WinCloudVirtualizationEndpoint calls, synchronous, at http://tempuri.org/.
namespace BRARENEX.Provisioning.Endpoints.CloudVirtualizationService {

    /// <summary>
    /// ConfigurationName is the contract name an endpoint element in configuration must give to be
    /// matched to this interface. Renaming the interface or its namespace doesn't change it.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="CloudVirtualizationService.ICloudVirtualizationService")]
    public interface ICloudVirtualizationService {

        /// <summary>
        /// The Action and ReplyAction URIs, not the method names, identify each operation in the
        /// message, so they must match the service's. Parameter names become element names in the
        /// request body, so renaming azureSettings or input changes the wire format.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICloudVirtualizationService/AddVirtualMachine", ReplyAction="http://tempuri.org/ICloudVirtualizationService/AddVirtualMachineResponse")]
        BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.AzureMachineIpAddressPDto AddVirtualMachine(BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.AzureSettingsPDto azureSettings, BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.AzureAddVmPDto input);

        /// <summary>
        /// Delete is the one machine call whose input is AzureDeleteVmPDto, and it reports back
        /// only a StatusPDto.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICloudVirtualizationService/DeleteVirtualMachine", ReplyAction="http://tempuri.org/ICloudVirtualizationService/DeleteVirtualMachineResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteVirtualMachine(BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.MicrosoftAzurePDto azureSettings, BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.AzureDeleteVmPDto input);

        /// <summary>
        /// The edit, stop, reboot, status and snapshot calls all identify the machine through
        /// AzureEditVmPDto together with MicrosoftAzurePDto.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICloudVirtualizationService/EditVirtualMachine", ReplyAction="http://tempuri.org/ICloudVirtualizationService/EditVirtualMachineResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto EditVirtualMachine(BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.MicrosoftAzurePDto azureSettings, BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.AzureEditVmPDto input);

        /// <summary>
        /// Start takes AzureOsTemplatePDto first, the same type GetOsTemplateSettings takes. It
        /// answers with an address DTO, as AddVirtualMachine does.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICloudVirtualizationService/StartVirtualMachine", ReplyAction="http://tempuri.org/ICloudVirtualizationService/StartVirtualMachineResponse")]
        BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.AzureMachineIpAddressPDto StartVirtualMachine(BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.AzureOsTemplatePDto tempSettings, BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.AzureEditVmPDto input);

        /// <summary>
        /// Stop and Reboot share the edit input and the StatusPDto reply, so on the wire they
        /// differ only by their Action.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICloudVirtualizationService/StopVirtualMachine", ReplyAction="http://tempuri.org/ICloudVirtualizationService/StopVirtualMachineResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto StopVirtualMachine(BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.MicrosoftAzurePDto azureSettings, BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.AzureEditVmPDto input);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICloudVirtualizationService/RebootVirtualMachine", ReplyAction="http://tempuri.org/ICloudVirtualizationService/RebootVirtualMachineResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RebootVirtualMachine(BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.MicrosoftAzurePDto azureSettings, BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.AzureEditVmPDto input);

        /// <summary>
        /// The status query returns its own AzureVmStatusPDto rather than the shared StatusPDto
        /// that the state-changing calls return.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICloudVirtualizationService/GetVMStatus", ReplyAction="http://tempuri.org/ICloudVirtualizationService/GetVMStatusResponse")]
        BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.AzureVmStatusPDto GetVMStatus(BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.MicrosoftAzurePDto azureSettings, BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.AzureEditVmPDto input);

        /// <summary>
        /// GetAzureSettings and GetOsTemplateSettings each take a single input model and return a
        /// details DTO of the matching kind.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICloudVirtualizationService/GetAzureSettings", ReplyAction="http://tempuri.org/ICloudVirtualizationService/GetAzureSettingsResponse")]
        BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.MicrosoftAzureDetailsPDto GetAzureSettings(BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.MicrosoftAzurePDto inputModel);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICloudVirtualizationService/GetOsTemplateSettings", ReplyAction="http://tempuri.org/ICloudVirtualizationService/GetOsTemplateSettingsResponse")]
        BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.AzureOsTemplateDetailsPDto GetOsTemplateSettings(BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.AzureOsTemplatePDto inputModel);

        /// <summary>
        /// The only operation whose sole argument is a string.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICloudVirtualizationService/ListAzureRegions", ReplyAction="http://tempuri.org/ICloudVirtualizationService/ListAzureRegionsResponse")]
        BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.AzureRegionsPDto ListAzureRegions(string provider);

        /// <summary>
        /// CreateSnapshot sends a name and returns CloudSnapshotPDto. ApplySnapshot and
        /// DeleteSnapshot send an id string instead.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICloudVirtualizationService/CreateSnapshot", ReplyAction="http://tempuri.org/ICloudVirtualizationService/CreateSnapshotResponse")]
        BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.CloudSnapshotPDto CreateSnapshot(BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.MicrosoftAzurePDto cloudSettings, BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.AzureEditVmPDto input, string snapshotName);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICloudVirtualizationService/ApplySnapshot", ReplyAction="http://tempuri.org/ICloudVirtualizationService/ApplySnapshotResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto ApplySnapshot(BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.MicrosoftAzurePDto cloudSettings, BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.AzureEditVmPDto input, string snapshotId);

        /// <summary>
        /// Only the cloud settings and the id travel in this request; no machine input is sent.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICloudVirtualizationService/DeleteSnapshot", ReplyAction="http://tempuri.org/ICloudVirtualizationService/DeleteSnapshotResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteSnapshot(BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.MicrosoftAzurePDto cloudSettings, string snapshotId);

        /// <summary>
        /// privateKey is an ordinary string argument, serialized in the message body with the other
        /// two.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICloudVirtualizationService/GetMachinePassword", ReplyAction="http://tempuri.org/ICloudVirtualizationService/GetMachinePasswordResponse")]
        BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.CloudMachinePasswordPDto GetMachinePassword(BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.MicrosoftAzurePDto cloudSettings, BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.AzureEditVmPDto input, string privateKey);

        /// <summary>
        /// The reply is a collection: a repeated sequence of CloudUsageRecordPDto on the wire,
        /// deserialized into a new List on the client.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICloudVirtualizationService/GetBucketUsage", ReplyAction="http://tempuri.org/ICloudVirtualizationService/GetBucketUsageResponse")]
        System.Collections.Generic.List<BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.CloudUsageRecordPDto> GetBucketUsage(BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure.MicrosoftAzurePDto cloudSettings, string bucketName);
    }
}
