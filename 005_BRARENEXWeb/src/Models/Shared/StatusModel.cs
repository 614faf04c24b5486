namespace BRARENEX.Web.Models.Shared
{
    /// <summary>
    /// Outcome of an API call, as the API's StatusDto reports it.
    /// </summary>
    public class StatusModel
    {
        public int Code { get; set; }

        public bool IsSuccessful { get; set; }

        public string Message { get; set; }

        /// <summary>The recipient pages' reading of the answer: success, a refusal of the input (400, 409), or another failure.</summary>
        [Newtonsoft.Json.JsonIgnore, System.Web.Script.Serialization.ScriptIgnore]
        public BRARENEX.Web.Common.Enums.ResultStatusCode StatusCode => IsSuccessful ? BRARENEX.Web.Common.Enums.ResultStatusCode.Success
            : Code == 400 || Code == 409 ? BRARENEX.Web.Common.Enums.ResultStatusCode.ValidationError : BRARENEX.Web.Common.Enums.ResultStatusCode.Error;

        [Newtonsoft.Json.JsonIgnore, System.Web.Script.Serialization.ScriptIgnore]
        public string StatusMessage => Message;

        /// <summary>The id of what the call added.</summary>
        [Newtonsoft.Json.JsonIgnore, System.Web.Script.Serialization.ScriptIgnore]
        public int RecordId { get; set; }
    }
}
