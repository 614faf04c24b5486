// Provisioning DTOs of BRARENEX.Common.Provisioning.Dtos.IO.VirtualizationIO, shared by the endpoints (004), the API (002) and the agents' stand-in.
// Written from their callers: only the members that code reads or sets; the others are empty contracts.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BRARENEX.Common.Provisioning.Dtos.IO.VirtualizationIO
{
    [DataContract]
    public class VmResourceStatsPDto
    {
        // A machine's metered use since its metering started: how long that is, how long it ran, its average memory (MB) and its disk (GB).
        [DataMember] public string VirtualMachineName { get; set; }
        [DataMember] public double MeteringDurationMinutes { get; set; }
        [DataMember] public double RunningMinutes { get; set; }
        [DataMember] public double AverageRam { get; set; }
        [DataMember] public int TotalDisk { get; set; }
    }

}
