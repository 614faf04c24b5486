// Provisioning DTOs of BRARENEX.Common.Provisioning.Dtos.Rbx, shared by the endpoints (004), the API (002) and the agents' stand-in.
// Written from their callers: only the members that code reads or sets; the others are empty contracts.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BRARENEX.Common.Provisioning.Dtos.Rbx
{
    [DataContract]
    public class RbxDatabasesPDto
    {
    }

    [DataContract]
    public class RbxErrorsPDto
    {
        [DataMember] public List<string> Errors { get; set; }
        [DataMember] public List<string> BackupFiles { get; set; }
    }

    [DataContract]
    public class RbxWebsitesPDto
    {
        [DataMember] public List<string> Websites { get; set; }
        [DataMember] public string BackupFolder { get; set; }
    }

}
