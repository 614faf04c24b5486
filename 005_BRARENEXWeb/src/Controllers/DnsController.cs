/*
 * Renders the DNS pages and answers their JSON calls. Each action either shows a view or passes
 * the posted model to the DNS service client and turns the reply into JSON or a redirect. The
 * write actions share one pattern: a null or whitespace string from the service means success,
 * which sets a confirmation message. Any other text is sent back with HTTP 400. DNSSEC setup spans
 * two actions: installing redirects to the key view on success, or back to the zone editor with an
 * error code on failure. Every action runs with read-only session state.
 */
using System;
using System.Net;
using System.Web.Mvc;
using BRARENEX.Web.Models.Websites;
using BRARENEX.Web.Models.Dns;
using BRARENEX.Web.Common;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Models;
using BRARENEX.Web.Attributes.ActionFilter;
using BRARENEX.Web.Models.Support;
using BRARENEX.Web.Common.ServiceClients;
using BRARENEX.Web.Common.Helpers;
using BRARENEX.Common.Helpers;
using UserRoles = BRARENEX.Common.Helpers.Enums.UserRoles;

namespace BRARENEX.Web.Controllers
{
    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    public class DnsController : BaseController
    {
        /// <summary>
        /// MVC builds a new controller for each request, so each request gets its own pair of
        /// service clients.
        /// </summary>
        private readonly DnsServiceClient _dnsServiceClient;
        private readonly WebsitesServiceClient _websitesServiceClient;

        public DnsController()
            : base()
        {
            _dnsServiceClient = new DnsServiceClient();
            _websitesServiceClient = new WebsitesServiceClient();
        }
        /// <summary>
        /// This method is used to load add reseller dns
        /// </summary>
        /// <param name="ownerId">Integer ownerId as input parameter</param>
        /// <returns>This method returns add reseller dns window</returns>
        [LayoutInjecter(isDetailModel: Layouts.Detail)]
        public ActionResult AddResellerDns(int ownerId = 0)
        {
            // Zero is the default when no ownerId is sent, and it falls back to the signed-in
            // user. For example, ownerId 0 with CurrentUserId 42 gives OwnerId 42, while ownerId 7
            // stays 7.
            ViewBag.OwnerId = ownerId == 0 ? CurrentUserId : ownerId;
            return PartialView();
        }

        /// <summary>
        /// This method is used to create reseller dns
        /// </summary>
        /// <param name="resellerDnsModel">ResellerDnsModel as input parameter</param>
        /// <returns>This method returns confirmation messgae</returns>
        [HttpPost]
        public ActionResult SetResellerDns(ResellerDnsModel resellerDnsModel)
        {
            // Both ids must pass the integer check before model state is even looked at. If either
            // check fails, or the model is invalid, control falls through to the generic failure
            // reply at the end.
            if (DataIntegrityValidator.IsInteger(resellerDnsModel.OwnerId) &&
                DataIntegrityValidator.IsInteger(resellerDnsModel.CustomerUserId))
            {
                if (ModelState.IsValid)
                {
                    // The caller's id is passed separately from the model's OwnerId. A null or
                    // whitespace reply means the reseller DNS was saved, and any other text is the
                    // service's error message.
                    string responseMessage = _dnsServiceClient.SetResellerDns(resellerDnsModel, CurrentUserId);
                    if (string.IsNullOrWhiteSpace(responseMessage))
                    {
                        SetConfirmationMessage(LanguageResources.NotificationResellerdnscreatesuccess);
                        return Json(new { Confirmation = true });
                    }
                    // The service's own error text is returned unchanged with status 400, so the
                    // client script can display it.
                    Response.StatusCode = (int)HttpStatusCode.BadRequest;
                    return Json(new { Confirmation = responseMessage }, JsonRequestBehavior.AllowGet);
                }
            }
            // Failed integer checks and invalid model state both end here with one localized
            // failure message, so the client cannot tell them apart.
            Response.StatusCode = (int)HttpStatusCode.BadRequest;
            return Json(new { Confirmation = LanguageResources.NotificationResellerdnscreatefailure }, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// This method is used to load list of dns zone
        /// </summary>
        /// <returns>This method returns dns zone list</returns>
        [LayoutInjecter(isDetailModel: Layouts.List)]
        public ActionResult Index(string userName = "")
        {
            ViewBag.UserId = CurrentUserId;
            return View();
        }

        /// <summary>
        /// This method provides dns zone list to list of dns zone
        /// </summary>
        /// <param name="searchModel">DnsZoneSearchModel as input parameter</param>
        /// <returns>This method returns dns zone list</returns>
        public PartialViewResult ListDnsZones(DnsZoneSearchModel searchModel)
        {
            if (ModelState.IsValid)
            {
                ViewBag.UserId = CurrentUserId;
                // Admin status comes from comparing the numeric role with the Admin enum value,
                // and the list view reads it from ViewBag.
                ViewBag.IsAdmin = CurrentUserRole == (int)UserRoles.Admin;
                var adminHostSettings = FetchAdminHostSettings();
                // The service's zone list and the admin host settings are combined into one list
                // model for the partial view.
                return PartialView(new DnsZoneListModel(_dnsServiceClient.ListDnsZones(searchModel), adminHostSettings));
            }
            // When search model binding fails, the partial view is rendered with no model.
            return PartialView();
        }

        /// <summary>
        /// This method is used to load add dns zone kendowindow
        /// </summary>
        /// <param name="websiteId"></param>
        /// <returns>This kendo window return add dns zone</returns>
        [ActionName("AddDnsZone")]
        [LayoutInjecter(isDetailModel: Layouts.Detail)]
        [ValidateRights("Dns-AddDnsZone", PermissionActions.Alert)]
        public ActionResult AddDnsZone(int websiteId = 0, bool webSiteDashBoard = false)
        {
            ViewBag.WebSiteId = websiteId;
            // The dashboard flag holds only when a website id is also given. For example,
            // websiteId 0 with webSiteDashBoard true yields false.
            ViewBag.WebSiteDashBoard = websiteId != 0 && webSiteDashBoard;
            return View();
        }

        /// <summary>
        /// Loads a zone for editing. Only the zone's master user gets the edit view, and a zone
        /// with software automation disabled is refused even to its owner. In either refused case
        /// the AccessDenied view is shown.
        /// </summary>
        [ActionName("UpdateDnsZone")]
        [LayoutInjecter(isDetailModel: Layouts.Detail)]
        public ActionResult UpdateDnsZone(int dnsZoneId, bool webSiteDashBoard = false, string errorCode = "")
        {
            var dnsZoneModel = _dnsServiceClient.GetDnsZone(dnsZoneId);
            if (dnsZoneModel.MasterUserId == CurrentUserId && dnsZoneModel.SoftwareAutomationDisabled == false)
            {
                return View(dnsZoneModel);
            }
            else
            {
                return View("AccessDenied");
            }
        }

        /// <summary>
        /// This method is used to add new dns zone
        /// </summary>
        /// <param name="dnsModel">DnsModel as input parameter</param>
        /// <returns>This method returns view with navigation to dns zone list page</returns>
        [HttpPost]
        public ActionResult SetDnsZone(DnsZoneModel dnsModel)
        {
            if (ModelState.IsValid)
            {
                // The audit record names the caller as creator, replacing any SystemLog that came
                // with the posted model.
                dnsModel.SystemLog = new SystemLogModel()
                {
                    CreatedByUserId = CurrentUserId
                };

                string result = _dnsServiceClient.SetDnsZone(dnsModel);
                if (string.IsNullOrWhiteSpace(result))
                {
                    SetConfirmationMessage(LanguageResources.NotificationDnszonecreatesuccess);
                    // DnsZoneId is 0 in both replies, so the client tells the outcome apart by
                    // status code and ErrorMessage.
                    return Json(new { DnsZoneId = 0, ErrorMessage = "" }, JsonRequestBehavior.AllowGet);
                }
                Response.StatusCode = (int)HttpStatusCode.BadRequest;
                return Json(new { DnsZoneId = 0, ErrorMessage = result }, JsonRequestBehavior.AllowGet);

            }
            else
            {
                // When model state is invalid, the posted model is echoed back as JSON with the
                // default status, not 400.
                return Json(dnsModel, JsonRequestBehavior.AllowGet);
            }
        }


        /// <summary>
        /// This method is used to update a dns zone
        /// </summary>
        /// <param name="dnsModel">UpdateDnsZoneModel as input parameter</param>
        /// <returns>This method returns view with navigation to dns zone list page</returns>
        [HttpPut]
        public ActionResult UpdateDnsZone(UpdateDnsZoneModel dnsModel)
        {
            if (ModelState.IsValid)
            {
                // As when creating, the audit record is set through CreatedByUserId with the
                // caller's id, even though this is an update.
                dnsModel.SystemLog = new SystemLogModel()
                {
                    CreatedByUserId = CurrentUserId
                };

                string result = _dnsServiceClient.UpdateDnsZone(dnsModel);
                if (string.IsNullOrWhiteSpace(result))
                {
                    SetConfirmationMessage(LanguageResources.NotificationDnszoneupdatesuccess);
                    return Json(new { DnsZoneId = 0, ErrorMessage = "" }, JsonRequestBehavior.AllowGet);
                }
                Response.StatusCode = (int)HttpStatusCode.BadRequest;
                return Json(new { DnsZoneId = 0, ErrorMessage = result }, JsonRequestBehavior.AllowGet);

            }
            else
            {
                return Json(dnsModel, JsonRequestBehavior.AllowGet);
            }
        }


        /// <summary>
        /// this method is used to delete dns zone
        /// </summary>
        /// <param name="dnsZoneId">Integer dnsZoneId as input parameter</param>
        /// <returns>this method returns dns zone list</returns>
        public ActionResult DeleteDnsZone(int dnsZoneId)
        {
            // If nothing has set ViewBag.HasAccess it is null and the delete goes ahead. Only an
            // explicit false stops it here.
            if ((ViewBag.HasAccess != null && !ViewBag.HasAccess))
            {
                var model = new DeleteModel
                {
                    HasAccess = false,
                    ConfirmationMessage = LanguageResources.NotificationModelstatefailure,
                    NavigationData = null,
                    PrimaryKey = dnsZoneId
                };
                // The refusal is sent with the default status and HasAccess false, carrying the
                // zone id as PrimaryKey.
                return Json(model, JsonRequestBehavior.AllowGet);
            }
            else
            {
                // The service performs the delete using the caller's id and the ApiKey from the
                // base controller. It returns a model whose fields report the outcome.
                var deleteModel = _dnsServiceClient.DeleteDnsZone(dnsZoneId, CurrentUserId, ApiKey);
                // Success needs both no installer error and an empty ErrorMessage. A confirmation
                // text supplied by the service is kept; otherwise the default success text is
                // filled in.
                if (deleteModel.HasInstallerError == false && string.IsNullOrWhiteSpace(deleteModel.ErrorMessage))
                {
                    deleteModel.ConfirmationMessage = (string.IsNullOrWhiteSpace(deleteModel.ConfirmationMessage) ? LanguageResources.NotificationDnszonedeletesuccess : deleteModel.ConfirmationMessage);
                }
                else
                {
                    // On failure the status is set to 400, but the service's model is still
                    // returned so the client can read its error fields.
                    Response.StatusCode = (int)HttpStatusCode.BadRequest;
                }

                return Json(deleteModel, JsonRequestBehavior.AllowGet);
            }
        }

        [ActionName("UpdateDnsZoneStructure")]
        [LayoutInjecter(isDetailModel: Layouts.Detail)]
        public ActionResult UpdateDnsZoneStructure(int dnsZoneId)
        {
            var dnsAdvEditorModel = _dnsServiceClient.GetDnsZoneStructure(dnsZoneId);
            // The zone-file editing flag is forced on for every request, whatever value the
            // service returned.
            dnsAdvEditorModel.AllowEditZoneFile = true;
            return View(dnsAdvEditorModel);
        }

        [HttpPut]
        public ActionResult UpdateDnsZoneStructure(DnsAdvEditorModel input)
        {
            if (ModelState.IsValid)
            {
                // The service only reports true or false, so a failure carries no detail and a
                // fixed localized failure text is sent.
                if (_dnsServiceClient.UpdateDnsZoneStructure(input))
                {
                    SetConfirmationMessage(LanguageResources.NotificationDnszoneupdatesuccess);
                    return Json("Success", JsonRequestBehavior.AllowGet);
                }
                Response.StatusCode = (int)HttpStatusCode.BadRequest;
                return Json(LanguageResources.NotificationDnszoneupdatefailure, JsonRequestBehavior.AllowGet);
            }
            // Invalid model state gets its own message, separate from a service failure, both with
            // status 400.
            Response.StatusCode = (int)HttpStatusCode.BadRequest;
            return Json(LanguageResources.NotificationModelstatefailure, JsonRequestBehavior.AllowGet);
        }

        public JsonResult CheckSimpleDnsConnectivity(int serverId, string apiUrl, string userId, string password)
        {
            // serverId is the first argument of this action but the last argument of the service
            // call. The boolean result is returned as bare JSON.
            bool isSuccess = _dnsServiceClient.CheckSimpleDnsConnectivity(apiUrl, userId, password, serverId);
            return Json(isSuccess, JsonRequestBehavior.AllowGet);
        }

        public ActionResult DnsZoneInstallDnsSec(int dnsZoneId)
        {
            string result = string.Empty;
            // The out parameter carries an optional message on success or an error text on
            // failure. It may be empty in either case.
            bool isSuccess = _dnsServiceClient.DnsZoneInstallDnsSec(dnsZoneId, CurrentUserId, out result);

            if (isSuccess)
            {
                // An empty message on success shows the default DNSSEC success text; otherwise the
                // service's text is shown instead.
                if (string.IsNullOrWhiteSpace(result))
                {
                    SetConfirmationMessage(LanguageResources.NotificationZonesecuritysuccess);
                }
                else
                {
                    SetConfirmationMessage(result);
                }
                // Success goes straight to the key view, built as a path with the zone id in the
                // query string.
                return Redirect(string.Concat("/Dns/DnsZoneGetDnsSecKey?dnsZoneId=", dnsZoneId));
            }

            // Falls back to the localized failure text when the service gave no reason.
            string message = string.IsNullOrWhiteSpace(result) ? LanguageResources.NotificationZonesecurityfailed : result;
            SetFailureNotificationMessage(message);
            // On failure the user returns to the zone editor for the same zone, and errorCode
            // carries the numeric OperationFailed value as a string.
            return RedirectToAction("UpdateDnsZone", new { dnsZoneId = dnsZoneId, errorCode = ((int)ErrorCodes.OperationFailed).ToString() });
        }
        /// <summary>
        /// This method is ued to get security key for DNS
        /// </summary>
        /// <param name="dnsZoneId">Integer DnsZoneId as input</param>
        /// <returns>Return view to security key for dns</returns>
        [LayoutInjecter(isDetailModel: Layouts.Detail)]
        public ActionResult DnsZoneGetDnsSecKey(int dnsZoneId)
        {
            // The service's DNSSEC key model for the zone is rendered as is.
            var dnsSecModel = _dnsServiceClient.GetDnsSecKey(dnsZoneId);
            return View(dnsSecModel);
        }

    }
}
