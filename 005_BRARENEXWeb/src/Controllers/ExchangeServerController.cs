/*
 * An MVC controller that backs the Exchange server and Active Directory setup screens by passing
 * requests to service clients and returning JSON, a view or a partial view. The constructor
 * creates the three shared clients, and each action then makes a single call through one of them,
 * or through a new configuration client, and wraps the result for the browser. No action depends
 * on another having run first. The list-object mode check makes no call at all and answers with a
 * fixed failure message.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using System;
using BRARENEX.Common.Helpers;
using BRARENEX.Web.Common.ServiceClients;
using System.Linq;
using BRARENEX.Web.Models.ActiveDirectory;
using BRARENEX.Web.Models.Servers;
using Newtonsoft.Json;
using System.Web.Script.Serialization;
using BRARENEX.Common.Models;
using System.Web;
using BRARENEX.Common;
using BRARENEX.Common.Logging;
using System.Net.Http;

namespace BRARENEX.Web.Controllers
{
    /// <summary>
    /// Read-only session access means requests from the same session do not wait on the exclusive
    /// session lock and can run in parallel, but no action here can write to session state.
    /// </summary>
    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    public class ExchangeServerController : BaseController
    {
        /// <summary>
        /// MVC normally builds a new controller for each request, so these clients last for one
        /// request.
        /// </summary>
        private readonly ExchangeServerServiceClient _exchangeServerServiceClient;
        private readonly ActiveDirectoryServiceClient _adServiceClient;
        private readonly ServersServiceClient _serverClient;

        /// <summary>The API keeps list-object mode by organization (organizations/{id}/list-object), not by domain controller.</summary>
        public const string NoListObjectModeRoute = "The API has no route that reads list-object mode on a domain controller";

        public ExchangeServerController()
        {
            _exchangeServerServiceClient = new ExchangeServerServiceClient();
            _adServiceClient = new ActiveDirectoryServiceClient();
            _serverClient = new ServersServiceClient();
        }

        public JsonResult CheckExchangeServerConnection(string serverIp,
                                                        string exchangeServerType,
                                                        string hostName,
                                                        string userName,
                                                        string userPassword)
        {
            // The first argument is passed as the literal 0.
            var server = _serverClient.GetServerInfoApi<ServerApiResponse>(0, serverIp, exchangeServerType, userName, userPassword);
            // The null-conditional leaves ServerName null when the response has no model. AllowGet
            // is needed because JsonResult rejects GET requests by default.
            return Json(new { server.IsSuccess, ServerName = server.Model?.ServerName, server.ErrorMessage }, JsonRequestBehavior.AllowGet);
        }

        public JsonResult CheckAdConnectivity(string serverIp,
                                              string exchangeServerType,
                                              string hostName,
                                              string userName,
                                              string userPassword,
                                              string domainController,
                                              string dcAdminLogin,
                                              string dcPassword)
        {
            var controllers = _adServiceClient.GetActiveDirectoryDomainControllers(new ActiveDirectorySettingsModel { ServerIp = serverIp, DomainController = domainController, ADAdmin = dcAdminLogin, ADAdminPassword = dcPassword });
            // IsSuccess is true when at least one domain controller comes back. If
            // DomainControllers were null, Any would throw instead of returning false.
            return Json(new { IsSuccess = controllers.DomainControllers.Any(), controllers.DomainControllers }, JsonRequestBehavior.AllowGet);
        }

        //Get Exchange Server status
        public JsonResult GetExchangeServers(string serverIp,
                                             string exchangeServerType,
                                             string hostName,
                                             string userName,
                                             string userPassword)
        {
            // The same call as the public folder action below, so both return the full server list
            // unfiltered.
            return Json(_exchangeServerServiceClient.GetAllServers().Data, JsonRequestBehavior.AllowGet);
        }

        //Get Exchange Public Folder Server status
        public JsonResult GetExchangePublicFolderServers(string serverIp,
                                                         string exchangeServerType,
                                                         string hostName,
                                                         string userName,
                                                         string userPassword)
        {
            return Json(_exchangeServerServiceClient.GetAllServers().Data, JsonRequestBehavior.AllowGet);
        }

        //Get Exchange Mbx Server status
        public JsonResult GetExchangeMbxServers(int serverRoleId)
        {
            // Filters on the client side. For serverRoleId 2, only servers whose ServerRoleId is 2
            // are kept, and if none match the result is an empty JSON array.
            return Json(_exchangeServerServiceClient.GetAllServers().Data.Where(x => x.ServerRoleId == serverRoleId).ToList(), JsonRequestBehavior.AllowGet);
        }

        //Get Exchange Domain Controllers
        public ViewResult GetExchangeDomainControllers(string serverIp,
                                                       string exchangeServerType,
                                                       string hostName,
                                                       string userName,
                                                       string userPassword,
                                                       string enabledDomains)
        {
            // Renders the default view for this action with the domain controller list as its
            // model.
            return View(_serverClient.GetActiveDirectoryDomainControllers(serverIp, exchangeServerType, hostName, userName, userPassword));
        }

        //Get Active Sync policies
        public JsonResult GetAllActiveSyncPolicies(int serverRoleId)
        {
            // The int is cast to the enum without a range check, so an undefined value is passed
            // on as it is.
            return Json(new ExgConfServiceClient().ListAllSyncPolicies((Common.Enums.ServerRoles)serverRoleId).Data.ActiveSyncPolicies, JsonRequestBehavior.AllowGet);
        }

        //Get Statuses and Exchange Servers HTML list
        public PartialViewResult GetExchangeServersCheckboxList(string selectedServerIp,
                                                                string primaryExchangeServersIpsList)
        {
            ViewBag.SelectedServerIp = selectedServerIp;
            ViewBag.PrimaryServerIps = (primaryExchangeServersIpsList ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToList();
            return PartialView(_exchangeServerServiceClient.GetAllServers().Data);
        }

        //Check if List Object Mode is enabled on server
        public JsonResult IsListObjectModeEnabledOnServer(string domainController,
                                                          string dcAdminLogin,
                                                          string dcPassword)
        {
            // Always returns IsSuccess false, so callers must treat this as an explanatory answer
            // rather than a real check.
            return Json(new { IsSuccess = false, Message = NoListObjectModeRoute }, JsonRequestBehavior.AllowGet);
        }
    }
}
