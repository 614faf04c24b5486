using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Servers
{
    // The DTOs IServersTransaction names; members come with the callers that use them.
    public class ServersDto : StatusDto { }
    public class ServersSearchDto { }
    public class DownServersDto : StatusDto { }
    public class ServerUpdateDto { }
    public class DotNetFrameworkVersionsDto : StatusDto { }
    public class RamSummaryDto : StatusDto { }
    public class SystemSummaryDto : StatusDto { }
    public class SystemDto : StatusDto { }
    public class SystemMoniteringDto : StatusDto { }
}
