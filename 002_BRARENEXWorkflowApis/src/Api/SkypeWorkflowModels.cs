/*
 * Plain request and response shapes with no behaviour, plus one exception type. A workflow lists
 * its servers as Server objects that hold only an id, and AutoMapperConfig converts these to and
 * from a list of ids. Search starts at page 1 with ten items per page in ascending order, so a
 * caller who sets nothing gets the first ten. SearchResult always starts with an empty, non-null
 * Items list.
 */
using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Api.Model
{
    /// <summary>
    /// The models that SkypeWorkflowController hands to ISkypeWorkflowTransaction and reads back
    /// (Api.Model.*): a workflow, its settings, welcome message, music on hold and IVR menu options,
    /// a search and its page of results.
    /// </summary>
    public class SkypeWorkflow
    {
        public int SkypeWorkflowId { get; set; }
        public int OrganizationId { get; set; }
        public string WorkflowName { get; set; }
        /// <summary>
        /// LineUriId is nullable, so a workflow may carry no line id.
        /// </summary>
        public int? LineUriId { get; set; }
        public string LineUri { get; set; }
        public bool Ivr { get; set; }
        public bool WorkflowActive { get; set; }
        public string WorkFlowServerArrangement { get; set; }
        /// <summary>
        /// Servers may be null, and the mapping to ServerIds keeps null as null.
        /// </summary>
        public List<Server> Servers { get; set; }
    }

    public class Server
    {
        public int ServerId { get; set; }
    }

    public class SkypeWorkflowSettings
    {
        public int SkypeWorkflowId { get; set; }
        public string WorkflowName { get; set; }
        public bool WorkflowActive { get; set; }
        public bool Federation { get; set; }
        public bool Anonymity { get; set; }
        public string GreetingMessageText { get; set; }
        public string MusicOnHold { get; set; }
        /// <summary>
        /// Managers has no initializer, so it is null unless set.
        /// </summary>
        public List<string> Managers { get; set; }
    }

    public class WorkflowWelcomeMessage
    {
        public string Message { get; set; }
    }

    public class WorkflowMusicOnHold
    {
        public string MOHPlayType { get; set; }
        public bool UseMusicOnHoldSettings { get; set; }
    }

    public class WorkflowMenuOption
    {
        public string Name { get; set; }
    }

    public class Search
    {
        public int OrganizationId { get; set; }
        public string SearchString { get; set; }
        public string OrderBy { get; set; }
        public bool OrderByAsc { get; set; } = true;
        /// <summary>
        /// These defaults apply only when the member is left unset; nothing here rejects a Page of
        /// 0 or a negative PageSize.
        /// </summary>
        public int Page { get; set; } = 1;
        public int PageSize { get; set; } = 10;
    }

    public class NameId
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class SearchResult<T>
    {
        public List<T> Items { get; set; } = new List<T>();
        public int TotalItems { get; set; }
    }
}

namespace BRARENEX.Workflow.Apis.Api.Exceptions
{
    /// <summary>A request that the provisioning layer refused as invalid for the service instance type.</summary>
    public class ValidationError : System.Exception
    {
        /// <summary>
        /// serviceInstanceTypeId is 0 when a caller passes only a message. It cannot change
        /// afterwards, because the property has only a getter.
        /// </summary>
        public ValidationError(string message, int serviceInstanceTypeId = 0) : base(message)
        {
            ServiceInstanceTypeId = serviceInstanceTypeId;
        }

        public int ServiceInstanceTypeId { get; }
    }
}
