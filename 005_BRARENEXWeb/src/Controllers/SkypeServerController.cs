/*
 * Serves the pages and AJAX endpoints for managing a Skype server: connection tests, line URIs,
 * federated and XMPP partner domains, server pools, application services, policy profiles,
 * per-user policy assignment and the separate policy types. Actions that reach the server pass
 * their input to the one SkypeServerServiceClient field, block on the reply with .Result, and turn
 * its status and body into a view, the shared _Grid partial, or a JSON envelope. Form posts answer
 * with execute, message and redirecturl fields for client script. Per-user screens first resolve
 * the user through GetUserNameWithDomain, then parse JSON or pipe-delimited replies.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Net.Http;
using System.Web.Mvc;
using BRARENEX.Common;
using BRARENEX.Web.Attributes.ActionFilter;
using BRARENEX.Web.Common.Enums;
using Resources;
using BRARENEX.Web.Common.ServiceClients;
using BRARENEX.Web.Helpers;
using BRARENEX.Web.Models.Company;
using BRARENEX.Web.Models.Response;
using BRARENEX.Web.Models.Servers;
using BRARENEX.Web.Models.Shared;
using BRARENEX.Web.Models.Skype;
using BRARENEX.Web.Models.User;
using DynamicExpresso;
using System.Configuration;
using BRARENEX.Web.Models.Exchange;
using Newtonsoft.Json;
using BRARENEX.Web.Common;
using LogCategory = BRARENEX.Common.Constants.LogCategory;

namespace BRARENEX.Web.Controllers
{
    using Constants = BRARENEX.Common.Constants.Constants;

    /// <summary>
    /// ReadOnly session state means requests from one session do not queue on the session lock for
    /// each other, so these actions can run side by side and can read the session, but they should
    /// not count on writing to it.
    /// </summary>
    [System.Web.Mvc.SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    public class SkypeServerController : BaseController
    {
        /// <summary>
        /// Shared by every action of one controller instance; being readonly, it is set only in the
        /// constructor and never swapped during a request.
        /// </summary>
        private readonly SkypeServerServiceClient _skypeServerServiceClient;
        /// <summary>
        /// Hands LogCategory.Skype to the BaseController constructor before the service client is
        /// created, so base-class members see that category from the first action onward.
        /// </summary>
        public SkypeServerController()
            : base(LogCategory.Skype)
        {
            // Created directly with new rather than passed in, so each controller instance owns
            // its own SkypeServerServiceClient and the actions cannot be given a different one
            // from outside.
            _skypeServerServiceClient = new SkypeServerServiceClient();
        }

        #region CheckSkypeServerConnection
        /// <summary>
        /// Tests a connection with the supplied address, server type, host and credentials, and
        /// passes the service result straight back. On failure the JSON is only the HTTP reason
        /// phrase; on success it is the response body read as a string, so a JSON body from the
        /// service arrives encoded a second time as a JSON string that the caller must parse again.
        /// </summary>
        public JsonResult CheckSkypeServerConnection(string serverIp, string exchangeServerType, string hostName, string userName, string userPassword)
        {
            var response = _skypeServerServiceClient.TestSkypeServerConnection(serverIp, exchangeServerType, hostName, userName, userPassword);
            // JsonRequestBehavior.AllowGet is what lets these answers reach GET callers; without
            // it MVC throws an InvalidOperationException for a GET request that returns JSON.
            if (!response.IsSuccessStatusCode)
                return Json(response.ReasonPhrase, JsonRequestBehavior.AllowGet);

            // .Result blocks the request thread until the whole body has been read, and Json then
            // wraps that text as one quoted string rather than as the service's object.
            return Json(response.Content.ReadAsStringAsync().Result, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region GetRegistrarPools
        /// <summary>
        /// Same shape as CheckSkypeServerConnection, here for the registrar pools of the given
        /// server: the reason phrase on failure, the body as a JSON string on success.
        /// </summary>
        public JsonResult GetRegistrarPools(string serverIp, string serverType, string hostName, string userName, string userPassword)
        {
            // The connection details travel with every call, so the pools are read from whatever
            // server the form currently describes rather than from a stored record.
            var response = _skypeServerServiceClient.GetRegistrarPoolsOfSkypeServer(serverIp, serverType, hostName, userName, userPassword);
            if (!response.IsSuccessStatusCode)
                return Json(response.ReasonPhrase, JsonRequestBehavior.AllowGet);

            return Json(response.Content.ReadAsStringAsync().Result, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Line URI

        /// <summary>
        /// Renders the line URI list page without a view model; the permissions travel through
        /// ViewBag.UserResources, which the view must read under that exact key.
        /// </summary>
        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.List)]
        public ActionResult LineUriIndex()
        {
            //Get User permissions and pass the result in view.
            PermissionModel result = GetUserPermissions();

            //pass result into view bag which we will be used on view side.
            ViewBag.UserResources = result;
            return View();
        }

        /// <summary>
        /// Returns one page of line URIs for the grid. searchModel carries the server role, paging,
        /// sort and search phrase; the service does the paging and the grid helper gets the service
        /// Total. A failed call renders an empty grid, and a successful but blank body renders the
        /// partial with a null model.
        /// </summary>
        public ActionResult ListAllLineUri(Models.Skype.LineUriSearchModel searchModel)
        {
            MvcGridResult gridResult = null;
            var lineUriListModel = new List<LineUriModel>();
            // Called on searchModel before any of its fields are read for the service call below,
            // so anything it sets on the model is what the service receives.
            ModeratorGridBinderDefaults<AssignedSkypeUsersListItemModel>(searchModel);

            // Top and Skip go to the service, so only the requested slice comes back; the local
            // list never holds more than that page.
            var response = _skypeServerServiceClient.GetLineURIList(searchModel.ServerRoleId, searchModel.Top, searchModel.Skip, searchModel.SortBy, searchModel.SortOrder, searchModel.SearchPhrase);
            // A failure still renders the grid partial, with an empty list and the caller's paging
            // and sort, so the client grid receives markup rather than an error status.
            if (!response.IsSuccessStatusCode)
                return PartialView("~/Views/Shared/Grid/_Grid.cshtml", new List<LineUriModel>().ToDataSourceResult(searchModel.Take, searchModel.Skip, searchModel.Sort, searchModel.Filter));

            // ReadAsStringAsync buffers the content, so the ApiResponse wrapper built below can
            // still read the same body afterwards.
            string responseContent = response.Content.ReadAsStringAsync().Result;
            // The whitespace test covers an empty body; in that case gridResult stays null and the
            // partial is rendered with no model.
            if (!string.IsNullOrWhiteSpace(responseContent))
            {
                // The wrapper's Collection supplies this page's rows and its Total the overall
                // count; both are read below.
                var schduleSharingModel = new ApiResponse<LineUriModel>(response);
                lineUriListModel = schduleSharingModel.Collection;
                // Total is passed explicitly because the list holds only the page the service
                // returned; e.g. 25 rows received with Total 240 are handed on with 240 as the
                // count.
                gridResult = lineUriListModel.ToDataSourceResult(searchModel.Take, searchModel.Skip, searchModel.Sort, searchModel.Filter, total: schduleSharingModel.Total);
            }
            return PartialView("~/Views/Shared/Grid/_Grid.cshtml", gridResult);
        }

        /// <summary>
        /// Opens the add form with ServerRoleId taken from the request, so the POST below knows
        /// which server the new URI belongs to.
        /// </summary>
        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.Detail)]
        public ActionResult AddLineURI(int serverRoleId)
        {
            LineUriModel model = new LineUriModel();
            model.ServerRoleId = serverRoleId;
            return View(model);
        }

        /// <summary>
        /// Adds a line URI and answers with a JSON envelope whose execute, message and redirecturl
        /// fields are read by client script. Only ServerRoleId and LineUri are copied from the
        /// post, and ExchangeServerType is forced to SkypeServerTypes.Skype. An invalid model
        /// re-renders the view with the posted input instead of calling the service.
        /// </summary>
        [HttpPost]
        public ActionResult AddLineURI(Models.Skype.LineUriModel input)
        {
            if (ModelState.IsValid)
            {
                // A fresh LineUriModel is built rather than sending input itself, so any other
                // posted fields do not reach the service.
                var response = _skypeServerServiceClient.AddLineURI(
                    new LineUriModel()
                    {
                        ServerRoleId = input.ServerRoleId,
                        LineUri = input.LineUri,
                        ExchangeServerType = SkypeServerTypes.Skype
                    }
                );


                // Any non-success status, whatever its cause, is shown with the AddedRecordAlready
                // text; both branches send the client to LineUriIndex through redirecturl.
                if (!response.IsSuccessStatusCode)
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(ResourceHelpers<ValidationMessageResources>.GeResources("AddedRecordAlready"), GlobalResources.LineUri),
                        redirecturl = Url.Action("LineUriIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
                else
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(ResourceHelpers<ValidationMessageResources>.GeResources("AddedRecord"), GlobalResources.LineUri),
                        redirecturl = Url.Action("LineUriIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
            }
            return View(input);
        }

        /// <summary>
        /// Renders the line URI assignment page with no model; the user data for it is served
        /// separately by SkypeUsersLineURIs.
        /// </summary>
        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.Detail)]
        public ActionResult SkypeLineURIs()
        {
            return View();
        }

        /// <summary>
        /// Looks up one user's assigned line URI and answers with an AssignSkypeLineURIsModel as
        /// JSON. The name is resolved first; an unresolved user or a failed call answers with an
        /// empty JSON object. A blank reply leaves result null, and a JsonResult whose data is null
        /// writes no body at all.
        /// </summary>
        public ActionResult SkypeUsersLineURIs(string userName)
        {
            AssignSkypeLineURIsModel result = null;
            // The CurrentItem of this lookup, not the raw userName, is what the service receives;
            // when it is null the action ends with an empty object.
            ApiResponse<string> userDetail = GetUserNameWithDomain(userName);
            if (userDetail.CurrentItem != null)
            {
                var userResponse = _skypeServerServiceClient.GetAssignedSkypeUsersLineUri(userDetail.CurrentItem);
                // A failed lookup is reported to the client as an empty object, the same answer as
                // an unresolved user, so the two cases cannot be told apart.
                if (!userResponse.IsSuccessStatusCode)
                    return Json(new { }, JsonRequestBehavior.AllowGet);
                else
                {
                    var userResult = userResponse.Content.ReadAsStringAsync().Result;
                    // IsNullOrEmpty, not IsNullOrWhiteSpace, guards the parse here, so a body of
                    // spaces would still go on to be split.
                    if (!string.IsNullOrEmpty(userResult))
                    {
                        // The reply is pipe-delimited and read by position: 1 ServerRoleId, 2
                        // AssignedLineUriId, 3 AssignedLineUri, 4 Department, 5 City, 6 Country, 7
                        // Title, 8 UserSipAddress, 9 RegistrarPool, 10 SipAddressType; index 0 is
                        // not read. e.g. "u|4|17|tel1|Sales|TownA|LandA|Lead|sip1|pool1|type1"
                        // gives ServerRoleId 4, AssignedLineUriId 17, Department Sales and Title
                        // Lead. Fewer than eleven segments throws IndexOutOfRangeException, and
                        // non-numeric text at 1 or 2 makes int.Parse throw FormatException.
                        result = new AssignSkypeLineURIsModel()
                        {
                            ServerRoleId = int.Parse(userResult.Split('|')[1]),
                            AssignedLineUriId = int.Parse(userResult.Split('|')[2]),
                            AssignedLineUri = userResult.Split('|')[3],
                            Name = userName,
                            Title = userResult.Split('|')[7],
                            Department = userResult.Split('|')[4],
                            City = userResult.Split('|')[5],
                            Country = userResult.Split('|')[6],
                            UserSipAddress = userResult.Split('|')[8],
                            RegistrarPool = userResult.Split('|')[9],
                            SipAddressType = userResult.Split('|')[10],
                        };
                    }
                }
            }
            else
                return Json(new { }, JsonRequestBehavior.AllowGet);
            // Reached with result still null when the body was empty; the user name in the model
            // is the one the caller passed, not the resolved one.
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Assigns the line URI in input to the user. On failure the reason phrase is used as a
        /// format string with "LineURI" as its {0}; on success the message names the URI and the
        /// user. redirect is false in both branches while redirecturl still points at
        /// SkypeLineURIs.
        /// </summary>
        [HttpPost]
        public ActionResult AssignSkypeLineURIs2User(AssignSkypeLineURIsModel input)
        {
            if (ModelState.IsValid)
            {
                var response = _skypeServerServiceClient.AssignSkypeLineURIs2User(input);
                // string.Format leaves a reason phrase without placeholders unchanged, but a
                // phrase containing a lone brace makes it throw FormatException.
                if (!response.IsSuccessStatusCode)
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(response.ReasonPhrase, "LineURI"),
                        redirecturl = Url.Action("SkypeLineURIs", "SkypeServer"),
                        redirect = false
                    }, JsonRequestBehavior.AllowGet);
                else
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(ResourceHelpers<ValidationMessageResources>.GeResources("LineUriAssignedToUser"), input.AssignedLineUri, input.Name),
                        redirecturl = Url.Action("SkypeLineURIs", "SkypeServer"),
                        redirect = false
                    }, JsonRequestBehavior.AllowGet);
            }
            // Reached only when model binding failed; the same input is handed back to the default
            // view.
            return View(input);
        }

        /// <summary>
        /// Deletes a line URI by id and answers with status, message, title and isCustomMessage. A
        /// failure shows the service body under the SkypeCandyLineURI title; a success shows the
        /// LineUriDeleted text under the Skype title.
        /// </summary>
        public ActionResult DeleteSkypeLineURI(int lineUriId)
        {
            var response = _skypeServerServiceClient.DeleteLineURI(lineUriId);
            // The status code goes out as the HttpStatusCode value, so the client can distinguish
            // failures by code while the message comes from the body.
            if (!response.IsSuccessStatusCode)
                return Json(new { status = response.StatusCode, message = response.Content.ReadAsStringAsync().Result, title = GlobalResources.SkypeCandyLineURI, isCustomMessage = true }, JsonRequestBehavior.AllowGet);

            // string.Format with no arguments returns the resource text as is, apart from
            // collapsing doubled braces.
            return Json(new { status = response.StatusCode, message = string.Format(ResourceHelpers<ValidationMessageResources>.GeResources("LineUriDeleted")), title = GlobalResources.Skype, isCustomMessage = true }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region SkypeFederated Domains

        /// <summary>
        /// Same as the other list pages except that the permissions go into ViewData["accessrules"]
        /// instead of ViewBag.UserResources, so this page's view has to read that key.
        /// </summary>
        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.List)]
        public ActionResult FederatedDomainsIndex()
        {
            //Get User permissions and pass the result in view.
            PermissionModel accessrules = GetUserPermissions();

            //pass result into view bag which we will be used on view side.
            ViewData["accessrules"] = accessrules;
            return View();
        }
        /// <summary>
        /// Lists federated domains of one server role, filtered by the grid's first filter value;
        /// serverRoleId is 0 when the request omits it. There is no search model here: both the
        /// failure and success branches shape the result as the first page of
        /// Constants.GridPageSize rows, and on success the service Total is passed as the count.
        /// </summary>
        public ActionResult ListAllSIPFederatedDomains(int serverRoleId = 0)
        {
            // Read straight from the request parameters in the filter[filters][0][value] form the
            // grid posts; only the first filter's value is used, and it is null when no filter was
            // sent.
            string searchString = Request.Params["filter[filters][0][value]"];
            MvcGridResult gridResult = null;
            var domainListModel = new List<SkypeFederatedDomainsForGridModel>();
            // Called here without a search model, unlike the line URI list, so nothing from the
            // request's paging fields feeds the service call.
            ModeratorGridBinderDefaults<SkypeFederatedDomainsForGridModel>();

            // The search string is handed to the service, which does the filtering; the controller
            // does not filter the returned rows again.
            var response = _skypeServerServiceClient.GetFederatedDomainsBySearchString(serverRoleId, searchString);
            if (!response.IsSuccessStatusCode)
            {
                // A failure renders an empty first page so the grid still receives markup.
                return PartialView("~/Views/Shared/Grid/_Grid.cshtml", new List<CompanyModel>().ToDataSourceResult(Constants.GridPageSize, 0));
            }
            string responseContent = response.Content.ReadAsStringAsync().Result;
            // A blank body leaves gridResult null, which reaches the partial as a null model.
            if (!string.IsNullOrWhiteSpace(responseContent))
            {
                var schduleSharingModel = new ApiResponse<SkypeFederatedDomainsForGridModel>(response);
                domainListModel = schduleSharingModel.Collection;
                // Skip is fixed at 0, so the grid is handed the first page of whatever the service
                // returned.
                gridResult = domainListModel.ToDataSourceResult(Constants.GridPageSize, 0, total: schduleSharingModel.Total);
            }
            return PartialView("~/Views/Shared/Grid/_Grid.cshtml", gridResult);
        }

        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.List)]
        public ActionResult AddFederatedDomain()
        {
            // A blank model for the add form; nothing is read from the server before it is shown.
            SkypeFederatedDomainModel model = new SkypeFederatedDomainModel();
            return View(model);
        }

        /// <summary>
        /// Adds a federated domain from the bound model. Both branches set status to the response
        /// object itself rather than its StatusCode and set isCustomMessage; the message is the
        /// reason phrase on failure and the SkypeDomainAdded text with the domain name on success.
        /// An invalid model shows the form again.
        /// </summary>
        [HttpPost]
        public ActionResult AddFederatedDomain(SkypeFederatedDomainModel model)
        {
            if (ModelState.IsValid)
            {
                // The bound model is sent unchanged, unlike AddLineURI, which copies selected
                // fields into a new object.
                var response = _skypeServerServiceClient.AddFederatedDomain(model);


                if (!response.IsSuccessStatusCode)
                    return Json(new
                    {
                        status = response,
                        isCustomMessage = true,
                        execute = "Custom",
                        message = response.ReasonPhrase,
                        redirecturl = Url.Action("FederatedDomainsIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
                else
                    return Json(new
                    {
                        status = response,
                        isCustomMessage = true,
                        execute = "Custom",
                        message = string.Format(ResourceHelpers<ValidationMessageResources>.GeResources("SkypeDomainAdded"), model.DomainName),
                        redirecturl = Url.Action("FederatedDomainsIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
            }

            return View(model);
        }

        /// <summary>
        /// Removes one federated domain, identified by server role, domain name and domainType
        /// together. The failure message is the reason phrase, not the body as in
        /// DeleteSkypeLineURI, and the success title is Skype.
        /// </summary>
        public ActionResult DeleteFederatedDomain(int serverRoleId, string domainName, string domainType)
        {
            var response = _skypeServerServiceClient.DeleteFederatedDomain(serverRoleId, domainName, domainType);
            if (!response.IsSuccessStatusCode)
                return Json(new { status = response.StatusCode, message = response.ReasonPhrase, title = GlobalResources.SkypeFederatedDomains, isCustomMessage = true }, JsonRequestBehavior.AllowGet);

            return Json(new { status = response.StatusCode, message = string.Format(ResourceHelpers<ValidationMessageResources>.GeResources("SkypeDomainDeleted")), title = GlobalResources.Skype, isCustomMessage = true }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Servers Assign To User (Moderator)
        /// <summary>
        /// Renders the pool assignment page with no model; user data for it comes from
        /// SkypeUsersServerPools.
        /// </summary>
        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.Detail)]
        public ActionResult SkypeServerPools()
        {
            return View();
        }

        /// <summary>
        /// Returns one user's pool assignment on one server role as AssignSkypeServerPoolListModel
        /// JSON. The resolve, call and parse steps match SkypeUsersLineURIs, with their own field
        /// order. An unresolved user or a failed call gives an empty object; a blank reply gives no
        /// body.
        /// </summary>
        public ActionResult SkypeUsersServerPools(string userName, int serverRoleId)
        {
            AssignSkypeServerPoolListModel result = null;
            ApiResponse<string> userDetail = GetUserNameWithDomain(userName);
            if (userDetail.CurrentItem != null)
            {
                // Both the resolved name and serverRoleId go to the service, so the same user can
                // hold different pools on different server roles.
                var userResponse = _skypeServerServiceClient.GetUsersSkypeServerPool(userDetail.CurrentItem, serverRoleId);
                if (!userResponse.IsSuccessStatusCode)
                    return Json(new { }, JsonRequestBehavior.AllowGet);
                else
                {
                    var userResult = userResponse.Content.ReadAsStringAsync().Result;
                    if (!string.IsNullOrEmpty(userResult))
                    {
                        // Positions read: 1 ServerRoleId, 2 UserADUserId, 3 SipAddress, 4 Company,
                        // 5 Title, so at least six segments are needed and 1 and 2 must parse as
                        // integers. e.g. "x|3|42|sip1|CompanyA|Admin" gives ServerRoleId 3,
                        // UserADUserId 42 and Title Admin. ADUserName is the name the caller
                        // passed.
                        result = new AssignSkypeServerPoolListModel()
                        {
                            ServerRoleId = int.Parse(userResult.Split('|')[1]),
                            UserADUserId = int.Parse(userResult.Split('|')[2]),
                            SipAddress = userResult.Split('|')[3],
                            ADUserName = userName,
                            Title = userResult.Split('|')[5],
                            Company = userResult.Split('|')[4],
                        };
                    }
                }
            }
            else
                return Json(new { }, JsonRequestBehavior.AllowGet);
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Saves a user's pool assignment. On failure the reason phrase is formatted with
        /// "SkypeServerPools" and redirect is false. On success redirect is true only when
        /// SkypeApplicationServices in the post is null or empty; when services were chosen as well
        /// it stays false.
        /// </summary>
        [HttpPost]
        public ActionResult AssignServerPools2User(AssignSkypeServerPoolListModel input)
        {
            if (ModelState.IsValid)
            {
                // The whole bound input is sent, including SkypeApplicationServices, which also
                // decides the redirect flag in the success reply.
                var response = _skypeServerServiceClient.AssignSkypeServerPool2User(input);
                if (!response.IsSuccessStatusCode)
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(response.ReasonPhrase, "SkypeServerPools"),
                        redirecturl = Url.Action("SkypeServerPools", "SkypeServer"),
                        redirect = false
                    }, JsonRequestBehavior.AllowGet);
                else
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(ResourceHelpers<ValidationMessageResources>.GeResources("UserAssignedServer"), input.ADUserName),
                        redirecturl = Url.Action("SkypeServerPools", "SkypeServer"),
                        redirect = (string.IsNullOrEmpty(input.SkypeApplicationServices)) ? true : false
                    }, JsonRequestBehavior.AllowGet);
            }
            // Reached only when model binding failed; the form is shown again with the posted
            // values.
            return View(input);
        }

        #endregion

        #region Application Services Assign to User

        /// <summary>
        /// Lists the application services found on a server reached with the given connection
        /// details, in the same reason-phrase-or-body-string form as GetRegistrarPools.
        /// </summary>
        public JsonResult GetApplicationServices(string serverIp, string serverType, string hostName, string userName, string userPassword)
        {
            var response = _skypeServerServiceClient.GetApplicationServicesOfSkypeServer(serverIp, serverType, hostName, userName, userPassword);
            if (!response.IsSuccessStatusCode)
                return Json(response.ReasonPhrase, JsonRequestBehavior.AllowGet);

            return Json(response.Content.ReadAsStringAsync().Result, JsonRequestBehavior.AllowGet);
        }

        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.Detail)]
        public ActionResult SkypeApplicationServices()
        {
            return View();
        }

        /// <summary>
        /// Returns one user's application service assignment on one server role. Only positions 1
        /// ServerRoleId, 2 UserADUserId and 3 SipAddress are read, so the reply needs at least four
        /// pipe segments; e.g. "x|2|9|sip1" gives ServerRoleId 2 and UserADUserId 9. Empty object
        /// on an unresolved user or failed call, no body on a blank reply.
        /// </summary>
        public ActionResult SkypeUsersApplicationServices(string userName, int serverRoleId)
        {
            AssignSkypeServerApplicationServicesListModel result = null;
            ApiResponse<string> userDetail = GetUserNameWithDomain(userName);
            if (userDetail.CurrentItem != null)
            {
                var userResponse = _skypeServerServiceClient.GetUsersApplicationServices(userDetail.CurrentItem, serverRoleId);
                if (!userResponse.IsSuccessStatusCode)
                    return Json(new { }, JsonRequestBehavior.AllowGet);
                else
                {
                    var userResult = userResponse.Content.ReadAsStringAsync().Result;
                    if (!string.IsNullOrEmpty(userResult))
                    {
                        // ADUserName is filled from the caller's userName rather than from the
                        // reply, so the model echoes the name as it was typed.
                        result = new AssignSkypeServerApplicationServicesListModel()
                        {
                            ServerRoleId = int.Parse(userResult.Split('|')[1]),
                            UserADUserId = int.Parse(userResult.Split('|')[2]),
                            SipAddress = userResult.Split('|')[3],
                            ADUserName = userName,
                        };
                    }
                }
            }
            else
                return Json(new { }, JsonRequestBehavior.AllowGet);
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Saves the application services in input for the user. redirect is false in both
        /// branches, and the success text reuses UserAssignedServer with the AD user name, the same
        /// resource as the pool assignment.
        /// </summary>
        [HttpPost]
        public ActionResult AssignServerApplicationServices2User(AssignSkypeServerApplicationServicesListModel input)
        {
            if (ModelState.IsValid)
            {
                var response = _skypeServerServiceClient.AssignSkypeServerApplicationServices2User(input);
                if (!response.IsSuccessStatusCode)
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(response.ReasonPhrase, "SkypeApplicationServices"),
                        redirecturl = Url.Action("SkypeApplicationServices", "SkypeServer"),
                        redirect = false
                    }, JsonRequestBehavior.AllowGet);
                else
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(ResourceHelpers<ValidationMessageResources>.GeResources("UserAssignedServer"), input.ADUserName),
                        redirecturl = Url.Action("SkypeApplicationServices", "SkypeServer"),
                        redirect = false
                    }, JsonRequestBehavior.AllowGet);
            }
            return View(input);
        }

        #endregion

        #region Policy Profiles

        /// <summary>
        /// List page for policy profiles; permissions go to ViewBag.UserResources and no model is
        /// passed.
        /// </summary>
        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.List)]
        public ActionResult SkypePolicyProfileIndex()
        {
            //Get User permissions and pass the result in view.
            PermissionModel result = GetUserPermissions();

            //pass result into view bag which we will be used on view side.
            ViewBag.UserResources = result;
            return View();
        }

        /// <summary>
        /// Returns one page of policy profiles. The whole search model goes to the service, which
        /// pages and sorts; the rows and its Total feed the grid. A failed call renders an empty
        /// grid. A successful reply that also carries ErrorMessage still produces rows, with the
        /// warning recorded in ModelState.
        /// </summary>
        public ActionResult ListAllSkypePolicyProfiles(Models.Skype.SkypePolicyProfileSearchModel searchModel)
        {
            MvcGridResult gridResult = null;
            var skypePolicyProfileListModel = new List<SkypePolicyProfileModel>();
            // Called on searchModel before the service call, like the line URI list, so whatever
            // it sets is sent along.
            ModeratorGridBinderDefaults<SkypePolicyProfileModel>(searchModel);
            var response = _skypeServerServiceClient.GetSkypePolicyProfileList(searchModel);
            if (!response.IsSuccessStatusCode)
                return PartialView("~/Views/Shared/Grid/_Grid.cshtml", new List<SkypePolicyProfileModel>().ToDataSourceResult(searchModel.Take, searchModel.Skip, searchModel.Sort, searchModel.Filter));

            // The warning is stored under the AdWarning key and execution carries on, so the
            // warning and the rows reach the partial together.
            if (!string.IsNullOrWhiteSpace(response.ErrorMessage))
            {
                //In case any kind of ad exceptional we will show the warning message above the grid
                ModelState.AddModelError("AdWarning", response.ErrorMessage);
            }

            var skypePolicyProfileModelResponse = new ApiResponse<SkypePolicyProfileModel>(response);
            skypePolicyProfileListModel = skypePolicyProfileModelResponse.Collection;
            // Paging values from the search model and the service Total go to the grid helper
            // together, so the count can exceed the rows of this page.
            gridResult = skypePolicyProfileListModel.ToDataSourceResult(searchModel.Take, searchModel.Skip, searchModel.Sort, searchModel.Filter, total: skypePolicyProfileModelResponse.Total);

            return PartialView("~/Views/Shared/Grid/_Grid.cshtml", gridResult);
        }
        /// <summary>
        /// Opens the create form with ServerRoleId 0 and the listed switches preset to true;
        /// EnhancedPresenceAvailable is set to the text "true" rather than a bool. The same view
        /// serves edits through EditSkypePolicyProfile, which passes a loaded profile instead.
        /// </summary>
        [HttpGet]
        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.Detail)]
        public ActionResult CreateSkypePolicyProfile()
        {
            return View("CreateSkypePolicyProfile", new SkypePolicyProfileModel { ServerRoleId = 0, HostedMigrationEnabled = true, ExchangeHybridDeploymentEnabled = true, MoveToSkypeOnlineEnabled = true, MoveToExchangeOnlineEnabled = true, AllowOfflineStatus = true, VoiceRoutingEnabled = true, ExternalAppURLProtocolEnabled = true, EnhancedPresenceAvailable = "true" });
        }
        /// <summary>
        /// Returns, for one server role, the policy names of each kind as select lists inside one
        /// JSON object, plus the stored profile when profileId is not 0. Each list holds the
        /// service's names, text and value both the name, followed by a global entry whose Value is
        /// empty, so choosing it sends an empty string. A failed policy call answers with a JSON
        /// error string.
        /// </summary>
        [HttpGet]
        public ActionResult GetSkypeUserPoliciesDetail(int serverRoleId, int profileId = 0)
        {
            // Policies are read first because both the create case and the update case need the
            // lists.
            var response = _skypeServerServiceClient.GetSkypeUserPoliciesDetail(serverRoleId);
            PoliciesModel skypeUserPolicyDetail = null;
            // The error is itself a JSON-encoded string, so the client receives quoted text
            // containing the array rather than an array.
            if (!response.IsSuccessStatusCode)
                return Json("[\"Error gathering Policies\"]", JsonRequestBehavior.AllowGet);

            // A null Content leaves skypeUserPolicyDetail null, and each list below then starts
            // empty before its global entries are added.
            if (response.Content != null)
            {
                // ReadAsAsync deserializes the body into PoliciesModel; .Result blocks until that
                // finishes.
                skypeUserPolicyDetail = response.Content.ReadAsAsync<PoliciesModel>().Result;
            }

            // Every list below follows this shape: map the policies to SelectListItems with the
            // name as both text and value, or start empty when nothing was read. e.g. archiving
            // policies A and B give A, B, [Global], [Global Restricted Policy].
            List<SelectListItem> policyArchiving = skypeUserPolicyDetail != null ?
                skypeUserPolicyDetail.ArchivingPolicyModel.Select(role => new SelectListItem { Text = role.PolicyName, Value = role.PolicyName }).ToList() :
                new List<SelectListItem>();
            policyArchiving.Add(new SelectListItem { Text = "[Global]", Value = "" });
            // Archiving gets a second fixed entry; both fixed entries share the empty Value, so
            // only their Text tells them apart.
            policyArchiving.Add(new SelectListItem { Text = "[Global Restricted Policy]", Value = "" });

            List<SelectListItem> policyClientVersionFilter = skypeUserPolicyDetail != null ?
                skypeUserPolicyDetail.ClientVersionFilterPolicyModel.Select(role => new SelectListItem { Text = role.PolicyName, Value = role.PolicyName }).ToList() :
                new List<SelectListItem>();
            policyClientVersionFilter.Add(new SelectListItem { Text = "[Global]", Value = "" });

            List<SelectListItem> policyExternalAccess = skypeUserPolicyDetail != null ?
                skypeUserPolicyDetail.ExternalAccessPolicyModel.Select(role => new SelectListItem { Text = role.PolicyName, Value = role.PolicyName }).ToList() :
                new List<SelectListItem>();
            policyExternalAccess.Add(new SelectListItem { Text = "[Global]", Value = "" });

            List<SelectListItem> policyGroupingPolicy = skypeUserPolicyDetail != null ?
               skypeUserPolicyDetail.GroupingPolicyModel.Select(role => new SelectListItem { Text = role.PolicyName, Value = role.PolicyName }).ToList() :
               new List<SelectListItem>();
            policyGroupingPolicy.Add(new SelectListItem { Text = "[Global]", Value = "" });

            List<SelectListItem> policyHostedVoicemail = skypeUserPolicyDetail != null ?
              skypeUserPolicyDetail.HostedVoicemailPolicyModel.Select(role => new SelectListItem { Text = role.PolicyName, Value = role.PolicyName }).ToList() :
              new List<SelectListItem>();
            policyHostedVoicemail.Add(new SelectListItem { Text = "[Global]", Value = "" });

            List<SelectListItem> policyLocationPolicy = skypeUserPolicyDetail != null ?
             skypeUserPolicyDetail.LocationPolicyModel.Select(role => new SelectListItem { Text = role.PolicyName, Value = role.PolicyName }).ToList() :
             new List<SelectListItem>();
            policyLocationPolicy.Add(new SelectListItem { Text = "[Global]", Value = "" });

            // Filled from MeetingConfigurationModel and keyed by each entry's Name rather than
            // PolicyName; EditSkypePolicyProfile preselects this list from the profile's
            // MeetingConfiguration.
            List<SelectListItem> policyLocationTelephonyPolicy = skypeUserPolicyDetail != null ?
             skypeUserPolicyDetail.MeetingConfigurationModel.Select(role => new SelectListItem { Text = role.Name, Value = role.Name }).ToList() :
             new List<SelectListItem>();
            policyLocationTelephonyPolicy.Add(new SelectListItem { Text = "[Global]", Value = "" });

            List<SelectListItem> policyMobilityPolicy = skypeUserPolicyDetail != null ?
             skypeUserPolicyDetail.MobilityPolicyModel.Select(role => new SelectListItem { Text = role.PolicyName, Value = role.PolicyName }).ToList() :
             new List<SelectListItem>();
            policyMobilityPolicy.Add(new SelectListItem { Text = "[Global]", Value = "" });

            List<SelectListItem> policyPinPolicy = skypeUserPolicyDetail != null ?
             skypeUserPolicyDetail.PINPolicyModel.Select(role => new SelectListItem { Text = role.PolicyName, Value = role.PolicyName }).ToList() :
             new List<SelectListItem>();
            policyPinPolicy.Add(new SelectListItem { Text = "[Global]", Value = "" });

            List<SelectListItem> policySoftPhoneClientDataPolicy = skypeUserPolicyDetail != null ?
             skypeUserPolicyDetail.SoftPhoneClientDataPolicyModel.Select(role => new SelectListItem { Text = role.PolicyName, Value = role.PolicyName }).ToList() :
             new List<SelectListItem>();
            policySoftPhoneClientDataPolicy.Add(new SelectListItem { Text = "[Global]", Value = "" });

            // The voice routing list comes from SkypeVoicePolicyModel; on the edit page it is
            // preselected from the profile's InternalPSTNPolicy.
            List<SelectListItem> policyVoiceRoutingPolicy = skypeUserPolicyDetail != null ?
             skypeUserPolicyDetail.SkypeVoicePolicyModel.Select(role => new SelectListItem { Text = role.PolicyName, Value = role.PolicyName }).ToList() :
             new List<SelectListItem>();
            policyVoiceRoutingPolicy.Add(new SelectListItem { Text = "[Global]", Value = "" });

            List<SelectListItem> policyWebConferencingPolicy = skypeUserPolicyDetail != null ?
             skypeUserPolicyDetail.ConferencingPolicyModel.Select(role => new SelectListItem { Text = role.PolicyName, Value = role.PolicyName }).ToList() :
             new List<SelectListItem>();
            policyWebConferencingPolicy.Add(new SelectListItem { Text = "[Global]", Value = "" });

            List<SelectListItem> policyPresencePolicy = skypeUserPolicyDetail != null ?
             skypeUserPolicyDetail.PresencePolicyModel.Select(role => new SelectListItem { Text = role.PolicyName, Value = role.PolicyName }).ToList() :
             new List<SelectListItem>();
            // From here on the fixed entry reads "Global" without brackets;
            // SkypeAssignUserPolicies compares these query values against exactly "Global", and
            // for archiving also against "[Global]".
            policyPresencePolicy.Add(new SelectListItem { Text = "Global", Value = "" });

            List<SelectListItem> policyChannel = skypeUserPolicyDetail != null ?
             skypeUserPolicyDetail.ChannelConferencingCallPoliciesModel.Select(role => new SelectListItem { Text = role.PolicyName, Value = role.PolicyName }).ToList() :
             new List<SelectListItem>();
            policyChannel.Add(new SelectListItem { Text = "Global", Value = "" });

            List<SelectListItem> policyTeamsCallingPolicy = skypeUserPolicyDetail != null ?
             skypeUserPolicyDetail.TeamsCallingPolicyModel.Select(role => new SelectListItem { Text = role.PolicyName, Value = role.PolicyName }).ToList() :
             new List<SelectListItem>();
            policyTeamsCallingPolicy.Add(new SelectListItem { Text = "Global", Value = "" });

            List<SelectListItem> policyMeetingBroadcastPolicy = skypeUserPolicyDetail != null ?
             skypeUserPolicyDetail.MeetingBroadcastPoliciesModel.Select(role => new SelectListItem { Text = role.PolicyName, Value = role.PolicyName }).ToList() :
             new List<SelectListItem>();
            policyMeetingBroadcastPolicy.Add(new SelectListItem { Text = "Global", Value = "" });
           
            // ExpandoObject implements IDictionary<string, object>, so the JSON serializer writes
            // each assigned member as a key of one object; renaming a member here changes the key
            // the client receives.
            dynamic expando = new ExpandoObject();
            expando.policyArchiving = policyArchiving;
            expando.policyClientVersionFilter = policyClientVersionFilter;
            expando.policyExternalAccess = policyExternalAccess;
            expando.policyGroupingPolicy = policyGroupingPolicy;
            expando.policyHostedVoicemail = policyHostedVoicemail;
            expando.policyLocationPolicy = policyLocationPolicy;
            expando.policyLocationTelephonyPolicy = policyLocationTelephonyPolicy;
            expando.policyMobilityPolicy = policyMobilityPolicy;
            expando.policyPinPolicy = policyPinPolicy;
            expando.policySoftPhoneClientDataPolicy = policySoftPhoneClientDataPolicy;
            expando.policyVoiceRoutingPolicy = policyVoiceRoutingPolicy;
            expando.policyWebConferencingPolicy = policyWebConferencingPolicy;
            expando.policyPresencePolicy = policyPresencePolicy;
            expando.policyChannel = policyChannel;
            expando.policyTeamsCallingPolicy = policyTeamsCallingPolicy;
            expando.policyMeetingBroadcastPolicy = policyMeetingBroadcastPolicy;

            //if Update case
            if (profileId != 0)
            {
                // Update case: a failed profile lookup replaces the whole answer with an error
                // string, and the lists built above are not sent.
                var skypePolicyProfileResponse = _skypeServerServiceClient.GetSkypePolicyProfileDetail(profileId);
                if (!skypePolicyProfileResponse.IsSuccessStatusCode)
                    return Json("[\"Error gathering policy profile\"]", JsonRequestBehavior.AllowGet);

                SkypePolicyProfileModel skypePolicyProfileDetails = skypePolicyProfileResponse.Content.ReadAsAsync<SkypePolicyProfileModel>().Result;
                // The profile is serialized with JsonConvert first, so model arrives as a JSON
                // string inside the JSON object and has to be parsed a second time by the caller.
                expando.model = JsonConvert.SerializeObject(skypePolicyProfileDetails);
            }

            // With profileId 0 the object carries only the 16 list keys; otherwise model is
            // present as a 17th key.
            return Json(expando, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Creates a profile and reports the service's own verdict. The body is read as
        /// GenericResponse before the status is looked at, and the success branch needs both a
        /// success status and IsSuccess; the message is ErrorMessage or SuccessMessage accordingly.
        /// An invalid model renders no view: it answers success true with the posted model as
        /// responseModel and no message.
        /// </summary>
        [HttpPost]
        public ActionResult CreateSkypePolicyProfile(SkypePolicyProfileModel model)
        {
            if (ModelState.IsValid)
            {
                // The bound model goes to the service unchanged, including the defaults the GET
                // action preset.
                var response = _skypeServerServiceClient.CreateSkypePolicyProfile(model);
                // The body is read first because both branches take their message from it, and
                // ReadAsAsync deserializes it into GenericResponse.
                GenericResponse skypeServerPolicyProfileResponse = response.Content.ReadAsAsync<GenericResponse>().Result;
                // e.g. status 200 with IsSuccess false takes the first branch and shows
                // ErrorMessage; status 200 with IsSuccess true takes the second and shows
                // SuccessMessage.
                if (!response.IsSuccessStatusCode || !skypeServerPolicyProfileResponse.IsSuccess)
                    return Json(new
                    {
                        success = skypeServerPolicyProfileResponse.IsSuccess,
                        execute = "Custom",
                        message = skypeServerPolicyProfileResponse.ErrorMessage,
                        redirecturl = Url.Action("SkypePolicyProfileIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
                else
                    return Json(new
                    {
                        success = skypeServerPolicyProfileResponse.IsSuccess,
                        execute = "Custom",
                        message = skypeServerPolicyProfileResponse.SuccessMessage,
                        redirecturl = Url.Action("SkypePolicyProfileIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
            }
            // Invalid input is reported back as JSON with the posted model, so the client receives
            // the values it sent instead of a rendered page.
            return Json(new
            {
                success = true,
                execute = "Custom",
                responseModel = model
            }, JsonRequestBehavior.AllowGet);
        }



        /// <summary>
        /// Renders the shared create view filled with an existing profile. The profile is fetched
        /// first because its ServerRoleId decides which server's policies are listed. Each ViewBag
        /// entry is a SelectList over the policy names plus global entries, with repeated texts
        /// dropped and the profile's value preselected. A failure in either call answers with a
        /// JSON error string instead of a page.
        /// </summary>
        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.Detail)]
        public ActionResult EditSkypePolicyProfile(int profileId)
        {
            // The profile id alone identifies the profile; the server role is learned from the
            // reply, not from the request.
            var profileResponse = _skypeServerServiceClient.GetSkypePolicyProfileDetail(profileId);
            if (!profileResponse.IsSuccessStatusCode)
                return Json("[\"Error gathering policy profile\"]", JsonRequestBehavior.AllowGet);

            SkypePolicyProfileModel skypePolicyProfileDetails = profileResponse.Content.ReadAsAsync<SkypePolicyProfileModel>().Result;

            // Depends on the profile read above; changing the order would leave no ServerRoleId to
            // ask for.
            var response = _skypeServerServiceClient.GetSkypeUserPoliciesDetail(skypePolicyProfileDetails.ServerRoleId);
            if (!response.IsSuccessStatusCode)
                return Json("[\"Error gathering Policies\"]", JsonRequestBehavior.AllowGet);

            PoliciesModel skypeUserPolicyDetail = response.Content.ReadAsAsync<PoliciesModel>().Result;

            // The PoliciesModel is used directly here, so each of its collections is expected to
            // be present in the reply.
            List<SelectListItem> policyArchiving = skypeUserPolicyDetail.ArchivingPolicyModel.Select(role => new SelectListItem { Text = role.PolicyName, Value = role.PolicyName }).ToList();
            policyArchiving.Add(new SelectListItem { Text = "[Global]", Value = "" });
            policyArchiving.Add(new SelectListItem { Text = "[Global Restricted Policy]", Value = "" });
            // DistinctBy on Text keeps one item per displayed text, and the fourth argument
            // preselects the item whose Value equals the profile's ArchivingPolicy; e.g. names A
            // and B with ArchivingPolicy B preselect B.
            ViewBag.policyArchiving = new SelectList(policyArchiving.DistinctBy(m => m.Text), "Value", "Text", skypePolicyProfileDetails.ArchivingPolicy);
            List<SelectListItem> policyClientVersionFilter = skypeUserPolicyDetail.ClientVersionFilterPolicyModel.Select(role => new SelectListItem { Text = role.PolicyName, Value = role.PolicyName }).ToList();
            policyClientVersionFilter.Add(new SelectListItem { Text = "[Global]", Value = "" });
            ViewBag.policyClientVersionFilter = new SelectList(policyClientVersionFilter.DistinctBy(m => m.Text), "Value", "Text", skypePolicyProfileDetails.ClientVersionFilter);
            List<SelectListItem> policyExternalAccess = skypeUserPolicyDetail.ExternalAccessPolicyModel.Select(role => new SelectListItem { Text = role.PolicyName, Value = role.PolicyName }).ToList();
            policyExternalAccess.Add(new SelectListItem { Text = "[Global]", Value = "" });
            ViewBag.policyExternalAccess = new SelectList(policyExternalAccess.DistinctBy(m => m.Text), "Value", "Text", skypePolicyProfileDetails.ExternalAccess);
            List<SelectListItem> policyGroupingPolicy = skypeUserPolicyDetail.GroupingPolicyModel.Select(role => new SelectListItem { Text = role.PolicyName, Value = role.PolicyName }).ToList();
            policyGroupingPolicy.Add(new SelectListItem { Text = "[Global]", Value = "" });
            ViewBag.policyGroupingPolicy = new SelectList(policyGroupingPolicy.DistinctBy(m => m.Text), "Value", "Text", skypePolicyProfileDetails.GroupingPolicy);
            List<SelectListItem> policyHostedVoicemail = skypeUserPolicyDetail.HostedVoicemailPolicyModel.Select(role => new SelectListItem { Text = role.PolicyName, Value = role.PolicyName }).ToList();
            policyHostedVoicemail.Add(new SelectListItem { Text = "[Global]", Value = "" });
            ViewBag.policyHostedVoicemail = new SelectList(policyHostedVoicemail.DistinctBy(m => m.Text), "Value", "Text", skypePolicyProfileDetails.HostedVoicemail);
            List<SelectListItem> policyLocationPolicy = skypeUserPolicyDetail.LocationPolicyModel.Select(role => new SelectListItem { Text = role.PolicyName, Value = role.PolicyName }).ToList();
            policyLocationPolicy.Add(new SelectListItem { Text = "[Global]", Value = "" });
            ViewBag.policyLocationPolicy = new SelectList(policyLocationPolicy.DistinctBy(m => m.Text), "Value", "Text", skypePolicyProfileDetails.LocationPolicy);
            // The meeting configuration list uses each entry's Name and preselects from the
            // profile's MeetingConfiguration.
            List<SelectListItem> policyLocationTelephonyPolicy = skypeUserPolicyDetail.MeetingConfigurationModel.Select(role => new SelectListItem { Text = role.Name, Value = role.Name }).ToList();
            policyLocationTelephonyPolicy.Add(new SelectListItem { Text = "[Global]", Value = "" });
            ViewBag.policyLocationTelephonyPolicy = new SelectList(policyLocationTelephonyPolicy.DistinctBy(m => m.Text), "Value", "Text", skypePolicyProfileDetails.MeetingConfiguration);
            List<SelectListItem> policyMobilityPolicy = skypeUserPolicyDetail.MobilityPolicyModel.Select(role => new SelectListItem { Text = role.PolicyName, Value = role.PolicyName }).ToList();
            policyMobilityPolicy.Add(new SelectListItem { Text = "[Global]", Value = "" });
            ViewBag.policyMobilityPolicy = new SelectList(policyMobilityPolicy.DistinctBy(m => m.Text), "Value", "Text", skypePolicyProfileDetails.MobilityPolicy);
            List<SelectListItem> policyPinPolicy = skypeUserPolicyDetail.PINPolicyModel.Select(role => new SelectListItem { Text = role.PolicyName, Value = role.PolicyName }).ToList();
            policyPinPolicy.Add(new SelectListItem { Text = "[Global]", Value = "" });
            ViewBag.policyPinPolicy = new SelectList(policyPinPolicy.DistinctBy(m => m.Text), "Value", "Text", skypePolicyProfileDetails.PINPolicy);
            List<SelectListItem> policySoftPhoneClientDataPolicy = skypeUserPolicyDetail.SoftPhoneClientDataPolicyModel.Select(role => new SelectListItem { Text = role.PolicyName, Value = role.PolicyName }).ToList();
            policySoftPhoneClientDataPolicy.Add(new SelectListItem { Text = "[Global]", Value = "" });
            ViewBag.policySoftPhoneClientDataPolicy = new SelectList(policySoftPhoneClientDataPolicy.DistinctBy(m => m.Text), "Value", "Text", skypePolicyProfileDetails.SoftPhoneClientDataPolicy);
            List<SelectListItem> policyVoiceRoutingPolicy = skypeUserPolicyDetail.SkypeVoicePolicyModel.Select(role => new SelectListItem { Text = role.PolicyName, Value = role.PolicyName }).ToList();
            policyVoiceRoutingPolicy.Add(new SelectListItem { Text = "[Global]", Value = "" });

            // Voice routing is preselected from the profile's InternalPSTNPolicy.
            ViewBag.policyVoiceRoutingPolicy = new SelectList(policyVoiceRoutingPolicy.DistinctBy(m => m.Text), "Value", "Text", skypePolicyProfileDetails.InternalPSTNPolicy);

            List<SelectListItem> policyWebConferencingPolicy = skypeUserPolicyDetail.ConferencingPolicyModel.Select(role => new SelectListItem { Text = role.PolicyName, Value = role.PolicyName }).ToList();
            policyWebConferencingPolicy.Add(new SelectListItem { Text = "[Global]", Value = "" });

            ViewBag.policyWebConferencingPolicy = new SelectList(policyWebConferencingPolicy.DistinctBy(m => m.Text), "Value", "Text", skypePolicyProfileDetails.ConferencingPolicy);

            List<SelectListItem> policyPresencePolicy = skypeUserPolicyDetail.PresencePolicyModel.Select(role => new SelectListItem { Text = role.PolicyName, Value = role.PolicyName }).ToList();
            policyPresencePolicy.Add(new SelectListItem { Text = "Global", Value = "" });

            ViewBag.policyPresencePolicy = new SelectList(policyPresencePolicy.DistinctBy(m => m.Text), "Value", "Text", skypePolicyProfileDetails.PresencePolicy);

            List<SelectListItem> policyChannel = skypeUserPolicyDetail.ChannelConferencingCallPoliciesModel.Select(role => new SelectListItem { Text = role.PolicyName, Value = role.PolicyName }).ToList();
            policyChannel.Add(new SelectListItem { Text = "Global", Value = "" });

            ViewBag.policyChannel = new SelectList(policyChannel.DistinctBy(m => m.Text), "Value", "Text", skypePolicyProfileDetails.PresencePolicy);

            List<SelectListItem> policyTeamsCallingPolicy = skypeUserPolicyDetail.TeamsCallingPolicyModel.Select(role => new SelectListItem { Text = role.PolicyName, Value = role.PolicyName }).ToList();
            policyTeamsCallingPolicy.Add(new SelectListItem { Text = "Global", Value = "" });

            ViewBag.policyTeamsCallingPolicy = new SelectList(policyTeamsCallingPolicy.DistinctBy(m => m.Text), "Value", "Text", skypePolicyProfileDetails.PresencePolicy);

            List<SelectListItem> policyMeetingBroadcastPolicy = skypeUserPolicyDetail.MeetingBroadcastPoliciesModel.Select(role => new SelectListItem { Text = role.PolicyName, Value = role.PolicyName }).ToList();
            policyMeetingBroadcastPolicy.Add(new SelectListItem { Text = "Global", Value = "" });

            ViewBag.policyMeetingBroadcastPolicy = new SelectList(policyMeetingBroadcastPolicy.DistinctBy(m => m.Text), "Value", "Text", skypePolicyProfileDetails.PresencePolicy);


            // The create view receives the loaded profile here instead of the defaults set in the
            // GET create action.
            return View("CreateSkypePolicyProfile", skypePolicyProfileDetails);
        }
        /// <summary>
        /// Deletes a profile by id; a failure shows the service body under the SkypePolicyProfile
        /// title, a success the SkypePolicyDeleted text under the Skype title.
        /// </summary>
        public ActionResult DeleteSkypePolicyProfile(int skypePolicyProfileId)
        {
            var response = _skypeServerServiceClient.DeleteSkypePolicyProfile(skypePolicyProfileId);
            if (!response.IsSuccessStatusCode)
                return Json(new { status = response.StatusCode, message = response.Content.ReadAsStringAsync().Result, title = GlobalResources.SkypePolicyProfile, isCustomMessage = true }, JsonRequestBehavior.AllowGet);

            return Json(new { status = response.StatusCode, message = string.Format(ResourceHelpers<ValidationMessageResources>.GeResources("SkypePolicyDeleted")), title = GlobalResources.Skype, isCustomMessage = true }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Assign Skype User Policies

        /// <summary>
        /// Renders the user policy assignment page with no model; its data comes from
        /// SkypeAssignUserPolicies.
        /// </summary>
        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.Detail)]
        public ActionResult AssignUserPolicies()
        {
            return View();
        }

        /// <summary>
        /// Builds the data for the user policy form. After resolving the user and loading the
        /// stored policies for the server role, a UserADUserId of 0 or less is treated as a user
        /// without a stored record, whose policies are filled from query-string flags as "Global"
        /// or "Custom". The reply's sections are set through a string indexer keyed by localized
        /// section names. Query keys read with ToString must be present, or the call throws
        /// NullReferenceException.
        /// </summary>
        public ActionResult SkypeAssignUserPolicies(string userName, int serverRoleId)
        {
            SkypeUserPoliciesModel result = null;
            ApiResponse<string> userDetail = GetUserNameWithDomain(userName);
            if (userDetail.CurrentItem != null)
            {
                // The resolved name and serverRoleId go to the service together, so stored
                // policies are per user and per server role.
                var userResponse = _skypeServerServiceClient.GetUsersSkypeUserPolicies(userDetail.CurrentItem, serverRoleId);
                if (!userResponse.IsSuccessStatusCode)
                    return Json(new { }, JsonRequestBehavior.AllowGet);
                else
                {
                    // The reply here is JSON deserialized into SkypeUserPoliciesListModel, unlike
                    // the pipe-delimited strings of the pool and line URI lookups.
                    var skypeUserPolicyDetail = userResponse.Content.ReadAsAsync<SkypeUserPoliciesListModel>().Result;
                    if (skypeUserPolicyDetail != null)
                    {
                        // isNewUser is reused below to choose, for each section, between the
                        // query-derived value and the stored one.
                        bool isNewUser = false;
                        if (skypeUserPolicyDetail.UserADUserId <= 0)
                        {
                            isNewUser = true;
                            // Each flag maps exactly "Global" to "Global" and anything else,
                            // including "global" or an empty string, to "Custom".
                            skypeUserPolicyDetail.ConferencingPolicy = Request.QueryString["conferencingPolicy"].ToString() == "Global" ? "Global" : "Custom";
                            skypeUserPolicyDetail.ExternalAccessPolicy = Request.QueryString["externalAccessPolicy"].ToString() == "Global" ? "Global" : "Custom";
                            skypeUserPolicyDetail.HostedVoicemailPolicy = Request.QueryString["hostedVoicemailPolicy"].ToString() == "Global" ? "Global" : "Custom";
                            skypeUserPolicyDetail.LocationPolicy = Request.QueryString["locationPolicy"].ToString() == "Global" ? "Global" : "Custom";
                            skypeUserPolicyDetail.MeetingConfiguration = Request.QueryString["meetingConfiguration"].ToString() == "Global" ? "Global" : "Custom";
                            skypeUserPolicyDetail.MobilityPolicy = Request.QueryString["mobilityPolicy"].ToString() == "Global" ? "Global" : "Custom";
                            skypeUserPolicyDetail.PINPolicy = Request.QueryString["pinPolicy"].ToString() == "Global" ? "Global" : "Custom";
                            skypeUserPolicyDetail.SoftPhoneClientDataPolicy = Request.QueryString["softPhoneClientDataPolicy"].ToString() == "Global" ? "Global" : "Custom";
                            // Archiving has three outcomes: "Global" or "[Global]" give Global,
                            // "[Global Restricted Policy]" is kept as is, and anything else gives
                            // Custom. These match the fixed texts that GetSkypeUserPoliciesDetail
                            // adds to the archiving list.
                            skypeUserPolicyDetail.ArchivingPolicy = Request.QueryString["archivingPolicy"].ToString() == "Global" || Request.QueryString["archivingPolicy"].ToString() == "[Global]" ? "Global" : (Request.QueryString["archivingPolicy"].ToString() == "[Global Restricted Policy]" ? "[Global Restricted Policy]" : "Custom");
                            skypeUserPolicyDetail.VoicePolicy = Request.QueryString["voicePolicy"].ToString() == "Global" ? "Global" : "Custom";
                            // Presence, channel, TeamsCallingPolicy and meeting broadcast read
                            // keys with a policy prefix, matching the expando names such as
                            // policyPresencePolicy. In the sections built below, a new user's
                            // archiving, presence and channel values become null rather than
                            // "Custom" when the flag is not Global.
                            skypeUserPolicyDetail.PresencePolicy = Request.QueryString["policyPresencePolicy"].ToString() == "Global" ? "Global" : "Custom";
                            skypeUserPolicyDetail.ChannelConferencingCallPolicy = Request.QueryString["policyChannel"].ToString() == "Global" ? "Global" : "Custom";
                            skypeUserPolicyDetail.TeamsCallingPolicy = Request.QueryString["policyTeamsCallingPolicy"].ToString() == "Global" ? "Global" : "Custom";
                            skypeUserPolicyDetail.MeetingBroadcastPolicy = Request.QueryString["policyMeetingBroadcastPolicy"].ToString() == "Global" ? "Global" : "Custom";

                        }
                        // Set for stored and new users alike, overriding the role the service
                        // returned; int.Parse throws if ddlServerTarget is missing or not a
                        // number.
                        skypeUserPolicyDetail.ServerRoleId = int.Parse(Request.QueryString["ddlServerTarget"]);
                        // SkypeUserPoliciesListModel carries the whole record. The indexed
                        // sections pair one policy value with its Global* counterpart from the
                        // query; a stored user keeps the stored value. e.g. a new user with
                        // externalAccessPolicy=Custom gives Custom and Custom; a stored user
                        // holding Gold with query Global gives Gold and Global. The conferencing
                        // section goes through MergeUserPolicies with the query's contact fields,
                        // where registrarPool is read without ToString and may be null.
                        result = new SkypeUserPoliciesModel()
                        {
                            SkypeUserPoliciesListModel = skypeUserPolicyDetail,
                            [GlobalResources.ConferencingPolicies] = MergeUserPolicies(
                                    MergeUserPolicies(
                                        new SkypeUserPoliciesListModel { Title = Request.QueryString["title"].ToString(), Department = Request.QueryString["department"].ToString(), City = Request.QueryString["city"].ToString(), Country = Request.QueryString["country"].ToString(), UserSipAddress = Request.QueryString["userSipAddress"].ToString(), RegistrarPool = Request.QueryString["registrarPool"], },
                                        skypeUserPolicyDetail
                                    ),
                                    new SkypeUserPoliciesListModel
                                    {
                                        ConferencingPolicy = isNewUser ? Request.QueryString["conferencingPolicy"].ToString() == "Global" ? "Global" : "Custom" : skypeUserPolicyDetail.ConferencingPolicy,
                                        GlobalConferencingPolicy = Request.QueryString["conferencingPolicy"].ToString() == "Global" ? "Global" : "Custom"
                                    }
                            ),
                            [GlobalResources.ExternalAccessPolicies] = new SkypeUserPoliciesListModel
                            {
                                ExternalAccessPolicy = isNewUser ? Request.QueryString["externalAccessPolicy"].ToString() == "Global" ? "Global" : "Custom" : skypeUserPolicyDetail.ExternalAccessPolicy,
                                GlobalExternalAccessPolicy = Request.QueryString["externalAccessPolicy"].ToString() == "Global" ? "Global" : "Custom"
                            },
                            [GlobalResources.HostedVoiceMailPolicies] = new SkypeUserPoliciesListModel
                            {
                                HostedVoicemailPolicy = isNewUser ? Request.QueryString["hostedVoicemailPolicy"].ToString() == "Global" ? "Global" : "Custom" : skypeUserPolicyDetail.HostedVoicemailPolicy,
                                GlobalHostedVoicemailPolicy = Request.QueryString["hostedVoicemailPolicy"].ToString() == "Global" ? "Global" : "Custom"
                            },
                            [GlobalResources.LocationPolicies] = new SkypeUserPoliciesListModel
                            {
                                LocationPolicy = isNewUser ? Request.QueryString["locationPolicy"].ToString() == "Global" ? "Global" : "Custom" : skypeUserPolicyDetail.LocationPolicy,
                                GlobalLocationPolicy = Request.QueryString["locationPolicy"].ToString() == "Global" ? "Global" : "Custom"
                            },
                            [GlobalResources.MeetingConfigurationPolicies] = new SkypeUserPoliciesListModel
                            {
                                MeetingConfiguration = isNewUser ? Request.QueryString["meetingConfiguration"].ToString() == "Global" ? "Global" : "Custom" : skypeUserPolicyDetail.MeetingConfiguration,
                                GlobalMeetingConfiguration = Request.QueryString["meetingConfiguration"].ToString() == "Global" ? "Global" : "Custom"
                            },
                            [GlobalResources.MobilityPolicies] = new SkypeUserPoliciesListModel
                            {
                                MobilityPolicy = isNewUser ? Request.QueryString["mobilityPolicy"].ToString() == "Global" ? "Global" : "Custom" : skypeUserPolicyDetail.MobilityPolicy,
                                GlobalMobilityPolicy = Request.QueryString["mobilityPolicy"].ToString() == "Global" ? "Global" : "Custom"
                            },
                            [GlobalResources.PinPolicies] = new SkypeUserPoliciesListModel
                            {
                                PINPolicy = isNewUser ? Request.QueryString["pinPolicy"].ToString() == "Global" ? "Global" : "Custom" : skypeUserPolicyDetail.PINPolicy,
                                GlobalPINPolicy = Request.QueryString["pinPolicy"].ToString() == "Global" ? "Global" : "Custom"
                            },
                            [GlobalResources.SoftPhoneClientDataPolicies] = new SkypeUserPoliciesListModel
                            {
                                SoftPhoneClientDataPolicy = isNewUser ? Request.QueryString["softPhoneClientDataPolicy"].ToString() == "Global" ? "Global" : "Custom" : skypeUserPolicyDetail.SoftPhoneClientDataPolicy,
                                GlobalSoftPhoneClientDataPolicy = Request.QueryString["softPhoneClientDataPolicy"].ToString() == "Global" ? "Global" : "Custom",
                            },
                            [GlobalResources.ArchivingPolicies] = new SkypeUserPoliciesListModel
                            {
                                ArchivingPolicy = isNewUser ? (Request.QueryString["archivingPolicy"].ToString() == "Global" || Request.QueryString["archivingPolicy"].ToString() == "[Global]" ? "Global" : null) : skypeUserPolicyDetail.ArchivingPolicy,
                                GlobalArchivingPolicy = Request.QueryString["archivingPolicy"].ToString() == "Global" || Request.QueryString["archivingPolicy"].ToString() == "[Global]" ? "Global" : null
                            },
                            [GlobalResources.VoiceRoutingPolicies] = new SkypeUserPoliciesListModel
                            {
                                VoicePolicy = isNewUser ? Request.QueryString["voicePolicy"].ToString() == "Global" ? "Global" : "Custom" : skypeUserPolicyDetail.VoicePolicy,
                                GlobalVoicePolicy = Request.QueryString["voicePolicy"].ToString() == "Global" ? "Global" : "Custom",
                            },
                            [GlobalResources.PresencePolicies] = new SkypeUserPoliciesListModel
                            {
                                PresencePolicy = isNewUser ? Request.QueryString["policyPresencePolicy"].ToString() == "Global" ? "Global" : null : skypeUserPolicyDetail.PresencePolicy,
                                GlobalPresencePolicy = Request.QueryString["policyPresencePolicy"].ToString() == "Global" ? "Global" : "Custom"
                            },
                            [GlobalResources.ChannelConferencingCallPolicies] = new SkypeUserPoliciesListModel
                            {
                                ChannelConferencingCallPolicy = isNewUser ? Request.QueryString["policyChannel"].ToString() == "Global" ? "Global" : null : skypeUserPolicyDetail.ChannelConferencingCallPolicy,
                                GlobalChannelConferencingCallPolicy = Request.QueryString["policyChannel"].ToString() == "Global" ? "Global" : "Custom"
                            },
                            [GlobalResources.MeetingBroadcastPolicies] = new SkypeUserPoliciesListModel
                            {
                                MeetingBroadcastPolicy = isNewUser ? Request.QueryString["policyMeetingBroadcastPolicy"].ToString() == "Global" ? "Global" : "Custom" : skypeUserPolicyDetail.MeetingBroadcastPolicy,
                                GlobalMeetingBroadcastPolicy = Request.QueryString["policyMeetingBroadcastPolicy"].ToString() == "Global" ? "Global" : "Custom"
                            },
                            [GlobalResources.TeamsCallingPolicies] = new SkypeUserPoliciesListModel
                            {
                                TeamsCallingPolicy = isNewUser ? Request.QueryString["policyTeamsCallingPolicy"].ToString() == "Global" ? "Global" : "Custom" : skypeUserPolicyDetail.TeamsCallingPolicy,
                                GlobalTeamsCallingPolicy = Request.QueryString["policyTeamsCallingPolicy"].ToString() == "Global" ? "Global" : "Custom"
                            }
                        };
                    }
                }
            }
            else
                return Json(new { }, JsonRequestBehavior.AllowGet);
            // result stays null when the body deserializes to null, and the JsonResult then writes
            // no body.
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        private bool IsPolicyAssignmentValid()
        {
            return true;
        }

        /// <summary>
        /// Sends the posted policies with the chosen policy profile names attached and picks the
        /// message from the reply. A body equal to "Applied policy profile permissions only." leads
        /// to the SkypeApplyPolicyProfilesText message whatever the status. Otherwise a failure
        /// shows the body, or the reason phrase when the body is empty, and a success shows
        /// ExchangeNewOrUpdateText with the user name. Every reply has redirect false and an empty
        /// redirecturl.
        /// </summary>
        [HttpPost]
        public ActionResult SaveSkypeAssignUserPolicies(SkypeUserPoliciesModel skypeUserPolicies, string[] selectedPolicyProfile = null)
        {
            if (ModelState.IsValid)
            {
                // selectedPolicyProfile is null when none were chosen; it is copied onto the list
                // model so it travels in the same request as the policies.
                skypeUserPolicies.SkypeUserPoliciesListModel.SelectedPolicyProfiles = selectedPolicyProfile;
                // Only the inner SkypeUserPoliciesListModel is sent; the indexed sections of the
                // posted model stay behind.
                var response = _skypeServerServiceClient.AssignedSkypeUserPolicies2User(skypeUserPolicies.SkypeUserPoliciesListModel);
                // The body is read before the status is checked because its text decides the
                // branch.
                String responseContent = response.Content.ReadAsStringAsync().Result;

                // The comparison is exact and case-sensitive, so any change in the service's
                // wording moves that reply into the ordinary branches below.
                if (responseContent != "Applied policy profile permissions only.")
                {
                    // e.g. status 400 with body "Denied" shows Denied, while status 400 with an
                    // empty body shows the reason phrase such as Bad Request.
                    if (!response.IsSuccessStatusCode)
                        return Json(new
                        {
                            execute = "Custom",
                            message = responseContent.Length > 0 ? responseContent : response.ReasonPhrase,
                            redirecturl = "",
                            redirect = false
                        }, JsonRequestBehavior.AllowGet);
                    else
                        return Json(new
                        {
                            execute = "Custom",
                            message = string.Format(ResourceHelpers<ValidationMessageResources>.GeResources("ExchangeNewOrUpdateText"), skypeUserPolicies.SkypeUserPoliciesListModel.Name),
                            redirecturl = "",
                            redirect = false
                        }, JsonRequestBehavior.AllowGet);
                }
                else
                {
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(ResourceHelpers<ValidationMessageResources>.GeResources("SkypeApplyPolicyProfilesText"), skypeUserPolicies.SkypeUserPoliciesListModel.Name),
                        redirecturl = "",
                        redirect = false
                    }, JsonRequestBehavior.AllowGet);
                }

            }
            // Reached only when binding failed; the view receives the inner list model, not the
            // whole posted model.
            return View(skypeUserPolicies.SkypeUserPoliciesListModel);
        }

        #endregion

        #region Skype Xmpp Federated Partners

        /// <summary>
        /// List page for XMPP federated partners; permissions go to ViewBag.UserResources.
        /// </summary>
        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.List)]
        public ActionResult ManageXmppFederatedPartnersIndex()
        {
            //Get User permissions and pass the result in view.
            PermissionModel result = GetUserPermissions();

            //pass result into view bag which we will be used on view side.
            ViewBag.UserResources = result;
            return View();
        }

        /// <summary>
        /// Lists the XMPP federated partners of one server role as the first grid page. The service
        /// receives only serverRoleId, so neither filtering nor paging is applied on the server
        /// side for this list.
        /// </summary>
        public ActionResult ListXmppFederatedPartners(int serverRoleId)
        {
            string searchString = Request.Params["filter[filters][0][value]"];
            MvcGridResult gridResult = null;
            var skypeXmppFederatedPartnersListModel = new List<SkypeXmppFederatedPartnersModel>();
            // Called without a search model, as in the other first-page lists.
            ModeratorGridBinderDefaults<SkypeXmppFederatedPartnersModel>();

            var response = _skypeServerServiceClient.GetSkypeXmppFederatedPartnersList(serverRoleId);
            if (!response.IsSuccessStatusCode)
                return PartialView("~/Views/Shared/Grid/_Grid.cshtml", new List<SkypeXmppFederatedPartnersModel>().ToDataSourceResult(Constants.GridPageSize, 0));

            // The body is read once as a string to test for blank content; the read buffers it, so
            // the wrapper below can read it again.
            if (!string.IsNullOrWhiteSpace(response.Content.ReadAsStringAsync().Result))
            {
                var skypeXmppFederatedPartnersModelResponse = new ApiResponse<SkypeXmppFederatedPartnersModel>(response);
                skypeXmppFederatedPartnersListModel = skypeXmppFederatedPartnersModelResponse.Collection;
                // Skip 0 and Constants.GridPageSize shape the first page, with the service Total
                // passed as the count.
                gridResult = skypeXmppFederatedPartnersListModel.ToDataSourceResult(Constants.GridPageSize, 0, total: skypeXmppFederatedPartnersModelResponse.Total);
            }
            return PartialView("~/Views/Shared/Grid/_Grid.cshtml", gridResult);
        }

        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.Detail)]
        [HttpGet]
        public ActionResult CreateXmppFederatedPartners()
        {
            // A blank model for the create form, which EditXmppFederatedPartners reuses.
            SkypeXmppFederatedPartnersModel model = new SkypeXmppFederatedPartnersModel();
            return View(model);
        }

        /// <summary>
        /// Creates one partner record per entry of additionalDomains, each copying ServerRoleId,
        /// AccessProxyFqdn and Enabled from the form, and sends them all in one call;
        /// model.DomainName itself is not part of the records. With no additional domains, or an
        /// invalid model, the form is shown again.
        /// </summary>
        [HttpPost]
        public ActionResult CreateXmppFederatedPartners(SkypeXmppFederatedPartnersModel model, IEnumerable<string> additionalDomains)
        {
            if (ModelState.IsValid)
            {
                // A null or empty sequence skips the service call and falls through to
                // View(model).
                if (additionalDomains != null && additionalDomains.Count() > 0)
                {
                    List<SkypeXmppFederatedPartnersModel> skypeXmppFederatedPartners = new List<SkypeXmppFederatedPartnersModel>();
                    foreach (var item in additionalDomains)
                    {
                        // e.g. domains d1 and d2 with proxy p give two records, (p, d1) and (p,
                        // d2), sharing the same role and Enabled value.
                        skypeXmppFederatedPartners.Add(new SkypeXmppFederatedPartnersModel
                        {
                            ServerRoleId = model.ServerRoleId,
                            AccessProxyFqdn = model.AccessProxyFqdn,
                            DomainName = item,
                            Enabled = model.Enabled,
                        });
                    }

                    // The whole list goes in one request, so the reply covers all domains at once.
                    var response = _skypeServerServiceClient.CreateSkypeXmppFederatedPartners(skypeXmppFederatedPartners);
                    if (!response.IsSuccessStatusCode)
                        return Json(new
                        {
                            execute = "Custom",
                            message = string.Format(response.ReasonPhrase, "SkypeXmppFederatedPartners"),
                            redirecturl = Url.Action("ManageXmppFederatedPartnersIndex", "SkypeServer")
                        }, JsonRequestBehavior.AllowGet);
                    else
                        return Json(new
                        {
                            execute = "Custom",
                            message = string.Format(ResourceHelpers<ValidationMessageResources>.GeResources("NewRecordAdded"), GlobalResources.SkypePolicyProfile),
                            redirecturl = Url.Action("ManageXmppFederatedPartnersIndex", "SkypeServer")
                        }, JsonRequestBehavior.AllowGet);
                }

            }
            // Also reached when the model was valid but no additional domains were posted.
            return View(model);
        }

        /// <summary>
        /// Loads one partner for editing: fetches the grid list of the server role, takes the entry
        /// whose DisplayName equals domainName, and replaces its Domains with the second pipe
        /// segment. e.g. Domains "a|b|c" becomes "b". domainName has to match an entry and Domains
        /// has to contain a pipe for these steps to run.
        /// </summary>
        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.Detail)]
        public ActionResult EditXmppFederatedPartners(int serverRoleId, string domainName)
        {
            // The grid list is fetched, and the one partner is picked from it below by
            // DisplayName.
            var response = _skypeServerServiceClient.GetSkypeXmppFederatedPartnersForGrid(serverRoleId);
            SkypeXmppFederatedPartnersForGridModel skypeXmppFederatedPartnersdetails = null;
            if (!response.IsSuccessStatusCode)
                return Json("[\"Error gathering XmppFederatedPartners\"]", JsonRequestBehavior.AllowGet);

            if (response.Content != null)
            {
                SkypeXmppFederatedPartnersForGridModelResponse skypeXmppFederatedPartnersRes = response.Content.ReadAsAsync<SkypeXmppFederatedPartnersForGridModelResponse>().Result;

                // With an empty collection the details stay null and the view receives a null
                // model.
                if (skypeXmppFederatedPartnersRes.Collection.Count > 0)
                {
                    skypeXmppFederatedPartnersdetails = skypeXmppFederatedPartnersRes.Collection.Where(x => x.DisplayName == domainName).FirstOrDefault();
                    // Index 1 is the segment after the first pipe; the rest of the value is
                    // dropped from the model the view receives.
                    skypeXmppFederatedPartnersdetails.Domains = skypeXmppFederatedPartnersdetails.Domains.Split('|')[1];
                }
            }
            // Reuses the create view, filled with the loaded partner.
            return View("CreateXmppFederatedPartners", skypeXmppFederatedPartnersdetails);
        }

        /// <summary>
        /// Sends one partner record built from the four posted fields ServerRoleId,
        /// AccessProxyFqdn, DomainName and Enabled; an invalid model shows the form again.
        /// </summary>
        [HttpPost]
        public ActionResult EditXmppFederatedPartners(SkypeXmppFederatedPartnersModel model, IEnumerable<string> additionalDomains)
        {
            if (ModelState.IsValid)
            {
                SkypeXmppFederatedPartnersModel skypeXmppFederatedPartners = new SkypeXmppFederatedPartnersModel
                {
                    ServerRoleId = model.ServerRoleId,
                    AccessProxyFqdn = model.AccessProxyFqdn,
                    DomainName = model.DomainName,
                    Enabled = model.Enabled,
                };

                // The success reply uses the NewRecordAdded text, the same as creation, and both
                // replies point back to the partners index.
                var response = _skypeServerServiceClient.EditSkypeXmppFederatedPartners(skypeXmppFederatedPartners);
                if (!response.IsSuccessStatusCode)
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(response.ReasonPhrase, "SkypeXmppFederatedPartners"),
                        redirecturl = Url.Action("ManageXmppFederatedPartnersIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
                else
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(ResourceHelpers<ValidationMessageResources>.GeResources("NewRecordAdded"), GlobalResources.SkypePolicyProfile),
                        redirecturl = Url.Action("ManageXmppFederatedPartnersIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
            }
            return View(model);
        }

        /// <summary>
        /// Deletes one partner by server role and domain name; the failure shows the service body
        /// and the success the SkypePolicyDeleted text under the Skype title.
        /// </summary>
        public ActionResult DeleteXmppFederatedPartners(int serverRoleId, string domainName)
        {
            var response = _skypeServerServiceClient.DeleteSkypeXmppFederatedPartners(serverRoleId, domainName);
            if (!response.IsSuccessStatusCode)
                return Json(new { status = response.StatusCode, message = response.Content.ReadAsStringAsync().Result, title = GlobalResources.SkypePolicyProfile, isCustomMessage = true }, JsonRequestBehavior.AllowGet);

            return Json(new { status = response.StatusCode, message = string.Format(ResourceHelpers<ValidationMessageResources>.GeResources("SkypePolicyDeleted")), title = GlobalResources.Skype, isCustomMessage = true }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Skype User Policies
        /// <summary>
        /// Renders the user policies page with an empty SkypeUserPoliciesModel.
        /// </summary>
        [HttpGet]
        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.Detail)]
        public ActionResult SkypeUserPoliciesIndex()
        {
            SkypeUserPoliciesModel model = new SkypeUserPoliciesModel();
            return View(model);
        }

        private static MenuItemsModel CreateMenuItems()
        {
            return new MenuItemsModel();
        }
        #endregion

        #region Manage Dial Plan Policies
        /// <summary>
        /// List page for dial plan policies; permissions go to ViewBag.UserResources.
        /// </summary>
        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.List)]
        public ActionResult ManageSkypeDialPlanPoliciesIndex()
        {
            //Get User permissions and pass the result in view.
            PermissionModel result = GetUserPermissions();

            //pass result into view bag which we will be used on view side.
            ViewBag.UserResources = result;
            return View();
        }

        /// <summary>
        /// Lists dial plans of one server role with their details as the first grid page.
        /// GetPSTNUsage reads the same detail call for its normalization rules.
        /// </summary>
        public ActionResult ListSkypeDialPlanPolicies(int serverRoleId)
        {
            string searchString = Request.Params["filter[filters][0][value]"];
            MvcGridResult gridResult = null;
            var skypeDialPlanPolicyDetailListModel = new List<SkypeDialPlanPolicyDetailModel>();
            ModeratorGridBinderDefaults<SkypeDialPlanPolicyDetailModel>();

            // Only serverRoleId is sent, so the whole list comes back and the grid helper shapes
            // its first page.
            var response = _skypeServerServiceClient.GetSkypeDialPlanPolicyListWithDetail(serverRoleId);
            if (!response.IsSuccessStatusCode)
                return PartialView("~/Views/Shared/Grid/_Grid.cshtml", new List<SkypeDialPlanPolicyDetailModel>().ToDataSourceResult(Constants.GridPageSize, 0));

            if (!string.IsNullOrWhiteSpace(response.Content.ReadAsStringAsync().Result))
            {
                var skypeDialPlanPolicyModelResponse = new ApiResponse<SkypeDialPlanPolicyDetailModel>(response);
                skypeDialPlanPolicyDetailListModel = skypeDialPlanPolicyModelResponse.Collection;
                gridResult = skypeDialPlanPolicyDetailListModel.ToDataSourceResult(Constants.GridPageSize, 0, total: skypeDialPlanPolicyModelResponse.Total);
            }
            return PartialView("~/Views/Shared/Grid/_Grid.cshtml", gridResult);
        }

        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.Detail)]
        [HttpGet]
        public ActionResult CreateSkypeDialPlanPolicy()
        {
            // The four text fields start as empty strings rather than null, so the form opens with
            // blank inputs holding defined values.
            SkypeDialPlanPolicyModel model = new SkypeDialPlanPolicyModel
            {
                SimpleName = string.Empty,
                Description = string.Empty,
                DisplayName = string.Empty,
                ExternalAccessPrefix = string.Empty
            };
            return View(model);
        }

        /// <summary>
        /// Creates a dial plan from the bound model; failure formats the reason phrase with
        /// "DialPlanPolicies", success shows NewRecordAdded for dial plan policies.
        /// </summary>
        [HttpPost]
        public ActionResult CreateSkypeDialPlanPolicy(SkypeDialPlanPolicyModel model)
        {
            if (ModelState.IsValid)
            {
                var response = _skypeServerServiceClient.CreateSkypeDialPlanPolicy(model);
                if (!response.IsSuccessStatusCode)
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(response.ReasonPhrase, "DialPlanPolicies"),
                        redirecturl = Url.Action("ManageSkypeDialPlanPoliciesIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
                else
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(ResourceHelpers<ValidationMessageResources>.GeResources("NewRecordAdded"), GlobalResources.DialPlanPolicies),
                        redirecturl = Url.Action("ManageSkypeDialPlanPoliciesIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
            }
            return View(model);
        }

        /// <summary>
        /// Edit loads the plain list from GetSkypeDialPlanPolicyList, not the detail list used by
        /// the grid, and picks the plan by PolicyName; no match gives the create view a null model.
        /// </summary>
        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.Detail)]
        public ActionResult EditSkypeDialPlanPolicy(int serverRoleId, string policyName)
        {
            var response = _skypeServerServiceClient.GetSkypeDialPlanPolicyList(serverRoleId);
            SkypeDialPlanPolicyModel skypeDialPlanPolicydetails = null;
            // A failure answers with a JSON error string even though the action otherwise renders
            // a page.
            if (!response.IsSuccessStatusCode)
                return Json("[\"Error gathering Skype DialPlan Policies\"]", JsonRequestBehavior.AllowGet);

            if (response.Content != null)
            {
                Models.Skype.SkypeDialPlanPolicyResponse skypeDialPlanPolicyRes = response.Content.ReadAsAsync<Models.Skype.SkypeDialPlanPolicyResponse>().Result;

                if (skypeDialPlanPolicyRes.Collection.Count > 0)
                    skypeDialPlanPolicydetails = skypeDialPlanPolicyRes.Collection.Where(x => x.PolicyName == policyName).FirstOrDefault();
            }
            return View("CreateSkypeDialPlanPolicy", skypeDialPlanPolicydetails);
        }

        /// <summary>
        /// The normalization rules are bound separately from the model and passed beside it in the
        /// same call.
        /// </summary>
        [HttpPost]
        public ActionResult EditSkypeDialPlanPolicy(SkypeDialPlanPolicyModel model, IEnumerable<NormalizationRulesModel> normalizationRules)
        {
            if (ModelState.IsValid)
            {
                var response = _skypeServerServiceClient.EditSkypeDialPlanPolicy(model, normalizationRules);
                if (!response.IsSuccessStatusCode)
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(response.ReasonPhrase, "DialPlanPolicies"),
                        redirecturl = Url.Action("ManageSkypeDialPlanPoliciesIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
                else
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(ResourceHelpers<ValidationMessageResources>.GeResources("NewRecordAdded"), GlobalResources.DialPlanPolicies),
                        redirecturl = Url.Action("ManageSkypeDialPlanPoliciesIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
            }
            return View(model);
        }

        /// <summary>
        /// Deletes a dial plan by server role and name; failure shows the body under the
        /// SkypeDialPlanPolicy title.
        /// </summary>
        public ActionResult DeleteSkypeDialPlanPolicy(int serverRoleId, string policyName)
        {
            var response = _skypeServerServiceClient.DeleteSkypeDialPlanPolicy(serverRoleId, policyName);
            if (!response.IsSuccessStatusCode)
                return Json(new { status = response.StatusCode, message = response.Content.ReadAsStringAsync().Result, title = GlobalResources.SkypeDialPlanPolicy, isCustomMessage = true }, JsonRequestBehavior.AllowGet);

            return Json(new { status = response.StatusCode, message = string.Format(ResourceHelpers<ValidationMessageResources>.GeResources("SkypePolicyDeleted")), title = GlobalResources.Skype, isCustomMessage = true }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Manage Voice Policies 
        /// <summary>
        /// List page for voice policies; permissions go to ViewBag.UserResources.
        /// </summary>
        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.List)]
        public ActionResult ManageSkypeVoicePoliciesIndex()
        {
            //Get User permissions and pass the result in view.
            PermissionModel result = GetUserPermissions();

            //pass result into view bag which we will be used on view side.
            ViewBag.UserResources = result;
            return View();
        }

        /// <summary>
        /// Lists voice policies of one server role through the grid-bound call, as the first page
        /// of Constants.GridPageSize rows.
        /// </summary>
        public ActionResult ListSkypeVoicePolicies(int serverRoleId)
        {
            string searchString = Request.Params["filter[filters][0][value]"];
            MvcGridResult gridResult = null;
            var skypeVoicePoliciesListModel = new List<SkypeVoicePoliciesModel>();
            ModeratorGridBinderDefaults<SkypeVoicePoliciesModel>();

            var response = _skypeServerServiceClient.GetSkypeVoicePoliciesListWithGridBind(serverRoleId);
            if (!response.IsSuccessStatusCode)
                return PartialView("~/Views/Shared/Grid/_Grid.cshtml", new List<SkypeVoicePoliciesModel>().ToDataSourceResult(Constants.GridPageSize, 0));

            if (!string.IsNullOrWhiteSpace(response.Content.ReadAsStringAsync().Result))
            {
                var skypeVoicePoliciesModelResponse = new ApiResponse<SkypeVoicePoliciesModel>(response);
                skypeVoicePoliciesListModel = skypeVoicePoliciesModelResponse.Collection;
                gridResult = skypeVoicePoliciesListModel.ToDataSourceResult(Constants.GridPageSize, 0, total: skypeVoicePoliciesModelResponse.Total);
            }
            return PartialView("~/Views/Shared/Grid/_Grid.cshtml", gridResult);
        }

        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.Detail)]
        [HttpGet]
        public ActionResult CreateSkypeVoicePolicy()
        {
            // Opens the create form with ServerRoleId 0 and all other fields at their defaults.
            return View(new VoicePolicyModel { ServerRoleId = 0 });
        }
        /// <summary>
        /// Returns the voice policy names that can serve as PSTN usages for policyName; when type
        /// is "PSTN" it also puts that policy's Pstn values into ViewBag.pstnUsage. In edit mode
        /// every name is returned; otherwise names already in the PstnUsages of the policy named
        /// policyName are left out. e.g. names Local, Intl and LD with policy Local holding Intl:
        /// create mode gives Local and LD, edit mode gives all three.
        /// </summary>
        [HttpGet]
        public ActionResult ListPstnUsage(int serverRoleId, string type, bool isEdit = false, string policyName = "")
        {
            Common.ApiResponse<VoicePolicyModel> skypeVoicePolicyRes = new Common.ApiResponse<VoicePolicyModel>();
            // The plain voice list is used here, not the grid-bound call of
            // ListSkypeVoicePolicies.
            var response = _skypeServerServiceClient.GetSkypeVoicePoliciesList(serverRoleId);
            if (!response.IsSuccessStatusCode)
                return Json("[\"Error gathering Skype Voice PSTN Usage\"]", JsonRequestBehavior.AllowGet);

            if (response.Content != null)
                skypeVoicePolicyRes = response.Content.ReadAsAsync<Common.ApiResponse<VoicePolicyModel>>().Result;

            // type is compared case-sensitively; any other value skips the ViewBag list entirely.
            if (type == "PSTN")
            {
                // Takes the first policy named policyName with a non-empty Pstn; if none exists,
                // ?? substitutes an empty array and the list is empty.
                if (skypeVoicePolicyRes.Collection.Count > 0)
                    ViewBag.pstnUsage = new SelectList((skypeVoicePolicyRes.Collection.Where(x => x.PolicyName == policyName && x.Pstn.Length > 0).FirstOrDefault()?.Pstn ?? new string[0]).Select(role => new SelectListItem { Value = role, Text = role }).Distinct(), "Value", "Text", "");
                else
                    ViewBag.pstnUsage = new SelectList("");
            }

            // Built from SelectListItems, so "Value" and "Text" name the items' own properties.
            SelectList allVoicePolicies = new SelectList(skypeVoicePolicyRes.Collection.Select(role => new SelectListItem { Text = role.PolicyName, Value = role.PolicyName }).ToList(), "Value", "Text", null);
            ViewBag.allVoicePolicies = allVoicePolicies;
            List<string> therest = new List<string>();
            // Edit mode keeps every name, including names already used by the policy.
            if (isEdit)
            {
                therest = allVoicePolicies.Select(x => x.Text).ToList();
            }
            else
            {
                foreach (string item in allVoicePolicies.Select(x => x.Text).ToList())
                {
                    // If no policy is named policyName, Where yields nothing, Any is false and
                    // every name is kept.
                    if (!skypeVoicePolicyRes.Collection.Where(x => x.PolicyName == policyName).Any(x => x.PstnUsages.Contains(item)))
                    {
                        therest.Add(item);
                    }
                }
            }

            // Only names are returned; the select lists placed in ViewBag are not part of the
            // JSON.
            return Json(therest, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Creates a voice policy. selectedCustom becomes a semicolon-joined PstnUsage, except that
        /// an entry equal to "custom" in any case empties it; selectedPstn goes to the service as
        /// its own argument. e.g. [Local, Intl] gives "Local;Intl" with PstnLustomPlace false;
        /// [Local, Custom] gives "" with false; null gives null with true.
        /// </summary>
        [HttpPost]
        public ActionResult CreateSkypeVoicePolicy(VoicePolicyModel model, string[] selectedPstn = null, string[] selectedCustom = null)
        {
            // ToUpper uses the current culture; comparing with "CUSTOM" matches Custom, custom and
            // CUSTOM alike.
            if (selectedCustom != null)
                selectedCustom = selectedCustom.Any(x => x.ToUpper() == "CUSTOM") ?
                    new string[0] :
                    selectedCustom;

            model.PstnUsage = selectedCustom != null ? string.Join(";", selectedCustom) : null;
            // PstnLustomPlace is true only when no selectedCustom array was posted at all.
            model.PstnLustomPlace = selectedCustom != null ? false : true;

            var response = _skypeServerServiceClient.CreateSkypeVoicePolicy(model, selectedPstn);
            if (!response.IsSuccessStatusCode)
                return Json(new
                {
                    execute = "Custom",
                    message = string.Format(response.ReasonPhrase, "VoicePolicies"),
                    redirecturl = Url.Action("ManageSkypeVoicePoliciesIndex", "SkypeServer")
                }, JsonRequestBehavior.AllowGet);
            else
                return Json(new
                {
                    execute = "Custom",
                    message = string.Format(ResourceHelpers<ValidationMessageResources>.GeResources("NewRecordAdded"), GlobalResources.VoicePolicy),
                    redirecturl = Url.Action("ManageSkypeVoicePoliciesIndex", "SkypeServer")
                }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Loads a voice policy by name for the create view and preselects the first of its Pstn
        /// values. The named policy is expected to be in the list, since its Pstn array is read
        /// right after the lookup.
        /// </summary>
        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.Detail)]
        public ActionResult EditSkypeVoicePolicy(int serverRoleId, string policyName)
        {
            // The same plain list as ListPstnUsage, so the edit page and the usage list see the
            // same policies.
            var response = _skypeServerServiceClient.GetSkypeVoicePoliciesList(serverRoleId);
            VoicePolicyModel skypeVoicePolicied = null;
            if (!response.IsSuccessStatusCode)
                return Json("[\"Error gathering Skype Voice Policies\"]", JsonRequestBehavior.AllowGet);

            if (response.Content != null)
            {
                Common.ApiResponse<VoicePolicyModel> skypeVoicePolicyRes = response.Content.ReadAsAsync<Common.ApiResponse<VoicePolicyModel>>().Result;

                if (skypeVoicePolicyRes.Collection.Count > 0)
                    skypeVoicePolicied = skypeVoicePolicyRes.Collection.Where(x => x.PolicyName == policyName).FirstOrDefault();
                // e.g. Pstn [Local, Intl] preselects Local; an empty array preselects the empty
                // string.
                string pstnUsage = skypeVoicePolicied.Pstn.Length > 0 ? skypeVoicePolicied.Pstn[0] : "";
                ViewBag.pstnUsage = new SelectList(skypeVoicePolicied.Pstn.Select(role => new SelectListItem { Value = role, Text = role }), "Value", "Text", pstnUsage);
            }


            // The create view receives the found policy, together with ViewBag.pstnUsage.
            return View("CreateSkypeVoicePolicy", skypeVoicePolicied);
        }
        /// <summary>
        /// Edit appends the custom usages to the posted PstnUsage instead of replacing it. e.g.
        /// PstnUsage "Local" with selectedCustom [Intl, LD] gives "Local;Intl;LD"; a null PstnUsage
        /// gives "Intl;LD"; no selectedCustom leaves PstnUsage as posted.
        /// </summary>
        [HttpPost]
        public ActionResult EditSkypeVoicePolicy(VoicePolicyModel model, string[] selectedPstn = null, string[] selectedCustom = null)
        {
            // As in creation, an entry equal to "custom" in any case empties the whole array
            // before it is joined.
            if (selectedCustom != null)
                selectedCustom = selectedCustom.Any(x => x.ToUpper() == "CUSTOM") ? new string[0] : selectedCustom;

            if (selectedCustom != null)
            {
                if (model.PstnUsage == null)
                    model.PstnUsage = string.Join(";", selectedCustom);
                else
                    model.PstnUsage = model.PstnUsage + ";" + string.Join(";", selectedCustom);
            }
            // selectedPstn is passed next to the model, as in creation.
            var response = _skypeServerServiceClient.EditSkypeVoicePolicy(model, selectedPstn);
            if (!response.IsSuccessStatusCode)
                return Json(new
                {
                    execute = "Custom",
                    message = string.Format(response.ReasonPhrase, "VoicePolicies"),
                    redirecturl = Url.Action("ManageSkypeVoicePoliciesIndex", "SkypeServer")
                }, JsonRequestBehavior.AllowGet);
            else
                return Json(new
                {
                    execute = "Custom",
                    message = string.Format(ResourceHelpers<ValidationMessageResources>.GeResources("NewRecordAdded"), GlobalResources.VoicePolicy),
                    redirecturl = Url.Action("ManageSkypeVoicePoliciesIndex", "SkypeServer")
                }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Deletes a voice policy by server role and name; failure shows the body under the
        /// SkypeVoicePolicy title.
        /// </summary>
        public ActionResult DeleteSkypeVoicePolicy(int serverRoleId, string policyName)
        {
            var response = _skypeServerServiceClient.DeleteSkypeVoicePolicy(serverRoleId, policyName);
            if (!response.IsSuccessStatusCode)
                return Json(new { status = response.StatusCode, message = response.Content.ReadAsStringAsync().Result, title = GlobalResources.SkypeVoicePolicy, isCustomMessage = true }, JsonRequestBehavior.AllowGet);

            return Json(new { status = response.StatusCode, message = string.Format(ResourceHelpers<ValidationMessageResources>.GeResources("SkypePolicyDeleted")), title = GlobalResources.Skype, isCustomMessage = true }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Manage Persistant Chat Policies 
        /// <summary>
        /// List page for persistent chat policies; permissions go to ViewBag.UserResources.
        /// </summary>
        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.List)]
        public ActionResult ManageSkypePersistantChatPoliciesIndex()
        {
            PermissionModel result = GetUserPermissions();

            ViewBag.UserResources = result;
            return View();
        }

        /// <summary>
        /// Lists persistent chat policies of one server role as the first grid page; a failed call
        /// renders an empty page.
        /// </summary>
        public ActionResult ListSkypePersistantChatPolicies(int serverRoleId)
        {
            string searchString = Request.Params["filter[filters][0][value]"];
            MvcGridResult gridResult = null;
            var skypePersistantChatPoliciesListModel = new List<SkypePersistentChatPoliciesModel>();
            ModeratorGridBinderDefaults<SkypePersistentChatPoliciesModel>();

            var response = _skypeServerServiceClient.GetSkypePersistentChatPoliciesList(serverRoleId);
            if (!response.IsSuccessStatusCode)
                return PartialView("~/Views/Shared/Grid/_Grid.cshtml", new List<SkypePersistentChatPoliciesModel>().ToDataSourceResult(Constants.GridPageSize, 0));

            if (!string.IsNullOrWhiteSpace(response.Content.ReadAsStringAsync().Result))
            {
                var skypePersistentChatPoliciesModelResponse = new ApiResponse<SkypePersistentChatPoliciesModel>(response);
                skypePersistantChatPoliciesListModel = skypePersistentChatPoliciesModelResponse.Collection;
                gridResult = skypePersistantChatPoliciesListModel.ToDataSourceResult(Constants.GridPageSize, 0, total: skypePersistentChatPoliciesModelResponse.Total);
            }
            return PartialView("~/Views/Shared/Grid/_Grid.cshtml", gridResult);
        }

        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.Detail)]
        [HttpGet]
        public ActionResult CreateSkypePersistantChatPolicy()
        {
            // Opens the create form with ServerRoleId 0.
            return View(new PersistentChatPolicyModel { ServerRoleId = 0 });
        }

        /// <summary>
        /// Creates a persistent chat policy; failure formats the reason phrase with
        /// "PersistantChatPolicies", success shows NewRecordAdded, and both point back to the
        /// persistent chat index.
        /// </summary>
        [HttpPost]
        public ActionResult CreateSkypePersistantChatPolicy(PersistentChatPolicyModel model)
        {
            if (ModelState.IsValid)
            {
                var response = _skypeServerServiceClient.CreateSkypePersistantChatPolicy(model);
                if (!response.IsSuccessStatusCode)
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(response.ReasonPhrase, "PersistantChatPolicies"),
                        redirecturl = Url.Action("ManageSkypePersistantChatPoliciesIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
                else
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(ResourceHelpers<ValidationMessageResources>.GeResources("NewRecordAdded"), GlobalResources.PersistantChatPolicy),
                        redirecturl = Url.Action("ManageSkypePersistantChatPoliciesIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
            }
            return View(model);
        }

        /// <summary>
        /// Loads the persistent chat list of the server role and picks the policy by PolicyName for
        /// the create view; no match gives a null model.
        /// </summary>
        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.Detail)]
        public ActionResult EditSkypePersistantChatPolicy(int serverRoleId, string policyName)
        {
            var response = _skypeServerServiceClient.GetSkypePersistentChatPoliciesList(serverRoleId);
            PersistentChatPolicyModel skypePersistentChatPolicies = null;
            if (!response.IsSuccessStatusCode)
                return Json("[\"Error gathering Skype Persistent Chat Policies\"]", JsonRequestBehavior.AllowGet);

            if (response.Content != null)
            {
                Common.ApiResponse<PersistentChatPolicyModel> skypePersistentChatPolicyRes = response.Content.ReadAsAsync<Common.ApiResponse<PersistentChatPolicyModel>>().Result;

                if (skypePersistentChatPolicyRes.Collection.Count > 0)
                    skypePersistentChatPolicies = skypePersistentChatPolicyRes.Collection.Where(x => x.PolicyName == policyName).FirstOrDefault();
            }
            return View("CreateSkypePersistantChatPolicy", skypePersistentChatPolicies);
        }

        /// <summary>
        /// Sends the posted persistent chat policy; an invalid model shows the form again.
        /// </summary>
        [HttpPost]
        public ActionResult EditSkypePersistantChatPolicy(PersistentChatPolicyModel model, string[] selectedPstn = null, string[] selectedCustom = null)
        {
            if (ModelState.IsValid)
            {
                var response = _skypeServerServiceClient.EditSkypePersistantChatPolicy(model);
                if (!response.IsSuccessStatusCode)
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(response.ReasonPhrase, "PersistantChatPolicies"),
                        redirecturl = Url.Action("ManageSkypePersistantChatPoliciesIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
                else
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(ResourceHelpers<ValidationMessageResources>.GeResources("NewRecordAdded"), GlobalResources.PersistantChatPolicy),
                        redirecturl = Url.Action("ManageSkypePersistantChatPoliciesIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
            }
            return View(model);
        }

        /// <summary>
        /// Deletes a persistent chat policy by server role and name; failure shows the body under
        /// the SkypePersistantChatPolicy title.
        /// </summary>
        public ActionResult DeleteSkypePersistantChatPolicy(int serverRoleId, string policyName)
        {
            var response = _skypeServerServiceClient.DeleteSkypePersistentChatPolicy(serverRoleId, policyName);
            if (!response.IsSuccessStatusCode)
                return Json(new { status = response.StatusCode, message = response.Content.ReadAsStringAsync().Result, title = GlobalResources.SkypePersistantChatPolicy, isCustomMessage = true }, JsonRequestBehavior.AllowGet);

            return Json(new { status = response.StatusCode, message = string.Format(ResourceHelpers<ValidationMessageResources>.GeResources("SkypePolicyDeleted")), title = GlobalResources.Skype, isCustomMessage = true }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Manage Archiving Policies 
        /// <summary>
        /// List page for archiving policies; permissions go to ViewBag.UserResources.
        /// </summary>
        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.List)]
        public ActionResult ManageSkypeArchivingPoliciesIndex()
        {
            PermissionModel result = GetUserPermissions();

            ViewBag.UserResources = result;
            return View();
        }

        /// <summary>
        /// Lists archiving policies of one server role as the first grid page, with unset switches
        /// shown as false.
        /// </summary>
        public ActionResult ListSkypeArchivingPolicies(int serverRoleId)
        {
            string searchString = Request.Params["filter[filters][0][value]"];
            MvcGridResult gridResult = null;
            var skypeArchivingPoliciesListModel = new List<SkypeArchivingPoliciesModel>();
            ModeratorGridBinderDefaults<SkypeArchivingPoliciesModel>();

            var response = _skypeServerServiceClient.GetSkypeArchivingPoliciesList(serverRoleId);
            if (!response.IsSuccessStatusCode)
                return PartialView("~/Views/Shared/Grid/_Grid.cshtml", new List<SkypeArchivingPoliciesModel>().ToDataSourceResult(Constants.GridPageSize, 0));

            if (!string.IsNullOrWhiteSpace(response.Content.ReadAsStringAsync().Result))
            {
                var skypeArchivingPoliciesModelResponse = new ApiResponse<SkypeArchivingPoliciesModel>(response);
                skypeArchivingPoliciesListModel = skypeArchivingPoliciesModelResponse.Collection;
                // Both archive switches can come back null; they are set to false so every row
                // carries a value for the grid.
                skypeArchivingPoliciesListModel.ForEach(x => x.ArchiveExternalCommunications = x.ArchiveExternalCommunications == null ? false : x.ArchiveExternalCommunications);
                skypeArchivingPoliciesListModel.ForEach(x => x.ArchiveInternalCommunications = x.ArchiveInternalCommunications == null ? false : x.ArchiveInternalCommunications);
                gridResult = skypeArchivingPoliciesListModel.ToDataSourceResult(Constants.GridPageSize, 0, total: skypeArchivingPoliciesModelResponse.Total);
            }
            return PartialView("~/Views/Shared/Grid/_Grid.cshtml", gridResult);
        }

        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.Detail)]
        [HttpGet]
        public ActionResult CreateSkypeArchivingPolicy()
        {
            // Opens the create form with ServerRoleId 0.
            return View(new ArchivingPolicyModel { ServerRoleId = 0 });
        }

        /// <summary>
        /// Creates an archiving policy; failure formats the reason phrase with "ArchivingPolicies",
        /// success shows NewRecordAdded for an archiving policy.
        /// </summary>
        [HttpPost]
        public ActionResult CreateSkypeArchivingPolicy(ArchivingPolicyModel model)
        {
            if (ModelState.IsValid)
            {
                var response = _skypeServerServiceClient.CreateSkypeArchivingPolicy(model);
                if (!response.IsSuccessStatusCode)
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(response.ReasonPhrase, "ArchivingPolicies"),
                        redirecturl = Url.Action("ManageSkypeArchivingPoliciesIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
                else
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(ResourceHelpers<ValidationMessageResources>.GeResources("NewRecordAdded"), GlobalResources.ArchivingPolicy),
                        redirecturl = Url.Action("ManageSkypeArchivingPoliciesIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
            }
            return View(model);
        }

        /// <summary>
        /// Loads the archiving list of the server role and picks the policy by PolicyName for the
        /// create view; the switches keep their raw values here, as the false substitution happens
        /// only in the grid list.
        /// </summary>
        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.Detail)]
        public ActionResult EditSkypeArchivingPolicy(int serverRoleId, string policyName)
        {
            var response = _skypeServerServiceClient.GetSkypeArchivingPoliciesList(serverRoleId);
            ArchivingPolicyModel skypeRemoteCallAccessPolicydetails = null;
            if (!response.IsSuccessStatusCode)
                return Json("[\"Error gathering Skype Remote Call Access Policies\"]", JsonRequestBehavior.AllowGet);

            if (response.Content != null)
            {
                var skypeRemoteCallAccessPolicyRes = response.Content.ReadAsAsync<Common.ApiResponse<ArchivingPolicyModel>>().Result;

                if (skypeRemoteCallAccessPolicyRes.Collection.Count > 0)
                    skypeRemoteCallAccessPolicydetails = skypeRemoteCallAccessPolicyRes.Collection.Where(x => x.PolicyName == policyName).FirstOrDefault();
            }
            return View("CreateSkypeArchivingPolicy", skypeRemoteCallAccessPolicydetails);
        }

        /// <summary>
        /// Sends the posted archiving policy; both replies point back to the archiving index.
        /// </summary>
        [HttpPost]
        public ActionResult EditSkypeArchivingPolicy(ArchivingPolicyModel model)
        {
            if (ModelState.IsValid)
            {
                var response = _skypeServerServiceClient.EditSkypeArchivingPolicy(model);
                if (!response.IsSuccessStatusCode)
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(response.ReasonPhrase, "ArchivingPolicies"),
                        redirecturl = Url.Action("ManageSkypeArchivingPoliciesIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
                else
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(ResourceHelpers<ValidationMessageResources>.GeResources("NewRecordAdded"), GlobalResources.ArchivingPolicy),
                        redirecturl = Url.Action("ManageSkypeArchivingPoliciesIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
            }
            return View(model);
        }

        /// <summary>
        /// Deletes an archiving policy by server role and name; failure shows the body under the
        /// SkypeArchivingPolicy title.
        /// </summary>
        public ActionResult DeleteSkypeArchivingPolicy(int serverRoleId, string policyName)
        {
            var response = _skypeServerServiceClient.DeleteSkypeArchivingPolicy(serverRoleId, policyName);
            if (!response.IsSuccessStatusCode)
                return Json(new { status = response.StatusCode, message = response.Content.ReadAsStringAsync().Result, title = GlobalResources.SkypeArchivingPolicy, isCustomMessage = true }, JsonRequestBehavior.AllowGet);

            return Json(new { status = response.StatusCode, message = string.Format(ResourceHelpers<ValidationMessageResources>.GeResources("SkypePolicyDeleted")), title = GlobalResources.Skype, isCustomMessage = true }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Manage Mobility Policies 
        /// <summary>
        /// List page for mobility policies; permissions go to ViewBag.UserResources.
        /// </summary>
        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.List)]
        public ActionResult ManageSkypeMobilityPoliciesIndex()
        {
            PermissionModel result = GetUserPermissions();

            ViewBag.UserResources = result;
            return View();
        }

        /// <summary>
        /// Lists mobility policies of one server role as the first grid page; a failed call renders
        /// an empty page.
        /// </summary>
        public ActionResult ListSkypeMobilityPolicies(int serverRoleId)
        {
            string searchString = Request.Params["filter[filters][0][value]"];
            MvcGridResult gridResult = null;
            var skypeMobilityPoliciesListModel = new List<SkypeMobilityPoliciesModel>();
            ModeratorGridBinderDefaults<SkypeMobilityPoliciesModel>();

            var response = _skypeServerServiceClient.GetSkypeMobilityPoliciesList(serverRoleId);
            if (!response.IsSuccessStatusCode)
            {
                return PartialView("~/Views/Shared/Grid/_Grid.cshtml", new List<SkypeMobilityPoliciesModel>().ToDataSourceResult(Constants.GridPageSize, 0));
            }
            if (!string.IsNullOrWhiteSpace(response.Content.ReadAsStringAsync().Result))
            {
                var skypeMobilityPoliciesModelResponse = new ApiResponse<SkypeMobilityPoliciesModel>(response);
                skypeMobilityPoliciesListModel = skypeMobilityPoliciesModelResponse.Collection;
                gridResult = skypeMobilityPoliciesListModel.ToDataSourceResult(Constants.GridPageSize, 0, total: skypeMobilityPoliciesModelResponse.Total);
            }
            return PartialView("~/Views/Shared/Grid/_Grid.cshtml", gridResult);
        }

        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.Detail)]
        [HttpGet]
        public ActionResult CreateSkypeMobilityPolicy()
        {
            // Opens the create form with ServerRoleId 0.
            return View(new MobilityPolicyModel { ServerRoleId = 0 });
        }

        /// <summary>
        /// Creates a mobility policy; failure formats the reason phrase with "MobilityPolicies",
        /// success shows NewRecordAdded for a mobility policy.
        /// </summary>
        [HttpPost]
        public ActionResult CreateSkypeMobilityPolicy(MobilityPolicyModel model)
        {
            if (ModelState.IsValid)
            {
                var response = _skypeServerServiceClient.CreateSkypeMobilityPolicy(model);
                if (!response.IsSuccessStatusCode)
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(response.ReasonPhrase, "MobilityPolicies"),
                        redirecturl = Url.Action("ManageSkypeMobilityPoliciesIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
                else
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(ResourceHelpers<ValidationMessageResources>.GeResources("NewRecordAdded"), GlobalResources.MobilityPolicy),
                        redirecturl = Url.Action("ManageSkypeMobilityPoliciesIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
            }
            return View(model);
        }

        /// <summary>
        /// Loads the mobility list of the server role and picks the policy by PolicyName for the
        /// create view; no match gives a null model.
        /// </summary>
        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.Detail)]
        public ActionResult EditSkypeMobilityPolicy(int serverRoleId, string policyName)
        {
            var response = _skypeServerServiceClient.GetSkypeMobilityPoliciesList(serverRoleId);
            MobilityPolicyModel skypeMobilityPolicydetails = null;
            if (!response.IsSuccessStatusCode)
                return Json("[\"Error gathering Skype Mobility Policies\"]", JsonRequestBehavior.AllowGet);

            if (response.Content != null)
            {
                Common.ApiResponse<MobilityPolicyModel> skypeMobilityPolicyRes = response.Content.ReadAsAsync<Common.ApiResponse<MobilityPolicyModel>>().Result;

                if (skypeMobilityPolicyRes.Collection.Count > 0)
                    skypeMobilityPolicydetails = skypeMobilityPolicyRes.Collection.Where(x => x.PolicyName == policyName).FirstOrDefault();
            }
            return View("CreateSkypeMobilityPolicy", skypeMobilityPolicydetails);
        }

        /// <summary>
        /// Sends the posted mobility policy; both replies point back to the mobility index.
        /// </summary>
        [HttpPost]
        public ActionResult EditSkypeMobilityPolicy(MobilityPolicyModel model)
        {
            if (ModelState.IsValid)
            {
                var response = _skypeServerServiceClient.EditSkypeMobilityPolicy(model);
                if (!response.IsSuccessStatusCode)
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(response.ReasonPhrase, "MobilityPolicies"),
                        redirecturl = Url.Action("ManageSkypeMobilityPoliciesIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
                else
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(ResourceHelpers<ValidationMessageResources>.GeResources("NewRecordAdded"), GlobalResources.MobilityPolicy),
                        redirecturl = Url.Action("ManageSkypeMobilityPoliciesIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
            }
            return View(model);
        }

        /// <summary>
        /// Deletes a mobility policy by server role and name; failure shows the body under the
        /// SkypeMobilityPolicy title.
        /// </summary>
        public ActionResult DeleteSkypeMobilityPolicy(int serverRoleId, string policyName)
        {
            var response = _skypeServerServiceClient.DeleteSkypeMobilityPolicy(serverRoleId, policyName);
            if (!response.IsSuccessStatusCode)
                return Json(new { status = response.StatusCode, message = response.Content.ReadAsStringAsync().Result, title = GlobalResources.SkypeMobilityPolicy, isCustomMessage = true }, JsonRequestBehavior.AllowGet);

            return Json(new { status = response.StatusCode, message = string.Format(ResourceHelpers<ValidationMessageResources>.GeResources("SkypePolicyDeleted")), title = GlobalResources.Skype, isCustomMessage = true }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Manage External Access Policies 
        /// <summary>
        /// List page for external access policies; permissions go to ViewBag.UserResources.
        /// </summary>
        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.List)]
        public ActionResult ManageSkypeExternalAccessPoliciesIndex()
        {
            PermissionModel result = GetUserPermissions();

            ViewBag.UserResources = result;
            return View();
        }

        /// <summary>
        /// Lists external access policies of one server role as the first grid page, with unset
        /// switches shown as false.
        /// </summary>
        public ActionResult ListSkypeExternalAccessPolicies(int serverRoleId)
        {
            string searchString = Request.Params["filter[filters][0][value]"];
            MvcGridResult gridResult = null;
            var skypeExternalAccessPoliciesListModel = new List<SkypeExternalAccessPoliciesModel>();
            ModeratorGridBinderDefaults<SkypeExternalAccessPoliciesModel>();

            var response = _skypeServerServiceClient.GetSkypeExternalAccessPoliciesList(serverRoleId);
            if (!response.IsSuccessStatusCode)
            {
                return PartialView("~/Views/Shared/Grid/_Grid.cshtml", new List<SkypeExternalAccessPoliciesModel>().ToDataSourceResult(Constants.GridPageSize, 0));
            }
            if (!string.IsNullOrWhiteSpace(response.Content.ReadAsStringAsync().Result))
            {
                var skypeExternalAccessPoliciesModelResponse = new ApiResponse<SkypeExternalAccessPoliciesModel>(response);
                skypeExternalAccessPoliciesListModel = skypeExternalAccessPoliciesModelResponse.Collection;
                // Four access switches can come back null; each is set to false so the grid
                // receives a value for every row and column.
                skypeExternalAccessPoliciesListModel.ForEach(x => x.EnableFederationAccess = x.EnableFederationAccess == null ? false : x.EnableFederationAccess);
                skypeExternalAccessPoliciesListModel.ForEach(x => x.EnablePublicCloudAccess = x.EnablePublicCloudAccess == null ? false : x.EnablePublicCloudAccess);
                skypeExternalAccessPoliciesListModel.ForEach(x => x.EnableXmppAccess = x.EnableXmppAccess == null ? false : x.EnableXmppAccess);
                skypeExternalAccessPoliciesListModel.ForEach(x => x.EnableOutsideAccess = x.EnableOutsideAccess == null ? false : x.EnableOutsideAccess);
                gridResult = skypeExternalAccessPoliciesListModel.ToDataSourceResult(Constants.GridPageSize, 0, total: skypeExternalAccessPoliciesModelResponse.Total);
            }
            return PartialView("~/Views/Shared/Grid/_Grid.cshtml", gridResult);
        }

        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.Detail)]
        [HttpGet]
        public ActionResult CreateSkypeExternalAccessPolicy()
        {
            // Opens the create form with ServerRoleId 0.
            return View(new ExternalAccessPolicyModel { ServerRoleId = 0 });
        }

        /// <summary>
        /// Creates an external access policy; failure formats the reason phrase with
        /// "ExternalAccessPolicies", success shows NewRecordAdded for an external access policy.
        /// </summary>
        [HttpPost]
        public ActionResult CreateSkypeExternalAccessPolicy(ExternalAccessPolicyModel model)
        {
            if (ModelState.IsValid)
            {
                var response = _skypeServerServiceClient.CreateSkypeExternalAccessPolicy(model);
                if (!response.IsSuccessStatusCode)
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(response.ReasonPhrase, "ExternalAccessPolicies"),
                        redirecturl = Url.Action("ManageSkypeExternalAccessPoliciesIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
                else
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(ResourceHelpers<ValidationMessageResources>.GeResources("NewRecordAdded"), GlobalResources.ExternalAccessPolicy),
                        redirecturl = Url.Action("ManageSkypeExternalAccessPoliciesIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
            }
            return View(model);
        }

        /// <summary>
        /// Loads the external access list of the server role and picks the policy by PolicyName for
        /// the create view.
        /// </summary>
        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.Detail)]
        public ActionResult EditSkypeExternalAccessPolicy(int serverRoleId, string policyName)
        {
            var response = _skypeServerServiceClient.GetSkypeExternalAccessPoliciesList(serverRoleId);
            ExternalAccessPolicyModel skypeExternalAccessPolicies = null;
            if (!response.IsSuccessStatusCode)
            {
                return Json("[\"Error gathering Skype ExternalAccess Policies\"]", JsonRequestBehavior.AllowGet);
            }
            if (response.Content != null)
            {
                var skypeExternalAccessPolicyRes = response.Content.ReadAsAsync<ApiResponse<ExternalAccessPolicyModel>>().Result;
                if (skypeExternalAccessPolicyRes.Collection.Count > 0)
                    skypeExternalAccessPolicies = skypeExternalAccessPolicyRes.Collection.Where(x => x.PolicyName == policyName).FirstOrDefault();
            }
            return View("CreateSkypeExternalAccessPolicy", skypeExternalAccessPolicies);
        }

        /// <summary>
        /// Sends the posted external access policy; both replies point back to its index.
        /// </summary>
        [HttpPost]
        public ActionResult EditSkypeExternalAccessPolicy(ExternalAccessPolicyModel model)
        {
            if (ModelState.IsValid)
            {
                var response = _skypeServerServiceClient.EditSkypeExternalAccessPolicy(model);
                if (!response.IsSuccessStatusCode)
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(response.ReasonPhrase, "ExternalAccessPolicies"),
                        redirecturl = Url.Action("ManageSkypeExternalAccessPoliciesIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
                else
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(ResourceHelpers<ValidationMessageResources>.GeResources("NewRecordAdded"), GlobalResources.ExternalAccessPolicy),
                        redirecturl = Url.Action("ManageSkypeExternalAccessPoliciesIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
            }
            return View(model);
        }

        /// <summary>
        /// Deletes an external access policy by server role and name; failure shows the body under
        /// the SkypeExternalAccessPolicy title.
        /// </summary>
        public ActionResult DeleteSkypeExternalAccessPolicy(int serverRoleId, string policyName)
        {
            var response = _skypeServerServiceClient.DeleteSkypeExternalAccessPolicy(serverRoleId, policyName);
            if (!response.IsSuccessStatusCode)
                return Json(new { status = response.StatusCode, message = response.Content.ReadAsStringAsync().Result, title = GlobalResources.SkypeExternalAccessPolicy, isCustomMessage = true }, JsonRequestBehavior.AllowGet);

            return Json(new { status = response.StatusCode, message = string.Format(ResourceHelpers<ValidationMessageResources>.GeResources("SkypePolicyDeleted")), title = GlobalResources.Skype, isCustomMessage = true }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Manage Conferencing Policies 
        /// <summary>
        /// List page for conferencing policies; permissions go to ViewBag.UserResources.
        /// </summary>
        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.List)]
        public ActionResult ManageSkypeConferencingPoliciesIndex()
        {
            PermissionModel result = GetUserPermissions();

            ViewBag.UserResources = result;
            return View();
        }

        /// <summary>
        /// Lists conferencing policies of one server role as the first grid page; a failed call
        /// renders an empty page.
        /// </summary>
        public ActionResult ListSkypeConferencingPolicies(int serverRoleId)
        {
            string searchString = Request.Params["filter[filters][0][value]"];
            MvcGridResult gridResult = null;
            var skypeConferencingPoliciesListModel = new List<SkypeConferencingPoliciesModel>();
            ModeratorGridBinderDefaults<SkypeConferencingPoliciesModel>();

            var response = _skypeServerServiceClient.GetSkypeConferencingPoliciesList(serverRoleId);
            if (!response.IsSuccessStatusCode)
            {
                return PartialView("~/Views/Shared/Grid/_Grid.cshtml", new List<SkypeConferencingPoliciesModel>().ToDataSourceResult(Constants.GridPageSize, 0));
            }
            if (!string.IsNullOrWhiteSpace(response.Content.ReadAsStringAsync().Result))
            {
                var skypeConferencingPoliciesModelResponse = new ApiResponse<SkypeConferencingPoliciesModel>(response);
                skypeConferencingPoliciesListModel = skypeConferencingPoliciesModelResponse.Collection;
                gridResult = skypeConferencingPoliciesListModel.ToDataSourceResult(Constants.GridPageSize, 0, total: skypeConferencingPoliciesModelResponse.Total);
            }
            return PartialView("~/Views/Shared/Grid/_Grid.cshtml", gridResult);
        }

        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.Detail)]
        [HttpGet]
        public ActionResult CreateSkypeConferencingPolicy()
        {
            // Opens the create form with ServerRoleId 0.
            return View(new ConferencingPolicyModel { ServerRoleId = 0 });
        }

        /// <summary>
        /// Creates a conferencing policy; failure formats the reason phrase with
        /// "ConferencingPolicies", success shows NewRecordAdded for a conferencing policy.
        /// </summary>
        [HttpPost]
        public ActionResult CreateSkypeConferencingPolicy(ConferencingPolicyModel model)
        {
            if (ModelState.IsValid)
            {
                var response = _skypeServerServiceClient.CreateSkypeConferencingPolicy(model);
                if (!response.IsSuccessStatusCode)
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(response.ReasonPhrase, "ConferencingPolicies"),
                        redirecturl = Url.Action("ManageSkypeConferencingPoliciesIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
                else
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(ResourceHelpers<ValidationMessageResources>.GeResources("NewRecordAdded"), GlobalResources.ConferencingPolicy),
                        redirecturl = Url.Action("ManageSkypeConferencingPoliciesIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
            }
            return View(model);
        }

        /// <summary>
        /// Loads the conferencing list of the server role and picks the policy by PolicyName for
        /// the create view; no match gives a null model.
        /// </summary>
        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.Detail)]
        public ActionResult EditSkypeConferencingPolicy(int serverRoleId, string policyName)
        {
            var response = _skypeServerServiceClient.GetSkypeConferencingPoliciesList(serverRoleId);
            ConferencingPolicyModel skypeConferencingPolicydetails = null;
            if (!response.IsSuccessStatusCode)
            {
                return Json("[\"Error gathering Skype Conferencing Policies\"]", JsonRequestBehavior.AllowGet);
            }
            if (response.Content != null)
            {
                var skypeConferencingPolicyRes = response.Content.ReadAsAsync<Common.ApiResponse<ConferencingPolicyModel>>().Result;
                if (skypeConferencingPolicyRes.Collection.Count > 0)
                    skypeConferencingPolicydetails = skypeConferencingPolicyRes.Collection.Where(x => x.PolicyName == policyName).FirstOrDefault();
            }
            return View("CreateSkypeConferencingPolicy", skypeConferencingPolicydetails);
        }

        /// <summary>
        /// Sends the posted conferencing policy; both replies point back to the conferencing index.
        /// </summary>
        [HttpPost]
        public ActionResult EditSkypeConferencingPolicy(ConferencingPolicyModel model)
        {
            if (ModelState.IsValid)
            {
                var response = _skypeServerServiceClient.EditSkypeConferencingPolicy(model);
                if (!response.IsSuccessStatusCode)
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(response.ReasonPhrase, "ConferencingPolicies"),
                        redirecturl = Url.Action("ManageSkypeConferencingPoliciesIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
                else
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(ResourceHelpers<ValidationMessageResources>.GeResources("NewRecordAdded"), GlobalResources.ConferencingPolicy),
                        redirecturl = Url.Action("ManageSkypeConferencingPoliciesIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
            }
            return View(model);
        }

        /// <summary>
        /// Deletes a conferencing policy by server role and name; failure shows the body under the
        /// SkypeConferencingPolicy title.
        /// </summary>
        public ActionResult DeleteSkypeConferencingPolicy(int serverRoleId, string policyName)
        {
            var response = _skypeServerServiceClient.DeleteSkypeConferencingPolicy(serverRoleId, policyName);
            if (!response.IsSuccessStatusCode)
                return Json(new { status = response.StatusCode, message = response.Content.ReadAsStringAsync().Result, title = GlobalResources.SkypeConferencingPolicy, isCustomMessage = true }, JsonRequestBehavior.AllowGet);

            return Json(new { status = response.StatusCode, message = string.Format(ResourceHelpers<ValidationMessageResources>.GeResources("SkypePolicyDeleted")), title = GlobalResources.Skype, isCustomMessage = true }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Manage Pin Policies 
        /// <summary>
        /// List page for PIN policies; permissions go to ViewBag.UserResources.
        /// </summary>
        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.List)]
        public ActionResult ManageSkypePinPoliciesIndex()
        {
            PermissionModel result = GetUserPermissions();

            ViewBag.UserResources = result;
            return View();
        }

        /// <summary>
        /// Lists PIN policies of one server role as the first grid page, with an unset
        /// AllowSIPPassword shown as false.
        /// </summary>
        public ActionResult ListSkypePinPolicies(int serverRoleId)
        {
            string searchString = Request.Params["filter[filters][0][value]"];
            MvcGridResult gridResult = null;
            var skypePinPoliciesListModel = new List<SkypePinPoliciesModel>();
            ModeratorGridBinderDefaults<SkypePinPoliciesModel>();

            var response = _skypeServerServiceClient.GetSkypePinPoliciesList(serverRoleId);
            if (!response.IsSuccessStatusCode)
                return PartialView("~/Views/Shared/Grid/_Grid.cshtml", new List<SkypePinPoliciesModel>().ToDataSourceResult(Constants.GridPageSize, 0));

            if (!string.IsNullOrWhiteSpace(response.Content.ReadAsStringAsync().Result))
            {
                var skypePinPoliciesModelResponse = new ApiResponse<SkypePinPoliciesModel>(response);
                skypePinPoliciesListModel = skypePinPoliciesModelResponse.Collection;
                // AllowSIPPassword can come back null; it is set to false so every row shows a
                // value.
                skypePinPoliciesListModel.ForEach(x => x.AllowSIPPassword = x.AllowSIPPassword == null ? false : x.AllowSIPPassword);
                gridResult = skypePinPoliciesListModel.ToDataSourceResult(Constants.GridPageSize, 0, total: skypePinPoliciesModelResponse.Total);
            }
            return PartialView("~/Views/Shared/Grid/_Grid.cshtml", gridResult);
        }

        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.Detail)]
        [HttpGet]
        public ActionResult CreateSkypePinPolicy()
        {
            // Opens the create form with ServerRoleId 0.
            return View(new PinPolicyModel { ServerRoleId = 0 });
        }

        /// <summary>
        /// Creates a PIN policy; failure formats the reason phrase with "PinPolicies", success
        /// shows NewRecordAdded for a PIN policy.
        /// </summary>
        [HttpPost]
        public ActionResult CreateSkypePinPolicy(PinPolicyModel model)
        {
            if (ModelState.IsValid)
            {
                var response = _skypeServerServiceClient.CreateSkypePinPolicy(model);
                if (!response.IsSuccessStatusCode)
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(response.ReasonPhrase, "PinPolicies"),
                        redirecturl = Url.Action("ManageSkypePinPoliciesIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
                else
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(ResourceHelpers<ValidationMessageResources>.GeResources("NewRecordAdded"), GlobalResources.PinPolicy),
                        redirecturl = Url.Action("ManageSkypePinPoliciesIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
            }
            return View(model);
        }

        /// <summary>
        /// Loads the PIN list of the server role and picks the policy by PolicyName for the create
        /// view; a failed call answers with a JSON error string.
        /// </summary>
        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.Detail)]
        public ActionResult EditSkypePinPolicy(int serverRoleId, string policyName)
        {
            var response = _skypeServerServiceClient.GetSkypePinPoliciesList(serverRoleId);
            PinPolicyModel skypePinPolicydetails = null;
            if (!response.IsSuccessStatusCode)
                return Json("[\"Error gathering Skype Remote Call Access Policies\"]", JsonRequestBehavior.AllowGet);

            if (response.Content != null)
            {
                var skypePinPolicyRes = response.Content.ReadAsAsync<Common.ApiResponse<PinPolicyModel>>().Result;

                if (skypePinPolicyRes.Collection.Count > 0)
                    skypePinPolicydetails = skypePinPolicyRes.Collection.Where(x => x.PolicyName == policyName).FirstOrDefault();
            }
            return View("CreateSkypePinPolicy", skypePinPolicydetails);
        }

        /// <summary>
        /// Sends the posted PIN policy; both replies point back to the PIN index.
        /// </summary>
        [HttpPost]
        public ActionResult EditSkypePinPolicy(PinPolicyModel model)
        {
            if (ModelState.IsValid)
            {
                var response = _skypeServerServiceClient.EditSkypePinPolicy(model);
                if (!response.IsSuccessStatusCode)
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(response.ReasonPhrase, "PinPolicies"),
                        redirecturl = Url.Action("ManageSkypePinPoliciesIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
                else
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(ResourceHelpers<ValidationMessageResources>.GeResources("NewRecordAdded"), GlobalResources.PinPolicy),
                        redirecturl = Url.Action("ManageSkypePinPoliciesIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
            }
            return View(model);
        }

        /// <summary>
        /// Deletes a PIN policy by server role and name; failure shows the body under the
        /// SkypePinPolicy title.
        /// </summary>
        public ActionResult DeleteSkypePinPolicy(int serverRoleId, string policyName)
        {
            var response = _skypeServerServiceClient.DeleteSkypePinPolicy(serverRoleId, policyName);
            if (!response.IsSuccessStatusCode)
                return Json(new { status = response.StatusCode, message = response.Content.ReadAsStringAsync().Result, title = GlobalResources.SkypePinPolicy, isCustomMessage = true }, JsonRequestBehavior.AllowGet);

            return Json(new { status = response.StatusCode, message = string.Format(ResourceHelpers<ValidationMessageResources>.GeResources("SkypePolicyDeleted")), title = GlobalResources.Skype, isCustomMessage = true }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Manage Location Policies 
        /// <summary>
        /// List page for location policies; permissions go to ViewBag.UserResources.
        /// </summary>
        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.List)]
        public ActionResult ManageSkypeLocationPoliciesIndex()
        {
            PermissionModel result = GetUserPermissions();

            ViewBag.UserResources = result;
            return View();
        }

        /// <summary>
        /// Lists location policies of one server role with their details as the first grid page.
        /// </summary>
        public ActionResult ListSkypeLocationPolicies(int serverRoleId)
        {
            string searchString = Request.Params["filter[filters][0][value]"];
            MvcGridResult gridResult = null;
            var skypeLocationPolicyDetailListModel = new List<SkypeLocationPolicyDetail>();
            ModeratorGridBinderDefaults<SkypeLocationPolicyDetail>();

            // The grid uses the detail list; EditSkypeLocationPolicy and GetPSTNUsage each call a
            // different list method.
            var response = _skypeServerServiceClient.GetSkypeLocationPolicyDetailList(serverRoleId);

            if (!response.IsSuccessStatusCode)
                return PartialView("~/Views/Shared/Grid/_Grid.cshtml", new List<SkypeLocationPolicyDetail>().ToDataSourceResult(Constants.GridPageSize, 0));

            if (!string.IsNullOrWhiteSpace(response.Content.ReadAsStringAsync().Result))
            {
                var skypeLocationPolicyDetailModelResponse = new ApiResponse<SkypeLocationPolicyDetail>(response);
                skypeLocationPolicyDetailListModel = skypeLocationPolicyDetailModelResponse.Collection;
                gridResult = skypeLocationPolicyDetailListModel.ToDataSourceResult(Constants.GridPageSize, 0, total: skypeLocationPolicyDetailModelResponse.Total);
            }
            return PartialView("~/Views/Shared/Grid/_Grid.cshtml", gridResult);
        }

        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.Detail)]
        [HttpGet]
        public ActionResult CreateSkypeLocationPolicy()
        {
            // Opens the create form with ServerRoleId 0.
            return View(new LocationPolicyModel { ServerRoleId = 0 });
        }

        /// <summary>
        /// Collects, for one server role, the strings offered as PSTN usage suggestions: the
        /// PstnUsages of location, voice and persistent chat policies, plus the pattern,
        /// translation and description of each dial plan normalization rule after cleanup. No
        /// status is checked; each body is read straight into its model. pre, when given, sets how
        /// many leading characters are cut from every pattern and translation. The four lists are
        /// joined, deduplicated and returned without the raw default digits pattern.
        /// </summary>
        [HttpGet]
        public JsonResult GetPSTNUsage(int serverRoleId, string pre)
        {
            //get pstn
            var response = _skypeServerServiceClient.GetSkypeLocationPoliciesList(serverRoleId);

            // Read without a status check, so a failed call surfaces as whatever ReadAsAsync makes
            // of the error body.
            ApiResponse<LocationPolicyModel> result = response.Content.ReadAsAsync<ApiResponse<LocationPolicyModel>>().Result;
            List<string> pstnLocationPolicies = new List<string>();

            foreach (LocationPolicyModel item in result.Collection)
            {
                // AddRange keeps duplicates here; the Distinct at the end removes them.
                pstnLocationPolicies.AddRange(item.PstnUsages);
            }

            // get Voice
            response = _skypeServerServiceClient.GetSkypeVoicePoliciesList(serverRoleId);

            // The same response variable is reused for each of the four calls, so each body is
            // read before the next call replaces it.
            ApiResponse<VoicePolicyModel> result2 = response.Content.ReadAsAsync<ApiResponse<VoicePolicyModel>>().Result;
            List<string> pstnVoicePolicies = new List<string>();

            foreach (VoicePolicyModel item in result2.Collection)
            {
                foreach (string usage in item.PstnUsages)
                {
                    // All(x => x != usage) is a linear membership test, so each usage enters this
                    // list once.
                    if (pstnVoicePolicies.All(x => x != usage))
                        pstnVoicePolicies.Add(usage);

                }
            }

            //get persistant chat
            response = _skypeServerServiceClient.GetSkypePersistentChatPoliciesList(serverRoleId);

            ApiResponse<PersistentChatPolicyModel> result3 = response.Content.ReadAsAsync<ApiResponse<PersistentChatPolicyModel>>().Result;
            List<string> pstnPersistentChatPolicies = new List<string>();

            foreach (PersistentChatPolicyModel item in result3.Collection)
            {
                foreach (string usage in item.PstnUsages)
                {
                    if (pstnPersistentChatPolicies.All(x => x != usage))
                        pstnPersistentChatPolicies.Add(usage);
                }
            }

            //get dialplaan
            response = _skypeServerServiceClient.GetSkypeDialPlanPolicyListWithDetail(serverRoleId);

            // Dial plans come from the detail call, the one whose models carry NormalizationRules.
            SkypeDialPlanPolicyDetailResponse result4 = response.Content.ReadAsAsync<SkypeDialPlanPolicyDetailResponse>().Result;
            List<string> pstnDialPlaanPolicies = new List<string>();

            foreach (SkypeDialPlanPolicyDetailModel item in result4.Collection)
            {

                foreach (NormalizationRulesModel normalization in item.NormalizationRules)
                {
                    // An empty or null pre skips the trimming entirely.
                    if (!string.IsNullOrEmpty(pre))
                    {
                        // Only the length of pre matters: the first pre.Length characters are
                        // dropped without checking that they equal pre. e.g. pre "9" turns "9123"
                        // into "123". A pattern or translation shorter than pre makes Substring
                        // throw ArgumentOutOfRangeException. The rule objects are changed in
                        // place.
                        normalization.Pattern = normalization.Pattern.Substring(pre.Length, normalization.Pattern.Length - pre.Length);
                        normalization.Translation = normalization.Translation.Substring(pre.Length, normalization.Translation.Length - pre.Length);
                    }

                    // Removal runs in list order, so "+19" goes before "+1" and "+"; e.g. "+1912"
                    // becomes "12", not "912". Traced on ^(?<digits>\d+$): ^, then (, then
                    // ?<digits>, then \d+, then $) are removed, leaving an empty string.
                    List<string> charactersToRemove = new List<string>() { "^", "(", "?<digits>", "\\d+", "$)", "_", "+19", "+1", "+", "\\" };

                    foreach (string c in charactersToRemove)
                    {
                        // Replace removes every occurrence, not only a leading one.
                        normalization.Pattern = normalization.Pattern.Replace(c, string.Empty);
                    }

                    // Only the literal $1 reference is removed; e.g. translation "+1$1" becomes
                    // "+1".
                    normalization.Translation = normalization.Translation.Replace("$1", "");
                    // Pattern, translation and description each enter the list once; descriptions
                    // are added as they are, without cleanup.
                    if (pstnDialPlaanPolicies.All(x => x != normalization.Pattern))
                        pstnDialPlaanPolicies.Add(normalization.Pattern);
                    if (pstnDialPlaanPolicies.All(x => x != normalization.Translation))
                        pstnDialPlaanPolicies.Add(normalization.Translation);
                    if (pstnDialPlaanPolicies.All(x => x != normalization.Description))
                        pstnDialPlaanPolicies.Add(normalization.Description);
                }
            }


            // Distinct also collapses entries found in more than one source; the order is
            // location, voice, persistent chat, then dial plan.
            List<string> newlist = pstnLocationPolicies.Concat(pstnVoicePolicies).Concat(pstnPersistentChatPolicies).Concat(pstnDialPlaanPolicies).Distinct().ToList();

            // That exact text is removed whichever of the four sources it came from.
            return Json(newlist.Where(x => x != "^(?<digits>\\d+$)").ToList(), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Creates a location policy. Failure formats the reason phrase with "LocationPolicies";
        /// success shows the reason phrase itself passed through string.Format, e.g. "OK". Both
        /// point back to the location index.
        /// </summary>
        [HttpPost]
        public ActionResult CreateSkypeLocationPolicy(LocationPolicyModel model)
        {
            if (ModelState.IsValid)
            {
                var response = _skypeServerServiceClient.CreateSkypeLocationPolicy(model);
                if (!response.IsSuccessStatusCode)
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(response.ReasonPhrase, "LocationPolicies"),
                        redirecturl = Url.Action("ManageSkypeLocationPoliciesIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
                else
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(response.ReasonPhrase),
                        redirecturl = Url.Action("ManageSkypeLocationPoliciesIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
            }
            return View(model);
        }

        /// <summary>
        /// Edit reads GetSkypeLocationPolicyList, a separate call from the
        /// GetSkypeLocationPoliciesList used by GetPSTNUsage and the detail list used by the grid,
        /// and picks the policy by PolicyName.
        /// </summary>
        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.Detail)]
        public ActionResult EditSkypeLocationPolicy(int serverRoleId, string policyName)
        {
            var response = _skypeServerServiceClient.GetSkypeLocationPolicyList(serverRoleId);
            LocationPolicyModel skypeLocationPolicydetails = null;
            if (!response.IsSuccessStatusCode)
                return Json("[\"Error gathering Skype Location Remote Call Access Policies\"]", JsonRequestBehavior.AllowGet);

            if (response.Content != null)
            {
                var skypeLocationPolicyRes = response.Content.ReadAsAsync<Common.ApiResponse<LocationPolicyModel>>().Result;

                if (skypeLocationPolicyRes.Collection.Count > 0)
                    skypeLocationPolicydetails = skypeLocationPolicyRes.Collection.Where(x => x.PolicyName == policyName).FirstOrDefault();
            }
            return View("CreateSkypeLocationPolicy", skypeLocationPolicydetails);
        }

        /// <summary>
        /// Sends the posted location policy; success shows NewRecordAdded for a location policy.
        /// </summary>
        [HttpPost]
        public ActionResult EditSkypeLocationPolicy(LocationPolicyModel model)
        {
            if (ModelState.IsValid)
            {
                var response = _skypeServerServiceClient.EditSkypeLocationPolicy(model);
                if (!response.IsSuccessStatusCode)
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(response.ReasonPhrase, "LocationPolicies"),
                        redirecturl = Url.Action("ManageSkypeLocationPoliciesIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
                else
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(ResourceHelpers<ValidationMessageResources>.GeResources("NewRecordAdded"), GlobalResources.LocationPolicy),
                        redirecturl = Url.Action("ManageSkypeLocationPoliciesIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
            }
            return View(model);
        }

        /// <summary>
        /// Deletes a location policy by server role and name; failure shows the body under the
        /// SkypeLocationPolicy title.
        /// </summary>
        public ActionResult DeleteSkypeLocationPolicy(int serverRoleId, string policyName)
        {
            var response = _skypeServerServiceClient.DeleteSkypeLocationPolicy(serverRoleId, policyName);
            if (!response.IsSuccessStatusCode)
                return Json(new { status = response.StatusCode, message = response.Content.ReadAsStringAsync().Result, title = GlobalResources.SkypeLocationPolicy, isCustomMessage = true }, JsonRequestBehavior.AllowGet);

            return Json(new { status = response.StatusCode, message = string.Format(ResourceHelpers<ValidationMessageResources>.GeResources("SkypePolicyDeleted")), title = GlobalResources.Skype, isCustomMessage = true }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Manage Meeting Configuration Policies 
        /// <summary>
        /// List page for meeting configurations; permissions go to ViewBag.UserResources.
        /// </summary>
        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.List)]
        public ActionResult ManageSkypeMeetingConfigurationIndex()
        {
            PermissionModel result = GetUserPermissions();

            ViewBag.UserResources = result;
            return View();
        }

        /// <summary>
        /// Lists meeting configurations of one server role as the first grid page; a failed call
        /// renders an empty page.
        /// </summary>
        public ActionResult ListSkypeMeetingConfiguration(int serverRoleId)
        {
            string searchString = Request.Params["filter[filters][0][value]"];
            MvcGridResult gridResult = null;
            var skypeMeetingConfigurationListModel = new List<MeetingConfigurationModel>();
            ModeratorGridBinderDefaults<MeetingConfigurationModel>();

            var response = _skypeServerServiceClient.GetSkypeMeetingConfigurationList(serverRoleId);
            if (!response.IsSuccessStatusCode)
                return PartialView("~/Views/Shared/Grid/_Grid.cshtml", new List<MeetingConfigurationModel>().ToDataSourceResult(Constants.GridPageSize, 0));

            if (!string.IsNullOrWhiteSpace(response.Content.ReadAsStringAsync().Result))
            {
                var skypeMeetingConfigurationModelResponse = new ApiResponse<MeetingConfigurationModel>(response);
                skypeMeetingConfigurationListModel = skypeMeetingConfigurationModelResponse.Collection;
                gridResult = skypeMeetingConfigurationListModel.ToDataSourceResult(Constants.GridPageSize, 0, total: skypeMeetingConfigurationModelResponse.Total);
            }
            return PartialView("~/Views/Shared/Grid/_Grid.cshtml", gridResult);
        }

        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.Detail)]
        [HttpGet]
        public ActionResult CreateSkypeMeetingConfiguration(int serverRoleId)
        {
            // serverRoleId comes from the request here, unlike the other create forms that start
            // at 0; the six media switches WAV, QVGA, VGA, CIF, HD720p15 and HD720p start as true.
            MeetingConfigurationModel model = new MeetingConfigurationModel { ServerRoleId = serverRoleId, WAV = true, QVGA = true, VGA = true, CIF = true, HD720p15 = true, HD720p = true };
            return View(model);
        }

        /// <summary>
        /// Creates a meeting configuration; failure formats the reason phrase with
        /// "MeetingConfiguration", success shows the RecordEditSuccessfully text.
        /// </summary>
        [HttpPost]
        public ActionResult CreateSkypeMeetingConfiguration(MeetingConfigurationModel model)
        {
            if (ModelState.IsValid)
            {
                var response = _skypeServerServiceClient.CreateSkypeMeetingConfiguration(model);
                if (!response.IsSuccessStatusCode)
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(response.ReasonPhrase, "MeetingConfiguration"),
                        redirecturl = Url.Action("ManageSkypeMeetingConfigurationIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
                else
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(ResourceHelpers<ValidationMessageResources>.GeResources("RecordEditSuccessfully"), GlobalResources.MeetingConfiguration),
                        redirecturl = Url.Action("ManageSkypeMeetingConfigurationIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
            }
            return View(model);
        }

        /// <summary>
        /// Loads the meeting configuration list of the server role for the create view.
        /// </summary>
        [ActionFilter.LayoutInjecter(Common.Enums.Layouts.Detail)]
        public ActionResult EditSkypeMeetingConfiguration(int serverRoleId, string Name)
        {
            var response = _skypeServerServiceClient.GetSkypeMeetingConfigurationList(serverRoleId);
            MeetingConfigurationModel skypeMeetingConfigurationdetails = null;
            if (!response.IsSuccessStatusCode)
                return Json("[\"Error gathering Skype Meeting Configuration\"]", JsonRequestBehavior.AllowGet);

            if (response.Content != null)
            {
                var skypeMeetingConfigurationRes = response.Content.ReadAsAsync<Common.ApiResponse<MeetingConfigurationModel>>().Result;

                // Matched by Name, since meeting configurations carry a Name rather than a
                // PolicyName.
                if (skypeMeetingConfigurationRes.Collection.Count > 0)
                    skypeMeetingConfigurationdetails = skypeMeetingConfigurationRes.Collection.Where(x => x.Name == Name).FirstOrDefault();
            }
            return View("CreateSkypeMeetingConfiguration", skypeMeetingConfigurationdetails);
        }

        /// <summary>
        /// Sends the posted meeting configuration; success shows RecordEditSuccessfully, as
        /// creation does.
        /// </summary>
        [HttpPost]
        public ActionResult EditSkypeMeetingConfiguration(MeetingConfigurationModel model)
        {
            if (ModelState.IsValid)
            {
                var response = _skypeServerServiceClient.EditSkypeMeetingConfiguration(model);
                if (!response.IsSuccessStatusCode)
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(response.ReasonPhrase, "MeetingConfiguration"),
                        redirecturl = Url.Action("ManageSkypeMeetingConfigurationIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
                else
                    return Json(new
                    {
                        execute = "Custom",
                        message = string.Format(ResourceHelpers<ValidationMessageResources>.GeResources("RecordEditSuccessfully"), GlobalResources.MeetingConfiguration),
                        redirecturl = Url.Action("ManageSkypeMeetingConfigurationIndex", "SkypeServer")
                    }, JsonRequestBehavior.AllowGet);
            }
            return View(model);
        }

        /// <summary>
        /// Deletes a meeting configuration by server role and Name; failure shows the body under
        /// the SkypeServer title.
        /// </summary>
        public ActionResult DeleteSkypeMeetingConfiguration(int serverRoleId, string Name)
        {
            var response = _skypeServerServiceClient.DeleteSkypeMeetingConfiguration(serverRoleId, Name);
            if (!response.IsSuccessStatusCode)
                return Json(new { status = response.StatusCode, message = response.Content.ReadAsStringAsync().Result, title = GlobalResources.SkypeServer, isCustomMessage = true }, JsonRequestBehavior.AllowGet);

            return Json(new { status = response.StatusCode, message = string.Format(ResourceHelpers<ValidationMessageResources>.GeResources("SkypePolicyDeleted")), title = GlobalResources.Skype, isCustomMessage = true }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region AjaxCalls
        /// <summary>
        /// A new empty list each time, so callers receive [] in JSON rather than an empty object.
        /// </summary>
        private static List<AyncComboboxDataOptionModel> EmptyComboboxOptions()
        {
            return new List<AyncComboboxDataOptionModel>();
        }

        /// <summary>
        /// Returns the server list from the base GetSkypeServersList as JSON; an empty result is
        /// answered with an empty array.
        /// </summary>
        public JsonResult ListSkypeServers()
        {
            var skypeServerResponse = GetSkypeServersList();
            if (skypeServerResponse.Count > 0)
                return Json(skypeServerResponse, JsonRequestBehavior.AllowGet);

            return Json(EmptyComboboxOptions(), JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Returns the pools of one server role as select items whose text and value are both the
        /// pool name. When userId is not 0, the user's assigned pool is read and made the selected
        /// item of ViewBag.ServerPools; the JSON itself carries no selection. A null Content
        /// answers with an empty object.
        /// </summary>
        public JsonResult GetSkypeServerPools(int serverRoleId, int userId = 0)
        {
            // No status check: a failed call with a body still goes on to deserialization below.
            var response = _skypeServerServiceClient.GetSkypePoolsList(serverRoleId);
            if (response.Content != null)
            {
                var results = response.Content.ReadAsAsync<Common.ApiResponse<SkypeApplicationServerModel>>().Result;

                // Each item uses Pools as both Text and Value.
                List<SelectListItem> serverPoolUsersModels = results.Collection.Select(m => new SelectListItem { Text = m.Pools, Value = m.Pools }).ToList();
                // The SelectList takes "Text" as its value field and "Value" as its text field;
                // both hold the pool name, so the result is the same either way.
                ViewBag.ServerPools = new SelectList(serverPoolUsersModels, "Text", "Value");
                if (userId != 0)
                {
                    // The assigned pool lookup uses the numeric userId and the server role, not a
                    // resolved user name.
                    var assignedResponse = _skypeServerServiceClient.GetAssignedSkypeUsersServerPools(userId, serverRoleId);
                    if (assignedResponse.Content != null)
                    {
                        var assignedresult = assignedResponse.Content.ReadAsAsync<ApiResponse<AssignSkypeServerPoolListModel>>().Result;
                        // CurrentItem?.SkypePool leaves nothing selected when the user has no
                        // assigned pool.
                        ViewBag.ServerPools = new SelectList(
                              serverPoolUsersModels,
                              "Text",
                              "Value",
                              assignedresult.CurrentItem?.SkypePool
                          );
                    }
                }
                // Only the plain items are returned; the selection lives in ViewBag alone.
                return Json(serverPoolUsersModels, JsonRequestBehavior.AllowGet);
            }
            return Json(new { }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns the application services of one server role as select items whose text and value
        /// are both the service name. With a userId the assignment is also read and
        /// ViewBag.SkypeApplicationServices is rebuilt as a MultiSelectList over the same items. A
        /// null Content answers with an empty object.
        /// </summary>
        public JsonResult GetSkypeApplicationServices(int serverRoleId, int userId = 0)
        {
            var response = _skypeServerServiceClient.GetSkypeApplicationServices(serverRoleId);
            if (response.Content != null)
            {
                var results = response.Content.ReadAsAsync<Common.ApiResponse<AssignSkypeServerApplicationServicesListModel>>().Result;

                // Each item uses SkypeApplicationServices as both Text and Value.
                List<SelectListItem> items = results.Collection.Select(m => new SelectListItem { Text = m.SkypeApplicationServices, Value = m.SkypeApplicationServices }).ToList();
                ViewBag.SkypeApplicationServices = new MultiSelectList(items, "Text", "Value");
                if (userId != 0)
                {
                    var assignedResponse = _skypeServerServiceClient.GetAssignedSkypeUsersApplicationServices(userId, serverRoleId);
                    if (assignedResponse.Content != null)
                    {
                        var assignedresult = assignedResponse.Content.ReadAsAsync<ApiResponse<AssignSkypeServerApplicationServicesListModel>>().Result;
                        ViewBag.SkypeApplicationServices = new MultiSelectList(
                              items,
                              "Text",
                              "Value");
                    }
                }
                return Json(items, JsonRequestBehavior.AllowGet);
            }
            return Json(new { }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns the time zones of one server role as AyncComboboxDataOptionModel pairs, option
        /// the display name and value the key name, while the ViewBag list maps the same data to
        /// Text and Value. A null Content answers with an empty object.
        /// </summary>
        public JsonResult GetServerTimeZones(int serverRoleId)
        {
            var response = _skypeServerServiceClient.GetServerRelatedTimeZones(serverRoleId);
            if (response.Content != null)
            {
                var results = response.Content.ReadAsAsync<ApiResponse<SkypeTimeZoneModel>>().Result;

                List<SelectListItem> timeZoneModels = results.Collection.Select(t => new SelectListItem { Text = t.TimeZoneName, Value = t.TimeZoneKeyName }).ToList();
                ViewBag.TimeZone = new SelectList(timeZoneModels, "Value", "Text");

                // The JSON is built directly from the collection, so the combobox receives option
                // and value fields rather than Text and Value.
                return Json(results.Collection.Select(m => new AyncComboboxDataOptionModel { option = m.TimeZoneName, value = m.TimeZoneKeyName }), JsonRequestBehavior.AllowGet);
            }
            return Json(new { }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region mergedICs
        private SkypeUserPoliciesListModel MergeUserPolicies(
                SkypeUserPoliciesListModel target,
                SkypeUserPoliciesListModel source)
        {
            return new SkypeUserPoliciesListModel();
        }
        #endregion
    }
}
