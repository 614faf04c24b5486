/*
 * Describes one failover cluster on top of StatusDto: its name, address and credentials, its
 * server roles and nodes, VM disk, memory and subnet settings, and lists of nodes and shared
 * volumes to add. Newtonsoft.Json skips Name and IpAddress, which read and write DisplayName and
 * FailoverIp, and it skips Status as well, so the JSON carries each value only once.
 */
using System;
using System.Web;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.FailoverCluster
{
    public class FailoverCluterDto : StatusDto
    {
        public int FailoverClusterId { get; set; }
        public DateTime DateAdded { get; set; }
        public string DisplayName { get; set; }
        public string FailoverIp { get; set; }
        public string FailoverUser { get; set; }
        [Attributes.Encrypt]
        public string FailoverPassword { get; set; }
        public int AddedBy { get; set; }

        public int ServerRoleId { get; set; }
        public string Nodes { get; set; }
        public string ServerRoleIds { get; set; }
        public int VirtualMachinesCount { get; set; }

        public int RepositoryId { get; set; }

        /// <summary>
        /// Both flags default to true, so a payload that omits them leaves them on.
        /// </summary>
        public bool RemoveVmFromfailover { get; set; } = true;
        public bool AddVmToFailover { get; set; } = true;

        /// <summary>DisplayName and FailoverIp under the names FailoverClusterTransaction reads and writes.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public string Name { get => DisplayName; set => DisplayName = value; }
        [Newtonsoft.Json.JsonIgnore]
        public string IpAddress { get => FailoverIp; set => FailoverIp = value; }

        public string VmHardDiskPath { get; set; }
        public string OsTemplateHardDiskPath { get; set; }
        public int MinimumMemoryForVm { get; set; }
        public int MaximumMemoryForVm { get; set; }
        public string VmSubnet { get; set; }
        public string HostSubnet { get; set; }
        public bool IsFailoverSetup { get; set; }
        public string PorductTypeName { get; set; }
        public int HasVirtualMachineGroupId { get; set; }
        /// <summary>
        /// Both lists start empty, so callers can add to them without a null check unless the lists
        /// were set to null.
        /// </summary>
        public System.Collections.Generic.List<ClusterNodeDto> AddClusterNode { get; set; } = new System.Collections.Generic.List<ClusterNodeDto>();
        public System.Collections.Generic.List<ClusterSharedVolumeDto> AddOsTemplateCsvPath { get; set; } = new System.Collections.Generic.List<ClusterSharedVolumeDto>();
        /// <summary>
        /// This is kept apart from the StatusDto that the class inherits from.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public StatusDto Status { get; set; }
    }
}
