using System;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork (FailoverCluter in FailoverClusterTransaction): a failover cluster with
    /// its nodes (ClusterNode) and shared volumes (ClusterSharedVolume); deleted softly.
    /// </summary>
    public class FailoverCluster : BusinessBaseObject
    {
        public int FailoverClusterId { get; set; }
        public string Name { get; set; }
        public string IpAddress { get; set; }
        public string VmHardDiskPath { get; set; }
        public string OsTemplateHardDiskPath { get; set; }
        public int MinimumMemoryForVm { get; set; }
        public int MaximumMemoryForVm { get; set; }
        public string VmSubnet { get; set; }
        public string HostSubnet { get; set; }
        public bool IsFailoverSetup { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; } = DateTime.UtcNow;
        public DateTime? DeletedDate { get; set; }
        public int DeletedBy { get; set; }
        public ObjectState ObjectState;
    }
}
