using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Skype
{
    /// <summary>
    /// A response group (agent group) of an organization on its Skype for Business server: the
    /// agents (SIP addresses) that its calls are routed to, how (RoutingMethod: Parallel, Serial,
    /// RoundRobin, LongestIdle, Attendant), for how long each is alerted (seconds), and whether agents
    /// sign in (ParticipationPolicy: Formal) or not (Informal).
    /// </summary>
    public class SkypeGroupDto : StatusDto
    {
        public int SkypeGroupId { get; set; }
        public int OrganizationId { get; set; }
        public int ServerRoleId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string RoutingMethod { get; set; }
        public int AgentAlertTime { get; set; }
        public string ParticipationPolicy { get; set; }
        public List<string> AgentsByUri { get; set; }
    }

    public class SkypeGroupSearchDto
    {
        public int OrganizationId { get; set; }
        public string SearchTerm { get; set; }
    }

    public class SkypeGroupListDto : StatusDto
    {
        public List<SkypeGroupDto> SkypeGroups { get; set; }
        public int TotalRecords { get; set; }
    }

    public class SkypeGroupDeleteDto
    {
        public int SkypeGroupId { get; set; }
    }
}
