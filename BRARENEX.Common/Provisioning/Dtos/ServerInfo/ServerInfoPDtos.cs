// Provisioning DTOs of BRARENEX.Common.Provisioning.Dtos.ServerInfo, shared by the endpoints (004), the API (002) and the agents' stand-in.
// Written from their callers: only the members that code reads or sets; the others are empty contracts.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BRARENEX.Common.Provisioning.Dtos.ServerInfo
{
    [DataContract]
    public class ProcessInfoPDto
    {
    }

    [DataContract]
    public class RamSummaryPDto
    {
    }

    [DataContract]
    public class RbxServerSummaryPDto
    {
    }

    [DataContract]
    public class ServerInfoPDto
    {
        // The request names the account and page of sessions; the reply adds the machine and its sessions.
        [DataMember] public string UserName { get; set; }
        [DataMember] public string Password { get; set; }
        [DataMember] public int Limit { get; set; }
        [DataMember] public int Offset { get; set; }
        [DataMember] public string MachineName { get; set; }
        [DataMember] public string OperatingSystem { get; set; }
        [DataMember] public List<string> Sessions { get; set; }
    }

    [DataContract]
    public class SystemMoniterPDto
    {
    }

    [DataContract]
    public class SystemPDto
    {
    }

    [DataContract]
    public class SystemServicePDto
    {
        // A Windows service; Status as ServiceControllerStatus names it, StartupType as ServiceStartMode numbers it.
        [DataMember] public string ServiceName { get; set; }
        [DataMember] public string DisplayName { get; set; }
        [DataMember] public string Status { get; set; }
        [DataMember] public int StartupType { get; set; }
    }

    [DataContract]
    public class SystemServicesPDto
    {
        [DataMember] public List<SystemServicePDto> Services { get; set; }
    }

    [DataContract]
    public class SystemSummaryPDto
    {
    }

}
