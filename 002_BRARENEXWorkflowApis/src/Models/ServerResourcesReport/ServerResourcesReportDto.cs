using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.ServerResourcesReport
{
    /// <summary>The roles configured on a server, each with how many times it is configured.</summary>
    public class ServerResourcesReportDto : StatusDto
    {
        public int ServerId { get; set; }
        public string ServerName { get; set; }
        public List<ServerResourceDto> Roles { get; set; }
    }

    public class ServerResourceDto
    {
        public int Id { get; set; }
        public int RoleId { get; set; }
        public string RoleName { get; set; }
        public string BindingName { get; set; }
        public int Count { get; set; }
    }
}
