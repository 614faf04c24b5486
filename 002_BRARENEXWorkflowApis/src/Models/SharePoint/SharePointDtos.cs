/*
 * Carries the SharePoint site, group and user requests and answers: paged searches, lists with
 * totals, details, deletes, roles, group members, profiles and password changes. Answer types
 * derive from StatusDto; inputs do not. Fields marked Required are checked by data-annotation
 * validation, which by default also rejects an empty string.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.SharePoint
{
    public class SharePointSiteSearchDto
    {
        public int OrganizationId { get; set; }
        public string SearchTerm { get; set; }
        /// <summary>
        /// PageNumber and PageSize have no initializer, unlike the ones in ListInputDto, so a value
        /// that is left out reads 0.
        /// </summary>
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
    }

    public class SharePointSiteListDto : StatusDto
    {
        public IList<SharePointSiteDto> Sites { get; set; }
        /// <summary>
        /// TotalRecords is held apart from Sites, so it can count more entries than the page
        /// carries; for example, 10 sites may be listed out of 37.
        /// </summary>
        public int TotalRecords { get; set; }
    }

    public class SharePointSiteDeleteDto
    {
        public int SiteId { get; set; }
        public int ApiUserId { get; set; }
    }

    /// <summary>
    /// Derives from SharePointSiteDto, so a subsite carries every site field, the SharePointSiteId
    /// alias and a status, plus the id of its parent.
    /// </summary>
    public class SharePointSubSiteDto : SharePointSiteDto
    {
        public int ParentSiteId { get; set; }
    }

    public class SharePointSiteDetailDto : StatusDto
    {
        public int SiteId { get; set; }
        public string SiteUrl { get; set; }
        public int TotalUsers { get; set; }
        public int TotalGroups { get; set; }
        public int TotalSubSites { get; set; }
    }

    public class SharePointRoleDto
    {
        [Required]
        public string Name { get; set; }
    }

    public class SharePointRoleListDto : StatusDto
    {
        public List<SharePointRoleDto> Roles { get; set; }
    }

    public class SharePointGroupDto : StatusDto
    {
        public int SiteId { get; set; }
        [Required]
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Roles and Users have no initializer and stay null until set.
        /// </summary>
        public List<SharePointRoleDto> Roles { get; set; }
        public List<string> Users { get; set; }
    }

    public class SharePointGroupListDto : StatusDto
    {
        public List<SharePointGroupDto> Groups { get; set; }
    }

    public class SharePointGroupDeleteDto
    {
        public int SiteId { get; set; }
        public string Name { get; set; }
    }

    public class SharePointGroupMemberListDto
    {
        public List<string> Users { get; set; }
    }

    public class SharePointUserDto : StatusDto
    {
        public int SharePointUserId { get; set; }
        public int SiteId { get; set; }
        [Required]
        public string LoginName { get; set; }
        public string DisplayName { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public List<SharePointRoleDto> Roles { get; set; }
        public int SharePointUserRoleTypeId { get; set; }

        /// <summary>SiteId under the name the user actions read.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public int SharePointSiteId { get => SiteId; set => SiteId = value; }
    }

    public class SharePointUserListDto : StatusDto
    {
        public List<SharePointUserDto> Users { get; set; }
    }

    public class SharePointSiteAssignedOrgDto
    {
        public int OrgId { get; set; }
        public int SiteId { get; set; }
    }

    /// <summary>
    /// The values are set explicitly, so reordering the members keeps Member at 0 and Owner at 1 in
    /// any stored or sent number.
    /// </summary>
    public enum SharePointUsersRoleType
    {
        Member = 0,
        Owner = 1
    }

    public class SharePointUserSearchDto
    {
        public int SiteId { get; set; }
        /// <summary>
        /// IsSiteActive is nullable, so it carries three states: true, false, or null when it is
        /// not given.
        /// </summary>
        public bool? IsSiteActive { get; set; }
        public string SortType { get; set; }
        public string SortOrder { get; set; }
        /// <summary>
        /// The two alias flags are separate bools, and nothing in this type stops both from being
        /// true.
        /// </summary>
        public bool ShowAllAliasUsers { get; set; }
        public bool ShowOnlyAliasUsers { get; set; }
    }

    public class SharePointUserDeleteDto
    {
        public int SharePointUserId { get; set; }
    }

    public class SharePointUserChangePasswordDto
    {
        public string NewPassword { get; set; }
        /// <summary>
        /// The two passwords are separate strings, and this type does not compare them.
        /// </summary>
        public string NewPasswordAgain { get; set; }
    }

    public class SharePointGeneralProfileDto : StatusDto
    {
        public int SiteId { get; set; }
        public int SharePointUserId { get; set; }
        public string DisplayName { get; set; }
        public string Email { get; set; }
    }

    public class ExistingSharePointUserDto
    {
        public int SiteId { get; set; }
        /// <summary>
        /// OrganizationId is nullable, so a request that leaves it out reads null rather than 0.
        /// </summary>
        public int? OrganizationId { get; set; }
        public int ApiUserId { get; set; }
    }
}
