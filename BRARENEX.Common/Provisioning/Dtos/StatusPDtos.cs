// Provisioning DTOs of BRARENEX.Common.Provisioning.Dtos, shared by the endpoints (004), the API (002) and the agents' stand-in.
// Written from their callers: only the members that code reads or sets; the others are empty contracts.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BRARENEX.Common.Provisioning.Dtos
{
    [DataContract]
    public class ServiceDetailDto
    {
        // Where an endpoint reaches its agent: host and port of the agent's services, and the account it runs under.
        [DataMember] public string HostName { get; set; }
        [DataMember] public int Port { get; set; }
        [DataMember] public string UserName { get; set; }
        [DataMember] public string Password { get; set; }
    }

    [DataContract]
    public class StatusPDto
    {
        [DataMember] public bool IsSucceed { get; set; }
        [DataMember] public List<string> Errors { get; set; }
        public StatusPDto() { Errors = new List<string>(); }
    }

}
