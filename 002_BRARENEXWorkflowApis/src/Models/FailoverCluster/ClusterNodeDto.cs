using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.VirtualMachines;

namespace BRARENEX.Workflow.Apis.Models.FailoverCluster
{
    /// <summary>A server of a failover cluster, the role its machine plays (SupportedRoles: one role id) and that machine.</summary>
    public class ClusterNodeDto
    {
        public int ClusterNodeId { get; set; }
        public int ServerId { get; set; }
        public string SupportedRoles { get; set; }
        public int VmServerRoleId { get; set; }
        public int SystemOsTemplateId { get; set; }
        public int RolestartupRam { get; set; }
        public int RoleCores { get; set; }
        public bool IsActive { get; set; }
        public string MacIp { get; set; }
        /// <summary>"Yes" when the node takes its address by DHCP.</summary>
        public string supportDHCP { get; set; }
        public VirtualMachineVmDropdownDto Virtualmachines { get; set; }
    }

    /// <summary>A cluster shared volume holding an OS template's hard disk for a role.</summary>
    public class ClusterSharedVolumeDto
    {
        public int ClusterSharedVolumeId { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
        public int OsTemplateId { get; set; }
        public int VmServerRoleId { get; set; }
        public int DownloadingPercentage { get; set; }
        public string OsTemplateName { get; set; }
        public string OsTemplateHardDiskPath { get; set; }
        public int ServerRoleId { get; set; }
    }
}

namespace BRARENEX.Workflow.Apis.Models.VirtualMachines
{
    /// <summary>A cluster machine as the cluster's nodes show it.</summary>
    public class VirtualMachineVmDropdownDto
    {
        public int VirtualMachineId { get; set; }
        public string Name { get; set; }
        public int ClusterNodeId { get; set; }
        public int ApplicatoinVipId { get; set; }
        public int MenuItemId { get; set; }
        public int VmStatusTypeId { get; set; }
        public int VmOsTypeId { get; set; }
        public int GroupId { get; set; }
        public int HardDiskStatusTypeId { get; set; }
        public int MaximumMemoryForVm { get; set; }
        public int MinimumMemoryForVm { get; set; }
        public int NumberOfCpucores { get; set; }
        public int VmServerRoleId { get; set; }
        public string VmDetail { get; set; }
        public int JobVmActionId { get; set; }
        public int OwnerTypeId { get; set; }
    }

    /// <summary>The status a cluster machine is made with: Pending until its system disk is downloaded.</summary>
    public enum MachineStatuses
    {
        Pending = 1,
        UnderProcess = 2
    }
}

namespace BRARENEX.Workflow.Apis.Models.VmOsTemplates
{
    /// <summary>Who an OS template (and a machine made from it) belongs to.</summary>
    public enum OsTemplateOwnerType
    {
        None = 0,
        McC = 1
    }
}

namespace BRARENEX.Workflow.Apis.Models.VmOsRoles
{
    /// <summary>The machine a cluster's message-queue master keeps its private queue on.</summary>
    public class ClusterSharedVolumeForApplicationDto
    {
        public string machineName { get; set; }
    }

    /// <summary>A virtual IP of a database role's cluster address.</summary>
    public class MccVipInfo
    {
        public string TrafficGroupName { get; set; }
        public string virtualPort { get; set; }
        public string virtualMask { get; set; }
        public string virtualIp { get; set; }
        public int TrafficType { get; set; }
        public string TrafficGroupNameIp { get; set; }
        public string TrafficGroupNamePool { get; set; }
        public string TrafficGroupNameListner { get; set; }
    }
}

namespace BRARENEX.Workflow.Apis.Models.VmServerRoles
{
    /// <summary>The roles a cluster node's machine plays (ClusterNode.SupportedRoles, VirtualMachine.VmServerRoleId).</summary>
    public enum Roles
    {
        MasterDB = 1, SlaveDB, SlaveDatabase, OracleDb, MasterDBMcc, SlaveDBMcc, SlaveDatabaseMcc, OracleDbMcc,
        WebServer, WebServerCsv, WebServerCharging, WebServerMap, VASWeb, Reports,
        MasterWeb, SlaveWeb, CsvMasterWeb, CsvSlaveWeb, ChargingMasterWeb, ChargingSlaveWeb, MapMasterWeb, MapSlaveWeb,
        MsmqMaster, MsmqRecieve, MsmqProduce, MsmqNlb, CsvMsmqMaster, CsvMsmqRecieve, CsvMsmqProduce,
        ChargingMsmqMaster, ChargingMsmqRecieve, ChargingMsmqProduce, MapMsmqMaster, MapMsmqRecieve, MapMsmqProduce
    }
}
