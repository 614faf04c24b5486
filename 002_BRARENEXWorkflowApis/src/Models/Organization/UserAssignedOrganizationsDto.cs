/*
 * Describes a user's assigned organizations both as bare ids in OrganizationIds and as id and
 * SubOu pairs in OrgDetail.
 */
using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Models.Organization
{
    public class UserAssignedOrganizationsDto
    {
        public int UserId { get; set; }
        public int[] OrganizationIds { get; set; }
        public List<OrganizationSubOu> OrgDetail { get; set; }
    }

    public class OrganizationSubOu
    {
        public int OrganizationId { get; set; }
        public string SubOu { get; set; }
    }
}
