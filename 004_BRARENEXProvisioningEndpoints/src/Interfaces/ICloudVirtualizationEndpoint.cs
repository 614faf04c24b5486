/*
 * Declares a disposable endpoint contract for cloud virtual machine work: ConnectTo takes a
 * ServiceDetailDto, settings and template queries return detail DTOs, and machine operations take
 * a settings DTO plus a per-machine request DTO. Most operations pass MicrosoftAzurePDto as their
 * settings. AddVirtualMachine takes AzureSettingsPDto instead, and StartVirtualMachine takes
 * AzureOsTemplatePDto, the same type GetOsTemplateSettings accepts.
 */
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure;
using System;

namespace BRARENEX.Provisioning.Endpoints.Interfaces
{
    public interface ICloudVirtualizationEndpoint : IDisposable
    {
        void ConnectTo(ServiceDetailDto serviceDetail);
        MicrosoftAzureDetailsPDto GetAzureSettings(MicrosoftAzurePDto inputModel);
        MicrosoftAzureDetailsPDto LoadSubscriptionsDetail(MicrosoftAzurePDto inputModel);
        AzureOsTemplateDetailsPDto GetOsTemplateSettings(AzureOsTemplatePDto inputModel);
        
        //azure services
        StatusPDto DeleteVirtualMachine(MicrosoftAzurePDto azureSettings, AzureDeleteVmPDto input);
        /// <summary>
        /// Returns AzureMachineIpAddressPDto instead of a StatusPDto, like StartVirtualMachine.
        /// </summary>
        AzureMachineIpAddressPDto AddVirtualMachine(AzureSettingsPDto azureSettings, AzureAddVmPDto input);
        StatusPDto EditVirtualMachine(MicrosoftAzurePDto azureSettings, AzureEditVmPDto input);
        StatusPDto ExpandHardDisk(MicrosoftAzurePDto azureSettings, AzureExpandHardDrivePDto input);
        AzureMachineIpAddressPDto StartVirtualMachine(AzureOsTemplatePDto tempSettings, AzureEditVmPDto input);
        StatusPDto StopVirtualMachine(MicrosoftAzurePDto azureSettings, AzureEditVmPDto input);
        StatusPDto RebootVirtualMachine(MicrosoftAzurePDto azureSettings, AzureEditVmPDto input);
        AzureVmStatusPDto GetVMStatus(MicrosoftAzurePDto azureSettings, AzureEditVmPDto input);
        StatusPDto PerformCSPActions(CSPAzurePDto input);
        /// <summary>
        /// This is the only member that takes a bare provider string and no settings DTO.
        /// </summary>
        AzureRegionsPDto ListAzureRegions(string provider);        

        // Amazon instances' snapshots and their administrator's password
        CloudSnapshotPDto CreateSnapshot(MicrosoftAzurePDto cloudSettings, AzureEditVmPDto input, string snapshotName);
        /// <summary>
        /// snapshotId is the same kind of id string that DeleteSnapshot takes, while CreateSnapshot
        /// takes a snapshot name.
        /// </summary>
        StatusPDto ApplySnapshot(MicrosoftAzurePDto cloudSettings, AzureEditVmPDto input, string snapshotId);
        StatusPDto DeleteSnapshot(MicrosoftAzurePDto cloudSettings, string snapshotId);
        CloudMachinePasswordPDto GetMachinePassword(MicrosoftAzurePDto cloudSettings, AzureEditVmPDto input, string privateKey);

        // Amazon usage reports: what the account's instances used, from the report in its bucket
        System.Collections.Generic.List<CloudUsageRecordPDto> GetBucketUsage(MicrosoftAzurePDto cloudSettings, string bucketName);
    }
}
