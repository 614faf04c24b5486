using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Helpers
{
    /// <summary>Responses built without the request: a status, a status with its message, or a result (answered with its own status).</summary>
    public static class SamHelpers
    {
        public static HttpResponseMessage BuildResponse(HttpStatusCode statusCode) => new HttpResponseMessage(statusCode);

        public static HttpResponseMessage BuildResponse(HttpStatusCode statusCode, string message) =>
            BuildResponse(statusCode, new StatusDto { Code = ((int)statusCode).ToString(), Success = (int)statusCode < 400, Message = message });

        /// <summary>A StatusDto result is answered with its HttpStatus (200 when unset).</summary>
        public static HttpResponseMessage BuildResponse(object result) =>
            BuildResponse(result is StatusDto status && status.HttpStatus != 0 ? status.HttpStatus : HttpStatusCode.OK, result);

        private static HttpResponseMessage BuildResponse(HttpStatusCode statusCode, object value) =>
            new HttpResponseMessage(statusCode) { Content = new ObjectContent(value.GetType(), value, new JsonMediaTypeFormatter()) };
    }

    /// <summary>The signed-in user of the request being served.</summary>
    public static class AuthorizationManager
    {
        public static ApiUserContext ApiUser => new ApiUserContext { UserId = ApisContext.UserId, UserName = ApisContext.UserName, OwnerId = ApisContext.OwnerId, IsHost = ApisContext.IsHost };
    }
}
