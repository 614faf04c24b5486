using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.ViewModels.Apis
{
    /// <summary>
    /// An outcome without a value: it failed (ErrorOccured) when Fail made it, with the message, the
    /// message for the user and the number (a TransactionErrorTypes) that Fail was given.
    /// </summary>
    public class OperationResult
    {
        public string Message { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public string UserMessage { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public int Number { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public bool ErrorOccured { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public bool Success => !ErrorOccured;

        public static OperationResult Ok() => new OperationResult();

        public static OperationResult Fail(string message = null, string user_message = null, int number = 0) =>
            new OperationResult { ErrorOccured = true, Message = message, UserMessage = user_message, Number = number };
    }

    /// <summary>A transaction's outcome: a message and errors when it failed, else its value.</summary>
    public class OperationResult<T> : OperationResult
    {
        public IList<string> Errors { get; set; }
        public T Value { get; set; }
        public PaginationDto Paging { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public T Result => Value;

        public static OperationResult<T> Ok(T value) => new OperationResult<T> { Value = value };

        public static new OperationResult<T> Fail(string message = null, string user_message = null, int number = 0) =>
            new OperationResult<T> { ErrorOccured = true, Message = message, UserMessage = user_message, Number = number, Errors = new List<string> { user_message ?? message } };

        /// <summary>The failure of another outcome, or the value when that one succeeded.</summary>
        public static OperationResult<T> From(OperationResult result, T value) =>
            result.ErrorOccured ? Fail(result.Message, result.UserMessage, result.Number) : Ok(value);
    }
}

namespace BRARENEX.Workflow.Apis.ViewModels.Virtualisation
{
    /// <summary>The outcome of a VLAN change (its value is the VLAN's id).</summary>
    public class VLANResult : Apis.OperationResult<int>
    {
    }
}

namespace BRARENEX.Workflow.Apis.ViewModels.Apis
{
    /// <summary>The kinds of failure an OperationResult names (its Number).</summary>
    public enum TransactionErrorTypes
    {
        AllocationError = 1,
        RecordNotFound = 2
    }
}
