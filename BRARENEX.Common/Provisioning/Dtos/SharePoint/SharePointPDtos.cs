// Provisioning DTOs of BRARENEX.Common.Provisioning.Dtos.SharePoint, shared by the endpoints (004), the API (002) and the agents' stand-in.
// Written from their callers: only the members that code reads or sets; the others are empty contracts.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BRARENEX.Common.Provisioning.Dtos.SharePoint
{
    [DataContract]
    public class SharePointGroupListPDto
    {
    }

    [DataContract]
    public class SharePointGroupPDto
    {
    }

    [DataContract]
    public class SharePointLocaleListPDto
    {
    }

    [DataContract]
    public class SharePointLocalePDto
    {
    }

    [DataContract]
    public class SharePointRoleListPDto
    {
    }

    [DataContract]
    public class SharePointServerSettingsPDto
    {
    }

    [DataContract]
    public class SharePointSiteDeletePDto
    {
    }

    [DataContract]
    public class SharePointSiteDetailPDto
    {
    }

    [DataContract]
    public class SharePointSitePDto
    {
    }

    [DataContract]
    public class SharePointUserDeletePDto
    {
    }

    [DataContract]
    public class SharePointUserListPDto
    {
    }

    [DataContract]
    public class SharePointUserPDto
    {
    }

    [DataContract]
    public class SharePointWebApplicationListPDto
    {
    }

    [DataContract]
    public class SharePointWebTemplateListPDto
    {
    }

}
