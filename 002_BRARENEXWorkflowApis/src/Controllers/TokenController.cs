/*
 * Handles the token lifecycle: issuing a token from credentials, checking and resending a one-time
 * password, looking up token and last-login details, and revoking a token. Issuing, OTP checking
 * and OTP resending allow anonymous callers, so they run before the caller holds a valid token.
 * The other actions pass through the rights filter. Every action forwards to the token
 * transaction. Only the resend action chooses its status from the result.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.Authentication;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// Validte users trough tokens
    /// </summary>
    [ValidateRights]
    [RoutePrefix("auth-tokens")]
    public class TokenController : BaseController
    {
        /// <summary>
        /// The single collaborator; each action is a thin pass-through to it.
        /// </summary>
        private readonly ITokenTransaction _tokenTransaction;


        public TokenController(ITokenTransaction tokenTransaction)
        {
            _tokenTransaction = tokenTransaction;
        }

        /// <summary>
        /// Validate user is that exist in system and return token on passing valid user credentials
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        [HttpPost]
        [Route("")]
        [AllowAnonymous]
        [ValidateModel]
        public HttpResponseMessage GenerateToken(AuthenticationDto input)
        {
            // A missing body can leave input null, so the client address is stamped only when a
            // DTO exists.
            if (input != null)
            {
                // The caller's address is set on the DTO before token generation, so the
                // transaction receives it along with the credentials.
                input.ipAddress = GetClientIpAddress();
            }
            // A null input is still passed on to the transaction as it stands.
            return Request.CreateResponse(HttpStatusCode.OK, _tokenTransaction.GenerateToken(input));
        }

        /// <summary>
        /// Revoke the current activating token from session
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        [HttpDelete]
        [Route("")]
        public HttpResponseMessage RevokeToken([FromUri]string token)
        {
            // Revocation runs first. The response that follows always reports OK and a redirect to
            // "/login", whatever the revocation did.
            _tokenTransaction.RevokeToken(token);
            return Request.CreateResponse(HttpStatusCode.OK, new
            {
                redirectTo = "/login",
                status = HttpStatusCode.OK
            });
        }

        /// <summary>
        /// Get the token details
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("")]
        [ValidateModel]
        public HttpResponseMessage GetTokenDetails([FromUri]string token)
        {
            return Request.CreateResponse(HttpStatusCode.OK, _tokenTransaction.GetTokenDetails(token));
        }

        /// <summary>
        /// Get the last login details for users on session
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("last-login")]
        [ValidateModel]
        public HttpResponseMessage GetLastLoginDetails([FromUri]string token)
        {
            // The token comes from the query string, the same as in the details and revoke
            // actions.
            return Request.CreateResponse(HttpStatusCode.OK, _tokenTransaction.GetLastLoginDetails(token));
        }

        /// <summary>
        /// Validate users OTP
        /// </summary>
        /// <param name="authToken"></param>
        /// <param name="otp"></param>
        /// <returns></returns>
        [HttpPut]
        [Route("")]
        [AllowAnonymous]
        [ValidateModel]
        public HttpResponseMessage ValidateOTP(string authToken, string otp)
        {
            // Both values are simple types, so Web API binds them from the query string.
            return Request.CreateResponse(HttpStatusCode.OK, _tokenTransaction.ValidateOTP(authToken, otp));
        }

        /// <summary>
        /// Resend OTP with token after passing login credentials
        /// </summary>
        /// <param name="authToken"></param>
        /// <returns></returns>
        [HttpPut]
        [Route("resend-otp")]
        [AllowAnonymous]
        [ValidateModel]
        public HttpResponseMessage ResendOTP(string authToken)
        {
            var validationResult = _tokenTransaction.ResendOTP(authToken);
            // Only the exact string "OK" yields a 200. Any other message is returned as the body
            // with a 400 status.
            return Request.CreateResponse(validationResult.Equals("OK") ? HttpStatusCode.OK : HttpStatusCode.BadRequest, validationResult);
        }
    }
}
