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
    }

    [DataContract]
    public class SystemServicesPDto
    {
    }

    [DataContract]
    public class SystemSummaryPDto
    {
    }

}
