using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Skype
{
    /// <summary>
    /// A response queue of an organization on its Skype for Business server: the response groups
    /// (by name) whose agents answer its calls, and how many seconds a call waits (TimeoutThreshold)
    /// and how many calls may wait (OverflowThreshold) before the queue gives up on them.
    /// </summary>
    public class SkypeQueueDto : StatusDto
    {
        public int SkypeQueueId { get; set; }
        public int OrganizationId { get; set; }
        public int ServerRoleId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int TimeoutThreshold { get; set; }
        public int OverflowThreshold { get; set; }
        public List<string> AgentGroups { get; set; }
    }

    public class SkypeQueueSearchDto
    {
        public int OrganizationId { get; set; }
        public string SearchTerm { get; set; }
    }

    public class SkypeQueueListDto : StatusDto
    {
        public List<SkypeQueueDto> SkypeQueues { get; set; }
        public int TotalRecords { get; set; }
    }

    public class SkypeQueueDeleteDto
    {
        public int SkypeQueueId { get; set; }
    }
}
