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

namespace BRARENEX.Workflow.Apis.Models.Roles
{
    /// <summary>A server role with the servers of it that hold an organization's resources.</summary>
    public class RolesListDto
    {
        public int ServerRoleId { get; set; }
        public string Name { get; set; }
        public ServerResourcesReport.ServerRoleResourcesDto[] ServerResources { get; set; }
    }
}
