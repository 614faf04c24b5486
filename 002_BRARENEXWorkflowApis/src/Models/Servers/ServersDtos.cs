using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Servers
{
    // The DTOs IServersTransaction names; members come with the callers that use them.
    public class ServersDto : StatusDto
    {
        public List<ServerDto> Servers { get; set; }
    }

    /// <summary>Name and Ip filter by containment; an empty filter matches every server.</summary>
    public class ServersSearchDto
    {
        public string Name { get; set; }
        public string Ip { get; set; }
    }

    public class DownServersDto : StatusDto
    {
        public List<ServerDto> Servers { get; set; }
    }

    /// <summary>A server's info, or one of its credentials (for the binding named).</summary>
    public class ServerUpdateDto
    {
        public int ServerId { get; set; }
        public string Name { get; set; }
        public string Ip { get; set; }
        public string InternalIpAddress { get; set; }
        public string ExternalIpAddress { get; set; }
        public string Domain { get; set; }
        public string BindingName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool IsRemotePowerShellEnabled { get; set; }
    }

    public class DotNetFrameworkVersionsDto : StatusDto { }
    public class RamSummaryDto : StatusDto { }
    public class SystemSummaryDto : StatusDto { }
    public class SystemDto : StatusDto { }
    public class SystemMoniteringDto : StatusDto { }
}
