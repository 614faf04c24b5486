/*
 * Describes a user's organization assignments in three forms: organization and sub-OU pairs, bare
 * ids and strings. It also carries a listed page of organizations with its paging, sorting and
 * transfer flags.
 */
using System.Collections.Generic;

namespace BRARENEX.Web.Models.Organizations
{
    public class UserAssignedOrganizationsModel
    {
        public int UserId { get; set; }
        public List<OrganizationSubOu> OrgDetail { get; set; }
        public int[] OrganizationIds { get; set; }
        public List<string> OrganizationData { get; set; }
        /// <summary>The organizations listed for the user, and the page of that list.</summary>
        public List<UserOrganizationsModel> EntityList { get; set; }
        public int TotalCount { get; set; }
        public int CurrentPage { get; set; }
        public bool EnablePaging { get; set; }
        public bool EnableSorting { get; set; }
        /// <summary>
        /// Kept as a plain int, and no direction values are defined here.
        /// </summary>
        public int SortDirection { get; set; }
        public string SortExpression { get; set; }
        public bool ApplyProfileTemplate { get; set; }
        public bool IsTransferData { get; set; }
    }
    /// <summary>
    /// Pairs an organization id with a SubOu string, as held in OrgDetail.
    /// </summary>
    public class OrganizationSubOu
    {
        public int OrganizationId { get; set; }
        public string SubOu { get; set; }
    }
}
