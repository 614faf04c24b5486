/*
 * Maps the API's organization JSON onto the names the Active Directory pages read. Newtonsoft's
 * JsonProperty attributes rename fields both ways. On reading, "DisplayName" fills OrgTitle or
 * Title; on writing, the same properties come out under the API names. The detail models nest as
 * OrganizationDetailsModel, then OrganizationsObjects, then Organizations.
 */
using System.Collections.Generic;
using BRARENEX.Web.Models.Shared;
using Newtonsoft.Json;

namespace BRARENEX.Web.Models.Organizations
{
    /// <summary>An organization of the Active Directory pages, as the API's organizations routes answer it.</summary>
    public class OrganizationTreeItemModel
    {
        [JsonProperty("OrganizationId")]
        public int OrgId { get; set; }
        /// <summary>
        /// Properties without a JsonProperty attribute bind by their own names (case aside), so
        /// ParentId, IsRoot and the flags below read only JSON fields of those names.
        /// </summary>
        public int ParentId { get; set; }
        [JsonProperty("DisplayName")]
        public string OrgTitle { get; set; }
        public string OrgWebTitle { get; set; }
        [JsonProperty("DefaultDomain")]
        public string DomainName { get; set; }
        public string WebDomain { get; set; }
        [JsonProperty("OuPath")]
        public string Address { get; set; }
        public string WebAddress { get; set; }
        public string AutoDiscoverServer { get; set; }
        [JsonProperty("OrganizationType")]
        public string Role { get; set; }
        public int OrgRoleId { get; set; }
        public int ChildIds { get; set; }
        [JsonProperty("OwnerName")]
        public string CompanyName { get; set; }
        public bool IsRoot { get; set; }
        public bool IsDomainExists { get; set; }
        public bool HasOuLimitation { get; set; }
        public bool HasStorageLimitation { get; set; }
        public bool HasCalendarSharingPolicy { get; set; }
        public bool IsCurrentOrgAdded { get; set; }
        public bool ModernAuthentication { get; set; }
        /// <summary>
        /// Starts as an empty string, so it is never null unless the JSON or a caller sets null.
        /// </summary>
        public string ParentState { get; set; } = string.Empty;
    }

    public class OrganizationTreeListModel
    {
        [JsonProperty("Organizations")]
        public List<OrganizationTreeItemModel> TreeItems { get; set; } = new List<OrganizationTreeItemModel>();
        [JsonProperty("TotalRecords")]
        public int TotalCount { get; set; }
    }

    /// <summary>One organization (GET organizations/{id}) under the names the Active Directory pages read.</summary>
    public class OrganizationDetailModel : Operation
    {
        public int OrganizationId { get; set; }
        public int ParentId { get; set; }
        [JsonProperty("DisplayName")]
        public string Title { get; set; }
        [JsonProperty("OrganizationType")]
        public string Role { get; set; }
        [JsonProperty("OuPath")]
        public string DefaultOu { get; set; }
        /// <summary>
        /// Read-only alias of DefaultOu, left out of serialization so the OU path is written only
        /// once, as "OuPath".
        /// </summary>
        [JsonIgnore]
        public string SelectedOu => DefaultOu;
        public bool EnableGroupCreation { get; set; }
        public bool EnableUserCreation { get; set; }
        public string Timezone { get; set; }
    }

    public class OrganizationsObjectsModel
    {
        public OrganizationDetailModel Organizations { get; set; }
    }

    public class OrganizationDetailsModel
    {
        public OrganizationsObjectsModel OrganizationsObjects { get; set; }
    }
}
