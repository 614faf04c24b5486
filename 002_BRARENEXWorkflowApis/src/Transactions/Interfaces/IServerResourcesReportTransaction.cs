using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.ServerResourcesReport;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Contract for the server resources report.
    /// </summary>
    public interface IServerResourcesReportTransaction
    {
        /// <summary>
        /// isGroup defaults to true, so results are grouped unless the caller passes false.
        /// </summary>
        ServerResourcesReportDto GetServerResources(int serverId, bool isGroup = true);

        /// <summary>The report of every server.</summary>
        List<ServerResourcesReportDto> GetServerResoucesReport();
    
        /// <summary>The servers, by role, that hold the organizations' resources (filter names what organizationIds are).</summary>
        ServerRoleResourcesDto[] GetServerResourcesByOrganizationId(List<int> serverRoleIds, string filter, List<int> organizationIds);
    }
}
