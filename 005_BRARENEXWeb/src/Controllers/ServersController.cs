/*
 * Handles server management pages and JSON feeds, with every read and write going to remote
 * service clients rather than local storage. Add and edit actions build or fetch a ServerModel,
 * fill its role list through BindServerRoles, record the current path in
 * TempData["RedirectPageURL"], and render the shared AddServer view. The posted AddServer
 * normalises provider, roles and name, saves the server, then picks its next redirect from
 * ClusterId and the TitleFrom request value. The remaining actions feed comboboxes, the server
 * grid and the dashboard (audit status, RAM and CPU charts), or trigger a remote reboot.
 */
namespace BRARENEX.Web.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Web;
    using System.Web.Mvc;
    using BRARENEX.Common.Constants;
    using BRARENEX.Common.Helpers;
    using BRARENEX.Common.LocalizationResources;
    using BRARENEX.Common.Logging;
    using BRARENEX.Library.Extensions;
    using BRARENEX.Web.Attributes.ActionFilter;
    using BRARENEX.Web.Common.Enums;
    using BRARENEX.Web.Common.Communication;
    using BRARENEX.Web.Common.GridHelpers;
    using BRARENEX.Web.Common.ServiceClients;
    using BRARENEX.Web.Models;
    using BRARENEX.Web.Models.Databases;
    using BRARENEX.Web.Models.FailoverCluster;
    using BRARENEX.Web.Models.Security;
    using BRARENEX.Web.Models.Servers;
    using BRARENEX.Web.Models.Providers;
    using BRARENEX.Web.Models.Shared;

    /// <summary>
    /// With read-only session state, ASP.NET does not take the exclusive session lock, so
    /// concurrent requests from one session can run in parallel, and these actions cannot persist
    /// session changes.
    /// </summary>
    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    public class ServersController : BaseController
    {
        #region Private Vars

        /// <summary>
        /// Main source for server records, roles, combobox lists, audit entries and usage figures.
        /// </summary>
        private readonly ServersServiceClient _serverClient;
        /// <summary>
        /// Used only by the GET AddServer action, to resolve a cluster name from the subActivity
        /// TempData value.
        /// </summary>
        private readonly FailoverClusterClient _clusterClient;
        /// <summary>
        /// Used for the control-service check, server lookups in repository mode, and reboots.
        /// </summary>
        private readonly RepositoriesServiceClient _repositoriesServiceClient;
        /// <summary>
        /// Used only to list database instances for GetAllDatabaseServersInstanceCombo.
        /// </summary>
        private readonly DatabaseServiceClient _databaseSvcClient;
        #endregion

        #region Controller Constructor Region

        /// <summary>
        /// All four clients are created with each controller instance; MVC creates a controller per
        /// request, so no client is shared between requests.
        /// </summary>
        public ServersController()
        {
            _serverClient = new ServersServiceClient();
            _clusterClient = new FailoverClusterClient();
            _repositoriesServiceClient = new RepositoriesServiceClient();
            _databaseSvcClient = new DatabaseServiceClient();
        }

        #endregion

        #region Index

        /// <summary>
        /// The same action serves a full page load and an in-place AJAX reload; the JSON-result
        /// AJAX check picks the partial view so the layout is not rendered twice.
        /// </summary>
        [LayoutInjecter(Layouts.List)]
        public ActionResult Index()
        {


            return Request.IsJsonResultAjaxRequest() ? PartialView() : View();
        }

        #endregion

        #region Add Server

        /// <summary>
        /// Open Add server window
        /// </summary>
        /// <returns></returns>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult AddServer(string platform, string rolesType, bool onPremises = true, String viewTitle = "", bool isControlServer = false)
        {
            // ServerId 0 marks an unsaved server, so BindServerRoles skips the service call and
            // gives an empty role list. HasRepoServerRole is true only when rolesType exactly
            // equals the REPOSERVER string value.
            var server = new ServerModel
            {
                Platform = platform,
                RoleTypes = rolesType,
                OnPremises = onPremises,
                ServerManagementMethod = "MANUAL",
                Action = StringEnum.GetStringValue(Actions.Add),
                ServerId = 0,
                StateName = StateName,
                HasRepoServerRole = rolesType == StringEnum.GetStringValue(Enums.ServerRoleDbType.REPOSERVER) ? true : false,
            };

            BindServerRoles(server);

            // Reading TempData marks the entry for removal, so the sub-activity is seen once. Any
            // non-empty value goes through Convert.ToInt32, which throws on a non-numeric string.
            var subActivity = TempData["subActivity"];
            if (!String.IsNullOrEmpty(Convert.ToString(subActivity)))
            {
                var s = _clusterClient.GetFailoverClusterByIdApi<FailoverClusterApiResponse>(Convert.ToInt32(subActivity));
                // ViewBag.SubActivityName stays unset when the cluster lookup returns no model.
                if (s.ClusterModel != null)
                {
                    ViewBag.SubActivityName = s.ClusterModel.Name;
                }
            }

            ViewBag.isControlServer = isControlServer;
            // An empty title falls back to the fixed text "Add Server".
            ViewBag.ViewTitle = viewTitle == "" ? "Add Server" : viewTitle;

            // The stored path lets later pages return to this window; Request.Url is checked
            // because the assignment dereferences it.
            if (Request.Url != null)
                TempData["RedirectPageURL"] = Request.Url.AbsolutePath;

            return View(server);
        }

        #endregion

        #region Edit Server

        /// <summary>
        /// Open Edit server detail window
        /// </summary>
        /// <param name="serverId"></param>
        /// <returns></returns>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult EditServer(int serverId)
        {
            // An unknown id, or a response without a model, shows the service error and sends the
            // user back to the list instead of rendering an empty form.
            var response = _serverClient.GetServerById<ServerApiResponse>(serverId);
            if (response?.Model == null)
            {
                Classes.Messages.AddErrorMessage(response?.ErrorMessage);
                return RedirectToAction("Index");
            }

            // Any value under TempData["Message"] only triggers the generic "record updated" info
            // message; the stored value itself is never shown.
            if (TempData["Message"] != null)
            {
                Classes.Messages.AddInfoMessage(Resources.InfoRecordUpdated);
            }

            if (response != null && response.Model != null)
            {
                response.Model.StateName = StateName;

              

                BindServerRoles(response.Model);

                // Checks for the control service using the signed-in user's directory id and
                // credentials, together with the server's IP and provider.
                response.Controlserviceexists = _repositoriesServiceClient.CheckcontrolserviceExistsonRepo<FileTransferApiResponse>(CrudUser.ActiveDirectoryId, server: response.Model.ServerIp, username: CrudUser.UserName, password: CrudUser.Password, providerName: response.Model.Provider);

                response.Model.Action = StringEnum.GetStringValue(Actions.Edit);

                // Every provider listed here is shown as on-premises. EditServerRole sends such
                // servers back here, so they never reach the cloud role editor.
                if (response.Model.Provider == StringEnum.GetStringValue(Provider.VmWare)
                    || response.Model.Provider == StringEnum.GetStringValue(Provider.Amazon)
                    || response.Model.Provider == StringEnum.GetStringValue(Provider.Azure)
                    || response.Model.Provider == StringEnum.GetStringValue(Provider.GoDaddy)
                    || response.Model.Provider == StringEnum.GetStringValue(Provider.Myra)
                    || response.Model.Provider == StringEnum.GetStringValue(Provider.SoftLayer)
                    || response.Model.Provider == StringEnum.GetStringValue(Provider.DigitalOcean)
                    || response.Model.Provider == StringEnum.GetStringValue(Provider.GoogleCloud)
                    || response.Model.Provider == StringEnum.GetStringValue(Provider.Other)

                    )
                {
                    response.Model.OnPremises = true;
                }

                if (Request.Url != null) TempData["RedirectPageURL"] = Request.Url.AbsolutePath;

                // Decrypts the password on the model itself before the model reaches the view.
                EncryptionHelper.DecryptServerPassword(response.Model);
            }

            ViewBag.IsFromGrid = true;
            // Editing reuses the AddServer view; the model's Action value and the IsFromGrid flag
            // are what set this use apart from adding.
            return View("AddServer", response.Model);
        }

        #endregion

        #region Delete Server

        /// <summary>
        /// Open Delete server confirmation window
        /// </summary>
        /// <param name="serverId"></param>
        /// <returns></returns>
        public ActionResult DeleteServer(int serverId)
        {
            // Only the confirmation view is rendered; no server data is loaded here.
            return View();
        }

        #endregion

        #region ListServers

        public PartialViewResult ListServers(ServersSearchModel server)
        {
            // A missing search model returns null instead of a partial view.
            if (server == null) return null;

            var response = _serverClient.GetServersByFilter<ServersApiResponse>(server);

            // Preselection applies only when listing for a cluster through a JSON AJAX request.
            // The comma-separated "ids" form field is matched after trimming: "4, 9" becomes "4"
            // and "9", so servers 4 and 9 get IsSelected.
            if (server.ClusterId > 0 && Request.IsJsonResultAjaxRequest())
            {
                var serverIds = Request.Form["ids"];

                foreach (var serverModel in response.Models)
                {
                    if (serverIds != null && serverIds.Split(',').Select(id => id.Trim()).Contains(serverModel.ServerId.ToString()))
                        serverModel.IsSelected = true;
                }
            }
            // The grid builder takes an int count, so the service's TotalRecords value is cast
            // first.
            response.TotalRecordCount = (int)response.TotalRecords;
            return PartialView(BuildGridOption(response.Models, response.TotalRecordCount, server));
        }

        #endregion

        #region Save Add Server Roles

        /// <summary>
        /// Save Add Servers roles
        /// </summary>
        /// <param name="serverModel"></param>
        /// <param name="serverRoles"></param>
        /// <returns></returns>
        [HttpPost]
        public ActionResult SaveRoles(ServerModel serverModel, [Bind(Prefix = "serverRoles")] Dictionary<string, string> serverRoles)
        {
            // The role list on the model is refreshed from the service for its ServerId before
            // saving.
            BindServerRoles(serverModel);

            serverModel.OnPremises = true; //set roles of Servers when adding cloud servers onprem roles should be default

            var response = _serverClient.SaveAddServerRolesApi<ServerApiResponse>(serverModel);

            // OK clears old info messages and queues "record saved". PartialContent returns
            // StatusCode "210" and puts the service's error text in ViewBag. Every other status,
            // failures included, falls through to StatusCode "200".
            if (response.StatusCode == HttpStatusCode.OK)
            {
                Classes.Messages.ClearInfoMessages();
                Classes.Messages.AddInfoMessage(Resources.InfoRecordSaved);
            }
            else if (response.StatusCode == HttpStatusCode.PartialContent)
            {
                Classes.Messages.ClearInfoMessages();
                ViewBag.StatusCode = "210";
                ViewBag.Message = response.ErrorMessage;
                return Json(new { StatusCode = "210" }, JsonRequestBehavior.AllowGet);
            }
            return Json(new { StatusCode = "200" }, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region AddServerDetail

        [HttpPost]
        public ActionResult AddServer(ServerModel serverModel, [Bind(Prefix = "serverRoles")] Dictionary<string, string> serverRoles = null)
        {

            // This runs before the provider is examined, so every posted server is saved as
            // on-premises.
            serverModel.OnPremises = true; // to set onprem true on-pe
            var tryParseProvider = serverModel.Provider;
            // For a control server, two providers are replaced by their CS variants only in the
            // value that is parsed; serverModel.Provider keeps the posted string.
            if (serverModel.IsControlServer.HasValue && serverModel.IsControlServer == true)
            {
                if (serverModel.Provider == StringEnum.GetStringValue(Provider.Amazon))
                {
                    tryParseProvider = StringEnum.GetStringValue(Provider.AmazonCS);
                }
                else if (serverModel.Provider == StringEnum.GetStringValue(Provider.Azure))
                {
                    tryParseProvider = StringEnum.GetStringValue(Provider.AzureCS);
                }
            }

            // Recomputed from the posted RoleTypes, so a client-supplied HasRepoServerRole is
            // overwritten.
            serverModel.HasRepoServerRole = serverModel.RoleTypes == StringEnum.GetStringValue(Enums.ServerRoleDbType.REPOSERVER);

            // Parsing ignores case; an unknown string leaves selectedProvider at the enum's
            // default value, and none of the provider branches below match it unless that default
            // is one of their values.
            Enum.TryParse(tryParseProvider, true, out Provider selectedProvider);

            if (serverModel.OnPremises != true && selectedProvider == Provider.VmWare) serverModel.OnPremises = true;

            if (serverRoles != null)
            {
                // Form keys and values become int pairs, so {"2":"5"} becomes (2,5). A non-numeric
                // key or value throws a FormatException.
                var roles = serverRoles.ToDictionary(role => Convert.ToInt32(role.Key), role => Convert.ToInt32(role.Value));
                serverModel.Roles = roles.ToList();
            }

            // For this provider, a fixed single role pair is supplied when none was posted, and
            // the OS type is always forced to LINUX.
            if (selectedProvider == Provider.GoDaddy && serverModel.Roles == null)
            {
                serverModel.Roles = new List<KeyValuePair<int, int>>() { new KeyValuePair<int, int>(3, 4) };
            }
            if (selectedProvider == Provider.GoDaddy)
                serverModel.OsType = "LINUX";


            // A name is generated only when ServerName is empty and an OS name exists; otherwise
            // the name is left as posted, even if empty.
            if ((String.IsNullOrEmpty(serverModel.ServerName)))
            {
                if (!String.IsNullOrEmpty(serverModel.OsName))
                {
                    string osName = "Auto_";
                    // The OS name is cut at its first '(' and keeps any trailing space: "Windows
                    // Server 2019 (64-bit)" gives "Auto_Windows Server 2019 ". One provider always
                    // gets "vCenter" instead.
                    osName += (selectedProvider == Provider.VmWare) ? "vCenter" : serverModel.OsName.Split('(').First();
                    int occurNum = _serverClient.GetServerAutoGenearte(osName);
                    // The service returns how many servers already use this base name. With 0 the
                    // base is used as is; with 2 it gets "_3", as in "Auto_vCenter_3".
                    osName += (occurNum != 0) ? "_" + Convert.ToString(occurNum + 1) : "";
                    serverModel.ServerName = osName;
                }
            }

            var response = _serverClient.AddServerDetailApi<ServerApiResponse>(serverModel);

            // TitleFrom names the page that opened the form and, together with ClusterId, decides
            // where the user is sent after a successful save.
            var cntrl = Request.Params["TitleFrom"];
            if (response.IsSuccess)
            {
                // Inside a cluster flow that was not started from the Databases, Servers or
                // Repositories pages, the new server is handed straight to the failover-cluster
                // screen along with its IP.
                if (serverModel.ClusterId > 0 && cntrl != "Databases" &&
                    cntrl != "Servers" && cntrl != "Repositories")
                {
                    return RedirectToAction("OpenAddSelectedServer", "FailoverCluster",
                        new
                        {
                            clusterId = serverModel.ClusterId,
                            addServerIP = serverModel.ServerIp,
                            server = serverModel
                        });
                }

                // From the Databases page, the new server's id from the save response is passed on
                // to store the cluster database settings.
                if (serverModel.ClusterId > 0 && cntrl == "Databases")
                {
                    return RedirectToAction("SaveClusterDbSettings", "Databases",
                        new { serverId = response.Model.ServerId, serverModel });
                }

                //For Mail and DNS Server.
                if (serverModel.ClusterId > 0 && cntrl == "Servers")
                {
                    // The info message is queued before redirecting, because the later "record
                    // added" message is never reached on this path.
                    Classes.Messages.AddInfoMessage(Resources.InfoRecordAdded);
                    return RedirectToAction("AddDnsServer", "FailoverCluster",
                        new { clusterId = serverModel.ClusterId, addServerIP = serverModel.ServerIp, platform = serverModel.Platform });
                }

                // Queued for every successful save that did not redirect above; the JSON result
                // built below carries the next URL.
                Classes.Messages.AddInfoMessage(Resources.InfoRecordAdded);
            }
            else
            {
                // On failure, the error is both queued as a message and returned as JSON under the
                // key "message".
                Classes.Messages.AddErrorMessage(response.ErrorMessage);
                return Json(new { message = response.ErrorMessage }, JsonRequestBehavior.AllowGet);
            }

            // For a server that is not on-premises, the client is sent to the role editor, using
            // the saved server model as route values.
            if (!serverModel.OnPremises) return Json(new { redirecturl = Url.Action("EditServerRole", response.Model) }, JsonRequestBehavior.AllowGet);

            // Cluster saves from the Servers page go to EditServer. Cluster saves from the
            // Repositories page go to EditRepository, with the id of the repository linked to that
            // cluster (null if there is none) and producttype read from TempData. Everything else
            // goes to EditServer.
            return Json(serverModel.ClusterId > 0 && cntrl != null && cntrl == "Servers"
                ? new
                {
                    redirecturl =
                        Url.Action("EditServer", "Servers",
                            new { serverId = response.Model.ServerId, statename = serverModel.StateName })
                }
                 : new
                 {
                     redirecturl =
                         serverModel.ClusterId > 0 && cntrl == "Repositories"
                             ? Url.Action("EditRepository", "Repositories",
                                 new { clusterId = serverModel.ClusterId, repoid = ((ServerRepository)response.Model.ServerRepositories.FirstOrDefault(s => s.ClusterId == serverModel.ClusterId))?.RepositoryId, fromConfigPage = true, producttype = TempData["producttype"], statename = serverModel.StateName })
                             : Url.Action("EditServer", "Servers",
                                 new { serverId = response.Model.ServerId, statename = serverModel.StateName })
                 }, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region EditServerRoles

        /// <summary>
        /// Open Edit roles for server 
        /// </summary>
        /// <param name="targetServerId"></param>
        /// <param name="platform"></param>
        /// <param name="isAddServer"></param>
        /// <returns></returns>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult EditServerRole(int targetServerId, string platform, bool isAddServer = false)
        {
            var serverModel = new ServerModel();

            // When adding, the server has not been fetched yet, so a minimal model is built around
            // the given id; otherwise the stored server is loaded and marked for editing.
            if (isAddServer)
            {
                serverModel = new ServerModel
                {
                    Platform = platform,
                    ServerManagementMethod = "MANUAL",
                    Action = StringEnum.GetStringValue(Actions.Add),
                    ServerId = targetServerId
                };
            }
            else
            {
                var response = _serverClient.GetServerById<ServerApiResponse>(targetServerId);
                serverModel = response.Model;
                serverModel.StateName = StateName;
                // The description combines the OS name and type, for example "X (LINUX)".
                serverModel.Description = response.Model.OsName + " (" + response.Model.OsType + ")";
                serverModel.Action = StringEnum.GetStringValue(Actions.Edit);
            }

            // On-premises servers are sent to the full edit form, so only the remaining servers
            // reach the role editor below.
            if (serverModel.OnPremises == true)
            {
                return RedirectToAction("EditServer", "Servers", new { serverId = serverModel.ServerId });
            }

            // Role data is loaded after the redirect check, so the service call is made only when
            // this view is actually rendered.
            BindServerRoles(serverModel);

            if (Request.Url != null) TempData["RedirectPageURL"] = Request.Url.AbsolutePath;
            return View("AddServer", serverModel);
        }

        #endregion

        #region GetServerInfo

        /// <summary>
        /// Get Servers Detail using ServerIp
        /// </summary>
        /// <param name="serverIp"></param>
        /// <param name="platform"></param>
        /// <returns></returns>
        public JsonResult GetServerInfo(string serverIp, string platform, string userName, string userPassword, bool isRepository = false)
        {
            ServerApiResponse response;

            // In repository mode the lookup goes through the repository client, with providerCode
            // "2" when the request came from a page whose path contains "EditRepository" and "1"
            // otherwise.
            if (isRepository)
            {
                response = _repositoriesServiceClient.GetServerInfoApi<ServerApiResponse>(activeDirectoryId: CrudUser.ActiveDirectoryId, serverIp: serverIp, platform: platform, userName: userName, userPassword: userPassword, providerCode: Request.UrlReferrer != null && Request.UrlReferrer.AbsolutePath.Contains("EditRepository") ? "2" : "1");
            }
            else
            {
                response = _serverClient.GetServerInfoApi<ServerApiResponse>(activeDirectoryId: CrudUser.ActiveDirectoryId, serverIp: serverIp, platform: platform, userName: userName, userPassword: userPassword);
            }
            // Only BadRequest is reported as a failure, with the service text prefixed by "API: ";
            // every other status goes on to read response.Model.
            if (response.StatusCode == HttpStatusCode.BadRequest)
                return Json(JsonResponseModelGeneric<bool>.GetResponse(false, null, "API: " + response.ErrorMessage), JsonRequestBehavior.AllowGet);

            // The OS name is returned as a one-item combobox list with the fixed value "1", so the
            // client can bind it directly to a dropdown.
            var osName = new List<Models.Shared.ComboboxDataOption>();
            osName.Add(new ComboboxDataOption { DataTextField = response.Model.OsName, DataValueField = "1" });

            // Property names in this anonymous object become JSON keys, so renaming any of them
            // changes the contract with the client script.
            return Json(new
            {
                response.Model.ServerName,
                response.Model.HostName,
                provider = response.Model.Provider,
                OSName = osName,
                OSType = response.Model.OsType,
                RAM = response.Model.RamDisplay,
                ManageMethod = response.Model.ManageMethod,
                RamId = response.Model.RAMID
            }, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region VMware Server Combo list Region

        /// <summary>
        /// Get the VMware servers for combobox
        /// </summary>
        /// <param name="isComboBox"></param>
        /// <param name="configuredOnly"></param>
        /// <param name="platform"></param>
        /// <returns></returns>
        public JsonResult GetVmServersCombo(bool isComboBox = true, string platform = "", bool configuredOnly = false, bool includeRepo = false, string providername = null)
        {
            // A missing provider name returns null, and no service call is made.
            if (providername == null) return null;
            Enum.TryParse(providername, true, out Provider selectedProvider);

            // If the parsed provider is either of the two values tested here, serCloudId is the
            // first one's int value; otherwise it is the second one's.
            var serCloudId = selectedProvider == Provider.VmWare || selectedProvider == Provider.VmWareCS ? (int)Provider.VmWare : (int)Provider.VmWareCS;
            var userProviderId = 0;

            // The same pair keeps serCloudId as the provider id. Otherwise AzureCS maps to its
            // base provider, and every other value, including a failed parse, maps to the single
            // fallback provider.
            if (selectedProvider == Provider.VmWare || selectedProvider == Provider.VmWareCS)
            {
                userProviderId = serCloudId;
            }
            else
            {
                userProviderId = selectedProvider == Provider.AzureCS ? (int)Provider.Azure : (int)Provider.Amazon;
            }

            var response = _serverClient.GetServerCombo<ServersApiResponse>(CrudUser.ActiveDirectoryId, configuredOnly, platform, isConfiguredOnly: configuredOnly, isRepo: includeRepo, providerId: userProviderId);
            return Json(AnonymousModelHelper.ToCbo(response.Models), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Get the VmClusters Servers
        /// </summary>
        /// <param name="isComboBox"></param>
        /// <param name="platform"></param>
        /// <param name="configuredOnly"></param>
        /// <returns></returns>
        public JsonResult GetVmClustersServersCombo(bool isComboBox = true, string platform = "", bool configuredOnly = false, bool includeRepo = false, string providername = null)
        {
            // Returns null unless the provider name parses to one of the two values tested on the
            // next lines.
            if (providername == null) return null;
            Enum.TryParse(providername, true, out Provider selectedProvider);
            if (!(selectedProvider == Provider.VmWare || selectedProvider == Provider.VmWareCS)) return null;
            var userProviderId = (int)selectedProvider;
            // The VCLUSTER role id, passed as a string, restricts the list to servers holding that
            // role.
            var response = _serverClient.GetServerCombo<ServersApiResponse>(CrudUser.ActiveDirectoryId, configuredOnly, platform, ((int)ServerRoleDbType.VCLUSTER).ToString(), isConfiguredOnly: configuredOnly, isRepo: includeRepo, providerId: userProviderId);
            return Json(AnonymousModelHelper.ToCbo(response.Models), JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Amazon Server Combo Region

        /// <summary>
        /// Get the Amazon servers for combobox
        /// </summary>
        /// <param name="isComboBox"></param>
        /// <returns></returns>
        public JsonResult GetAmazonServersCombo(bool isComboBox = true)
        {
            // Fixed provider filter, with no platform or role restriction and configured-only
            // switched off.
            var response = _serverClient.GetServerCombo<ServersApiResponse>(CrudUser.ActiveDirectoryId, false, "",
                "", Provider.Amazon);

            return Json(AnonymousModelHelper.ToCbo(response.Models), JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Azure Server Combo Region
        /// <summary>
        /// Get the Azure servers for combobox
        /// </summary>
        /// <param name="isComboBox"></param>
        /// <returns></returns>
        public JsonResult GetAzureServersCombo(bool isComboBox = true)
        {
            // Same query as the previous combo, filtered to a different fixed provider.
            var response = _serverClient.GetServerCombo<ServersApiResponse>(CrudUser.ActiveDirectoryId, false, "",
                "", Provider.Azure);
            return Json(AnonymousModelHelper.ToCbo(response.Models), JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region DNS Server Combo Region

        /// <summary>
        /// Get the DNS servers for combobox
        /// </summary>
        /// <returns></returns>
        public JsonResult GetDnsServersCombo()
        {
            // DNS and mail servers come back in ModelCombo rather than Models, so that property
            // feeds the combobox.
            var response = _serverClient.GetDnsServerCombo<ServerApiResponse>(CrudUser.ActiveDirectoryId);
            return Json(AnonymousModelHelper.ToCbo(response.ModelCombo), JsonRequestBehavior.AllowGet);
        }
        #endregion

        /// <summary>
        /// Get MailServer combo
        /// </summary>
        /// <returns></returns>
        public JsonResult GetMailServersCombo()
        {
            // Same pattern as the DNS combo, using the mail-server endpoint.
            var response = _serverClient.GetMailServerCombo<ServerApiResponse>(CrudUser.ActiveDirectoryId);
            return Json(AnonymousModelHelper.ToCbo(response.ModelCombo), JsonRequestBehavior.AllowGet);
        }
        public JsonResult GetWebLoadBalancerServers(int userId, string providerName, bool isComboBox = true, string serverRole = "WEBSERVER")
        {
            // The server list is fetched and then reduced to entries whose ProjectAssigned equals
            // "0". These steps run before the provider checks below, which can still return null.
            var response = _serverClient.GetAllServersCombo<ServersApiResponse>
                    (CrudUser.ActiveDirectoryId, serverRole, true, providerName, false);
            response.Models = response.Models.Where(x => x.ProjectAssigned == "0").ToList();
            if (providerName == null) return null;
            Enum.TryParse(providerName, true, out Provider selectedProvider);
            if (!(selectedProvider == Provider.VmWare || selectedProvider == Provider.VmWareCS)) return null;
            return Json(AnonymousModelHelper.ToCbo(response.Models), JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Passes the caller's role, provider and configured-only flag to the same service method
        /// as the load-balancer list, without further filtering.
        /// </summary>
        public JsonResult GetAllServersCombo(string serverRole, string providerName = "", bool configuredOnly = false, bool isComboBox = false)
        {
            var response = _serverClient.GetAllServersCombo<ServersApiResponse>(CrudUser.ActiveDirectoryId, serverRole, true, providerName, configuredOnly);
            return Json(AnonymousModelHelper.ToCbo(response.Models), JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetAllDatabaseServersInstanceCombo(int serverRoleId, string providerName = "", int userId = 0)
        {
            // userId is sent as studioId, and the orchestration type is fixed to DedicatedMsSql.
            // Each result becomes an async combobox option keyed by ServerId and labelled with
            // ServerName.
            var response = _databaseSvcClient.GetAdDbInstanceByConnectedServerId<DatabaseApiResponse>
                                              (studioId: userId, serverRoleId: serverRoleId, orchTypeId: (int)OrchType.DedicatedMsSql, providerCode: providerName);
            return Json(AnonymousModelHelper.ToCbo<AyncComboboxDataOptionModel>(this.Request, response.Models, Server => new AyncComboboxDataOptionModel(Server.ServerId.ToString(), Server.ServerName), true),
                JsonRequestBehavior.AllowGet);
        }
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult ServerDashboard(int serverId)
        {
            // The server model is read without a null check, so an id that returns no model fails
            // here.
            var response = _serverClient.GetServerById<ServerApiResponse>(serverId);
            response.Model.StateName = StateName;

            // Server logged information
            var serverLogtype = (int)LogCatType.Server;
            // Fetches the latest audit entry of the Server log category for this server, passing 0
            // as the first argument.
            var serverLoginformation = _serverClient.GetAuditInformation<ServersApiResponse>(0, serverId, serverLogtype);
            // The logged time is cut down to whole minutes: 10:42:37 shows as 10:42:00. No audit
            // entry gives null.
            ViewBag.TimeStamp = serverLoginformation.Model != null ? ((new DateTime(((DateTime)serverLoginformation.Model.OnLogged).Year, ((DateTime)serverLoginformation.Model.OnLogged).Month, ((DateTime)serverLoginformation.Model.OnLogged).Day, ((DateTime)serverLoginformation.Model.OnLogged).Hour, ((DateTime)serverLoginformation.Model.OnLogged).Minute, 0))) : (DateTime?)null;
            // ts is the gap between the logged time and the check time; with no audit entry it is
            // zero.
            TimeSpan ts = serverLoginformation.Model != null
                ? new TimeSpan(((DateTime)serverLoginformation.Model.OnLogged).Ticks - ((DateTime)serverLoginformation.Model.ChkDatetime).Ticks)
                : TimeSpan.Zero;
            ViewBag.ConnResultReason = serverLoginformation.Model != null ? serverLoginformation.Model.ConnResultReason : string.Empty;
            // The gap in whole minutes is Days*1440 + Hours*60 + Minutes, with seconds ignored, so
            // 10m59s counts as 10. Online requires a gap of at most 10 and a reason of exactly
            // "OK"; with no audit entry the reason is empty, so the result is false.
            ViewBag.IsOnlineAlwaysOn = ((ts.Days * 1440) + (ts.Hours * 60) + ts.Minutes) > 10 ? false : (ViewBag.ConnResultReason == "OK" ? true : false);

            ViewBag.IsSilverLog = false;
            // IsSilverLog is true only when an audit entry exists and both of its MSI fields are
            // null.
            if (serverLoginformation.Model != null && serverLoginformation.Model.MSIMode == null && serverLoginformation.Model.MSIModeErrRes == null) ViewBag.IsSilverLog = true;

            if (Request.Url != null) TempData["RedirectPageURL"] = Request.Url.AbsolutePath;

            ViewBag.Title = Resources.LabelServerDashboard;
            return View(response.Model);
        }

        /// <summary>
        /// Get Ram Usage percentage
        /// </summary>
        /// <returns></returns>
        public JsonResult GetRamUsageSummary(int serverId = 1)
        {
            // serverId defaults to 1 when the request does not supply it.
            var resultObj = _serverClient.GetRamSummaryDetails<ServerApiResponse>(CrudUser.ActiveDirectoryId, serverId);

            if (resultObj.IsSuccess == false)
            {
                return Json(new { success = false, message = resultObj.ErrorMessage }, JsonRequestBehavior.AllowGet);
            }
            else
            {
                string strTotalMemoryKb = Convert.ToString(resultObj.Model.TotalVisibleMemorySize);
                // The total memory value goes through a string to a long; a null value becomes 0.
                var memorySize = Convert.ToInt64(strTotalMemoryKb); ;
                var convertValue = 1048576;
                string consumedMemory = Convert.ToString(resultObj.Model.UsageData);
                if (resultObj.Model.MemoryUsage != null)
                {
                    return Json(new
                    {
                        data = resultObj.Model.MemoryUsage.Select(p => new MemoryUsageParameter
                        {
                            MemoryTimeStamp = p.TimeStamp,
                            MemoryAvailablePercentage = (float)Math.Round((memorySize - p.MemoryAvailableKb) / (double)convertValue, 2),
                            MemoryCachePercentage = Math.Round(p.CacheBytes / (double)convertValue, 2),
                            MemoryCommittedPercentage = Math.Round(p.CommittedBytes / (double)convertValue, 2)
                        }),
                        MemoryUsedApi = resultObj.Model.PercentageDataUsed,
                        UsedMemory = consumedMemory,
                        TotalDataMemory = strTotalMemoryKb
                    }, JsonRequestBehavior.AllowGet);
                }
                else
                {
                    // With no memory samples, an empty JSON object is returned instead of the
                    // chart payload.
                    return Json(new { }, JsonRequestBehavior.AllowGet);
                }

            }
        }
        public JsonResult GetProcessorUsageSummary(int serverId = 1)
        {
            // The CPU figures come from the same summary call as the RAM chart.
            var resultObj = _serverClient.GetRamSummaryDetails<ServerApiResponse>(CrudUser.ActiveDirectoryId, serverId);
            DateTime fromTime;
            if (resultObj.IsSuccess == false)
            {
                return Json(new { success = false, message = resultObj.ErrorMessage }, JsonRequestBehavior.AllowGet);
            }
            else
            {
                var percentPrcser = Convert.ToString(resultObj.Model.LastCpubusyTimeStampTotalTimeProcesor);
                var floatPrcser = Convert.ToDouble(percentPrcser);
                // The value is capped at 100, then Convert.ToInt32 rounds half to even: 101.7
                // becomes 100, 42.5 becomes 42 and 43.5 becomes 44.
                var actualcpuPerc = Convert.ToInt32(floatPrcser > 100 ? 100 : floatPrcser);
                if (resultObj.Model.CpuUsage != null)
                {
                    // The chart's start time is set one minute before the earliest sample.
                    fromTime = resultObj.Model.CpuUsage.Min(p => p.TimeStamp) + new TimeSpan(0, -1, 0);
                    return Json(new
                    {
                        data = resultObj.Model.CpuUsage.Select(p => new CpuUsageParameter
                        {
                            UsageTimeStamp = p.TimeStamp,
                            CpuUsagePercentage = p.ProcessorTime,
                        }),
                        ActualCpuPercentage = actualcpuPerc,
                        FromTime = fromTime
                    }, JsonRequestBehavior.AllowGet);
                }
                else
                {
                    return Json(new { }, JsonRequestBehavior.AllowGet);
                }

            }
        }

        /// <summary>
        /// Restart Server
        /// </summary>
        /// <returns></returns>
        public ActionResult RestartServer(int serverId)
        {
            ServerApiResponse server = _serverClient.GetServerById<ServerApiResponse>(serverId);

            // A reboot is attempted only for the Auto admin-control method; other methods get the
            // "disabled" message without any service call.
            if (server.Model.AdminControlMethod == (int)AdminControlMethod.Auto)
            {
                var responseObj = _repositoriesServiceClient.RebootServerApi<ServerApiResponse>(serverId);
                // A non-OK reboot response returns success false, but with the same OS-specific
                // text as a successful reboot. Any OsType other than "WINDOWS" gets the Linux
                // wording.
                if (responseObj.StatusCode != HttpStatusCode.OK)
                    return Json(JsonResponseModelGeneric<bool>.GetResponse(false, null,
                        server.Model.OsType == "WINDOWS" ? Resources.InfoMachineRboot : Resources.InfoLinuxMachineReboot),
                        JsonRequestBehavior.AllowGet);

                return Json(JsonResponseModelGeneric<bool>.GetResponse(true, true,
                    server.Model.OsType == "WINDOWS" ? Resources.InfoMachineRboot : Resources.InfoLinuxMachineReboot),
                    JsonRequestBehavior.AllowGet);
            }

            else
            {
                return Json(JsonResponseModelGeneric<bool>.GetResponse(false, null,
                server.Model.OsType == "WINDOWS" ? Resources.InfoMachineRbootDisabled : Resources.InfoLinuxMachineRebootDisabled),
                JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>Every server role, with those configured on the server marked (none for a server not recorded yet).</summary>
        private void BindServerRoles(ServerModel serverModel)
        {
            // A ServerId of zero or below gives an empty list without calling the service.
            serverModel.ServerRoles = serverModel.ServerId > 0 ? _serverClient.GetServerRoles(serverModel.ServerId) : new List<ServerRoleItemModel>();
        }

        #region Servers

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult ListServersLicences(ServersSearchModel server)
        {
            // Same null guard as ListServers. Here the grid count comes straight from
            // TotalRecordCount, and the search is scoped to the signed-in user's directory id.
            if (server == null) return null;
            var response = _serverClient.GetServerByCloudId<ServersApiResponse>(CrudUser.ActiveDirectoryId, server);

            return PartialView(BuildGridOption(response.Models, response.TotalRecordCount, server));
        }
        #endregion
    }
}
