/*
 * Data shapes for virtual machines and their hosts, spread over several namespaces. They cover
 * machine records and paged lists; create, import, reinstall, update, transfer, VLAN, password,
 * IP-address, server-move and console-token requests; snapshots; host and failover-cluster
 * credentials; usage statistics; and a few empty result types. Create, reinstall and transfer
 * requests carry Required and Range rules that model validation enforces before a controller acts.
 * Update, VLAN and move requests carry none, so their values arrive unchecked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Virtualization
{
    /// <summary>One virtual machine of a customer on a virtualization server role.</summary>
    public class VirtualMachineDto : StatusDto
    {
        public int VirtualMachineId { get; set; }
        public string DisplayName { get; set; }
        /// <summary>The machine's name on its host.</summary>
        public string VirtualMachineName { get; set; }
        public string VirtualMachineGuid { get; set; }
        public int ServerRoleId { get; set; }
        public int ServerId { get; set; }
        public int OwnerId { get; set; }
        public int OsTemplateId { get; set; }
        public string OsTemplate { get; set; }
        /// <summary>
        /// Cores, Ram and HardDisk are plain ints with no units given here. VmResourceStatsDto, by
        /// its summary, reports memory in MB and disk in GB.
        /// </summary>
        public int Cores { get; set; }
        public int Ram { get; set; }
        public int HardDisk { get; set; }
        public int VLanId { get; set; }
        /// <summary>
        /// The machine's state is a nested VirtualMachineStateDto object rather than a flag or
        /// string.
        /// </summary>
        public VirtualMachineStateDto VirtualMachineState { get; set; }
        /// <summary>The failover cluster node the machine is on (0 when it is not clustered).</summary>
        public int ClusterNodeId { get; set; }
    }

    public class VirtualMachinesDto : StatusDto
    {
        /// <summary>
        /// IList rather than List, so any list implementation may be assigned. TotalRecords is
        /// reported separately and can differ from the count of a single page.
        /// </summary>
        public IList<VirtualMachineDto> VirtualMachines { get; set; }
        public int TotalRecords { get; set; }
    }

    /// <summary>Paging filter of the machines: a customer's (OwnerId), or a server role's.</summary>
    public class VirtualMachineSearchDto : PaginationDto
    {
        /// <summary>
        /// OwnerId and ServerRoleId are plain ints, so a filter that is not sent binds as 0.
        /// </summary>
        public int OwnerId { get; set; }
        public int ServerRoleId { get; set; }
        public string DisplayName { get; set; }
    }

    /// <summary>
    /// Range(1, int.MaxValue) on role, template, RAM and disk makes model validation reject 0 and
    /// negatives, so each must be given. Cores must lie from 1 to 64 inclusive, so 0 and 65 both
    /// fail. UserId and VLanId have no rule, so 0 passes.
    /// </summary>
    public class AddVmDto
    {
        [Required]
        public string DisplayName { get; set; }
        [Range(1, int.MaxValue)]
        public int ServerRoleId { get; set; }
        [Range(1, int.MaxValue)]
        public int OsTemplateId { get; set; }
        /// <summary>The customer the machine is made for (the caller when 0).</summary>
        public int UserId { get; set; }
        [Range(1, 64)]
        public int Cores { get; set; }
        [Range(1, int.MaxValue)]
        public int Ram { get; set; }
        [Range(1, int.MaxValue)]
        public int HardDisk { get; set; }
        /// <summary>
        /// Not required, so it may be null.
        /// </summary>
        public string OsAdminPassword { get; set; }
        public int VLanId { get; set; }
    }

    public class ImportVmDto
    {
        /// <summary>
        /// Only the GUID is required. ServerRoleId and UserId have no Range rule, so 0 passes
        /// validation.
        /// </summary>
        [Required]
        public string VirtualMachineGuid { get; set; }
        public int ServerRoleId { get; set; }
        public int UserId { get; set; }
    }

    public class ReinstallVmDto
    {
        /// <summary>
        /// Both ids must be at least 1. OsAdminPassword and DisplayName are optional and may be
        /// null.
        /// </summary>
        [Range(1, int.MaxValue)]
        public int VirtualMachineId { get; set; }
        [Range(1, int.MaxValue)]
        public int OsTemplateId { get; set; }
        public string OsAdminPassword { get; set; }
        public string DisplayName { get; set; }
    }

    /// <summary>
    /// No validation attributes, so model validation does not reject zero or negative sizes, and an
    /// omitted size binds as 0.
    /// </summary>
    public class UpdateVmDto
    {
        public int VirtualMachineId { get; set; }
        public string DisplayName { get; set; }
        public int Cores { get; set; }
        public int Ram { get; set; }
        public int HardDisk { get; set; }
    }

    public class VmAddUpdateResultDto : StatusDto
    {
        /// <summary>
        /// Reports the id and GUID of the machine added or changed, next to the inherited status
        /// fields.
        /// </summary>
        public int VirtualMachineId { get; set; }
        public string VirtualMachineGuid { get; set; }
    }

    /// <summary>Moves a machine to another customer.</summary>
    public class TransferVmDto
    {
        /// <summary>
        /// Range(1, int.MaxValue) means a target of 0 fails validation.
        /// </summary>
        [Range(1, int.MaxValue)]
        public int TargetUserId { get; set; }
    }

    public class UpdateVLanDto
    {
        /// <summary>
        /// No validation rules, so either id may arrive as 0. The same is true of
        /// ChangeVmPasswordDto.
        /// </summary>
        public int VirtualMachineId { get; set; }
        public int VLanId { get; set; }
    }

    public class ChangeVmPasswordDto
    {
        public int VirtualMachineId { get; set; }
        public string Password { get; set; }
    }

    public class VirtualMachineStatusDto : StatusDto
    {
        public int VirtualMachineId { get; set; }
        public VirtualMachineStateDto VirtualMachineState { get; set; }
    }

    /// <summary>
    /// Adds no members. It gives the shape of VirtualMachineStatusDto a separate type name and
    /// serializes the same way.
    /// </summary>
    public class VirtualMachineOperationsStatusDto : VirtualMachineStatusDto
    {
    }

    public class SystemVirtualMachinesDto : StatusDto
    {
        /// <summary>
        /// Carries machines only, with no TotalRecords, unlike VirtualMachinesDto.
        /// </summary>
        public IList<VirtualMachineDto> VirtualMachines { get; set; }
    }

    public class VmIpAddressesDto : StatusDto
    {
        public IList<VMIPAddressDto> IpAddresses { get; set; }
    }

    public class VMIPAddressDto
    {
        public int IpAddressId { get; set; }
        public string IpAddress { get; set; }
    }

    public class AssignVmIpAddressesDto
    {
        public int VirtualMachineId { get; set; }
        /// <summary>
        /// Each entry pairs an IP address id with its address string. The list has no validation,
        /// so it may be null or empty.
        /// </summary>
        public IList<VMIPAddressDto> IpAddresses { get; set; }
    }

    public class FetchMachinePasswordDto : StatusDto
    {
        public string PublicKeyUrl { get; set; }
        public string Password { get; set; }
    }

    public class VirtualMachineThumbnailDto : StatusDto
    {
        /// <summary>
        /// Raw image bytes. Both Newtonsoft.Json and System.Text.Json write a byte[] as a base64
        /// string.
        /// </summary>
        public byte[] Image { get; set; }
    }

    public class ChangeVmServerDto
    {
        /// <summary>
        /// None of these ids carry validation rules, so any may bind as 0 when left out.
        /// </summary>
        public int VirtualMachineId { get; set; }
        public int ServerRoleId { get; set; }
        public int OldServerRoleId { get; set; }
        /// <summary>The failover cluster's node (and its server) the machine moves to, and the machine's role there.</summary>
        public int ServerId { get; set; }
        public int ClusterNodeId { get; set; }
        public int VmServerRoleId { get; set; }
    }

    public class VmWebConsoleTokenDto : StatusDto
    {
        public string Token { get; set; }
    }
}

namespace BRARENEX.Workflow.Apis.Models.SnapShot
{
    /// <summary>One snapshot of a machine.</summary>
    public class SnapShotDetailDto : StatusDto
    {
        public int SnapShotId { get; set; }
        public int VirtualMachineId { get; set; }
        public string VirtualMachineName { get; set; }
        /// <summary>
        /// Required rejects null or empty names on every request bound to this type, including the
        /// derived VirtualMachineSnapshotDto.
        /// </summary>
        [Required]
        public string SnapShotName { get; set; }
        public string SnapShotGuid { get; set; }
        public DateTime CreatedDate { get; set; }
    }

    public class SnapShotsDto : StatusDto
    {
        public IList<SnapShotDetailDto> SnapShots { get; set; }
    }

    /// <summary>
    /// VirtualMachineSnapshotDto and VirtualMachineSnapshotsListDto add no members. They reuse the
    /// snapshot shapes under other names and serialize identically.
    /// </summary>
    public class VirtualMachineSnapshotDto : SnapShotDetailDto
    {
    }

    public class VirtualMachineSnapshotsListDto : SnapShotsDto
    {
    }
}

namespace BRARENEX.Workflow.Apis.Models.VirtualizationServer
{
    /// <summary>A virtualization host as the connection checks and listings of the server take it.</summary>
    public class VirtualizationServerDto
    {
        public int ServerId { get; set; }
        public int ServerRoleId { get; set; }
        public string ServerIp { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    public class VirtualSwitchListDto : StatusDto
    {
        /// <summary>
        /// Holds switch names only, as plain strings. DataStoreListDto does the same for data
        /// stores.
        /// </summary>
        public IList<string> VirtualSwitches { get; set; }
    }

    public class DataStoreListDto : StatusDto
    {
        public IList<string> DataStores { get; set; }
    }

    public class FailoverClusterCredsDto
    {
        /// <summary>
        /// The cluster address and admin account, all as plain strings.
        /// </summary>
        public string ClusterIp { get; set; }
        public string AdminUser { get; set; }
        public string Password { get; set; }
    }
}

namespace BRARENEX.Workflow.Apis.Models.ServerRoles
{
    /// <summary>The settings of a virtualization (Hyper-V) server role.</summary>
    public class VirtualizationServerRole
    {
        /// <summary>
        /// A string, not an enum, so any value binds. IaasServerRole adds nothing to it.
        /// </summary>
        public string VirtualizationServerType { get; set; }
    }

    public class IaasServerRole : VirtualizationServerRole
    {
    }
}

namespace BRARENEX.Workflow.Apis.Models.IO.VirtualizationIO
{
    public class VmResourceStatsSearchDto : PaginationDto
    {
        public int VirtualMachineId { get; set; }
    }

    public class VmResourceStatsDto : StatusDto
    {
        public int VirtualMachineId { get; set; }
        /// <summary>What the machine used since its metering started (minutes), its average memory (MB) and its disk (GB).</summary>
        public string VirtualMachineName { get; set; }
        /// <summary>
        /// Both durations are doubles in minutes, so fractional values such as 90.5 survive.
        /// TotalDisk is a whole int.
        /// </summary>
        public double MeteringDurationMinutes { get; set; }
        public double RunningMinutes { get; set; }
        public double AverageRam { get; set; }
        public int TotalDisk { get; set; }
    }

    public class VmResourceStatsListDto : StatusDto
    {
        /// <summary>
        /// One stats entry per machine, with the inherited status fields beside the list.
        /// </summary>
        public IList<VmResourceStatsDto> VmResourceStats { get; set; }
    }
}

namespace BRARENEX.Workflow.Apis.Models.BandWidthUsage
{
    /// <summary>
    /// Declares no members of its own, so it carries only the StatusDto fields, as does
    /// IaasBucketFileDetailFromAmazonDto.
    /// </summary>
    public class VpsBandwidthUsageReocordsListDto : StatusDto
    {
    }
}

namespace BRARENEX.Workflow.Apis.Models.Iaas
{
    /// <summary>A report file taken from a bucket and the folder it is unpacked to.</summary>
    public class IaasBucketFileConfigDto
    {
        /// <summary>
        /// Both are plain path strings. Nothing here checks that they exist or are well formed.
        /// </summary>
        public string FilePath { get; set; }
        public string DestinationPath { get; set; }
    }

    public class IaasBucketFileDetailFromAmazonDto : StatusDto
    {
    }
}

// Namespaces the virtualization transaction and controller import.
namespace BRARENEX.Workflow.Apis.Models.Provisioning
{
}

namespace BRARENEX.Workflow.Apis.Models.Firewall
{
}

namespace BRARENEX.Workflow.Apis.Models.WebServer
{
}

namespace BRARENEX.Workflow.Apis.Models.ClusterConfigurations
{
    public class ClusterConfigurationsDto : StatusDto
    {
        /// <summary>
        /// ClusterConfigurationDto entries held next to the inherited status fields.
        /// </summary>
        public IList<ClusterConfigurationDto> ClusterConfigurations { get; set; }
    }
}

namespace BRARENEX.Workflow.Apis.Models.FailoverCluster
{
    public class FailoverCluterListDto : StatusDto
    {
        public IList<FailoverCluterDto> FailoverCluters { get; set; }
        /// <summary>
        /// JsonIgnore makes Newtonsoft.Json skip this nested Status on both read and write. Clients
        /// see only the list's own inherited StatusDto fields.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public StatusDto Status { get; set; }
    }
}

// More namespaces the virtual machines controller imports.
namespace BRARENEX.Workflow.Amazon.Interfaces
{
}

namespace BRARENEX.Workflow.Apis.MapperConfigurations
{
}

namespace BRARENEX.Workflow.Apis.Models.Ldap
{
}

namespace BRARENEX.Workflow.Apis.Models.Rbac
{
}

namespace BRARENEX.Workflow.Apis.Models.Server
{
}

namespace BRARENEX.Workflow.Apis.ThumbnailGenerator
{
}
