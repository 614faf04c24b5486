// Provisioning DTOs of BRARENEX.Common.Provisioning.Dtos.VirtualizationServer, shared by the endpoints (004), the API (002) and the agents' stand-in.
// Written from their callers: only the members that code reads or sets; the others are empty contracts.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BRARENEX.Common.Provisioning.Dtos.VirtualizationServer
{
    [DataContract]
    public class ActiveNodePDto
    {
    }

    [DataContract]
    public class DataStoreListPDto
    {
        // The host's data stores (its volumes), by root path.
        [DataMember] public List<string> DataStores { get; set; }
    }

    [DataContract]
    public class UploadOsTemplatePDto
    {
    }

    [DataContract]
    public class VHDDetails
    {
        // A virtual hard disk as the host inspects it: its path, its format (VHD or VHDX) and the machines made from it.
        [DataMember] public string Path { get; set; }
        [DataMember] public string VhdFormat { get; set; }
        [DataMember] public List<string> VirtualMachines { get; set; }
    }

    [DataContract]
    public class VirtualMachineGuestOS
    {
    }

    [DataContract]
    public class VirtualMachineListPDto
    {
        [DataMember] public List<VirtualMachinePDto> VirtualMachines { get; set; }
    }

    [DataContract]
    public class VirtualMachineNodeMovePDto
    {
        // The machine and the cluster node (server name) it moves to.
        [DataMember] public VirtualMachinePDto VirtualMachine { get; set; }
        [DataMember] public string TargetNode { get; set; }
    }

    [DataContract]
    public class VirtualMachineOperationsStatusPDto : StatusPDto
    {
        [DataMember] public string VirtualMachineGuid { get; set; }
        [DataMember] public VirtualMachineState State { get; set; }
    }

    [DataContract]
    public class VirtualMachinePDto
    {
        // The host the machine runs on, and the machine as the host knows it (its name is its key there).
        [DataMember] public VirtualizationServerPDto VirtualizationServer { get; set; }
        [DataMember] public string VirtualMachineName { get; set; }
        [DataMember] public string VirtualMachineGuid { get; set; }
        [DataMember] public string OsTemplateName { get; set; }
        [DataMember] public string OsTemplateHardDiskPath { get; set; }
        [DataMember] public int Cores { get; set; }
        [DataMember] public int Ram { get; set; }
        [DataMember] public int HardDisk { get; set; }
        [DataMember] public string AdminPassword { get; set; }
        [DataMember] public int VLanId { get; set; }
        [DataMember] public VirtualMachineState State { get; set; }
        // The snapshot an operation takes, applies or deletes.
        [DataMember] public string SnapshotName { get; set; }
        [DataMember] public string SnapshotGuid { get; set; }
    }

    [DataContract]
    public class VirtualMachineSnapshot
    {
        [DataMember] public string SnapshotGuid { get; set; }
        [DataMember] public string SnapshotName { get; set; }
        [DataMember] public DateTime CreatedTime { get; set; }
    }

    [DataContract]
    public class VirtualMachineSnapshotsListPDto
    {
        [DataMember] public List<VirtualMachineSnapshot> Snapshots { get; set; }
    }

    /// <summary>The power state of a machine, in Hyper-V's numbers (as VirtualMachineStateDto of the API).</summary>
    public enum VirtualMachineState
    {
        Unknown = 0,
        Started = 2,
        Off = 3,
        Saved = 6,
        Paused = 32768,
    }

    [DataContract]
    public class VirtualMachineThumbnailInputPDto
    {
        [DataMember] public VirtualMachinePDto VirtualMachine { get; set; }
        [DataMember] public int Height { get; set; }
        [DataMember] public int Width { get; set; }
    }

    [DataContract]
    public class VirtualMachineThumbnailPDto
    {
        // The picture of the machine's screen (a bitmap).
        [DataMember] public byte[] Image { get; set; }
    }

    [DataContract]
    public class VirtualSwitchListPDto
    {
        [DataMember] public List<string> VirtualSwitches { get; set; }
    }

    [DataContract]
    public class VirtualizationServerPDto
    {
        [DataMember] public string HostName { get; set; }
        [DataMember] public string UserName { get; set; }
        [DataMember] public string Password { get; set; }
    }

    [DataContract]
    public class VmIpAddressesPDto
    {
    }

    [DataContract]
    public class VmMacAddressPDto
    {
    }

    [DataContract]
    public class VmMeteringPDto
    {
        [DataMember] public VirtualMachinePDto VirtualMachine { get; set; }
    }

    [DataContract]
    public class VmWebConsoleTokenPDto
    {
        [DataMember] public string Token { get; set; }
    }

    [DataContract]
    public class virtualMachineOwnerPDto
    {
        // The failover cluster node (server name) that owns the machine.
        [DataMember] public string OwnerNode { get; set; }
    }

}
