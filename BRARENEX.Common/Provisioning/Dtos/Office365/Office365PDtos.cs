// Provisioning DTOs of BRARENEX.Common.Provisioning.Dtos.Office365, shared by the endpoints (004), the API (002) and the agents' stand-in.
// Written from their callers: only the members that code reads or sets; the others are empty contracts.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BRARENEX.Common.Provisioning.Dtos.Office365
{
    [DataContract]
    public class Office365ServicePlan
    {
    }

}
