using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Roles
{
    public class RolesDto : StatusDto
    {
        public List<ServerRoleDto> Roles { get; set; }
    }
}
