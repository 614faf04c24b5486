/*
 * Extends HttpRequestMessage with answers whose message is also set as the HTTP reason phrase.
 */
using System.Net;
using System.Net.Http;

namespace BRARENEX.Workflow.Apis.Helpers
{
    /// <summary>Responses that carry a message: as their reason phrase, beside the value.</summary>
    public static class MessageResponseExtensions
    {
        public static HttpResponseMessage CreateResponse<T>(this HttpRequestMessage request, string message, HttpStatusCode statusCode, T value)
        {
            // The status and body come from the standard CreateResponse, and only the reason
            // phrase is added afterwards.
            var response = request.CreateResponse(statusCode, value);
            response.ReasonPhrase = message;
            return response;
        }

        public static HttpResponseMessage CreateResponse(this HttpRequestMessage request, string message, HttpStatusCode statusCode)
        {
            // With no value, the message also serves as the body, so it appears in both the status
            // line and the content.
            return request.CreateResponse(message, statusCode, message);
        }
    }
}
