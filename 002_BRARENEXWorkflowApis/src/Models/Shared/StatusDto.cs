namespace BRARENEX.Workflow.Apis.Models.Shared
{
    using System.Collections.Generic;
    using System.Net;

    using Newtonsoft.Json;
    using System.Runtime.Serialization;

    public class StatusDto
    {
        public StatusDto()
        {
        }

        /// <summary>The status as the answer of the controllers that return their transaction's result as it is: its Code as the HTTP status (OK when none), itself as the JSON body.</summary>
        public static implicit operator System.Net.Http.HttpResponseMessage(StatusDto status) =>
            new System.Net.Http.HttpResponseMessage(int.TryParse(status?.Code, out var code) ? (HttpStatusCode)code : HttpStatusCode.OK)
            {
                Content = status == null ? null : new System.Net.Http.ObjectContent(status.GetType(), status, new System.Net.Http.Formatting.JsonMediaTypeFormatter())
            };

        public StatusDto(bool success)
        {
            Success = success;
        }

        /// <summary>The status of a transaction's outcome (SetOperationResult).</summary>
        public StatusDto(ViewModels.Apis.OperationResult result)
        {
            SetOperationResult(result);
        }

        public void SetOperationResult(bool success)
        {
            Success = success;
        }

        /// <summary>A failure with its message (the user's message where one is given).</summary>
        public void SetOperationResult(string message, string user_message = null)
        {
            Success = false;
            Message = user_message ?? message;
        }

        /// <summary>Success, or failure with the user's message and its code: 404 for a record not found, else 400.</summary>
        public void SetOperationResult(ViewModels.Apis.OperationResult result)
        {
            Success = result.Success;
            Message = result.UserMessage ?? result.Message;
            Code = ((int)(result.Success ? HttpStatusCode.OK : result.Number == (int)ViewModels.Apis.TransactionErrorTypes.RecordNotFound ? HttpStatusCode.NotFound : HttpStatusCode.BadRequest)).ToString();
        }

        /// <summary>The status itself, as the transactions that set it by SetOperationResult return it.</summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public StatusDto OperationResult => this;

        /// <summary>A status named by its code (Status.SUCCESS is a success).</summary>
        public StatusDto(string status)
        {
            Code = status;
            Success = status == "SUCCESS";
        }

        /// <summary>
        /// Success flag and HTTP code are kept out of data-contract output; callers read them from
        /// the response itself.
        /// </summary>
        [IgnoreDataMember]
        public bool IsSuccess { get; set; }

        [IgnoreDataMember]
        public HttpStatusCode HttpStatus { get; set; }

        /// <summary>HttpStatus under the names some controllers answer with.</summary>
        [IgnoreDataMember]
        [JsonIgnore]
        public HttpStatusCode StatusCode { get => HttpStatus; set => HttpStatus = value; }

        [IgnoreDataMember]
        [JsonIgnore]
        public HttpStatusCode LogStatus { get => HttpStatus; set => HttpStatus = value; }

        /// <summary>Success and Message under the names the registrar helpers use.</summary>
        [IgnoreDataMember]
        [JsonIgnore]
        public bool CanProceed { get => Success; set => Success = value; }

        [IgnoreDataMember]
        [JsonIgnore]
        public string Description { get => Message; set => Message = value; }

        /// <summary>Success as the status id the Exchange photo transaction sets (StatusIds.Success).</summary>
        [IgnoreDataMember]
        [JsonIgnore]
        public int StatusId { get => Success ? (int)BRARENEX.Common.Helpers.Enums.StatusIds.Success : 0; set => Success = value == (int)BRARENEX.Common.Helpers.Enums.StatusIds.Success; }

        /// <summary>
        /// Each error field is dropped from the JSON when null, so a successful status serializes
        /// without error keys.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string ErrorCode { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string ErrorDesc { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string ErrorDetails { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string IncidentId { get; set; }

        /// <summary>
        /// The status code as text (an HTTP status number or name, or an error code); the filters
        /// answer with the HTTP status it names.
        /// </summary>
        public string Code { get; set; }

        public bool Success { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Message { get; set; }

        /// <summary>The GUID the answer is about (the licence checks answer the server's).</summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Guid { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<string> Errors { get; set; }

        /// <summary>The error of a step (the Skype policy transactions' name for Message).</summary>
        [IgnoreDataMember]
        [JsonIgnore]
        public string Error { get => Message; set => Message = value; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public object AdditionalReturnValues { get; set; }

        [IgnoreDataMember]
        [JsonIgnore]
        public bool Succeeded { get => Success; set => Success = value; }

        /// <summary>Success under the name the provisioning answers (StatusPDto) carry.</summary>
        [IgnoreDataMember]
        [JsonIgnore]
        public bool IsSucceed { get => Success; set => Success = value; }

        /// <summary>
        /// The status ("SUCCESS" or "FAILED") and message as the XMPP partner store words them: plain
        /// fields, so that the model binder, which matches property names regardless of case, never
        /// takes them for Status or Message.
        /// </summary>
        [IgnoreDataMember]
        [JsonIgnore]
        public string status;

        [IgnoreDataMember]
        [JsonIgnore]
        public string message;

        /// <summary>Message under the name the mailbox jobs answer with.</summary>
        [IgnoreDataMember]
        [JsonIgnore]
        public string StatusMessage { get => Message; set => Message = value; }

        /// <summary>The reference of the queued operation that carries the job on, when one does.</summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string ReferenceNumber { get; set; }

        /// <summary>The processing state and its text that the Exchange mail-contact steps report; not sent.</summary>
        [IgnoreDataMember, Newtonsoft.Json.JsonIgnore]
        public string Status { get; set; }

        [IgnoreDataMember, Newtonsoft.Json.JsonIgnore]
        public string StatusText { get; set; }

        /// <summary>Failure, and the sub-code the directory listings set, as the first commit's Active Directory transaction reads them.</summary>
        [IgnoreDataMember, Newtonsoft.Json.JsonIgnore]
        public bool IsError { get => !Success; set => Success = !value; }

        /// <summary>Whether the step finished by itself, and the text the first commit's Active Directory object transaction answers.</summary>
        [IgnoreDataMember, Newtonsoft.Json.JsonIgnore]
        public bool IsSelfCompleted { get; set; }

        [IgnoreDataMember, Newtonsoft.Json.JsonIgnore]
        public string Extension { get => Message; set => Message = value; }

        [IgnoreDataMember, Newtonsoft.Json.JsonIgnore]
        public int SubErrorCode { get; set; }

        /// <summary>Takes the outcome (success, code and message) of another status.</summary>
        protected void CopyStatus(StatusDto status)
        {
            Success = status?.Success ?? false;
            Code = status?.Code;
            Message = status?.Message;
            HttpStatus = status?.HttpStatus ?? 0;
            SubErrorCode = status?.SubErrorCode ?? 0;
        }
    }

    public class SyncStatusDto : StatusDto
    {
        /// <summary>
        /// Counts are strings and are omitted when null, so only sync results that set them show
        /// them.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string TotalSuccessful { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string TotalFailed { get; set; }
    }
}
