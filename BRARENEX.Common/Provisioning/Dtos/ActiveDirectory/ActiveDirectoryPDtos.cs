// Provisioning DTOs of BRARENEX.Common.Provisioning.Dtos.ActiveDirectory, shared by the endpoints (004), the API (002) and the agents' stand-in.
// Written from their callers: only the members that code reads or sets; the others are empty contracts.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BRARENEX.Common.Provisioning.Dtos.ActiveDirectory
{
    [DataContract]
    public class ADOrganizationListObjectModePDto
    {
    }

    [DataContract]
    public class ADOrganizationUpnSuffixesPDto
    {
    }

    [DataContract]
    public class ADUpdateAccountExpiryDatePDto
    {
    }

    [DataContract]
    public class ADUserUpnSuffixPDto
    {
    }

    [DataContract]
    public class ActiveDirectoryObjectPDto
    {
    }

    [DataContract]
    public class ActiveDirectoryOrganizationPDto
    {
    }

    [DataContract]
    public class ActiveDirectoryPasswordPropertiesPDto
    {
    }

    [DataContract]
    public class ActiveDirectorySearchPDto
    {
    }

    [DataContract]
    public class ActiveDirectorySettingsPDto
    {
    }

    [DataContract]
    public class ActiveDirectoryUserPDto
    {
    }

    [DataContract]
    public class ActiveDirectoryUserPropertiesPDto
    {
    }

    [DataContract]
    public class ActiveDirectoryUsersListPDto
    {
    }

    [DataContract]
    public class AdObjectDetailsPDto
    {
    }

    [DataContract]
    public class AdObjectPDto
    {
    }

    [DataContract]
    public class AdObjectsListPDto
    {
    }

    [DataContract]
    public class AdObjectsPDto
    {
    }

    [DataContract]
    public class AdUserPasswordPDto
    {
    }

    [DataContract]
    public class DomainControllerListPDto
    {
    }

    [DataContract]
    public class ExistingUsersPDto
    {
    }

    [DataContract]
    public class GroupMangaedByPDto
    {
    }

    [DataContract]
    public class OrganizationObjectSearchPDto
    {
    }

    [DataContract]
    public class OrganizationObjectsPDto
    {
    }

    [DataContract]
    public class OrganizationStatsInputPDto
    {
    }

    [DataContract]
    public class OrganizationStatsPDto
    {
    }

    [DataContract]
    public class OrganizationSubOuPDto
    {
    }

    [DataContract]
    public class OrganizationSuffixesPDto
    {
    }

    [DataContract]
    public class OrganizationUnitDnPDto
    {
    }

    [DataContract]
    public class OrganizationalUnitListPDto
    {
    }

}
