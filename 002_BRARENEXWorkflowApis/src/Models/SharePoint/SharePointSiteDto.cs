/*
 * Describes one SharePoint site: its organization, system name, URL, template, server role, owner,
 * status, billing flag and the organizations it is given to, with an answer status from StatusDto.
 */
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.SharePoint
{
    public class SharePointSiteDto : StatusDto
    {
        public int SiteId { get; set; }
        public int OrganizationId { get; set; }
        public string OrganizationName { get; set; }
        /// <summary>
        /// Because SystemName is Required, validation rejects a site without one, and an empty
        /// string counts as missing.
        /// </summary>
        [Required]
        public string SystemName { get; set; }
        public string SiteUrl { get; set; }
        public string Template { get; set; }
        public int ServerRoleId { get; set; }
        public int OwnerId { get; set; }
        /// <summary>The organization's first site (its default).</summary>
        public bool IsDefaultSite { get; set; }
        /// <summary>
        /// The status type is a plain int id, so it reads 0 when unset.
        /// </summary>
        public int SharePointSiteStatusTypeId { get; set; }
        public bool IsActiveBillingRecordExists { get; set; }
        /// <summary>The organizations the site is given to.</summary>
        public System.Collections.Generic.List<SharePointSiteAssignedOrgDto> AssignedOrgs { get; set; }

        /// <summary>SiteId under the name the group actions read.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public int SharePointSiteId { get => SiteId; set => SiteId = value; }
    }
}
