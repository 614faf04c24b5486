using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Roles
{
    public class RolesDto : StatusDto { }
}
