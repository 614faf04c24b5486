using Newtonsoft.Json;

namespace BRARENEX.Web.Models.Shared
{
    /// <summary>
    /// The answer of an operation of the Active Directory pages: no error messages when it was done;
    /// else the API's refusal (its code as the error's name, its message).
    /// </summary>
    public class Operation
    {
        [JsonIgnore]
        public OperationErrorMessage[] ErrorMessages { get; set; } = new OperationErrorMessage[0];

        /// <summary>The API's code of a refusal (empty when the operation was done).</summary>
        [JsonProperty("Code")]
        public string ErrorCode { get; set; }

        public bool Success => ErrorMessages.Length == 0;
    }

    public class OperationErrorMessage
    {
        public OperationError[] Errors { get; set; } = new OperationError[0];
    }

    public class OperationError
    {
        public string Name { get; set; }

        public string LocalizedMessage { get; set; }
    }
}
