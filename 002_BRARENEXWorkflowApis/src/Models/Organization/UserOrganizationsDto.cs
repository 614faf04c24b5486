/*
 * Shapes a user's organizations for responses. Each UserOrganizationsDto names one organization
 * and its SubOu, and UserOrganizationsListDto groups them under a UserId. Both list types also
 * inherit the shared StatusDto fields.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Organization
{
    public class UserOrganizationsDto
    {
        public string SystemName { get; set; }
        public int OrganizationId { get; set; }
        public string DisplayName { get; set; }
        public string SubOu { get; set; }
    }

    public class UserOrganizationsListDto : StatusDto
    {
        public int UserId { get; set; }
        public IList<UserOrganizationsDto> UserOrganizations { get; set; }
    }

    public class ListObjectDetailsDto : StatusDto
    {
        public int OrganizationId { get; set; }
        public bool IsEnabled { get; set; }
    }
}
