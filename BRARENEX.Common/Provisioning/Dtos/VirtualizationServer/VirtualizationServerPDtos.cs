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
    }

    [DataContract]
    public class UploadOsTemplatePDto
    {
    }

    [DataContract]
    public class VHDDetails
    {
    }

    [DataContract]
    public class VirtualMachineGuestOS
    {
    }

    [DataContract]
    public class VirtualMachineListPDto
    {
    }

    [DataContract]
    public class VirtualMachineNodeMovePDto
    {
    }

    [DataContract]
    public class VirtualMachineOperationsStatusPDto
    {
    }

    [DataContract]
    public class VirtualMachinePDto
    {
    }

    [DataContract]
    public class VirtualMachineSnapshot
    {
    }

    [DataContract]
    public class VirtualMachineSnapshotsListPDto
    {
    }

    [DataContract]
    public class VirtualMachineState
    {
    }

    [DataContract]
    public class VirtualMachineThumbnailInputPDto
    {
    }

    [DataContract]
    public class VirtualMachineThumbnailPDto
    {
    }

    [DataContract]
    public class VirtualSwitchListPDto
    {
    }

    [DataContract]
    public class VirtualizationServerPDto
    {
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
    }

    [DataContract]
    public class VmWebConsoleTokenPDto
    {
    }

    [DataContract]
    public class virtualMachineOwnerPDto
    {
    }

}
