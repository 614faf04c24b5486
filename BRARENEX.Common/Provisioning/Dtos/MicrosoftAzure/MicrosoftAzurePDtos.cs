// Provisioning DTOs of BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure, shared by the endpoints (004), the API (002) and the agents' stand-in.
// Written from their callers: only the members that code reads or sets; the others are empty contracts.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure
{
    [DataContract]
    public class AzureAddVmPDto
    {
        [DataMember] public string VirtualMachineName { get; set; }
        [DataMember] public string OsTemplateName { get; set; }
        [DataMember] public string InstanceSize { get; set; }
        [DataMember] public string AdminPassword { get; set; }
    }

    [DataContract]
    public class AzureDeleteVmPDto
    {
        [DataMember] public string VirtualMachineGuid { get; set; }
    }

    [DataContract]
    public class AzureEditVmPDto
    {
        // The machine (instance) id the cloud gave it.
        [DataMember] public string VirtualMachineGuid { get; set; }
        [DataMember] public string InstanceSize { get; set; }
    }

    [DataContract]
    public class AzureExpandHardDrivePDto
    {
    }

    [DataContract]
    public class AzureMachineIpAddressPDto : StatusPDto
    {
        [DataMember] public string VirtualMachineGuid { get; set; }
        [DataMember] public string IpAddress { get; set; }
        [DataMember] public string Status { get; set; }
    }

    [DataContract]
    public class AzureOsTemplateDetailsPDto
    {
        // The account's machines made from the image, and their sizes.
        [DataMember] public List<string> VirtualMachineGuids { get; set; }
        [DataMember] public List<string> InstanceSizes { get; set; }
    }

    [DataContract]
    public class AzureOsTemplatePDto : MicrosoftAzurePDto
    {
        [DataMember] public string OsTemplateName { get; set; }
    }

    [DataContract]
    public class AzureRegionsPDto
    {
        [DataMember] public List<string> Regions { get; set; }
    }

    [DataContract]
    public class AzureSettingsPDto : MicrosoftAzurePDto
    {
    }

    [DataContract]
    public class AzureVmStatusPDto : StatusPDto
    {
        [DataMember] public string Status { get; set; }
    }

    [DataContract]
    public class CloudSnapshotPDto
    {
        // A snapshot of an instance's disks, by the id the cloud gives it.
        [DataMember] public string SnapshotId { get; set; }
        [DataMember] public string SnapshotName { get; set; }
        [DataMember] public DateTime CreatedTime { get; set; }
    }

    [DataContract]
    public class CloudUsageRecordPDto
    {
        // One line of the account's usage report that the cloud delivers to a bucket: an instance, where and how big it runs, and the hours it ran.
        [DataMember] public string ResourceId { get; set; }
        [DataMember] public string Region { get; set; }
        [DataMember] public string InstanceSize { get; set; }
        [DataMember] public double UsageHours { get; set; }
    }

    [DataContract]
    public class CloudMachinePasswordPDto : StatusPDto
    {
        [DataMember] public string Password { get; set; }
    }

    [DataContract]
    public class CSPAzurePDto
    {
    }

    [DataContract]
    public class MicrosoftAzureDetailsPDto
    {
        // The account's subscriptions and the regions it runs machines in.
        [DataMember] public List<string> Subscriptions { get; set; }
        [DataMember] public List<string> Regions { get; set; }
    }

    [DataContract]
    public class MicrosoftAzurePDto
    {
        // The cloud account: Azure's subscription and application, or Amazon's access key (ClientId) and secret.
        [DataMember] public string SubscriptionId { get; set; }
        [DataMember] public string ClientId { get; set; }
        [DataMember] public string ClientSecret { get; set; }
        [DataMember] public string Region { get; set; }
    }

}
