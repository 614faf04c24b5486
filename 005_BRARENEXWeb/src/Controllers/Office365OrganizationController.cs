/*
 * Serves the MVC pages and JSON endpoints that manage Office 365 organizations: listing, adding
 * and importing them, editing offers and SKU billing cycles, a stats dashboard, and notification,
 * customer agreement, provisioning and Skype settings. Each action takes input from the bound
 * model, the query string, the request identity or read-only session values. It then calls the
 * service clients built in the constructor and returns a view, partial view, redirect or JSON.
 * Demo users, found through the "UserType" session value, are limited to DemoRole 0 or redirected.
 * The offer endpoints split a service status string at ':' and map it onto fixed JSON replies.
 */
namespace BRARENEX.Web.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.IO;
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;
    using Attributes.ActionFilter;
    using Common.Enums;
    using Common.Extensions;
    using Common.Helpers;
    using Helpers.Notification;
    using Models.Demo;
    using Models.Office365;
    using Models.Reports;
    using Models.Resource;
    using Models.Security;
    using Models.Servers;
    using Models.Shared;
    using Models.Users;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Common.ServiceClients;
    using BRARENEX.Web.Helpers;
    using ServiceFactory;
    using System.Drawing;
    using System.Drawing.Imaging;
    using BRARENEX.Model;
    using BRARENEX.Common.Constants;

    /// <summary>
    /// With read-only session state, actions can read the "UserType", "permissions" and "LoginId"
    /// values, but anything they write to Session is not kept after the request. ASP.NET also takes
    /// no exclusive session lock, so requests from one session can run at the same time.
    /// </summary>
    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    public class Office365OrganizationController : BaseController
    {
        /// <summary>
        /// Main backend client, used by nearly every action for organizations, offers, SKUs, stats
        /// and Skype settings.
        /// </summary>
        private readonly Office365OrganizationsServiceClient _office365OrganizationsServiceClient;
        /// <summary>
        /// Used for the ownership check before offers are edited, for the hosted server list behind
        /// the stats, and for customer agreements.
        /// </summary>
        private readonly ResourceServiceClient _resourceServiceClient;
        private readonly MicrosoftAzureServiceClient _microsoftAzureServiceClient;
        /// <summary>
        /// Built with the "OfflineService" argument; it supplies organization owners and the new
        /// domain name shown on the provisioning page.
        /// </summary>
        private readonly UsersServiceClient _usersServiceClient;

        /// <summary>
        /// Each controller instance builds its own clients, so these fields are never shared
        /// between instances.
        /// </summary>
        public Office365OrganizationController()
        {
            _office365OrganizationsServiceClient = new Office365OrganizationsServiceClient();
            _resourceServiceClient = new ResourceServiceClient();
            _microsoftAzureServiceClient = new MicrosoftAzureServiceClient();
            _usersServiceClient = new UsersServiceClient("OfflineService");
        }

        /// <summary>
        /// Builds the search model for the organization list page, with grid paging, sorting and
        /// filtering read from the current route and query string.
        /// </summary>
        [LayoutInjecter(BRARENEX.Web.Common.Enums.Layouts.List)]
        public ActionResult Index(int userId = 0, string userName = "")
        {
            var kendoGridBinderModel = new KendoGridBinderModel<Office365OrganizationModel>(this.ControllerContext.RouteData,
                this.ControllerContext.RequestContext.HttpContext.Request.QueryString);
            Office365OrganizationModel organizationSearch = new Office365OrganizationModel
            {
                KendoGridBinderModel = kendoGridBinderModel
            };
            // The null-conditional operator turns a missing "UserType" value into null, which
            // never equals the demo name, so users without that value get no extra filter.
            if (Session["UserType"]?.ToString() == BRARENEX.Controllers.Console.Models.Users.UserType.Demo.ToString())
            {
                organizationSearch.DemoRole = 0;
                // The filter is added both to the model and to the grid binder. ListOrganizations
                // adds the same filter again because it builds a new binder from the query string
                // of its own request.
                kendoGridBinderModel.Filters.Add(new KendoGridFilterModel("DemoRole", 0, KendoGridFilterOperator.IsEqualTo));
            }

            return View(organizationSearch);
        }

        /// <summary>
        /// Returns the grid partial. It replaces any binder set by model binding with one read from
        /// this request's query string, so paging and filters come from the URL.
        /// </summary>
        public PartialViewResult ListOrganizations(BRARENEX.Web.Models.Office365.Office365OrganizationSearchModel orgSearch)
        {
            orgSearch.KendoGridBinderModel = new KendoGridBinderModel<BRARENEX.Web.Models.Office365.Office365OrganizationSearchModel>(this.ControllerContext.RouteData,
                this.ControllerContext.RequestContext.HttpContext.Request.QueryString);

            if (Session["UserType"]?.ToString() == BRARENEX.Controllers.Console.Models.Users.UserType.Demo.ToString())
            {
                orgSearch.KendoGridBinderModel.Filters.Add(new KendoGridFilterModel("DemoRole", 0, KendoGridFilterOperator.IsEqualTo));
            }

            return PartialView("_ListOrganizations", orgSearch);
        }

        private bool IsUserResourceQuotaAvailable()
        {
            return true;
        }

        /// <summary>
        /// The ".sharepoint.com" suffix is preset for the form, and the CSP flag from the query
        /// string is carried into the model so the view can use it.
        /// </summary>
        [LayoutInjecter(BRARENEX.Web.Common.Enums.Layouts.Detail)]
        public ViewResult AddOrganization(bool isO365CSPProviderEnabled)
        {
            return View(new Office365OrganizationModel(GetLoggedInUser())
            {
                SharepointUrlSuffix = ".sharepoint.com",
                IsO365CSPProviderEnabled = isO365CSPProviderEnabled
            });
        }

        /// <summary>
        /// Shows an empty offer form; it is submitted to AddUpdateOffers or AddUpdateOfferJson.
        /// </summary>
        [LayoutInjecter(BRARENEX.Web.Common.Enums.Layouts.Detail)]
        public ActionResult ListOffice365Offers()
        {
            return View(new Office365OffersModel());
        }

        /// <summary>
        /// Shows the SKU browse page for the logged-in user; billing cycle changes made there are
        /// sent to UpdateSkuCycles.
        /// </summary>
        [LayoutInjecter(BRARENEX.Web.Common.Enums.Layouts.Browse)]
        public ActionResult ListSKUs()
        {
            return View(new O365SkusListModel(GetLoggedInUser()));
        }

        /// <summary>
        /// Shows the empty import form; the POST overload below receives the selected customers.
        /// </summary>
        [LayoutInjecter(BRARENEX.Web.Common.Enums.Layouts.Detail)]
        public ActionResult ImportOffice365Customers()
        {
            O365CustomerModel model = new O365CustomerModel();
            return View(model);
        }

        /// <summary>
        /// Starts an import of the posted customers. It emails an admin notice, passes the import
        /// to the service and replies with a progress object. Any exception is swallowed and the
        /// action falls through to AddUpdateCompleted.
        /// </summary>
        [HttpPost]
        public ActionResult ImportOffice365Customers(O365CustomerModel model)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    if (model.O365Customers != null && model.O365Customers.Count > 0)
                    {
                        // Drops entries whose Office 365 or SharePoint admin email is the empty
                        // string. Only "" is excluded, so an entry with a null email is kept.
                        var filteredOrganization = model.O365Customers.Where(org => org.O365AdminEmail != "" && org.SPadminEmail != "").ToList();
                        string[] filteredOrgNames = (from org in filteredOrganization
                                                     select org.Company).ToArray();
                        var email = EmailServiceFactory.GetService("HCOEmailService");
                        // The identity must be an HCRoutingIdentityModel. If it is not,
                        // routingData is null, the HCOID read below throws, and the catch block
                        // sends the request to AddUpdateCompleted.
                        var routingData = ControllerContext.RequestContext.User.Identity as HCRoutingIdentityModel;
                        // The admin email is sent before the import call. Its HTML body holds a
                        // one-column table with one row per kept company, and a null company name
                        // is shown as "No Organization".
                        string getallusersResponse = email.SendEmailToAdmin("Office365 Organization Import Started", string.Format("Office365 organization's import has been started<br/><br/><table border='1' cellspacing='0' cellpadding='3' align='center'>{0}</table>", string.Join("", filteredOrganization.Select(org => string.Format("<tr><td style='width:300px'>{0}</td></tr>", (org.Company ?? "No Organization").ToString())))), Enums.EmailPriority.Default);
                        _office365OrganizationsServiceClient.O365ImportOrganizationDetails(filteredOrganization, ControllerContext.RequestContext.User.Identity.Name, routingData.HCOID);

                        // Progress JSON for the client. For example, with three kept entries the
                        // reply is {"complete":false,"total":3,"inprogress":0}. It is returned as
                        // raw content so Json.NET writes it.
                        return Content(JsonConvert.SerializeObject(new { complete = false, total = filteredOrganization.Count, inprogress = 0 }), "application/json");
                    }
                }
                catch { }
            }
            // Reached when the model is invalid, when the customer list is null or empty, or after
            // a swallowed exception.
            return this.AddUpdateCompleted();
        }

        /// <summary>
        /// Handles the add form in three ways, checked in order: an uploaded CSV file, a CS partner
        /// company name, or a single organization saved from the form fields.
        /// </summary>
        [HttpPost]
        public ActionResult AddOrganization(Office365OrganizationModel model)
        {
            if (ModelState.IsValid)
            {
                if (null != model.CsvFile)
                {
                    // The upload folder is created on first use so that SaveAs does not fail on a
                    // missing directory.
                    string csvFilePath = Server.MapPath("~/Content/images/csv/");
                    if (!Directory.Exists(csvFilePath))
                        Directory.CreateDirectory(csvFilePath);
                    // The "N" format gives 32 hex digits without hyphens, so every upload gets its
                    // own file name and never overwrites an earlier one.
                    csvFilePath += Guid.NewGuid().ToString("N") + ".csv";
                    model.CsvFile.SaveAs(csvFilePath);
                    // Backslashes in the physical path are changed to forward slashes before the
                    // path is sent to the import service.
                    model.SaveOrganizationResult = _office365OrganizationsServiceClient.ImportOfficeOrganization(new ActiveOrganizationImportModel() { CsvFile = csvFilePath.Replace("\\", "/"), O365AdminUser = model.O365AdminUser, FullAccessToken = model.FullAccessToken, ProvisioningAccessToken = model.ProvisioningAccessToken });
                    return this.AddUpdateCompleted();
                }
                else if (!string.IsNullOrEmpty(model.CsPartnerOrganizationCompanyName))
                {
                    // This branch only runs when CsvFile is null, so the CsvFile value sent is
                    // always the text "Source is CS Partner".
                    model.SaveOrganizationResult = _office365OrganizationsServiceClient.ImportOfficeOrganization(new ActiveOrganizationImportModel() { CsvFile = model.CsvFile != null ? model.CsvFile.FileName : "Source is CS Partner", O365AdminUser = model.O365AdminUser, FullAccessToken = model.FullAccessToken, ProvisioningAccessToken = model.ProvisioningAccessToken });
                    return this.AddUpdateCompleted();
                }
                else
                {
                    model.SaveOrganizationResult = _office365OrganizationsServiceClient.SaveOrganization(model.ToMapped(mapOnlyProvidedProperties: true));
                    return this.AddUpdateCompleted();
                }
            }
            // Refills the dropdown lists before the form is shown again with its validation
            // errors.
            model.PopulateDropDown();
            return View(model);
        }

        /// <summary>
        /// Adds or updates an offer. Users whose "permissions" value is set and is not "All" must
        /// own the organization of their first matching resource. The service mode string passed on
        /// depends on that permission value.
        /// </summary>
        [HttpPost]
        public ActionResult AddUpdateOffers(Office365OffersModel offerModel)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    var us = new BRARENEX.Model.UserInputModel();
                    var routingData = ControllerContext.RequestContext.User.Identity as HCRoutingIdentityModel;
                    string owa;
                    // A missing "permissions" value takes the else branch, the same as "All".
                    if (Session["permissions"] != null && Session["permissions"].ToString() != "All")
                    {
                        owa = "Common";
                        us.ForDash = "EditOffers";
                        // Looks up the caller's own and child resources for the "EditOffers" view.
                        // If none come back, the ownership check is skipped and the offer is still
                        // sent in "Common" mode.
                        var res = _resourceServiceClient.GetOwnAndChildResources(us, new[] { User.Identity.Name }, routingData.HCOID);
                        if (res.Count > 0)
                        {
                            int orgid = res[0].OrgId;
                            int[] orgOwner = _office365OrganizationsServiceClient.GetOrganizationOwners(orgid);
                            // Convert.ToInt32 turns a missing "LoginId" value into 0, which then
                            // has to appear in the owner list to pass.
                            int userId = Convert.ToInt32(Session["LoginId"]);
                            // Only the first returned resource's organization is checked. For
                            // example, owners {4, 9} with LoginId 7 gives the "Unauthorised"
                            // reply.
                            if (!(Array.Exists(orgOwner, m => m == userId)))
                            {
                                return Json(
                                    new { status = "Unauthorised", Failure = true, JsonRequestBehavior = JsonRequestBehavior.AllowGet });

                            }


                        }
                    }

                    else
                    {
                        owa = "TopActorPartitionServiceClient";
                    }
                    string response = _office365OrganizationsServiceClient.AddOffer(offerModel.ToMapped(), owa);
                    // A response other than "OK" does not return here; it falls through to the
                    // same AddUpdateCompleted at the end of the method.
                    if (response == "OK")
                    {
                        return this.AddUpdateCompleted();
                    }
                }
                catch (HttpException)
                {
                    // HttpException is caught first so the user sees the slow-server message;
                    // every other exception gets the generic organization error message.
                    return Json(
                        new { ServerError = Resources.Resources.ServerSlowNotificationMsg, JsonRequestBehavior = JsonRequestBehavior.AllowGet });
                }
                catch
                {
                    return Json(
                         new { Exception = Resources.Resources.Office365OrgAddErrorMsg, JsonRequestBehavior = JsonRequestBehavior.AllowGet });
                }

            }
            return this.AddUpdateCompleted();
        }

        /// <summary>
        /// Entry page for Office 365 resources. It redirects demo users, CSR sessions, BDM users
        /// with a user id, and callers who see exactly one organization. Everyone else gets the
        /// organization grid.
        /// </summary>
        [HttpGet]
        public ActionResult Office365Resources(int userId = 0)
        {
            if (Session["UserType"]?.ToString() == BRARENEX.Controllers.Console.Models.Users.UserType.Demo.ToString())
            {
                return RedirectToAction("DemoDashboard", "Partner", new { area = "" });
            }

            // Assumes the identity is an HCRoutingIdentityModel; otherwise routingData is null and
            // reading CSRCurrentResource throws.
            var routingData = ControllerContext.RequestContext.User.Identity as HCRoutingIdentityModel;
            var csr = routingData.CSRCurrentResource;
            // A CSR context is checked in this order: resource, then organization, then user. If
            // all three ids are 0, none of them redirects and the code drops through to the
            // listing.
            if (csr != null)
            {
                if (csr.ResId != 0)
                    return RedirectToAction("Dashboard_O365", "ConsoleRoot", new { ResourceID = csr.ResId });
                else if (csr.OrgId != 0)
                    return RedirectToAction("OrganizationCSP", "ConsoleRoot", new { OrgID = csr.OrgId });
                else if (csr.UserId != 0)
                    return RedirectToAction("UsersCSP", "ConsoleRoot", new { UserID = csr.UserId });

            }
            else if (Session["UserType"]?.ToString() == BRARENEX.Controllers.Console.Models.Users.UserType.BDM.ToString()
                && userId != 0)
            {
                // Only reached when there is no CSR resource, the session user type is BDM and a
                // non-zero userId was given.
                return RedirectToAction("SetCSrUser", "ConsoleRoot", new { UserId = userId });
            }

            // The search uses user id 0 with empty search text and saved search and DemoRole 0, so
            // the count covers the logged-in user's unfiltered organization list.
            Office365OrganizationSearchModel o365Model = new Office365OrganizationSearchModel
                (GetLoggedInUser(), 0);
            o365Model.DemoRole = 0;
            o365Model.SearchText = "";
            o365Model.SavedSearch = string.Empty;
            var orgCount = this._office365OrganizationsServiceClient.GetOffice365OrganizationsCount(o365Model);
            // The cheap count is checked first so the full list is only loaded when there is
            // exactly one organization.
            if (orgCount == 1)
            {
                var orgs = _office365OrganizationsServiceClient.GetOffice365Organizations(o365Model);
                // The count is checked again on the loaded list, because the redirect reads
                // orgs[0].
                if (orgs.Count == 1)
                {
                    return RedirectToAction("Management_O365", "ConsoleRoot",
                        new { OrgId = orgs[0].OrgId, IsFromCsr = true });
                }
            }

            // The grid binder wraps the same search model, and DataBind(null) is called before the
            // view renders it.
            KendoGridBinderModel<Office365OrganizationSearchModel> gridBinderModel =
                new KendoGridBinderModel<Office365OrganizationSearchModel>(this.ControllerContext.RouteData, HttpContext.Request.QueryString);
            gridBinderModel.Model = o365Model;
            gridBinderModel.DataBind(null);
            return View(gridBinderModel);
        }

        #region JSON Methods

        /// <summary>
        /// Turns a server role's "key=value;key=value" configuration into configuration items. For
        /// example, "a=1;b=2;c" gives a=1, b=2 and c="". A duplicate key makes Dictionary.Add
        /// throw, and this action does not catch it.
        /// </summary>
        public JsonResult GetServerSettingsProperties(int serverRoleId)
        {
            var server = _office365OrganizationsServiceClient.GetServerRole(serverRoleId);
            Dictionary<string, string> settings = new Dictionary<string, string>();

            if (!string.IsNullOrWhiteSpace(server.Configuration))
            {
                foreach (var prop in server.Configuration.Split(';'))
                {
                    // Only the part after the first '=' and before any second '=' is kept. For
                    // example, "k=x=y" stores "x".
                    var val = prop.Split('=');

                    // Split always returns at least one element, so every segment is added. A
                    // trailing ';' adds an empty key with an empty value.
                    if (val.Length > 0)
                    {

                        settings.Add(val[0], val.Length > 1 ? val[1] : "");
                    }
                }
            }

            return Json(
                 new { ServerConfig = settings.Select(m => new ConfigurationItemInputModel(m)) }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns only the PrimaryDomain of the server role as JSON, with GET allowed.
        /// </summary>
        public JsonResult GetPrimaryDomain(int serverRoleId)
        {
            var server = _office365OrganizationsServiceClient.GetServerRole(serverRoleId);
            return Json(server.PrimaryDomain, JsonRequestBehavior.AllowGet);
        }

        public ActionResult DeleteOrganization(int organizationId)
        {
            var response = _office365OrganizationsServiceClient.DeleteOrganization(organizationId);

            // Turns the service's boolean into a fixed success text or the shared resource error
            // message.
            return Json(new { result = response ? "Successfully deleted the organization" : Resources.Resources.ErrorMessage },
                JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Builds dashboard stats for three groups of hosted servers: SQL, SharePoint (SPWAW) and
        /// Office 365. Each server's stats rows are shaped into labelled tiles and converted with
        /// ToBrick. Servers whose tile list ends up empty are dropped. The string keys are built
        /// but only the values are returned.
        /// </summary>
        public ActionResult GetStats(string serverRole = "")
        {
            var data = _office365OrganizationsServiceClient.GetOrganizationsStats();
            var routingData = ControllerContext.RequestContext.User.Identity as HCRoutingIdentityModel;
            // Servers marked for delete are left out of all three groups.
            var allServers = _resourceServiceClient.GetO365HostedServers(routingData.HCOID, GetLoggedInUser().UserId).Where(m => !m.IsMarkedForDelete);

            // SQL tiles, only for servers that have stats rows and only for the Mailbox type. For
            // example, mailbox rows of 10 (not trial) and 5 (trial) give "Allocated/Qty Mailbox"
            // 15 and "Utilized/Qty Trial/Free" 5. Used and Utilized are set to 0.
            IEnumerable<KeyValuePair<string, ResourceStatsModel>> sqlDbWithStats = allServers.Where(m => m.ServerRole == ServerRoles.SQLSERVER.ToString()
                 && data.Exists(d => d.ServerRoleId == m.ServerRoleId)).Select(
                m => new KeyValuePair<string, ResourceStatsModel>(string.Format("SQL - {0}", m.ServerRoleId),
                    data.Where(d => d.ServerRoleId == m.ServerRoleId).GroupBy(g => g.ResourceTypeName).Select(a => new
                    {
                        ResourceTypeName = a.Key,
                        Allocated = a.Sum(g => g.Allocated),
                        TrialOrgs = a.Where(i => i.IsTrial).GroupBy(g => g.OrgId).Sum(g => g.Sum(s => s.Allocated))
                    }).Where(a => a.ResourceTypeName == ResourceType.Mailbox.ToString()).ToArray().SelectMany(b => new[] { new { Key = string.Format("Allocated/Qty{0}{1}", Environment.NewLine, b.ResourceTypeName), Value = b.Allocated },
                        new { Key = string.Format("Utilized/Qty{0}Trial/Free", Environment.NewLine), Value = b.TrialOrgs } }).Select(i => new { KeyValue = i, Used = 0 }).ToArray().GroupBy(m1 => m1.KeyValue.Key).Select(a => new { ResourceName = a.Key, Allocated = a.Sum(s => s.KeyValue.Value), Used = a.Sum(u => u.Used) }).ToArray().Select(m1 =>
                        new { Allocated = Convert.ToInt32(m1.Allocated), Used = Convert.ToInt32(m1.Used),
                             Utilized = 0, TrialOrgs=0, ReportUrl = "", ResourceTypeName = m1.ResourceName }).Distinct(m1=>m1.ResourceTypeName)
                         .ToBrick<ResourceStatsModel>())).Where(m=>m.Value.ResourceStats.Count>0);

            // SharePoint storage tiles. Allocated and utilized sums are divided by 1024 and
            // labelled GB, and a third "URL" tile carries the upper-cased server name. Used is
            // always 0, so each tile's Utilized becomes its value divided by 3; for example, 300
            // gives 100.
            IEnumerable<KeyValuePair<string, ResourceStatsModel>> spWAWithStats = allServers.Where(m => m.ServerRole ==  ServerRoles.SPWAW.ToString()).Select(
                m => new KeyValuePair<string, ResourceStatsModel>(string.Format("SP-D - {0}", m.ServerRoleId),
                 data.Where(d => d.ServerRoleId == m.ServerRoleId).GroupBy(g => g.ResourceTypeId).Select(a =>
                    new
                    {
                        ResourceTypeName = a.Max(r => r.ResourceTypeName),
                        Allocated = a.Sum(g => g.Allocated) / 1024,
                        Utilized = a.Sum(s => s.Utilized) / 1024,
                        TrialOrgs = a.Max(m1 => m1.TrialOrgs),
                        ReportUrl = m.ReportServerUrl ?? "#"
                    }).Where(m1 => m1.ResourceTypeName == ResourceType.SharepointStorage.ToString()).ToArray().SelectMany(b => new[] { new { Key = string.Format("Allocated{0}(GB){0}{1}", Environment.NewLine, b.ResourceTypeName), Value = b.Allocated },
                    new { Key = string.Format("Utilized{0}(GB){0}Trial/Free", Environment.NewLine), Value = b.Utilized },
                    new { Key = "URL",  Value = 0 } }).Select(i => new { KeyValue = i, Used = 0 }).ToArray().GroupBy(m2 => m2.KeyValue.Key).Select(a => new { ResourceName = a.Key, Allocated = a.Sum(s => s.KeyValue.Value), Used = a.Sum(u => u.Used) }).ToArray().Select(m3 =>
                        new { Allocated = m3.Allocated, Utilized = m3.Used != 0 ? m3.Used : m3.Allocated / 3, TrialOrgs = 0, ReportUrl = m3.ResourceName == "URL" ? Url.Content("/Content/images/sharepointsites.png") : data[0].ReportUrl, ResourceTypeName = m3.ResourceName == "URL" ? m.ServerName.ToUpper() : m3.ResourceName })
                         .Distinct(m3=>m3.ResourceTypeName).ToBrick<ResourceStatsModel>())).Where(m=>m.Value.ResourceStats.Count>0);

            // Office 365 tiles for the Mailbox, Lync and SharePoint types. Each type adds its own
            // "Seats/Qty" tile. The "Used/Qty Trial/Free" and "URL" keys are shared by all types
            // and merge through Max into one tile each, worth 0.
            IEnumerable<KeyValuePair<string, ResourceStatsModel>> o365withStats = allServers.Where(m => m.ServerRole == ServerRoles.Office365.ToString()).Select(
                    m => new KeyValuePair<string, ResourceStatsModel>(string.Format("{0} - {1}", m.ServerRole, m.ServerRoleId),
                        data.Where(d => d.ServerRoleId == m.ServerRoleId).GroupBy(g => g.ResourceTypeName).Select(a => new
                        {
                            ResourceTypeName = a.Max(g => g.ResourceTypeName),
                            Allocated = a.Sum(g => g.Allocated),
                            TrialOrgs = 0,
                            ReportUrl = "#",
                            SkuName = ""
                        }).Where(a => a.ResourceTypeName == ResourceType.Mailbox.ToString() || a.ResourceTypeName == ResourceType.Lync.ToString() || a.ResourceTypeName == ResourceType.SharePoint.ToString()).ToArray().SelectMany(b => new[] {
                            new { Key = string.Format("Seats/Qty{0} {1}", Environment.NewLine, b.ResourceTypeName), Value = b.Allocated },
                        new { Key = string.Format("Used/Qty{0} Trial/Free", Environment.NewLine), Value = b.TrialOrgs },
                        new { Key = "URL", Value = 0 } }).Select(i => new { KeyValue = i, Used = 0 }).ToArray().GroupBy(m1 => m1.KeyValue.Key).Select(a => new { ResourceName = a.Key, Allocated = a.Max(s => s.KeyValue.Value), Used = a.Min(u => u.Used) }).ToArray().Select(m1 => new
                        {
                            Allocated = m1.Allocated,
                            Utilized = m1.Used,
                            TrialOrgs = 0,
                            ReportUrl = m1.ResourceName == "URL" ? Url.Content("/Content/images/sharepointsites.png")
                            : Url.Content("/Content/images/user.png"),
                            ResourceTypeName = m1.ResourceName == "URL" ? m.ServerName.ToUpper() : m1.ResourceName

                        }).Distinct(m1=>m1.ResourceTypeName).ToBrick<ResourceStatsModel>())
                ).Where(m=>m.Value.ResourceStats.Count>0);

            // The as-cast is null for a deferred LINQ query, so ToArray runs the query once. SQL
            // results are materialized the same way, while the SharePoint query is only enumerated
            // during serialization.
            var enumerable = o365withStats as KeyValuePair<string, ResourceStatsModel>[] ?? o365withStats.ToArray();
            var enumerableResult = enumerable.Select(m => m.Value);

            var keyValuePairResult = sqlDbWithStats as KeyValuePair<string, ResourceStatsModel>[] ?? sqlDbWithStats.ToArray();
            // Serialized with Json.NET and returned as raw content, so the three arrays go out
            // under the names Office365, SQLSERVER and SPWAW.
            return Content(JsonConvert.SerializeObject(new
            {
                Office365 = enumerableResult,
                SQLSERVER = keyValuePairResult.Select(m => m.Value),
                SPWAW = spWAWithStats.Select(m => m.Value),
            }), "application/json");
        }

        /// <summary>
        /// Fills a combobox with Office 365 servers for the two service names held in the
        /// CommonTexts constants. On any exception it returns null, which MVC sends as an empty
        /// response.
        /// </summary>
        public JsonResult Getoffice365ServersJson()
        {
            try
            {
                String[] services = {
                                    BRARENEX.Common.Constants.CommonTexts.sfaoifnpwop,
                                    BRARENEX.Common.Constants.CommonTexts.xzcnzbadfe
                                   };
                var orgServers = _office365OrganizationsServiceClient.GetO365Servers(services);
                // The label reads "Name |Status : Enabled" only when Status is "Enabled" and
                // IsEnabled is true; otherwise it reads "Disabled". The option value is the
                // server's Text.
                return Json(orgServers.Select(x => new AyncComboboxDataOptionModel
                {
                    text = Convert.ToString(x.Value) + " |" + "Status : " + (x.Status == "Enabled" && x.IsEnabled ? "Enabled" : "Disabled"),
                    value = x.Text
                }), JsonRequestBehavior.AllowGet);
            }
            catch { }
            return null;
        }

        public JsonResult Getoffice365CustomersJson(int serverRoleId)
        {
            try
            {
                // Customers for the chosen server role, with demo user details added for the
                // current user name.
                var data = _office365OrganizationsServiceClient.GetO365CustomersWithDemoUserDetails(serverRoleId, User.Identity.Name);
                // Text and value are both "Company(domain)". ParentParameter carries the remaining
                // units of the subscribed SKU, and a null SKU throws, which leads to the null
                // reply.
                return Json(data.Select(m => new AyncComboboxDataOptionModel { text = m.Company + "(" + m.GlobalPartnerCustomerDomain + ")", value = m.Company + "(" + m.GlobalPartnerCustomerDomain + ")", ParentParameter = m.O365SubscribedSku.RemainingUnits }), JsonRequestBehavior.AllowGet);
            }
            catch { }
            return null;
        }

        public JsonResult Getoffice365CustomersFromDbJson()
        {
            var data = _office365OrganizationsServiceClient.GetO365Customers();
            // The value joins the organization name and its admin user with '^', so the two parts
            // can be split apart again on that character.
            return Json(data.Select(m => new AyncComboboxDataOptionModel { text = m.O365Organization.Name, value = m.O365Organization.Name + "^" + m.O350OrganizationAdminUser, ParentParameter = "" }), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Builds the organization grid for the given user id, binding it to the current query
        /// string before the partial view renders it.
        /// </summary>
        public PartialViewResult ListUserOffice365Organizations(int userId, string userName)
        {
            Office365OrganizationSearchModel office365OrganizationSearch = new Office365OrganizationSearchModel
            (GetLoggedInUser(), userId);

            office365OrganizationSearch.KendoGridBinderModel = new KendoGridBinderModel<Office365OrganizationSearchModel>(this.ControllerContext.RouteData, HttpContext.Request.QueryString);
            office365OrganizationSearch.KendoGridBinderModel.Model = office365OrganizationSearch;
            office365OrganizationSearch.KendoGridBinderModel.DataBind(null);
            return PartialView(office365OrganizationSearch);
        }

        [LayoutInjecter(BRARENEX.Web.Common.Enums.Layouts.Detail)]
        public ActionResult NotificationSettings()
        {
            // Loads the "Office365" configuration group; SaveNotificationSettings writes back to
            // the same group name.
            ConfigurationInputModel configurationModel = new ConfigurationInputModel("Office365");
            return View(configurationModel);
        }

        [HttpPost]
        public ActionResult SaveNotificationSettings(Dictionary<string, string> itemValues)
        {
            // Passes the posted key/value pairs to the service as they are, and turns the boolean
            // result into a success or failure message.
            var Result = _office365OrganizationsServiceClient.SaveNotificationSettings(itemValues, "Office365");
            return Json(new { Success = Result, Message = Result ? "Settings saved sucessfully" : "Settings has not been saved" }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Adds or updates an offer from form fields plus an uploaded image. The image is shrunk to
        /// 50x50 and stored as JPEG bytes in ImagePath. If no user is logged in, it returns only a
        /// Status value.
        /// </summary>
        [HttpPost]
        public JsonResult AddUpdateOfferJson(string offerId, string offerName, string description, bool isUsageBased, string region, string billingCycle, string category, bool isAddOn)
        {
            try
            {
                var user = GetLoggedInUser() as HCRoutingIdentityModel;
                if (user == null) return new JsonResult
                {
                    Data = new
                    {
                        Status = CommonTexts.osiugwvldk
                    },
                    JsonRequestBehavior = JsonRequestBehavior.AllowGet
                };
                // The image is read from the file field named by a CommonTexts constant. A missing
                // file gives a null here, and the failure reply comes from the catch block.
                HttpPostedFileBase filebase = Request.Files[CommonTexts.lgyfrbkdhn];
                Stream stream = filebase.InputStream;
                Image image = Image.FromStream(stream);
                image = resizeImage(image, new Size(50, 50));
                String str = _office365OrganizationsServiceClient.AddUpdateOfferJson(new UserInputModel()
                {
                    HCOID = user.HCOID,
                    UserId = user.UserId,
                    SecurityToken = user.SecurityToken
                }, new Office365OffersModel { OfferId = offerId, OfferName = offerName, Description = description, IsUsageBased = isUsageBased, Region = region, BillingCycle = billingCycle, Category = category, ImagePath = ToByteArray(image, ImageFormat.Jpeg), IsAddOn = isAddOn }, string.Empty);
                // The first ':' segment picks the reply. For example, a reply whose first segment
                // matches the third case with "Offer exists" as its second segment returns Message
                // "Offer exists" with IsUpdate true. Text after a second ':' is dropped.
                var subStr = str.Split(':');
                switch (subStr[0])
                {
                    case CommonTexts.uogtnaeihz:
                        return new JsonResult
                        {
                            Data = new
                            {
                                Success = true,
                                Message = GetResourceMessage(CommonTexts.hcjhgvflhx, BRARENEX.Common.Constants.Enums.CommonType.Offers)
                            },
                            JsonRequestBehavior = JsonRequestBehavior.AllowGet
                        };
                    case CommonTexts.dpgakmwnvk:
                        return new JsonResult
                        {
                            Data = new
                            {
                                Success = true,
                                Message = GetResourceMessage(CommonTexts.lormpwtxwf, BRARENEX.Common.Constants.Enums.CommonType.Offers)
                            },
                            JsonRequestBehavior = JsonRequestBehavior.AllowGet
                        };
                    // This case needs a second segment; without one, subStr[1] throws and the
                    // catch block returns the failure message.
                    case CommonTexts.izvnscbytm:
                        return new JsonResult
                        {
                            Data = new
                            {
                                Success = true,
                                Message = subStr[1],
                                IsUpdate = true
                            },
                            JsonRequestBehavior = JsonRequestBehavior.AllowGet
                        };
                    // Any unknown status gives the same failure message as an exception.
                    default:
                        return new JsonResult
                        {
                            Data = new
                            {
                                Success = false,
                                Message = GetResourceMessage(CommonTexts.vmrgrjeaur, BRARENEX.Common.Constants.Enums.CommonType.Offers)
                            },
                            JsonRequestBehavior = JsonRequestBehavior.AllowGet
                        };
                }
            }
            catch
            {
                return new JsonResult
                {
                    Data = new
                    {
                        Success = false,
                        Message = GetResourceMessage(CommonTexts.vmrgrjeaur, BRARENEX.Common.Constants.Enums.CommonType.Offers)
                    },
                    JsonRequestBehavior = JsonRequestBehavior.AllowGet
                };
            }
        }

        /// <summary>
        /// Saves new billing cycles for several SKUs. It reads a JSON array from a form field and
        /// an image file, and maps the service's status string the same way as AddUpdateOfferJson,
        /// but with SKU message keys.
        /// </summary>
        public JsonResult UpdateSkuCycles()
        {
            try
            {
                // The file is read before the user check, so a request without the file ends in
                // the catch block's failure message.
                HttpPostedFileBase filebase = Request.Files[CommonTexts.lgyfrbkdhn];
                Stream stream = filebase.InputStream;
                Image image = Image.FromStream(stream);
                image = resizeImage(image, new Size(50, 50));
                // The form field must hold a JSON array. A non-array value makes the as-cast null,
                // and the later Select throws into the catch block.
                var fetch = JsonConvert.DeserializeObject(Request.Form[CommonTexts.ggadstjhpk]) as JArray;

                var user = GetLoggedInUser() as HCRoutingIdentityModel;
                if (user == null) return new JsonResult
                {
                    Data = new
                    {
                        Status = "ErrorNoUser"
                    },
                    JsonRequestBehavior = JsonRequestBehavior.AllowGet
                };
                var str = _office365OrganizationsServiceClient.UpdateSkuCycles(new UserInputModel()
                {
                    HCOID = user.HCOID,
                    UserId = user.UserId,
                    SecurityToken = user.SecurityToken
                }, fetch.Select(x => new Office365SkuModel
                {
                    SkuId = x[CommonTexts.cehjpwrvbg].Value<string>(),
                    BillingCycle = x[CommonTexts.upumfcwbet].Value<int>()
                }).ToArray(), string.Empty);
                var subStr = str.Split(':');
                switch (subStr[0])
                {
                    case CommonTexts.uogtnaeihz:
                        return new JsonResult
                        {
                            Data = new
                            {
                                Success = true,
                                Message = GetResourceMessage("HC_Offers_Update", BRARENEX.Common.Constants.Enums.CommonType.Skus)
                            },
                            JsonRequestBehavior = JsonRequestBehavior.AllowGet
                        };
                    case CommonTexts.dpgakmwnvk:
                        return new JsonResult
                        {
                            Data = new
                            {
                                Success = true,
                                Message = GetResourceMessage("HC_Offers_Update_Fail", BRARENEX.Common.Constants.Enums.CommonType.Skus)
                            },
                            JsonRequestBehavior = JsonRequestBehavior.AllowGet
                        };
                    case CommonTexts.izvnscbytm:
                        return new JsonResult
                        {
                            Data = new
                            {
                                Success = true,
                                Message = subStr[1],
                                IsUpdate = true
                            },
                            JsonRequestBehavior = JsonRequestBehavior.AllowGet
                        };
                    default:
                        return new JsonResult
                        {
                            Data = new
                            {
                                Success = false,
                                Message = GetResourceMessage("HC_Offers_Add_Fail", BRARENEX.Common.Constants.Enums.CommonType.Skus)
                            },
                            JsonRequestBehavior = JsonRequestBehavior.AllowGet
                        };
                }
            }
            catch
            {
                return new JsonResult
                {
                    Data = new
                    {
                        Success = false,
                        Message = GetResourceMessage("HC_Offers_Add_Fail", BRARENEX.Common.Constants.Enums.CommonType.Skus)
                    },
                    JsonRequestBehavior = JsonRequestBehavior.AllowGet
                };
            }
        }


        /// <summary>
        /// Deletes an offer for the logged-in user. Unlike the add and update endpoints, the whole
        /// reply string is matched, without splitting at ':'.
        /// </summary>
        public JsonResult DeleteOfferJson(string offerId)
        {
            try
            {
                var user = GetLoggedInUser() as HCRoutingIdentityModel;
                if (user == null) return new JsonResult
                {
                    Data = new
                    {
                        Status = CommonTexts.osiugwvldk
                    },
                    JsonRequestBehavior = JsonRequestBehavior.AllowGet
                };
                var deletedOffer = _office365OrganizationsServiceClient.DeleteOfferJson(new UserInputModel()
                {
                    HCOID = user.HCOID,
                    UserId = user.UserId,
                    SecurityToken = user.SecurityToken
                }, offerId, string.Empty);
                // Only the first case reports success. The second case, the default and any
                // exception all return the same delete-failure message.
                switch (deletedOffer)
                {
                    case CommonTexts.uogtnaeihz:
                        return new JsonResult
                        {
                            Data = new
                            {
                                Success = true,
                                Message = GetResourceMessage("HC_Offers_Deleted", BRARENEX.Common.Constants.Enums.CommonType.Offers)
                            },
                            JsonRequestBehavior = JsonRequestBehavior.AllowGet
                        };
                    case CommonTexts.dpgakmwnvk:
                        return new JsonResult
                        {
                            Data = new
                            {
                                Success = false,
                                Message = GetResourceMessage("HC_Offers_Delete_Fail", BRARENEX.Common.Constants.Enums.CommonType.Offers)
                            },
                            JsonRequestBehavior = JsonRequestBehavior.AllowGet
                        };
                    default:
                        return new JsonResult
                        {
                            Data = new
                            {
                                Success = false,
                                Message = GetResourceMessage("HC_Offers_Delete_Fail", BRARENEX.Common.Constants.Enums.CommonType.Offers)
                            },
                            JsonRequestBehavior = JsonRequestBehavior.AllowGet
                        };
                }
            }
            catch
            {
                return new JsonResult
                {
                    Data = new
                    {
                        Success = false,
                        Message = GetResourceMessage("HC_Offers_Delete_Fail", BRARENEX.Common.Constants.Enums.CommonType.Offers)
                    },
                    JsonRequestBehavior = JsonRequestBehavior.AllowGet
                };
            }
        }
        /// <summary>
        /// Returns an organization's purchased and provisioned plan flags. Provisioned plan id and
        /// name lists come from the JSON stored on its first CSP subscribed SKU only.
        /// </summary>
        [HttpGet]
        public JsonResult GetOrgDetails(int organizationId)
        {
            var res = _office365OrganizationsServiceClient.GetOrgDetails(organizationId);
            O365ProvisionedPlanJsons provisionedplans = new O365ProvisionedPlanJsons();
            // Without any subscribed SKU, a new empty plan object is used instead of deserialized
            // JSON.
            if ((res.O365CSPSubscribedSkus != null && res.O365CSPSubscribedSkus.Count > 0))
            {
                provisionedplans = JsonConvert.DeserializeObject<O365ProvisionedPlanJsons>(res.O365CSPSubscribedSkus[0].ProvisionedPlans);
            }
            return Json(new
            {
                P1ServicePlanId = res.P1ServicePlanId,
                P1Purchased = res.P1Purchased,
                E5ServicePlanId = res.E5ServicePlanId,
                E5Purchased = res.E5Purchased,
                L4ServicePlanId = res.L4ServicePlanId,
                L4Purchased = res.L4Purchased,
                YammerServicePlanID = res.YammerServicePlanID,
                YammerPurchased = res.YammerPurchased,
                YammerProvisioined = res.YammerProvisioined,
                EOP1Purchased = res.EOP1Purchased,
                EOP1ProvServicePlanIds = string.Join(",", provisionedplans.EOP1ProvServicePlanIds),
                EOP1ProvServicePlanNames = string.Join(",", provisionedplans.EOP1ProvServicePlanNames),
                EOP2Purchased = res.EOP2Purchased,
                EOP2ProvServicePlanIds = string.Join(",", provisionedplans.EOP2ProvServicePlanIds),
                EOP2ProvServicePlanNames = string.Join(",", provisionedplans.EOP2ProvServicePlanNames),
                E3Purchased = res.E3Purchased,
                E3ProvServicePlanIds = string.Join(",", provisionedplans.E3ProvServicePlanIds),
                E3ProvServicePlanNames = string.Join(",", provisionedplans.E3ProvServicePlanNames),
                E5Purchased1 = res.E5Purchased,
                E5ProvServicePlanIds = string.Join(",", provisionedplans.E5ProvServicePlanIds),
                E5ProvServicePlanNames = string.Join(",", provisionedplans.E5ProvServicePlanNames),
                O365CSPSubscribedSkus = res.O365CSPSubscribedSkus
            }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        /// <summary>
        /// Plain view with no model.
        /// </summary>
        [LayoutInjecter(BRARENEX.Web.Common.Enums.Layouts.Detail), HttpGet]
        public ActionResult RelationshipUrl()
        {
            return View();
        }

        #region CustomerAgreement
        /// <summary>
        /// An orgId of 0 is used when none is given. The agreement resource loaded for that id
        /// fills the form together with the logged-in user.
        /// </summary>
        [LayoutInjecter(BRARENEX.Web.Common.Enums.Layouts.Detail)]
        public ViewResult SetCustomerAgreement(int orgId = 0)
        {
            var customerAgreementResource = _resourceServiceClient.GetCustomerAgreementResource(orgId);
            return View(new CustomerAgreementModel(GetLoggedInUser(), customerAgreementResource));
        }

        [HttpPost]
        public ActionResult SetCustomerAgreement(CustomerAgreementModel agreementModel)
        {
            // An invalid model is shown again as posted; a valid one creates the agreement and
            // completes the dialog.
            if (ModelState.IsValid)
            {
                _resourceServiceClient.CreateCustomerAgreement(agreementModel.ToMapped());
                return this.AddUpdateCompleted();
            }

            return View(agreementModel);
        }

        public JsonResult RefreshCustomerAgreement(int orgId)
        {
            var result = _resourceServiceClient.RefreshCustomerAgreementResource(orgId);
            // Casting one branch to object gives the conditional operator a common type, because
            // the two anonymous types differ. Failure or Success carries the service's Value.
            return Json(!result.Result ? (object)new { Failure = result.Value } :
                new { Success = result.Value }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        public JsonResult GetO365OrganizationOwners(int organizationId)
        {
            var owners = _usersServiceClient.GetO365OrganizationOwners(organizationId);
            return Json
                (
                    owners.Select(m => new AyncComboboxDataOptionModel { text = m.Domain.Split('@')[0], value = m.UserId })
                 , JsonRequestBehavior.AllowGet);
        }

        #region Enable Provisioning

        [LayoutInjecter(BRARENEX.Web.Common.Enums.Layouts.Detail)]
        public ActionResult EnableProvisioning(int organizationId, string organizationName)
        {
            string primaryDomain = _office365OrganizationsServiceClient.GetPrimaryDomain(organizationId);
            return View(new OrganizationCredentials
            {
                NewDomainName = _usersServiceClient.GetNewDomainName(organizationId),
                CSPSubscriptionsModel = _office365OrganizationsServiceClient.GetOrganizationSubscription(organizationId, false),
                OrganizationId = organizationId,
                FilePath = _office365OrganizationsServiceClient.GetPrereqFilePath(),
                ServiceAdmin = string.Format("Admin@{0}", primaryDomain),
            });
        }

        [HttpPost]
        public ActionResult EnableProvisioning(OrganizationCredentials orgCredentials)
        {
            try
            {
                // The primary domain is looked up again from the posted organization id instead of
                // being taken from the form.
                var retVal = _office365OrganizationsServiceClient.EnableProvisioning(orgCredentials, _office365OrganizationsServiceClient.GetPrimaryDomain(orgCredentials.OrganizationId));
                return Json(new { Success = retVal, Message = GetResourceMessage("HC_Provisioning_Enabled", BRARENEX.Common.Constants.Enums.CommonType.Office365) });
            }
            catch (HttpException)
            {
                // This error reply is sent as "text/html" rather than the default JSON content
                // type.
                return Json(
                    new { ServerError = true, Message = Resources.Resources.ServerSlowNotificationMsg }, "text/html");
            }
            catch (Exception)
            {
                return Json(
                    new { Exception = true,
                        Message = Resources.Resources.Office365OrgAddErrorMsg
                    }); }
        }
        #endregion
        #region Skype

        /// <summary>
        /// Dashboard view for an organization, built with a report query string that
        /// AzureReportsHelper makes from the organization id.
        /// </summary>
        [LayoutInjecter(BRARENEX.Web.Common.Enums.Layouts.Detail), HttpGet]
        public ActionResult Office365OrganizationSkypeDashboard(int organizationId)
        {
            string query = AzureReportsHelper.GetSkypeReportQueryString(organizationId);
            return View(new SkypeModel(organizationId,query));
        }

        [HttpGet]
        public ActionResult Office365OrganizationSkypeMeetingSettings(int organizationId)
        {
            // Each Skype settings page loads the organization's current values and wraps them in
            // the matching view model. The update actions below read back the OrganizationName
            // from that model.
            var skypeMeetingSettings = _office365OrganizationsServiceClient.GetOrganizationsSkypeMeetingSettings(organizationId);
            return View(new Office365SkypeMeetingConfigModel(skypeMeetingSettings));
        }

        [HttpGet]
        public ActionResult Office365OrganizationSkypePrivacySettings(int organizationId)
        {
            var skypePrivacySettings = _office365OrganizationsServiceClient.GetOrganizationsSkypePrivacySettings(organizationId);
            return View(new Office365SkypePrivacyConfigModel(skypePrivacySettings));
        }

        [HttpGet]
        public ActionResult Office365OrganizationSkypePushNotificationSettings(int organizationId)
        {
            var skypePushNotificationSettings = _office365OrganizationsServiceClient.GetOrganizationsSkypePushNotificationSettings(organizationId);
            return View(new Office365SkypePushNotificationConfigModel(skypePushNotificationSettings));
        }

        [HttpGet]
        public ActionResult Office365OrganizationSkypeFederationSettings(int organizationId)
        {
            var skypeFederationSettings = _office365OrganizationsServiceClient.GetOrganizationsSkypeDomainFederationSettings(organizationId);
            return View(new Office365SkypeFederationSettingsModel(skypeFederationSettings));
        }

        /// <summary>
        /// The service returns null on success. Any other value is treated as an error and sent
        /// back in error, with Failure true and Success false.
        /// </summary>
        [HttpPost]
        public ActionResult UpdateOffice365OrganizationSkypeMeetingSettings(Office365SkypeMeetingConfigModel skype)
        {
            var response = _office365OrganizationsServiceClient.SetOrganizationsSkypeMeetingSettings(skype.ToMapped());
            return Json(new
            {
                Failure = response != null,
                error = response,
                Success = response == null,
                Message = string.Format("Skype meeting settings of organization '{0}' have been updated sucessfully.", skype.OrganizationName),
            });
        }

        [HttpPost]
        public ActionResult UpdateOffice365OrganizationSkypePrivacySettings(Office365SkypePrivacyConfigModel skype)
        {
            var response = _office365OrganizationsServiceClient.SetOrganizationsSkypePrivacySettings(skype.ToMapped());
            return Json(new
            {
                Failure = response != null,
                error = response,
                Success = response == null,
                Message = string.Format("Skype privacy settings of organization '{0}' have been updated sucessfully.", skype.OrganizationName),
            });
        }

        [HttpPost]
        public ActionResult UpdateOffice365OrganizationSkypePushNotificationSettings(Office365SkypePushNotificationConfigModel skype)
        {
            var response = _office365OrganizationsServiceClient.SetOrganizationsSkypePushNotificationSettings(skype.ToMapped());
            return Json(new
            {
                Failure = response != null,
                error = response,
                Success = response == null,
                Message = string.Format("Skype push notification settings of organization '{0}' have been updated sucessfully.", skype.OrganizationName),
            });
        }

        /// <summary>
        /// Shares its name with the GET action above; the HttpGet and HttpPost attributes decide
        /// which one runs.
        /// </summary>
        [HttpPost]
        public ActionResult Office365OrganizationSkypeFederationSettings(Office365SkypeFederationSettingsModel skype)
        {
            var response = _office365OrganizationsServiceClient.SetOrganizationsSkypeDomainFederationSettings(skype.ToMapped());
            return Json(new
            {
                Failure = response != null,
                error = response,
                Success = response == null,
                Message = string.Format("Skype domain federation settings of organization '{0}' have been updated sucessfully.", skype.OrganizationName),
            });
        }
        #endregion
    }
}
