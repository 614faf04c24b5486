using System.Net;
using System.Net.Http;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Utilities
{
    /// <summary>The refusal a controller answers with: the status and its message.</summary>
    public static class ErrorResponse
    {
        public static HttpResponseMessage GenerateErrorResponse(HttpStatusCode code, string message, HttpRequestMessage request) =>
            request.CreateResponse(code, new StatusDto { Code = ((int)code).ToString(), Success = false, Message = message });
    }
}
