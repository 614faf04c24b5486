using Newtonsoft.Json;

namespace BRARENEX.Web.Models.Response
{
    /// <summary>An API answer read as done or not: the API's Success and Message.</summary>
    public class GenericResponse
    {
        [JsonProperty("Success")]
        public bool IsSuccess { get; set; }

        [JsonProperty("Message")]
        public string ErrorMessage { get; set; }

        public string SuccessMessage { get; set; }
    }
}
