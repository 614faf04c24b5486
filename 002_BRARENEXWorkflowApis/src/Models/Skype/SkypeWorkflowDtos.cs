using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Base;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Skype
{
    /// <summary>
    /// A workflow (a response group's call flow) of an organization on its Skype for Business
    /// server: its name, the line URI it answers (one of the panel's line URIs, by id), whether it
    /// answers with an IVR, and the servers that host it (more than one: load balanced).
    /// </summary>
    public class SkypeWorkflowDto : StatusDto
    {
        public int SkypeWorkflowId { get; set; }
        public int OrganizationId { get; set; }
        public string WorkflowName { get; set; }
        public int? LineUriId { get; set; }
        public string LineUri { get; set; }
        public bool Ivr { get; set; }
        public bool WorkflowActive { get; set; }
        public string WorkFlowServerArrangement { get; set; }
        public List<int> ServerIds { get; set; }
    }

    public class SkypeWorkflowSearchDto
    {
        public int OrganizationId { get; set; }
        public string SearchString { get; set; }
        public string OrderBy { get; set; }
        public bool OrderByAsc { get; set; } = true;
        public int Page { get; set; } = 1;
        public int PageSize { get; set; } = 10;
    }

    public class SkypeWorkflowSearchResultDto
    {
        public List<NameIdDto> Items { get; set; }
        public int TotalItems { get; set; }
    }

    public class SkypeWorkflowListDto : StatusDto
    {
        public List<SkypeWorkflowDto> SkypeWorkflows { get; set; }
        public int TotalRecords { get; set; }
    }

    public class SkypeWorkflowDeleteDto
    {
        public int SkypeWorkflowId { get; set; }
    }

    public class SkypeWorkflowSettingsDto
    {
        public int SkypeWorkflowId { get; set; }
        public string WorkflowName { get; set; }
        public bool WorkflowActive { get; set; }
        public bool Federation { get; set; }
        public bool Anonymity { get; set; }
        public string GreetingMessageText { get; set; }
        public string MusicOnHold { get; set; }
        public List<string> Managers { get; set; }
    }

    /// <summary>Activation, federation and anonymity: each route reads its own member.</summary>
    public class SkypeWorkflowStatusDto
    {
        public int SkypeWorkflowId { get; set; }
        public bool? WorkflowActive { get; set; }
        public bool? Federation { get; set; }
        public bool? Anonymity { get; set; }
    }

    public class SkypeWorkflowGeneralSettingsDto
    {
        public int SkypeWorkflowId { get; set; }
        public string WorkflowName { get; set; }
        public bool? Federation { get; set; }
        public bool? Anonymity { get; set; }
        public string GreetingMessageText { get; set; }
        public string MusicOnHold { get; set; }
    }

    public class WorkflowWelcomeMessageDto
    {
        public string Message { get; set; }
    }

    /// <summary>How music on hold plays: MOHPlayType is Default or None (a music file is not kept here).</summary>
    public class WorkflowMusicOnHoldDto
    {
        public string MOHPlayType { get; set; }
    }

    public class WorkflowMenuOptionDto
    {
        public string Name { get; set; }
    }

    public class SkypeWorkflowIvrSettingsDto : StatusDto
    {
        public int SkypeWorkflowId { get; set; }
        public bool? Enabled { get; set; }
        public bool? UseMusicOnHoldSettings { get; set; }
        public WorkflowWelcomeMessageDto WelcomeMessage { get; set; }
        public WorkflowMusicOnHoldDto MusicOnHold { get; set; }
    }

    /// <summary>The IVR settings as GET .../ivr answers them.</summary>
    public class WorkflowIvrSettings
    {
        public bool Enabled { get; set; }
        public bool UseMusicOnHoldSettings { get; set; }
        public WorkflowWelcomeMessageDto WelcomeMessage { get; set; }
        public WorkflowMusicOnHoldDto MusicOnHold { get; set; }
        public IEnumerable<WorkflowMenuOptionDto> MenuOptions { get; set; }
    }

    /// <summary>The managers of a workflow: Skype users of its organization, by id.</summary>
    public class SkypeWorkflowManagersSettingsDto
    {
        public int SkypeWorkflowId { get; set; }
        public List<NameIdDto> Managers { get; set; }
    }

    public class SkypeWorkflowMusicOnHoldSettingsDto
    {
        public int SkypeWorkflowId { get; set; }
        public string MOHPlayType { get; set; }
        public bool? UseMusicOnHoldSettings { get; set; }
    }

    public class WelcomeMessageSettingsDto : StatusDto
    {
        public int WorkflowId { get; set; }
        public WorkflowWelcomeMessageDto WelcomeMessage { get; set; }
    }
}
