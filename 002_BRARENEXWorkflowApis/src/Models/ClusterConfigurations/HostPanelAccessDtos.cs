using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.ClusterConfigurations
{
    /// <summary>An address allowed (Whitelist) or denied (Blacklist) on the host panel.</summary>
    public class HostPanelAccessDto
    {
        public int HostPanelAccessId { get; set; }
        [System.ComponentModel.DataAnnotations.Required]
        public string IpAddress { get; set; }
        public string AccessType { get; set; }
    }

    public class HostPanelAccessListDto : StatusDto
    {
        public string Website { get; set; }
        public string AccessType { get; set; }
        public List<HostPanelAccessDto> HostPanelAccesses { get; set; } = new List<HostPanelAccessDto>();
    }

    /// <summary>One entry by its id, or with ClearAll every address of AccessType (all of them when it is empty).</summary>
    public class HostPanelAccessDeleteDto
    {
        public int HostPanelAccessId { get; set; }
        public bool ClearAll { get; set; }
        public string AccessType { get; set; }
    }

    /// <summary>Whether the host panel's access list is applied.</summary>
    public class HostPanelAccessConfDto : StatusDto
    {
        public bool IsEnabled { get; set; }
        public string DefaultAccess { get; set; }
    }
}
