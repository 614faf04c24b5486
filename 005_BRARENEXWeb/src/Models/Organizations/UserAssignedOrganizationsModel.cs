using System.Collections.Generic;

namespace BRARENEX.Web.Models.Organizations
{
    public class UserAssignedOrganizationsModel
    {
        public int UserId { get; set; }
        /// <summary>
        /// OrgDetail, OrganizationIds and OrganizationData are independent, and nothing here keeps
        /// them aligned or non-null.
        /// </summary>
        public List<OrganizationSubOu> OrgDetail { get; set; }
        public int[] OrganizationIds { get; set; }
        public List<string> OrganizationData { get; set; }
    }
    public class OrganizationSubOu
    {
        public int OrganizationId { get; set; }
        public string SubOu { get; set; }
    }
}
