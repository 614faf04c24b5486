using System.Net.Http;
using Newtonsoft.Json.Linq;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>An API answer with the message the API gives when it says it failed (Success false).</summary>
    public class SkypeResponseMessage : HttpResponseMessage
    {
        public SkypeResponseMessage(HttpResponseMessage response) : base(response.StatusCode)
        {
            ReasonPhrase = response.ReasonPhrase;
            Content = response.Content;
            var text = response.Content?.ReadAsStringAsync().Result;
            var body = string.IsNullOrWhiteSpace(text) || !text.TrimStart().StartsWith("{") ? null : JObject.Parse(text);
            if (body?["Success"]?.Type == JTokenType.Boolean && !(bool)body["Success"])
                ErrorMessage = (string)body["Message"];
        }

        public string ErrorMessage { get; }
    }
}
