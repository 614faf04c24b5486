/*
 * Models for the virtual machine pages. VmModel holds one machine with its server, template, size,
 * owner, provider, network and audit fields, and UpdateVmModel repeats a subset of them.
 * VmSearchModel and VmListModel carry the search for one page of machines and that page. Other
 * types carry an OS template row, named items such as VLANs and SSH keys, resource statistics for
 * the dashboard charts and the result of an operation. The Availablity and FailoverCluster
 * namespaces add the dashboard's filters, provisioned-resource history and the failover cluster
 * setting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Virtualization
{
    /// <summary>A virtual machine as the pages show and the add form posts it.</summary>
    public class VmModel
    {
        public int VirtualMachineId { get; set; }
        /// <summary>
        /// Model validation fails when the display name is null, empty or only white space.
        /// </summary>
        [Required]
        public string DisplayName { get; set; }
        public string VirtualMachineName { get; set; }
        public string VirtualMachineGuid { get; set; }
        public int ServerRoleId { get; set; }
        public int ServerId { get; set; }
        public string ServerName { get; set; }
        public int OsTemplateId { get; set; }
        public string OsTemplate { get; set; }
        public string TemplateName { get; set; }
        public string OperatingSystem { get; set; }
        /// <summary>
        /// ProcessorCount, RamSize and Hdd are ints, so a model bound without them reads 0 for
        /// each.
        /// </summary>
        public int ProcessorCount { get; set; }
        public int RamSize { get; set; }
        public int Hdd { get; set; }
        public int OwnerId { get; set; }
        public string Owner { get; set; }
        public VirtualMachineStateModel VirtualMachineState { get; set; }
        public string AdminName { get; set; }
        /// <summary>
        /// UIHint selects the Password editor template for this field when the form is rendered
        /// through the MVC template helpers.
        /// </summary>
        [UIHint("Password")]
        public string AdminPassword { get; set; }
        public string ConfirmPassword { get; set; }
        public string LoginUserName { get; set; }
        public int RequestId { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public DateTime? ProvisionDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public DateTime? ImportDate { get; set; }
        public DateTime? CreationDate { get; set; }
        public string CreatedBy { get; set; }
        public string ModifiedBy { get; set; }
        public string ImportedBy { get; set; }
        /// <summary>
        /// The IP address counts and the bandwidth are ints that read 0 when not bound.
        /// </summary>
        public int PublicIpAddressCount { get; set; }
        public int PrivateIpAddressCount { get; set; }
        public int BandwidthInMb { get; set; }
        public int Provider { get; set; }
        public int ProviderId { get; set; }
        public string ProviderName { get; set; }
        public string ProviderType { get; set; }
        public string UsageType { get; set; }
        public bool IsPublic { get; set; }
        public string Version { get; set; }
        public bool IsDefaultThumbnail { get; set; }
        public int VirtualPort { get; set; }
        public string IconPath { get; set; }
        public bool IsPersistent { get; set; }
        public bool IsMonitored { get; set; }
        public bool IsLinux { get; set; }
        public bool IsUbuntu { get; set; }
        public int RegionId { get; set; }
        public string RegionName { get; set; }
        public int VLanId { get; set; }
        public int PublicVLanId { get; set; }
        public int PrivateVLanId { get; set; }
        /// <summary>
        /// Left null until set; each entry is a named item holding one VLAN.
        /// </summary>
        public List<KeyValuePairItemModel> VLans { get; set; }
        public string Domain { get; set; }
        /// <summary>
        /// Null until set; when filled it carries the domain user's name and password.
        /// </summary>
        public VmUserRequestModel VmUserRequest { get; set; }
        public List<string> WindowTemplateIds { get; set; }
    }

    /// <summary>The domain user a machine is joined with.</summary>
    public class VmUserRequestModel
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    /// <summary>The changes of a machine's settings.</summary>
    public class UpdateVmModel
    {
        /// <summary>
        /// Repeats a subset of VmModel's fields under the same names, keyed by VirtualMachineId.
        /// </summary>
        public int VirtualMachineId { get; set; }
        public string DisplayName { get; set; }
        public int ProcessorCount { get; set; }
        public int RamSize { get; set; }
        public int Hdd { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public string Domain { get; set; }
        public VmUserRequestModel VmUserRequest { get; set; }
        public List<string> WindowTemplateIds { get; set; }
    }

    public class VmSearchModel : PaginationModel
    {
        public string DisplayName { get; set; }
        public int OwnerId { get; set; }
        public int ServerRoleId { get; set; }
    }

    /// <summary>A page of machines.</summary>
    public class VmListModel
    {
        /// <summary>
        /// Starts empty, so a page with no machines still enumerates; TotalRowCount is set
        /// separately from the list length.
        /// </summary>
        public List<VmModel> Items { get; set; } = new List<VmModel>();
        public int TotalRowCount { get; set; }
    }

    public class TransferVmModel
    {
        public int VirtualMachineId { get; set; }
        public int TargetUserId { get; set; }
    }

    /// <summary>An OS template of the machines' server roles, as the lists show it.</summary>
    public class VmOsTemplateModel
    {
        public int Id { get; set; }
        public string Value { get; set; }
        public string Text { get; set; }
        public string GroupName { get; set; }
    }

    /// <summary>A named item of a machine (a VLAN, an SSH key pair).</summary>
    public class KeyValuePairItemModel
    {
        /// <summary>
        /// Type, OsTemplateId, MachineId and SshPublicKeyValue stay 0 or null when an item does not
        /// set them.
        /// </summary>
        public int Id { get; set; }
        public string Name { get; set; }
        public int Type { get; set; }
        public int OsTemplateId { get; set; }
        public int MachineId { get; set; }
        public string SshPublicKeyValue { get; set; }
    }

    public class KeyValuePairItemResultModel
    {
        public int Id { get; set; }
        public string Message { get; set; }
        public string Result { get; set; }
    }

    /// <summary>A machine's resource usage over a period, as the dashboard's charts draw it.</summary>
    public class VmResourceStatsModel
    {
        /// <summary>
        /// Starts empty, while VmDetailModel is null until set.
        /// </summary>
        public List<VmResourceStatModel> Items { get; set; } = new List<VmResourceStatModel>();
        public VmModel VmDetailModel { get; set; }
        public int Height { get; set; }
        public string GraphType { get; set; }
        public int RamSize { get; set; }
        public int DiskSpaceSize { get; set; }
    }

    /// <summary>
    /// Success is 0, ValidationError 1 and Failure 2; since Success is the default value, a new
    /// OperationResponse reports Success until Result is set.
    /// </summary>
    public enum OperationResult { Success, ValidationError, Failure }

    /// <summary>What a machine's operation answered.</summary>
    public class OperationResponse
    {
        public OperationResult Result { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// IsRedirect and RedirectUrl are stored independently; nothing here requires a URL when
        /// the flag is true.
        /// </summary>
        public bool IsRedirect { get; set; }
        public string RedirectUrl { get; set; }
    }

    public class UpdateVmResourceStatModel
    {
        public int VirtualMachineId { get; set; }
    }
}

namespace BRARENEX.Web.Models.Availablity
{
    public class TransactionFilterCriteriaModel
    {
        public string TimeRange { get; set; }
        public string History { get; set; }
        public string HistoryDetail { get; set; }
    }

    /// <summary>The filters of a machine dashboard's availability and transactions.</summary>
    public class AvailablityCriteriaModel
    {
        /// <summary>
        /// Both parts are null until set, and the search model carries only a machine id.
        /// </summary>
        public TransactionFilterCriteriaModel TransactionSearchCriteria { get; set; }
        public Virtualization.UpdateVmResourceStatModel SearchModel { get; set; }
    }

    /// <summary>The provisioned resources of a machine; History is the day's record.</summary>
    public class ProvisionedResourcesModel
    {
        /// <summary>
        /// Starts empty; TotalRowCount is kept apart from the list length.
        /// </summary>
        public List<ProvisionedResourceModel> Items { get; set; } = new List<ProvisionedResourceModel>();
        public int TotalRowCount { get; set; }
    }

    public class ProvisionedResourceModel
    {
        public string ProvisionedResources { get; set; }
        /// <summary>
        /// Both fields are text, so the day's record is stored as given.
        /// </summary>
        public string History { get; set; }
    }
}

namespace BRARENEX.Web.Models.FailoverCluster
{
    /// <summary>The failover cluster machines are made on (0: none).</summary>
    public class FailoverClusterSettingModel
    {
        public int FocId { get; set; }
    }
}

namespace BRARENEX.Web.Models.Services { }
namespace BRARENEX.Web.Models.SnapShot { }
namespace BRARENEX.Web.Attributes.CustomAttributes { }
