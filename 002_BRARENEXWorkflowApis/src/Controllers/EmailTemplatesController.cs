/*
 * Exposes HTTP endpoints under panel-email-conf for listing, updating and deleting email
 * templates, for reading and saving mail settings, advanced per-template settings and mail
 * delivery settings, and for sending a test mail. Every action except the template list first
 * reads the ApiUserId claim and loads that user's assigned modules through the permissions
 * transaction. It refuses with 403 unless the EmailTemplatesManagement module grants rights, and
 * only delete asks for delete rights specifically. The work itself goes to the email template
 * transaction, whose boolean or object result picks between a success body and an error body.
 * Every body carries a success flag and a data payload.
 */
using BRARENEX.Workflow.Apis.Models.MailSetting;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Newtonsoft.Json;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Models;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.EmailTemplates;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// ValidateRights applies to every action below. Routes without a leading ~ are appended to
    /// this prefix, so "settings" resolves to panel-email-conf/email-templates/settings.
    /// </summary>
    [System.Web.Http.RoutePrefix("panel-email-conf/email-templates")]
    [ValidateRights]
    public class EmailTemplatesController : BaseController
    {
        /// <summary>
        /// Does all reads and writes of templates and settings; this controller only turns its
        /// results into an HTTP answer.
        /// </summary>
        private readonly IEmailTemplateTransaction _emailTemplateTransaction;
        /// <summary>
        /// Supplies the per-user module rights checked at the start of most actions.
        /// </summary>
        private readonly IUserPermissionsTransaction _userPermissionsTransaction;

        public EmailTemplatesController(IEmailTemplateTransaction emailTemplateTransaction, IUserPermissionsTransaction userPermTransaction)
        {
            _emailTemplateTransaction = emailTemplateTransaction;
            _userPermissionsTransaction = userPermTransaction;
        }

        #region Email Template Management

        /// <summary>
        /// Search criteria are bound from the query string and the transaction's result goes out
        /// unchanged as data. This action does no module lookup of its own beyond the class and
        /// model filters.
        /// </summary>
        [ValidateModel]
        [Route("")]
        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetAllEmailTemplates([FromUri]EmailTemplateSearchDto searchDto)
        {
            return Request.CreateResponse(HttpStatusCode.OK, new
            {
                success = StatusCodes.Success,
                data = _emailTemplateTransaction.GetEmailTemplates(searchDto)
            });
        }


        /// <summary>
        /// The route constraint rejects ids below 1 before the action runs. The audit entry is
        /// keyed by emailTemplateId and labelled with the submitted DisplayName.
        /// </summary>
        [ValidateModel]
        [Audit("EmailTemplate", "UpdateEmailTemplate", "emailTemplateId", "input.DisplayName")]
        [Route("{emailTemplateId:int:min(1)}")]
        [System.Web.Http.HttpPut]
        public HttpResponseMessage UpdateEmailTemplate(int emailTemplateId, EmailTemplateDto input)
        {
            // The caller identity comes from the token claim, not the body. The cast requires the
            // claim to hold a boxed int.
            var requestApiUserId = (int)TokenUtil.GetClaim("ApiUserId");
            var assignedModules = _userPermissionsTransaction.GetAssignedModules(requestApiUserId);

            // Any permission on the module is enough to edit. Without it the reply is 403 with the
            // ModuleNotFound code: that entry's Item1 becomes the success flag and Item3 the data.
            if (!assignedModules.Get(ModuleNames.EmailTemplatesManagement.ToString()).HasAnyPermissions())
            {
                // is not available for this user
                const int moduleNotFound = (int)ApiResponseCodes.ModuleNotFound;
                return Request.CreateResponse(HttpStatusCode.Forbidden, new
                {
                    success = ApiResponseCodes.Codes[moduleNotFound].Item1,
                    data = ApiResponseCodes.Codes[moduleNotFound].Item3,
                    errorCode = moduleNotFound
                });
            }

            // The template is looked up together with the caller's id, so a template that this
            // lookup does not match for the caller is answered with 404, and the submitted input
            // is echoed back.
            var emailTemplate = _emailTemplateTransaction.LoadModelByIdAndApiUserId(emailTemplateId, requestApiUserId);
            if (emailTemplate == null)
            {
                return Request.CreateResponse(HttpStatusCode.NotFound, new
                {
                    success = StatusCodes.Error,
                    data = input
                });
            }

            // The route id and the caller id overwrite whatever the body sent for these two fields
            // before saving.
            input.EmailTemplateId = emailTemplateId;
            input.LastModifiedByUserId = requestApiUserId;

            // A true result means saved. DateLastModifiedUtc is read from input only after the
            // save, so the reply carries whatever value input holds at that point.
            if (_emailTemplateTransaction.SaveEmailTemplate(input))
            {
                return Request.CreateResponse(HttpStatusCode.OK, new
                {
                    success = StatusCodes.Success,
                    data = ApiResponseCodes.Codes[(int) ApiResponseCodes.ItemUpdatedSuccessfully].Item2,
                    dateLastModifiedUtc = input.DateLastModifiedUtc
                });
            }

            // A false save is answered with 400 and a fixed message, not a reason from the
            // transaction.
            return Request.CreateResponse(HttpStatusCode.BadRequest, new
            {
                success = StatusCodes.Error,
                data = "Error updating Email Template."
            });
        }


        /// <summary>
        /// There is no ValidateModel here because the only input is the constrained route id. The
        /// audit entry has an empty display field.
        /// </summary>
        [Audit("EmailTemplate", "DeleteEmailTemplate", "emailTemplateId", "")]
        [Route("{emailTemplateId:int:min(1)}")]
        [System.Web.Http.HttpDelete]
        public HttpResponseMessage DeleteEmailTemplate(int emailTemplateId)
        {
            var requestApiUserId = (int) TokenUtil.GetClaim("ApiUserId");
            var assignedModules = _userPermissionsTransaction.GetAssignedModules(requestApiUserId);

            // Unlike the other actions, this one requires the module's delete permission rather
            // than any permission.
            if (!assignedModules.Get(ModuleNames.EmailTemplatesManagement.ToString()).HasDeletePermissions())
            {
                // is not available for this user
                const int moduleNotFound = (int) ApiResponseCodes.ModuleNotFound;
                return Request.CreateResponse(HttpStatusCode.Forbidden, new
                {
                    success = ApiResponseCodes.Codes[moduleNotFound].Item1,
                    data = ApiResponseCodes.Codes[moduleNotFound].Item3,
                    errorCode = moduleNotFound
                });
            }

            // The caller id is passed along with the template id, so the transaction decides which
            // rows match. Any false result, whatever its cause, yields 403 with the item-not-found
            // text.
            if (_emailTemplateTransaction.DeleteEmailTemplate(emailTemplateId, requestApiUserId))
            {
                return Request.CreateResponse(HttpStatusCode.OK, new
                {
                    success = StatusCodes.Success,
                    data = ApiResponseCodes.Codes[(int) ApiResponseCodes.ItemDeletedSuccessfully].Item2
                });
            }

            return Request.CreateResponse(HttpStatusCode.Forbidden, new
            {
                success = StatusCodes.Error,
                data = ApiResponseCodes.Codes[(int) ApiResponseCodes.ItemNotFound].Item2
            });
        }

        #endregion


        #region Mail Settings

        /// <summary>
        /// Read-only, but still gated by the same any-permission check as the writes.
        /// </summary>
        [Route("settings")]
        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetEmailTemplatesSettings()
        {
            var requestApiUserId = (int)TokenUtil.GetClaim("ApiUserId");
            var assignedModules = _userPermissionsTransaction.GetAssignedModules(requestApiUserId);

            if (!assignedModules.Get(ModuleNames.EmailTemplatesManagement.ToString()).HasAnyPermissions())
            {
                // is not available for this user
                const int moduleNotFound = (int)ApiResponseCodes.ModuleNotFound;
                return Request.CreateResponse(HttpStatusCode.Forbidden, new
                {
                    success = ApiResponseCodes.Codes[moduleNotFound].Item1,
                    data = ApiResponseCodes.Codes[moduleNotFound].Item3,
                    errorCode = moduleNotFound
                });
            }

            // Settings are returned as the transaction gives them, with no null check.
            return Request.CreateResponse(HttpStatusCode.OK,
                new
                {
                    success = StatusCodes.Success,
                    data = _emailTemplateTransaction.GetEmailTemplatesSettings()
                });
        }


        /// <summary>
        /// The whole settings list is posted and saved in one call. A false result gives 400 with a
        /// fixed message.
        /// </summary>
        [ValidateModel]
        [Route("settings")]
        [System.Web.Http.HttpPost]
        public HttpResponseMessage SaveMailSettings(MailSettingsListDto input)
        {
            var requestApiUserId = (int) TokenUtil.GetClaim("ApiUserId");
            var assignedModules = _userPermissionsTransaction.GetAssignedModules(requestApiUserId);

            if (!assignedModules.Get(ModuleNames.EmailTemplatesManagement.ToString()).HasAnyPermissions())
            {
                // is not available for this user
                const int moduleNotFound = (int) ApiResponseCodes.ModuleNotFound;
                return Request.CreateResponse(HttpStatusCode.Forbidden, new
                {
                    success = ApiResponseCodes.Codes[moduleNotFound].Item1,
                    data = ApiResponseCodes.Codes[moduleNotFound].Item3,
                    errorCode = moduleNotFound
                });
            }

            if (_emailTemplateTransaction.SaveMailSettings(input))
            {
                return Request.CreateResponse(HttpStatusCode.OK, new
                {
                    success = StatusCodes.Success,
                    data = ApiResponseCodes.Codes[(int) ApiResponseCodes.ItemUpdatedSuccessfully].Item2
                });
            }
            return Request.CreateResponse(HttpStatusCode.BadRequest, new
            {
                success = StatusCodes.Error,
                data = "Error updating mail settings."
            });
        }

        /// <summary>
        /// Follows the same gate and reply pattern as SaveMailSettings, for the advanced settings
        /// object.
        /// </summary>
        [ValidateModel]
        [Route("advance-settings")]
        [System.Web.Http.HttpPost]
        public HttpResponseMessage SaveAdvanceMailSettings(AdvanceMailSettingsDto input)
        {
            var requestApiUserId = (int) TokenUtil.GetClaim("ApiUserId");
            var assignedModules = _userPermissionsTransaction.GetAssignedModules(requestApiUserId);

            if (!assignedModules.Get(ModuleNames.EmailTemplatesManagement.ToString()).HasAnyPermissions())
            {
                // is not available for this user
                const int moduleNotFound = (int) ApiResponseCodes.ModuleNotFound;
                return Request.CreateResponse(HttpStatusCode.Forbidden, new
                {
                    success = ApiResponseCodes.Codes[moduleNotFound].Item1,
                    data = ApiResponseCodes.Codes[moduleNotFound].Item3,
                    errorCode = moduleNotFound
                });
            }

            if (_emailTemplateTransaction.SaveAdvanceMailSettings(input))
            {
                return Request.CreateResponse(HttpStatusCode.OK, new
                {
                    success = StatusCodes.Success,
                    data = ApiResponseCodes.Codes[(int) ApiResponseCodes.ItemUpdatedSuccessfully].Item2
                });
            }
            return Request.CreateResponse(HttpStatusCode.BadRequest, new
            {
                success = StatusCodes.Error,
                data = "Error updating mail settings."
            });
        }

        /// <summary>
        /// The template name is a free string taken from the path, with no route constraint.
        /// </summary>
        [Route("advance-settings/{templateName}")]
        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetAdvanceMailSettings(string templateName)
        {
            var requestApiUserId = (int)TokenUtil.GetClaim("ApiUserId");
            var assignedModules = _userPermissionsTransaction.GetAssignedModules(requestApiUserId);

            if (!assignedModules.Get(ModuleNames.EmailTemplatesManagement.ToString()).HasAnyPermissions())
            {
                // is not available for this user
                const int moduleNotFound = (int)ApiResponseCodes.ModuleNotFound;
                return Request.CreateResponse(HttpStatusCode.Forbidden, new
                {
                    success = ApiResponseCodes.Codes[moduleNotFound].Item1,
                    data = ApiResponseCodes.Codes[moduleNotFound].Item3,
                    errorCode = moduleNotFound
                });
            }

            var settings = _emailTemplateTransaction.GetAdvanceMailSettings(templateName);
            
            // Only a non-null result counts as found; null is answered with 400 and the error
            // flag.
            if (settings != null)
            {
                return Request.CreateResponse(HttpStatusCode.OK, new
                {
                    success = StatusCodes.Success,
                    data = settings
                });
            }
            return Request.CreateResponse(HttpStatusCode.BadRequest, new
            {
                success = StatusCodes.Error,
                data = "Error updating mail settings."
            });
        }
        #endregion


        #region Mail Delivery Settings

        /// <summary>
        /// The ~/ prefix bypasses the class RoutePrefix, so this route and the two below sit
        /// directly under panel-email-conf.
        /// </summary>
        [ValidateModel]
        [Route("~/panel-email-conf/mail-deilvery-settings")]
        [System.Web.Http.HttpPost]
        public HttpResponseMessage SaveMailDeliverySettings(MailDeliverySettingsDto input)
        {
            var requestApiUserId = (int)TokenUtil.GetClaim("ApiUserId");
            var assignedModules = _userPermissionsTransaction.GetAssignedModules(requestApiUserId);

            if (!assignedModules.Get(ModuleNames.EmailTemplatesManagement.ToString()).HasAnyPermissions())
            {
                // is not available for this user
                const int moduleNotFound = (int)ApiResponseCodes.ModuleNotFound;
                return Request.CreateResponse(HttpStatusCode.Forbidden, new
                {
                    success = ApiResponseCodes.Codes[moduleNotFound].Item1,
                    data = ApiResponseCodes.Codes[moduleNotFound].Item3,
                    errorCode = moduleNotFound
                });
            }

            // The boolean save result alone decides between 200 and 400.
            if (_emailTemplateTransaction.SaveMailDeliverySettings(input))
            {
                return Request.CreateResponse(HttpStatusCode.OK, new
                {
                    success = StatusCodes.Success,
                    data = ApiResponseCodes.Codes[(int)ApiResponseCodes.ItemUpdatedSuccessfully].Item2
                });
            }
            return Request.CreateResponse(HttpStatusCode.BadRequest, new
            {
                success = StatusCodes.Error,
                data = "Error updating mail delivery settings."
            });
        }


        /// <summary>
        /// Shares its path with the POST above, and the HTTP verb selects the action. The result is
        /// returned without a null check.
        /// </summary>
        [Route("~/panel-email-conf/mail-deilvery-settings")]
        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetMailDeliverySettings()
        {
            var requestApiUserId = (int)TokenUtil.GetClaim("ApiUserId");
            var assignedModules = _userPermissionsTransaction.GetAssignedModules(requestApiUserId);

            if (!assignedModules.Get(ModuleNames.EmailTemplatesManagement.ToString()).HasAnyPermissions())
            {
                // is not available for this user
                const int moduleNotFound = (int)ApiResponseCodes.ModuleNotFound;
                return Request.CreateResponse(HttpStatusCode.Forbidden, new
                {
                    success = ApiResponseCodes.Codes[moduleNotFound].Item1,
                    data = ApiResponseCodes.Codes[moduleNotFound].Item3,
                    errorCode = moduleNotFound
                });
            }

            return Request.CreateResponse(HttpStatusCode.OK,
                new
                {
                    success = StatusCodes.Success,
                    data = _emailTemplateTransaction.GetMailDeliverySettings()
                });
        }
        #endregion

        #region Send test mail
        /// <summary>
        /// The delivery settings for the test are posted in the body, as the same DTO the save
        /// takes. The path adds /test under the delivery-settings route.
        /// </summary>
        [ValidateModel]
        [System.Web.Http.HttpPost]
        [Route("~/panel-email-conf/mail-deilvery-settings/test")]
        public HttpResponseMessage SendMail(MailDeliverySettingsDto input)
        {
            var requestApiUserId = (int)TokenUtil.GetClaim("ApiUserId");
            var assignedModules = _userPermissionsTransaction.GetAssignedModules(requestApiUserId);

            if (!assignedModules.Get(ModuleNames.EmailTemplatesManagement.ToString()).HasAnyPermissions())
            {
                // is not available for this user
                const int moduleNotFound = (int)ApiResponseCodes.ModuleNotFound;
                return Request.CreateResponse(HttpStatusCode.Forbidden, new
                {
                    success = ApiResponseCodes.Codes[moduleNotFound].Item1,
                    data = ApiResponseCodes.Codes[moduleNotFound].Item3,
                    errorCode = moduleNotFound
                });
            }

            // Only the boolean outcome is reported. Success reuses the item-updated text, and
            // failure gives 400 with a fixed message.
            if (_emailTemplateTransaction.SendMail(input))
            {
                return Request.CreateResponse(HttpStatusCode.OK, new
                {
                    success = StatusCodes.Success,
                    data = ApiResponseCodes.Codes[(int)ApiResponseCodes.ItemUpdatedSuccessfully].Item2
                });
            }
            return Request.CreateResponse(HttpStatusCode.BadRequest, new
            {
                success = StatusCodes.Error,
                data = "Error sending mail template test mail."
            });
        }
        #endregion
    }
}
