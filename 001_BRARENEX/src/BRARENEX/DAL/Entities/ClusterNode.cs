using System.Collections.Generic;
using System.Linq;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>A server of a failover cluster and the role (SupportedRoles: one role id) its machine plays.</summary>
    public class ClusterNode : BusinessBaseObject
    {
        public int ClusterNodeId { get; set; }
        public int FailoverClusterId { get; set; }
        public int ServerId { get; set; }
        public string SupportedRoles { get; set; }
        public int RolestartupRam { get; set; }
        public int RoleCores { get; set; }
        public bool IsActive { get; set; }
        public string MacIp { get; set; }
        public ObjectState ObjectState;

        /// <summary>The virtual machines placed on this node.</summary>
        public List<VirtualMachine> VirtualMachineNodes => new UnitOfWork().Repository<VirtualMachine>().Where(x => x.ClusterNodeId == ClusterNodeId).ToList();
    }

    /// <summary>A cluster shared volume that holds an OS template's hard disk for a role.</summary>
    public class ClusterSharedVolume : BusinessBaseObject
    {
        public int ClusterSharedVolumeId { get; set; }
        public int FailoverClusterId { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
        public int OsTemplateId { get; set; }
        public int VmServerRoleId { get; set; }
        public int DownloadStatusTypeId { get; set; }
        public System.DateTime CreatedDate { get; set; }
    }

    /// <summary>The download of an OS template's hard disk of one type for a role, and its status.</summary>
    public class HardDiskDownload : BusinessBaseObject
    {
        public int HardDiskDownloadId { get; set; }
        public int OsTemplateId { get; set; }
        public int ServerRoleId { get; set; }
        public int HardDiskDownloadTypeId { get; set; }
        public int HardDiskDownloadStatusId { get; set; }
    }

    /// <summary>The download of a system OS template's hard disk, and its status.</summary>
    public class SystemHardDiskDownload : BusinessBaseObject
    {
        public int SystemHardDiskDownloadId { get; set; }
        public int SystemOsTemplateId { get; set; }
        public int SystemHardDiskDownloadStatusId { get; set; }
    }

    /// <summary>A group of virtual machines made together (a failover cluster's machines), by owner.</summary>
    public class VirtualMachineGroup : BusinessBaseObject
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int OwnerId { get; set; }
    }

    /// <summary>A user's administrator credentials, encrypted (EncryptDecryptHelper), one row per user.</summary>
    public class AppAdminUserKeys : BusinessBaseObject
    {
        public int UserId { get; set; }
        public string UserKey1 { get; set; }
        public string UserKey2 { get; set; }
    }
}
