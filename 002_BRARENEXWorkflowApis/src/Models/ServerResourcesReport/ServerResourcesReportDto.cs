using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.ServerResourcesReport
{
    public class ServerResourcesReportDto : StatusDto { }
}
