using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.ViewModels.Apis
{
    /// <summary>A transaction's outcome: a message and errors when it failed, else its value.</summary>
    public class OperationResult<T>
    {
        public string Message { get; set; }
        public IList<string> Errors { get; set; }
        public T Value { get; set; }
        public PaginationDto Paging { get; set; }
    }
}

namespace BRARENEX.Workflow.Apis.ViewModels.Virtualisation
{
    /// <summary>The outcome of a VLAN change (its value is the VLAN's id).</summary>
    public class VLANResult : Apis.OperationResult<int>
    {
    }
}
