/*
 * A user role record with an id and a name, and a list of roles with a total count that inherits
 * StatusDto's status fields.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.User
{
    /// <summary>A role users hold (UserRole row).</summary>
    public class UserRoleDto
    {
        public int UserRoleId { get; set; }

        public string Name { get; set; }
    }

    public class UserRolesDto : StatusDto
    {
        public List<UserRoleDto> UserRoles { get; set; }

        public int TotalRecords { get; set; }
    }
}
