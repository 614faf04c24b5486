/*
 * Extension methods on HttpRequestMessage for building responses and reading per-request data.
 * Each failure builder wraps a StatusDto with Success false and a code in one fixed status: 404,
 * 403, 400, 401, 409 or 412. GetApiUser and GetAuthToken read request.Properties and return null
 * when their key is absent.
 */
using System.Net;
using System.Net.Http;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.User;
using System.Net.Http.Headers;

namespace BRARENEX.Workflow.Apis.Helper
{
    public static class HttpRequestMessageExtensions
    {
        /// <summary>
        /// Unlike the 400 and 409 builders, the code has no default and must come from the caller.
        /// </summary>
        public static HttpResponseMessage CreateNotFoundResponse(this HttpRequestMessage request,  string errorCode)
        {
            var _status = new StatusDto
            {
                Code = errorCode,
                Success = false
            };

            return request.CreateResponse(HttpStatusCode.NotFound, _status);

        }

        public static HttpResponseMessage CreateInvalidAccessResponse(this HttpRequestMessage request)
        {
            var _status = new StatusDto
            {
                Code = Enums.ErrorCodes.InvalidAccess,
                Success = false
            };

            return request.CreateResponse(HttpStatusCode.Forbidden, _status);
        }

        /// <summary>
        /// A caller that omits errorCode gets the fixed string 10001030 in the body.
        /// </summary>
        public static HttpResponseMessage CreateBadRequestResponse(this HttpRequestMessage request, string errorDetail = null, string errorCode = "10001030")
        {
            var _status = new StatusDto
            {
                Code = errorCode,
                Success = false
            };

            return request.CreateResponse(HttpStatusCode.BadRequest, _status);
        }

        public static HttpResponseMessage CreateUnAuthResponse(this HttpRequestMessage request, StatusDto _status = null)
        {
            // Only a null argument falls back to AuthenticationFailed; a caller's own StatusDto
            // goes out unchanged with 401.
            if (_status == null)
                _status = new StatusDto
                {
                    Code = Enums.ErrorCodes.AuthenticationFailed,
                    Success = false
                };

            return request.CreateResponse(HttpStatusCode.Unauthorized, _status);
        }

        /// <summary>
        /// An omitted errorCode becomes 10001060.
        /// </summary>
        public static HttpResponseMessage CreateConflictResponse(this HttpRequestMessage request, string errorCode = "10001060")
        {
            var _status = new StatusDto
            {
                Code = errorCode,
                Success = false
            };

            return request.CreateResponse(HttpStatusCode.Conflict, _status);
        }

        public static HttpResponseMessage CreatePreConditionFailedResponse(this HttpRequestMessage request, string errorCode, string errorDesc = "")
        {
            var _status = new StatusDto
            {
                Code = errorCode,
                Success = false
            };

            return request.CreateResponse(HttpStatusCode.PreconditionFailed, _status);

        }
    
        // The builders the controllers call on Request

        public static HttpResponseMessage BuildResponse(this HttpRequestMessage request, HttpStatusCode statusCode, object response = null)
        {
            // A null response yields the status with no content rather than a serialized null.
            return response == null ? request.CreateResponse(statusCode) : request.CreateResponse(statusCode, response);
        }

        public static HttpResponseMessage CreateOkResponse(this HttpRequestMessage request, object response = null)
        {
            // So a null argument gives a 200 with an empty body.
            return request.BuildResponse(HttpStatusCode.OK, response);
        }

        /// <summary>200 with a StatusDto that carries the warning as its message.</summary>
        public static HttpResponseMessage CreateWarningResponse(this HttpRequestMessage request, string message)
        {
            // Code is the status number as text, "200"; with Success true, only Message marks this
            // as a warning.
            return request.CreateResponse(HttpStatusCode.OK, new StatusDto { Code = ((int)HttpStatusCode.OK).ToString(), Success = true, Message = message });
        }

        public static HttpResponseMessage CreateUnauthorizedResponse(this HttpRequestMessage request)
        {
            // Equivalent to CreateUnAuthResponse with no argument: 401 carrying
            // AuthenticationFailed.
            return request.CreateUnAuthResponse();
        }

        /// <summary>True for a call from this machine.</summary>
        public static bool IsInternalRequest(this HttpRequestMessage request)
        {
            // Web API's IsLocal reads a flag the host stores on the request; where the host set
            // none it reports false.
            return request.IsLocal();
        }
    
        /// <summary>The signed-in user AuthenticateAttribute put on the request (null when none).</summary>
        public static UserDto GetApiUser(this HttpRequestMessage request)
        {
            object user;
            // A null request, a missing key or a value that is not a UserDto all give null, since
            // as yields null instead of throwing.
            return request != null && request.Properties.TryGetValue("user", out user) ? user as UserDto : null;
        }

        /// <summary>The token the request was authenticated with (null when none).</summary>
        public static string GetAuthToken(this HttpRequestMessage request)
        {
            object token;
            // Same rules as GetApiUser: a non-string value under "auth_token" yields null.
            return request != null && request.Properties.TryGetValue("auth_token", out token) ? token as string : null;
        }
    }
}
