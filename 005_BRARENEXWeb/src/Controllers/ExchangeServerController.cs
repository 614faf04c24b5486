using System.Collections.Generic;
using System.Web.Mvc;
using System;
using BRARENEX.Common.Helpers;
using BRARENEX.Web.Common.ServiceClients;
using BRARENEX.Web.ViewModels;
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
    /// Read-only session state lets this controller's requests from one session run in parallel
    /// instead of queuing behind each other. Any value written to Session in these actions is not
    /// saved.
    /// </summary>
    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    public class ExchangeServerController : BaseController
    {
        private readonly ExchangeServerServiceClient _exchangeServerServiceClient;
        private readonly ActiveDirectoryServiceClient _adServiceClient;
        private readonly ServersServiceClient _serverClient;

        public ExchangeServerController()
        {

        }

        /// <summary>
        /// Each action takes connection details as separate arguments rather than as a model, so
        /// MVC binds them by name from the query string or form fields.
        /// </summary>
        public JsonResult CheckExchangeServerConnection(string serverIp,
                                                        string exchangeServerType,
                                                        string hostName,
                                                        string userName,
                                                        string userPassword)
        {
            return null;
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
            return null;
        }

        //Get Exchange Server status
        public JsonResult GetExchangeServers(string serverIp,
                                             string exchangeServerType,
                                             string hostName,
                                             string userName,
                                             string userPassword)
        {
            return null;
        }

        //Get Exchange Public Folder Server status
        public JsonResult GetExchangePublicFolderServers(string serverIp,
                                                         string exchangeServerType,
                                                         string hostName,
                                                         string userName,
                                                         string userPassword)
        {
            return null;
        }

        //Get Exchange Mbx Server status
        public JsonResult GetExchangeMbxServers(int serverRoleId)
        {
            return null;
        }

        //Get Exchange Domain Controllers
        public ViewResult GetExchangeDomainControllers(string serverIp,
                                                       string exchangeServerType,
                                                       string hostName,
                                                       string userName,
                                                       string userPassword,
                                                       string enabledDomains)
        {
            return null;
        }

        //Get Active Sync policies
        public JsonResult GetAllActiveSyncPolicies(int serverRoleId)
        {
            return null;
        }

        //Get Statuses and Exchange Servers HTML list
        public PartialViewResult GetExchangeServersCheckboxList(string selectedServerIp,
                                                                string primaryExchangeServersIpsList)
        {
            return null;
        }

        //Check if List Object Mode is enabled on server
        public JsonResult IsListObjectModeEnabledOnServer(string domainController,
                                                          string dcAdminLogin,
                                                          string dcPassword)
        {
            return null;
        }
    }
}
