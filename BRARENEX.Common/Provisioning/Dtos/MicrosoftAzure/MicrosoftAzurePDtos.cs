// Provisioning DTOs of BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure, shared by the endpoints (004), the API (002) and the agents' stand-in.
// Written from their callers: only the members that code reads or sets; the others are empty contracts.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure
{
    [DataContract]
    public class AzureAddVmPDto
    {
    }

    [DataContract]
    public class AzureDeleteVmPDto
    {
    }

    [DataContract]
    public class AzureEditVmPDto
    {
    }

    [DataContract]
    public class AzureExpandHardDrivePDto
    {
    }

    [DataContract]
    public class AzureMachineIpAddressPDto
    {
    }

    [DataContract]
    public class AzureOsTemplateDetailsPDto
    {
    }

    [DataContract]
    public class AzureOsTemplatePDto
    {
    }

    [DataContract]
    public class AzureRegionsPDto
    {
    }

    [DataContract]
    public class AzureSettingsPDto
    {
    }

    [DataContract]
    public class AzureVmStatusPDto
    {
    }

    [DataContract]
    public class CSPAzurePDto
    {
    }

    [DataContract]
    public class MicrosoftAzureDetailsPDto
    {
    }

    [DataContract]
    public class MicrosoftAzurePDto
    {
    }

}
