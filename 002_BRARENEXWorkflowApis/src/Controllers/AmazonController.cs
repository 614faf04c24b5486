/*
 * Serves one POST endpoint that returns the caller's Amazon settings. The action checks the
 * caller's Amazon permission through the transaction, loads the settings for that caller and the
 * posted input, and wraps the outcome in an HTTP response. Any exception is logged and answered
 * with a 500 that carries its message.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Common.Helpers;
using BRARENEX.Common.Logging;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.Amazon;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using System.Reflection;
using BRARENEX.Workflow.Apis.Services.Interfaces;
using System;
using BRARENEX.Common.Constants;
using Enums = BRARENEX.Common.Helpers.Enums;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// A failed permission check is bypassed for the host only, not for the users the host owns.
    /// </summary>
    [RoutePrefix("amazon")]
    [ValidateRights]
    public class AmazonController : BaseController
    {
        /// <summary>
        /// Transaction used both for the permission check and for reading the settings.
        /// </summary>
        private readonly IAmazonTransaction _amazonTransaction;

        public AmazonController(IAmazonTransaction amazonTransaction)
        {
            _amazonTransaction = amazonTransaction;
        }

        #region GetAmazonSettings

        /// <summary>
        /// Get Amazon settings
        /// </summary>
        [ValidateModel]
        [Audit("Amazon", "GetAmazonSettings", "", "input.Action")]
        [Route("details")]
        [HttpPost]
        public HttpResponseMessage GetAmazonSettings([FromBody]AmazonDto input)
        {
                try
                {
                // The check names the caller's own API user id; the permission name comes from a
                // new VariableHelper instance.
                var roleResults = _amazonTransaction.CheckUserPermissions(new int?(ApiUserInfo.User.ApiUserId), new VariableHelper().Amazon);
                if (!roleResults.HasPermission && !ApiUserInfo.User.IsHost)
                {
                    return CommonHelper.GetResponseMessage(null, roleResults.HttpStatusCode, roleResults.NoPermissionMessage);
                }

                var amazonSettings = _amazonTransaction.GetAmazonSettings(ApiUserInfo.User.ApiUserId, input);

                    if (amazonSettings != null)
                    {
                        // On success only the Results payload is returned, with the status code
                        // taken from the permission result rather than a fixed 200.
                        return CommonHelper.GetResponseMessage(amazonSettings.Results, roleResults.HttpStatusCode);
                    }

                    // A null settings result is answered with the permission result's status code
                    // and no-permission message.
                    return CommonHelper.GetResponseMessage(null, roleResults.HttpStatusCode, roleResults.NoPermissionMessage);
                }
                catch (Exception exception)
                {
                    // Logged under the Amazon module with the method name, caller id and request
                    // URL before the 500 is built.
                    LogHelper.LogActionResult(LogLevel.Error, Enums.Module.Amazon.ToString(), MethodBase.GetCurrentMethod().Name,
                        IAuditLogService.CreateErrorMessageString("Something went wrong. ", exception),
                        ApiUserInfo.User.ApiUserId, System.Web.HttpContext.Current.Request.Url.AbsoluteUri);

                    return CommonHelper.GetResponseMessage(null, HttpStatusCode.InternalServerError, "Something went wrong. " + exception.Message);
                }
        }

        #endregion GetAmazonSettings
    }
}
