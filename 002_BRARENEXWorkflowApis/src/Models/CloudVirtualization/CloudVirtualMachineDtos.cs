/*
 * Shapes for a customer's public cloud machines: a machine record and a page of them, the add or
 * update request and its result, a transfer to another user, and a status reply. The same shapes
 * cover a fetched password or key, and snapshots of a machine under the SnapShot namespace.
 * Requests use Range and Required, so model validation turns away missing ids and names. Replies
 * inherit StatusDto's members.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.CloudVirtualization
{
    /// <summary>One machine (instance) of a customer in a public cloud.</summary>
    public class CloudVirtualMachineDto : StatusDto
    {
        public int VirtualMachineId { get; set; }
        public string DisplayName { get; set; }
        /// <summary>The instance id the cloud gave the machine.</summary>
        public string VirtualMachineGuid { get; set; }
        /// <summary>
        /// ServerRoleId and OwnerId tie the machine to the cloud account's role and to its
        /// customer, the same pair CloudVirtualMachineSearchDto filters on.
        /// </summary>
        public int ServerRoleId { get; set; }
        public int OwnerId { get; set; }
        public int CloudOsTemplateId { get; set; }
        public string InstanceSize { get; set; }
        public string IpAddress { get; set; }
        /// <summary>
        /// Free text, the same value CloudVirtualMachineStatusDto returns on its own.
        /// </summary>
        public string Status { get; set; }
    }

    public class CloudVirtualMachinesDto : StatusDto
    {
        public IList<CloudVirtualMachineDto> VirtualMachines { get; set; }
        public int TotalRecords { get; set; }
    }

    public class CloudVirtualMachineSearchDto : PaginationDto
    {
        public int OwnerId { get; set; }
        public int ServerRoleId { get; set; }
    }

    public class CloudAddVmDto
    {
        /// <summary>
        /// Required, so a null or empty name fails validation.
        /// </summary>
        [Required]
        public string DisplayName { get; set; }
        /// <summary>The server role that holds the cloud account.</summary>
        [Range(1, int.MaxValue)]
        public int ServerRoleId { get; set; }
        /// <summary>
        /// Range(1, ...) makes 0 invalid, and 0 is what an omitted int binds to, so a body without
        /// a template id is rejected; ServerRoleId above works the same way.
        /// </summary>
        [Range(1, int.MaxValue)]
        public int CloudOsTemplateId { get; set; }
        public string InstanceSize { get; set; }
        public string AdminPassword { get; set; }
        /// <summary>The customer the machine is made for (the caller when 0).</summary>
        public int UserId { get; set; }
        /// <summary>The machine that an update changes.</summary>
        public int VirtualMachineId { get; set; }
    }

    public class CloudVmAddUpdateResultDto : StatusDto
    {
        /// <summary>
        /// Returns the local id together with the cloud's instance id and address.
        /// </summary>
        public int VirtualMachineId { get; set; }
        public string VirtualMachineGuid { get; set; }
        public string IpAddress { get; set; }
    }

    public class TransferCloudVmDto
    {
        public int VirtualMachineId { get; set; }
        /// <summary>
        /// Only TargetUserId is range checked here; it must be at least 1.
        /// </summary>
        [Range(1, int.MaxValue)]
        public int TargetUserId { get; set; }
    }

    public class CloudVirtualMachineStatusDto : StatusDto
    {
        public int VirtualMachineId { get; set; }
        public string Status { get; set; }
    }

    /// <summary>The Azure settings of a server, organization, subscription and region (IAzureVirtualMachinesTransaction.GetMsAzureSettings).</summary>
    public class AzureConfigurationDto : StatusDto
    {
    }

    public class FetchCloudMachinePasswordDto : StatusDto
    {
        public string PrivateKey { get; set; }
        public string Password { get; set; }
    }
}

namespace BRARENEX.Workflow.Apis.Models.SnapShot
{
    public class CloudSnapShotDetailDto : StatusDto
    {
        public int SnapShotId { get; set; }
        public int VirtualMachineId { get; set; }
        public string VirtualMachineName { get; set; }
        /// <summary>
        /// Required, so a snapshot without a name fails validation.
        /// </summary>
        [Required]
        public string SnapShotName { get; set; }
        public string SnapShotGuid { get; set; }
        public DateTime CreatedDate { get; set; }
    }

    public class CloudSnapShotsDto : StatusDto
    {
        public IList<CloudSnapShotDetailDto> SnapShots { get; set; }
    }
}

// Namespaces the Amazon machines controller imports.
namespace BRARENEX.Workflow.Apis.Models.CloudAccount
{
}

namespace BRARENEX.Workflow.Apis.Models.ServerPackage
{
}

namespace BRARENEX.Workflow.Apis.Transactions.Implementations
{
}
