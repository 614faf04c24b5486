/*
 * Guards Web API actions with Basic authentication. Unless the action or its controller allows
 * anonymous access, it decodes the Authorization header into a user name and token and asks the
 * user transaction to check them. On success it publishes the user and a claims principal for
 * later code. Any failure leaves a status in the shared field, which is logged with the request
 * headers and becomes the response status and body, so the action does not run. OnAuthorization
 * writes status, username and _ipAddress before it calls OnAuthorizeUser, which reads them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using Autofac.Integration.WebApi;
using BRARENEX.Common.Logging;
using BRARENEX.Workflow.Apis.Context;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Helper;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Attributes.Filters
{
    /// <summary>
    ///     Custom authentication attribute for handling basic authentication
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false)]
    public class AuthenticateAttribute : AuthorizationFilterAttribute, IAutofacAuthorizationFilter
    {
        private readonly IHcConfigurationsTransaction _hcConfigurationsTransection;

        private readonly ITokenTransaction _tokenTransaction;

        private readonly IUserTransaction _userTransaction;


        /// <summary>
        /// Used only to add the MAC address to the failure log line.
        /// </summary>
        private readonly GeneralHelper _generalHelper;

        /// <summary>
        /// Client address from the ASP.NET context. It is null when no HttpContext exists and is
        /// passed as it is to the user and token checks.
        /// </summary>
        private string _ipAddress;

        /// <summary>
        /// Outcome of the latest check. Its Code must parse as an HttpStatusCode name or number,
        /// because it becomes the status of the failure response.
        /// </summary>
        private StatusDto status;

        private string username;

        public AuthenticateAttribute(ITokenTransaction tokenTransaction, IUserTransaction userTransaction, IHcConfigurationsTransaction hcConfigurationsTransection)
        {
            _tokenTransaction = tokenTransaction;
            _userTransaction = userTransaction;
            _hcConfigurationsTransection = hcConfigurationsTransection;
            _generalHelper = new GeneralHelper();
        }

        /// <summary>
        ///     Authorization Filter can be utilized for checking the user tokens and user name
        /// </summary>
        /// <param name="actionContext"></param>
        public override void OnAuthorization(HttpActionContext actionContext)
        {
            // Anonymous access counts at both action and controller level. When it is granted, the
            // header is never parsed and no user is published.
            var isAuthorized = actionContext.ActionDescriptor.GetCustomAttributes<System.Web.Http.AllowAnonymousAttribute>().Count > 0
                || actionContext.ControllerContext.ControllerDescriptor.GetCustomAttributes<System.Web.Http.AllowAnonymousAttribute>().Count > 0;
            _ipAddress = HttpContext.Current?.Request.UserHostAddress;
            //Get Allow Defaulter Attribute
            var allowDefaulter = actionContext.ActionDescriptor.GetCustomAttributes<AllowDefaulterAttribute>().Count > 0;

            //Handle Status As an UnAuthorized
            status =
                _userTransaction.NotFound();

            //Authenticate user 
            if (!isAuthorized)
            {
                //Parse Authorization Header
                var identity = ParseAuthorizationHeader(actionContext);
                // A null identity means the header was missing, was not Basic, was blank, or had
                // no colon in its decoded text.
                if (identity != null)
                {
                    //Get value From Header
                    username = identity.Name;
                    if (!string.IsNullOrEmpty(username))
                    {
                        isAuthorized = OnAuthorizeUser(username, identity.Password, allowDefaulter, actionContext);
                    }
                    else
                    {
                        //Action To Run When Username is Empty
                        status =
                            _userTransaction.UserNameNotInRequest();
                    }
                }
                else
                {
                    //Action To Run When Request is Invalid
                    status =
                        _userTransaction.InvalidRequest();
                }
            }

            // This is also reached when OnAuthorizeUser returns false, and in that case status
            // already holds the code that call set.
            if (!isAuthorized)
            {

                var headerList = new List<string>();
                foreach (var header in actionContext.Request.Headers)
                {
                    // The Authorization header is skipped, so the encoded credentials never reach
                    // the log.
                    if (string.Equals(header.Key, "Authorization", StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    headerList.Add(header.Key + ":" + string.Join(",", header.Value));
                }
                var headerString = string.Join(" , ", headerList);
                var systemInfo = "Mac Id: " + _generalHelper.GetMacAddress() + " Machine Name: " + Environment.MachineName;
                LogHelper.Error(@"Url : " + actionContext.Request.RequestUri + @" , ErrorMessage : "
                    +
                    (HttpStatusCode)Enum.Parse(typeof(HttpStatusCode), status.Code, true) + " System :" + systemInfo + " Headers :" + headerString
                    );
                // Enum.Parse accepts a name or a numeric string, ignoring case, and throws if Code
                // is neither. Setting Response here ends the pipeline, so the action does not run.
                actionContext.Response = new System.Net.Http.HttpResponseMessage((HttpStatusCode)Enum.Parse(typeof(HttpStatusCode), status.Code, true));
                // The body is the serialized status encoded as ASCII, so any non-ASCII characters
                // become question marks.
                var byteArrayContent = new ByteArrayContent(Encoding.ASCII.GetBytes(new Serializer().Serialize(status)));
                actionContext.Response.Content = byteArrayContent;
            }
        }

        protected virtual bool OnAuthorizeUser(string username, string token, bool allowDefaulter, HttpActionContext actionContext)
        {
            // The password part of the header is used as the token. A failing status stays in the
            // field so that OnAuthorization can report it.
            status = _userTransaction.IsUnAuthorisedUser(username, token, allowDefaulter, _ipAddress);
            if (!status.Success)
            {
                return false;
            }

            //The identity ApisContext (HttpContext's items) and BaseController (the request's properties) read
            var user = _tokenTransaction.ValidateToken(token, _ipAddress);
            actionContext.Request.Properties["user"] = user;
            actionContext.Request.Properties["auth_token"] = token;
            // The claims UserClaimHelper and TokenUtil.GetClaim read
            var principal = new System.Security.Claims.ClaimsPrincipal(new System.Security.Claims.ClaimsIdentity(
                new[] { new System.Security.Claims.Claim("UserId", user.UserId.ToString()), new System.Security.Claims.Claim("ApiUserId", user.UserId.ToString()) }, "Basic"));
            // Both claims carry the same user id. The principal is set on both the request context
            // and the thread, so either lookup finds it.
            actionContext.RequestContext.Principal = principal;
            System.Threading.Thread.CurrentPrincipal = principal;
            // When no HttpContext exists, only the request properties carry the user and token.
            if (HttpContext.Current != null)
            {
                HttpContext.Current.Items["user"] = user;
                HttpContext.Current.Items["auth_token"] = token;
            }
            return true;
        }

        /// <summary>
        ///     Checking header for basic authorization if yes then it will parse the code
        /// </summary>
        /// <param name="actionContext"></param>
        /// <returns></returns>
        protected virtual BasicAuthenticationIdentity ParseAuthorizationHeader(
            HttpActionContext actionContext)
        {
            //Get Header From request
            var authHeader = actionContext.Request.Headers.Authorization;

            //Check if Basic Authentication
            if (authHeader != null && authHeader.Scheme == "Basic" && !string.IsNullOrWhiteSpace(authHeader.Parameter))
            {
                var rawArmedCredentials = authHeader.Parameter;

                //Decode String
                var encoding = Encoding.GetEncoding("iso-8859-1");

                // Invalid base64 makes Convert.FromBase64String throw a FormatException, which
                // this method does not catch. ISO-8859-1 maps each byte to exactly one character.
                var credentials = encoding.GetString(Convert.FromBase64String(rawArmedCredentials));

                //Parse Username and password
                var separator = credentials.IndexOf(':');
                // The text is split at the first colon only, so the password may contain colons:
                // "alice:pa:ss" gives the name "alice" and the password "pa:ss". Text with no
                // colon gives null, which is reported as an invalid request.
                if (separator < 0)
                {
                    return null;
                }

                //Return the base64 type object
                return new BasicAuthenticationIdentity(credentials.Substring(0, separator), credentials.Substring(separator + 1));
            }

            // Reached for a missing header, a scheme other than exactly "Basic" (the match is
            // case-sensitive), or a blank parameter.
            return null;
        }
    }
}
