using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.ServerRoles
{
    // The DTOs IServersTransaction names; members come with the callers that use them.
    public class ServerRoleDto : StatusDto { }
    public class ServerRolesDto : StatusDto { }
    public class ServerRolesStatsListDto : StatusDto { }
    public class ExchangeNetworkSharedPathDto : StatusDto { }
}
