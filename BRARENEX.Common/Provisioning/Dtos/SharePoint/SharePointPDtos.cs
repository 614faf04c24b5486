// Provisioning DTOs of BRARENEX.Common.Provisioning.Dtos.SharePoint, shared by the endpoints (004), the API (002) and the agents' stand-in.
// Written from their callers: only the members that code reads or sets; the others are empty contracts.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BRARENEX.Common.Provisioning.Dtos.SharePoint
{
    /// <summary>
    /// Each list type here wraps one collection in a named member so the collection travels as one
    /// contract object. When the sender leaves Groups out, it reads back as null.
    /// </summary>
    [DataContract]
    public class SharePointGroupListPDto
    {
        [DataMember] public List<SharePointGroupPDto> Groups { get; set; }
    }

    [DataContract]
    public class SharePointGroupPDto
    {
        [DataMember] public string SiteUrl { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string Description { get; set; }
        /// <summary>
        /// Roles and Users are bare strings. The contract checks neither their format nor that they
        /// exist on the site.
        /// </summary>
        [DataMember] public List<string> Roles { get; set; }
        [DataMember] public List<string> Users { get; set; }
    }

    [DataContract]
    public class SharePointLocaleListPDto
    {
        [DataMember] public List<SharePointLocalePDto> Locales { get; set; }
    }

    [DataContract]
    public class SharePointLocalePDto
    {
        /// <summary>
        /// An absent LocaleId reads back as 0, not as no value.
        /// </summary>
        [DataMember] public int LocaleId { get; set; }
        [DataMember] public string Name { get; set; }
    }

    [DataContract]
    public class SharePointRoleListPDto
    {
        [DataMember] public List<string> Roles { get; set; }
    }

    /// <summary>
    /// The host and credential values are plain string data members. They are written out with the
    /// rest of the object whenever it is serialized.
    /// </summary>
    [DataContract]
    public class SharePointServerSettingsPDto
    {
        [DataMember] public string HostName { get; set; }
        [DataMember] public string UserName { get; set; }
        [DataMember] public string Password { get; set; }
    }

    [DataContract]
    public class SharePointSiteDeletePDto
    {
        /// <summary>
        /// The site to delete is named by its URL alone, with no other key.
        /// </summary>
        [DataMember] public string SiteUrl { get; set; }
    }

    [DataContract]
    public class SharePointSiteDetailPDto
    {
        [DataMember] public string SiteUrl { get; set; }
        /// <summary>
        /// These totals are ints, so any the sender leaves out read back as 0.
        /// </summary>
        [DataMember] public int TotalUsers { get; set; }
        [DataMember] public int TotalGroups { get; set; }
        [DataMember] public int TotalSubSites { get; set; }
    }

    [DataContract]
    public class SharePointSitePDto
    {
        [DataMember] public string SiteUrl { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string Template { get; set; }
        [DataMember] public string OwnerLogin { get; set; }
        /// <summary>
        /// A site that was sent without ParentSiteUrl reads back with null here.
        /// </summary>
        [DataMember] public string ParentSiteUrl { get; set; }
    }

    [DataContract]
    public class SharePointUserDeletePDto
    {
        /// <summary>
        /// A user to delete is picked by the pair of SiteUrl and LoginName, not by login alone.
        /// </summary>
        [DataMember] public string SiteUrl { get; set; }
        [DataMember] public string LoginName { get; set; }
    }

    [DataContract]
    public class SharePointUserListPDto
    {
        [DataMember] public List<SharePointUserPDto> Users { get; set; }
    }

    [DataContract]
    public class SharePointUserPDto
    {
        [DataMember] public string SiteUrl { get; set; }
        [DataMember] public string LoginName { get; set; }
        [DataMember] public string DisplayName { get; set; }
        [DataMember] public string Email { get; set; }
        /// <summary>
        /// Password is written out like any other member when the user object is serialized.
        /// </summary>
        [DataMember] public string Password { get; set; }
        [DataMember] public List<string> Roles { get; set; }
    }

    [DataContract]
    public class SharePointWebApplicationListPDto
    {
        /// <summary>
        /// WebApplications and Templates are lists of names only, with no detail per entry.
        /// </summary>
        [DataMember] public List<string> WebApplications { get; set; }
    }

    [DataContract]
    public class SharePointWebTemplateListPDto
    {
        [DataMember] public List<string> Templates { get; set; }
    }

}
