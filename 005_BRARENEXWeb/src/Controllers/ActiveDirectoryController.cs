/*
 * Serves the Active Directory administration screens: organizations and their sub-OUs, directory
 * trusts and their member organizations, browsing and editing directory objects, member-of,
 * managed-by and member lists, quota statistics and organization suffixes. Nearly every action
 * follows one path: it takes route or form values, calls one of the service clients built in the
 * constructor (usually scoped by the signed-in Identity.OrgId), maps the reply with Mapper into a
 * view model, and returns a view, a partial or JSON. Write actions report back through a
 * DynamicViewBag whose "Success" flag is serialized to JSON. The text the user sees goes through
 * SetMessageForDisplay on success or SetAlert on failure, which shows the first localized error. A
 * few listing actions keep flags in Session and TempData that later requests read, so those calls
 * depend on their order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using BRARENEX.Web.Attributes.ActionFilter;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Common.ServiceClients;
using BRARENEX.Web.Models;
using BRARENEX.Web.Models.Shared;
using BRARENEX.Web.Services;
using BRARENEX.Web.Models.ActiveDirectory;
using BRARENEX.Web.Models.ExchangeServer;
using BRARENEX.Web.Models.Organizations;
using BRARENEX.Web.Models.Reports;
using BRARENEX.Web.Models.Servers;
using Newtonsoft.Json;

namespace BRARENEX.Web.Controllers
{
    /// <summary>
    /// With read-only session state the request takes no exclusive session lock, so several AJAX
    /// calls from one browser session can run side by side while still reading Session values.
    /// </summary>
    [System.Web.Mvc.SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    public class ActiveDirectoryController : BaseController
    {
        /// <summary>
        /// The five clients are created together in the constructor and belong to this controller
        /// instance; MVC builds a new controller for each request, so each request works with fresh
        /// client objects.
        /// </summary>
        private readonly ActiveDirectoryServiceClient _activeDirectoryServiceClient;
        private readonly ServersServiceClient _serversServiceClient;
        private readonly OrganizationServiceClient _organizationServiceClient;
        private readonly ActiveDirectoryUsersServiceClient _activeDirectoryUsersServiceClient;
        private readonly ActiveDirectoryGroupsServiceClient _activeDirectoryGroupsServiceClient;

        #region Constructor
        /// <summary>
        /// Creates every service client up front with its parameterless constructor; nothing is
        /// injected, so the actions always use whatever those constructors set up.
        /// </summary>
        public ActiveDirectoryController()
        {
            _activeDirectoryServiceClient = new ActiveDirectoryServiceClient();
            _serversServiceClient = new ServersServiceClient();
            _organizationServiceClient = new OrganizationServiceClient();
            _activeDirectoryUsersServiceClient = new ActiveDirectoryUsersServiceClient();
            _activeDirectoryGroupsServiceClient = new ActiveDirectoryGroupsServiceClient();
        }
        #endregion

        #region Index Action
        /// <summary>
        /// Only renders the browse view inside the layout chosen by LayoutInjecter.
        /// </summary>
        [LayoutInjecter(Layouts.Browse)]
        public ActionResult Index(BrowseModel browse)
        {
            return View();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Asks the directory service for the OU tree of the given host with the supplied
        /// credentials. Convert.ToBoolean on activeDirectoryMode accepts only "True" or "False" in
        /// any case, turns null into false, and throws FormatException on anything else, such as
        /// "1". The JSON reply never carries OU data: with no errors it is an empty SelectList
        /// under "result", otherwise the string "error".
        /// </summary>
        public JsonResult GetOUs(string host, string adAdmin, string adPassword, string serverId, string serverRoleId, string selected, string domainController, string selectedExchangeServerType, string serverIp, string activeDirectoryMode, bool webRole = false, string parentOu = "")
        {
            var ouListing = _activeDirectoryServiceClient.GetOrganizationalUnitsListingTreeView(host, adAdmin, adPassword, serverId, serverRoleId, selectedExchangeServerType, serverIp, Convert.ToBoolean(activeDirectoryMode));
            // Success is judged only by an empty ErrorMessages collection on the listing.
            if (!ouListing.ErrorMessages.Any())
            {
                return Json(new { result = new SelectList(Enumerable.Empty<SelectListItem>()) });
            }
            return Json(new { result = "error" });
        }
        #region AD Data fetching

        /// <summary>
        /// Returns one option per child OU of parentPath for an async combobox, with the OU path as
        /// the id and its name as the text. A root OU gets " (root)" appended, so a root OU named
        /// Sales shows as "Sales (root)". AllowGet lets the client fetch this with GET.
        /// </summary>
        public JsonResult GetSubOus(int organizationId, string parentPath)
        {
            return Json(new
            {
                data = _activeDirectoryServiceClient.GetSubOus(organizationId, parentPath, string.Empty).SubOus.Select(s => new AyncComboboxDataOptionModel
                {
                    id = s.Path,
                    text = s.Name + (s.IsRootOu ? " (" + "root" + ")" : string.Empty)
                })
            }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Queries the servers client for the domain controllers reachable with the given address,
        /// type and credentials, and lists each controller name as both id and text.
        /// </summary>
        public JsonResult GetActiveDirectoryDomainControllers(string serverIp, string serverType, string hostName, string userName, string userPassword)
        {
            var domainController = _serversServiceClient.GetActiveDirectoryDomainControllers(serverIp, serverType, hostName, userName, userPassword);
            if (domainController.DomainControllers.Any())
            {
                return Json(domainController.DomainControllers.Select(dc => new AyncComboboxDataOptionModel { text = dc, id = dc }), JsonRequestBehavior.AllowGet);
            }

            // With no controllers found the reply is an object whose success field is the string
            // "false", not a boolean, so the client has to compare it as text.
            return Json(new { success = "false" });
        }
        #endregion
        /// <summary>
        /// Feeds a lazily loaded tree: each child OU becomes a node with the OU path as id and
        /// children set to true, so the tree can ask for that node's children when it is opened.
        /// When the service returns an error code, the reply is a single leaf node titled "Root"
        /// with an empty id, an object rather than an array. The (object) cast lets both branches
        /// of the conditional share one type.
        /// </summary>
        public ActionResult GetChildren(int organizationId, string parentPath)
        {
            var ous = _activeDirectoryServiceClient.GetSubOus(organizationId, parentPath, null);
            return Json(string.IsNullOrEmpty(ous.ErrorCode) ? (object)ous.SubOus.Select(sub => new
            {
                id = sub.Path,
                text = sub.Name + (sub.IsRootOu ? " (root)" : ""),
                children = true
            }) : new { id = "", text = "Root", children = false }, JsonRequestBehavior.AllowGet);
        }

        #region OrganizationOuTree

        /// <summary>
        /// Loads the organization, scoped by the signed-in organization id, and gives the tree view
        /// its id together with its default OU and its currently selected OU.
        /// </summary>
        [LayoutInjecter(Layouts.Browse)]
        public ActionResult OrganizationOuTree(int organizationId)
        {
            var organization = _organizationServiceClient.GetOrganizationsById(organizationId, Identity.OrgId);
            var ouModel = new ActiveDirectorySelectedOuModel
            {
                Id = organizationId,
                Default = organization.OrganizationsObjects.Organizations.DefaultOu,
                Selected = organization.OrganizationsObjects.Organizations.SelectedOu
            };
            return View(ouModel);
        }
        #endregion
        #endregion

        #region Active Directory Trust

        /// <summary>
        /// Landing page for the trust list; DismissModalHelper runs before the view is rendered.
        /// </summary>
        [LayoutInjecter(Layouts.List)]
        public ActionResult ActiveDirectoryTrust()
        {
            DismissModalHelper();
            return View();
        }

        /// <summary>
        /// Fetches one page of trusts filtered by the search term and copies the fields the grid
        /// needs into ActiveDirectoryModel rows.
        /// </summary>
        public PartialViewResult ListActiveDirectoryTrust(ActiveDirectorySearchModel searchModel)
        {
            var adTrust = _activeDirectoryServiceClient.GetActiveDirectoryTrustPaged(searchModel.PageNo, searchModel.PageSize, searchModel.SearchTerm);
            var adModel = new List<ActiveDirectoryModel>();
            if (adTrust.ADTrustList.Any())
            {
                adModel.AddRange(adTrust.ADTrustList.Select(ot => new ActiveDirectoryModel
                {
                    TrustOrganization = ot.TrustOrganization,
                    TrustType = ot.TrustType,
                    TrustDomainName = ot.TrustDomainName,
                    IsAdInTrust = ot.IsAdInTrust,
                    ADTrustId = ot.ADTrustId
                }));
                // ListCount is set only when the page has rows, so an empty page leaves it unset
                // in ViewBag rather than zero.
                ViewBag.ListCount = adTrust.TotalCount;
            }
            // The partial's model is a one-element Tuple wrapping the row list, the same shape the
            // other list partials in this controller receive.
            return PartialView("~/Views/ActiveDirectory/_ListActiveDirectoryTrust.cshtml", new Tuple<List<ActiveDirectoryModel>>(adModel));
        }
        /// <summary>
        /// Opens the empty trust form; ViewBag.isAdInTrust carries the direction choices from
        /// GetADTrustType, with Bidirectional preselected.
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult AddActiveDirectoryTrust()
        {
            ViewBag.isAdInTrust = GetADTrustType();
            var model = new ActiveDirectoryModel();
            return View(model);
        }
        /// <summary>
        /// Reuses the AddActiveDirectoryTrust view for editing. A positive id loads the stored
        /// trust into the model; zero or a negative id gives the same empty model as the add form.
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult EditActiveDirectoryTrust(int adTrustId)
        {
            ViewBag.isAdInTrust = GetADTrustType();
            var model = new ActiveDirectoryModel();
            if (adTrustId > 0)
            {
                var getTrust = _activeDirectoryServiceClient.GetActiveDirectoryTrustById(adTrustId);
                model = new ActiveDirectoryModel
                {
                    ADTrustId = adTrustId,
                    TrustDomainName = getTrust.TrustDomainName,
                    TrustOrganization = getTrust.TrustOrganization,
                    TrustType = getTrust.TrustType,
                    IsAdInTrust = getTrust.IsAdInTrust
                };
            }
            // TempData keeps the trust id available to a later request until it is read.
            TempData["ADTrustId"] = adTrustId;
            return View("AddActiveDirectoryTrust", model);
        }
        /// <summary>
        /// Shows the organizations attached to one trust. ViewBag.MemberOrganization is always an
        /// empty list here; the organization rows, each with its name and ADTrustOrgId, are filled
        /// only for a positive id.
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult ListTrustOrgnizations(int adTrustId)
        {
            TempData["ADTrustId"] = adTrustId;
            var organizationListModel = new ActiveDirectoryTrustOrganizationListModel();
            ViewBag.MemberOrganization = new List<ActiveDirectoryTrustOrganizationModel>();
            if (adTrustId > 0)
            {
                var orgLIst = _activeDirectoryServiceClient.GetActiveDirectoryTrustOrganization(adTrustId);
                organizationListModel.ADTrustId = adTrustId;
                organizationListModel.Organizations = orgLIst.TrustOrganizations.Select(o => new ActiveDirectoryTrustOrganizationModel
                {
                    TrustOrgangizationName = o.TrustOrganizationName,
                    ADTrustOrgId = o.ADTrustOrgId
                }).ToArray();
            }
            return View("TrustOrgnizations", organizationListModel);
        }

        /// <summary>
        /// Returns the trust's organizations as a partial, optionally narrowed to one name. The
        /// service is called when the id is positive or a name is given, so a name with id zero
        /// still queries trust zero. When neither is given, the partial gets whatever Organizations
        /// a new list model starts with.
        /// </summary>
        public ActionResult ListTrustOrgnizationsRec(int adTrustId, string organiationName = "")
        {
            var searchModel = new ActiveDirectoryTrustOrganizationListModel();
            if (adTrustId > 0 || !string.IsNullOrEmpty(organiationName))
            {
                var orgLIst = _activeDirectoryServiceClient.GetActiveDirectoryTrustOrganization(adTrustId);
                searchModel.ADTrustId = adTrustId;
                // Unlike ListTrustOrgnizations, these rows carry only the organization name, not
                // ADTrustOrgId.
                searchModel.Organizations = orgLIst.TrustOrganizations.Select(o => new ActiveDirectoryTrustOrganizationModel
                {
                    TrustOrgangizationName = o.TrustOrganizationName
                }).ToArray();
                if (!string.IsNullOrEmpty(organiationName))
                {
                    // The match trims both sides but is case-sensitive, so " Sales " matches
                    // "Sales" while "sales" does not.
                    searchModel.Organizations = searchModel.Organizations.Where(x => x.TrustOrgangizationName.Trim() == organiationName.Trim()).Select(o => new ActiveDirectoryTrustOrganizationModel
                    {
                        TrustOrgangizationName = o.TrustOrgangizationName
                    }).ToArray();
                }
            }
            ViewBag.ADTrustId = adTrustId;
            return PartialView("~/Views/ActiveDirectory/ListTrustOrganizations.cshtml", searchModel.Organizations);
        }
        /// <summary>
        /// Saves a trust posted from the add or edit form and answers with JSON holding Success
        /// and, on success, RelatedId set to the trust id the service returned.
        /// </summary>
        [HttpPost]
        public ActionResult AddUpdateActiveDirectoryTrust(ActiveDirectoryModel adModel)
        {
            if (adModel != null)
            {
                var adTrust = Mapper.Map<ActiveDirectoryOperationModel>(adModel);
                var adTrustResult = _activeDirectoryServiceClient.AddUpdateActiveDirectoryTrust(adTrust);
                var viewBag = new DynamicViewBag();
                if (adTrustResult != null && !adTrustResult.ErrorMessages.Any())
                {
                    viewBag.AddViewData("Success", true);
                    // The message is chosen from the returned id: a positive ADTrustId shows the
                    // updated text, zero shows the added text.
                    SetMessageForDisplay(adTrustResult.ADTrustId > 0
                        ? Resources.Messages.ADTrustUpdated
                        : Resources.Messages.ADTrustAdded);
                    viewBag.AddViewData("RelatedId", adTrustResult.ADTrustId);
                }
                else
                {
                    viewBag.AddViewData("Success", false);
                    // Only the first error of the first message is shown. A field name of
                    // "trust.type" swaps the service text for the app's own TrustValidationError
                    // resource; any other error shows the service's localized message after the
                    // Errors prefix.
                    if (adTrustResult.ErrorMessages[0].Errors[0].Name == "trust.type")
                    {
                        SetAlert(AlertType.Error, Resources.Messages.Errors + Resources.Messages.TrustValidationError);
                    }
                    else
                    {
                        SetAlert(AlertType.Error, Resources.Messages.Errors + adTrustResult.ErrorMessages[0].Errors[0].LocalizedMessage);
                    }

                }
                return Json(viewBag.Data);
            }
            // A null posted model gives Success false with no alert.
            var dynamicViewBag = new DynamicViewBag();
            dynamicViewBag.AddViewData("Success", false);
            return Json(dynamicViewBag.Data);
        }
        /// <summary>
        /// Saves the organization list of a trust. The outcome is stored in Session["Success"]
        /// rather than in the response, and the action returns null, which MVC sends as an empty
        /// result, so the response body carries no outcome.
        /// </summary>
        [HttpPost]
        public ActionResult AddUpdateTrustOrganizations(ActiveDirectoryTrustOrganizationListModel adOrgModel)
        {
            if (adOrgModel != null)
            {
                var adOrg = Mapper.Map<ActiveDirectoryTrustOrganizationOperationModel>(adOrgModel);
                var adTrustOrgResult = _activeDirectoryServiceClient.AddUpdateActiveDirectoryTrustOrg(adOrg);
                if (adTrustOrgResult != null && !adTrustOrgResult.ErrorMessages.Any())
                {
                    Session["Success"] = true;
                    SetMessageForDisplay(Resources.Messages.ActiveDirectoryTrustOrgUpdated);

                }
                else
                {
                    Session["Success"] = false;
                    SetAlert(AlertType.Error, Resources.Messages.Errors + adTrustOrgResult.ErrorMessages[0].Errors[0].LocalizedMessage);
                }
            }
            return null;
        }

        /// <summary>
        /// Builds the two fixed direction options for the trust form: id "0" Bidirectional,
        /// selected by default, and id "1" One Directional. The ids are text because the option
        /// model's id is a string.
        /// </summary>
        private static List<AyncComboboxDataOptionModel> GetADTrustType()
        {
            var adTrustList = new List<AyncComboboxDataOptionModel>
            {
                new AyncComboboxDataOptionModel
                {
                    id = "0",
                    text = "Bidirectional",
                    selected = true
                },
                new AyncComboboxDataOptionModel
                {
                    id = "1",
                    text = "One Directional",
                    selected = false
                }
            };
            return adTrustList;
        }
        /// <summary>
        /// Deletes a trust when the id is positive. A success message is queued only when the
        /// service reports no errors; the action always returns an empty result.
        /// </summary>
        public ActionResult DeleteActiveDirectoryTrust(int adTrustId)
        {
            if (adTrustId > 0)
            {
                var adTrustResult = _activeDirectoryServiceClient.DeleteActiveDirectoryTrust(adTrustId);
                if (adTrustResult != null && !adTrustResult.ErrorMessages.Any())
                {
                    SetMessageForDisplay(Resources.Messages.ADTrustDelete);
                }
            }
            return null;
        }
        /// <summary>
        /// Passes four string flags straight to the shared result-message view without parsing
        /// them, so the view receives exactly the text the request held, for example "true" or
        /// "True".
        /// </summary>
        public ActionResult RenderResultMessage(string success, string errorCode, string closeDialogue, string hideMsg)
        {
            ViewBag.Success = success;
            ViewBag.ErrorCode = errorCode;
            ViewBag.CloseDialogue = closeDialogue;
            ViewBag.HideMessage = hideMsg;
            return View("_PartialResultMessage");
        }

        /// <summary>
        /// Lists the trusts selected for an organization as combobox options, with the trust id as
        /// the option id and the trust domain name as its text.
        /// </summary>
        public JsonResult GetActiveDirectoryTrust(int organizationId)
        {
            // string.Format is given only a format string, so the resource text must hold no
            // {0}-style placeholder, which would throw FormatException; doubled braces come out
            // single.
            var modelTrust = _activeDirectoryServiceClient.GetActiveDirectoryTrustUpdate(organizationId, Identity.OrgId,
                string.Format(Resources.Messages.OrganizationActiveDirectoryTrust));
            return Json(modelTrust.ADTrustsSelectedList.Select(mlTrust => new AyncComboboxDataOptionModel
            {
                id = mlTrust.ADTrustId.ToString(),
                text = mlTrust.TrustDomainName
            }), JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Organizations

        /// <summary>
        /// Opens the organization list. ViewBag.OrgId becomes the OrgId of the first "Top" tree
        /// item returned for the signed-in user, or 0 when none is returned; userName is only
        /// echoed to the view.
        /// </summary>
        [LayoutInjecter(Layouts.List)]
        public ActionResult Organizations(string userName = "")
        {
            DismissModalHelper();
            ViewBag.UserName = userName;
            var organization = _organizationServiceClient.GetOrganizations(Identity.UserId, Identity.OrgId, "Top");
            ViewBag.OrgId = organization.TreeItems.Any() ? organization.TreeItems[0].OrgId : 0;
            return View();
        }

        public PartialViewResult ListOrganizations(ActiveDirectoryOrganizationSearchModel orgSearch)
        {
            // OrderBy 0 means ascending; any other value means descending.
            var organizations = _organizationServiceClient.GetOrganizationsTreeListPaged(orgSearch.PageNo, orgSearch.PageSize, orgSearch.SortText, orgSearch.OrderBy == 0 ? SortDirection.Ascending : SortDirection.Descending, orgSearch.SearchTerm);
            var orgList = new List<OrganizationsModel>();
            // The "(root)" marker is appended with no space. Titles and domain names use IsRoot to
            // decide, while the web title and web domain use IsDomainExists, so a root item whose
            // domain does not exist turns "Corp" into "Corp(root)" while its web title stays
            // plain.
            const string isRootOu = "(root)";
            const string treeItemRoot = "true";

            // HasChildren is text: "true" for a root item, otherwise ChildIds rendered with
            // ToString. ParentState is lowercased for the view.
            if (organizations.TreeItems.Any())
                orgList.AddRange(organizations.TreeItems.Select(treeItem => new OrganizationsModel
                {
                    OrganizationTitle = treeItem.IsRoot ? treeItem.OrgTitle + isRootOu : treeItem.OrgTitle,
                    OrganizationWebTitle = treeItem.IsDomainExists ? treeItem.OrgWebTitle + isRootOu : treeItem.OrgWebTitle,
                    DomainName = treeItem.IsRoot ? treeItem.DomainName + isRootOu : treeItem.DomainName,
                    WebDomainName = treeItem.IsDomainExists ? treeItem.WebDomain + isRootOu : treeItem.WebDomain,
                    ActiveDirectoryServer = treeItem.Address,
                    ActiveDirectoryWebServer = treeItem.WebAddress,
                    AutoDiscoverServer = treeItem.AutoDiscoverServer,
                    OrgId = treeItem.OrgId,
                    ParentId = treeItem.ParentId,
                    Role = treeItem.Role,
                    HasChildren = treeItem.IsRoot ? treeItemRoot : treeItem.ChildIds.ToString(),
                    OrgRoleId = treeItem.OrgRoleId,
                    CompanyName = treeItem.CompanyName,
                    HasOuLimitation = treeItem.HasOuLimitation,
                    HasStorageLimitation = treeItem.HasStorageLimitation,
                    HasCalendarSharingPolicy = treeItem.HasCalendarSharingPolicy,
                    IsCurrentOrgAdded = treeItem.IsCurrentOrgAdded,
                    ModernAuthentication = treeItem.ModernAuthentication,
                    IsDomainExists = treeItem.IsDomainExists,
                    ParentState = treeItem.ParentState.ToLower()
                }));
            // Unlike the trust list, ListCount is set even for an empty page, taking TotalCount as
            // the service returns it.
            ViewBag.ListCount = organizations.TotalCount;
            // Records the signed-in organization id in Session as CurrentOrgId on every listing.
            Session["CurrentOrgId"] = Identity.OrgId;
            return PartialView("_ListOrganizations", new Tuple<List<OrganizationsModel>>(orgList));
        }

        /// <summary>
        /// Prepares the organization form. CreateSelectList returns a tuple of option lists; an
        /// organization id above zero asks for lists tied to that organization, otherwise the
        /// general lists are used. Items 1, 2 and 4 to 8 fill the ViewBag entries of matching
        /// names.
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        public ViewResult AddOrganization(int organizationId = 0, bool isDomainGrid = false)
        {
            var viewModel = new ActiveDirectoryOrganizationModel { IsDomainGrid = isDomainGrid };
            var createSelectList = organizationId > 0 ? CreateSelectList(organizationId) : CreateSelectList();

            ViewBag.LcsPoolAddress = createSelectList.Item1;
            ViewBag.LcsPoolWebAddress = createSelectList.Item2;

            ViewBag.ConflictResolutionModel = createSelectList.Item4;
            // Each Edit* entry starts as an empty SelectList with Value and Text fields and
            // EditOrganizationId is blank, so the view always receives non-null lists to bind.
            ViewBag.EditConflictResolutionModel = new SelectList(Enumerable.Empty<SelectListItem>(), "Value", "Text");

            ViewBag.OrganizationList = createSelectList.Item5;
            // ParentOrgs drops every option whose id is "0" or whose text is "Top" and keeps the
            // rest of the organization list.
            ViewBag.ParentOrgs = createSelectList.Item5.Where(ou => ou.id != "0" && ou.text != "Top");

            ViewBag.AppHostServers = createSelectList.Item6;
            ViewBag.EditAppHostServers = new SelectList(Enumerable.Empty<SelectListItem>(), "Value", "Text");

            ViewBag.AppHostServerWeb = createSelectList.Item7;
            ViewBag.EditAppHostWebServers = new SelectList(Enumerable.Empty<SelectListItem>(), "Value", "Text");

            ViewBag.EditLcsPoolAddress = new SelectList(Enumerable.Empty<SelectListItem>(), "Value", "Text");
            ViewBag.EditLcsPoolWebAddress = new SelectList(Enumerable.Empty<SelectListItem>(), "Value", "Text");

            ViewBag.EditOrganizationList = new SelectList(Enumerable.Empty<SelectListItem>(), "Value", "Text");
            ViewBag.EditParentOrgs = new SelectList(Enumerable.Empty<SelectListItem>(), "Value", "Text");
            ViewBag.EditOrganizationId = "";
            ViewBag.ADTrusts = createSelectList.Item8;
            ViewBag.IsDomainGrid = isDomainGrid;
            return View(viewModel);
        }

        /// <summary>
        /// Deletes an organization when the id is positive. Here a null ErrorMessages also counts
        /// as success, where most actions in this controller call Any on it. The action always
        /// returns an empty result.
        /// </summary>
        public ActionResult DeleteOrganization(int organizationId)
        {
            if (organizationId > 0)
            {
                var ObjectDeleted =
                    _activeDirectoryServiceClient.DeleteOrganizationObject(organizationId, Identity.OrgId);
                if (ObjectDeleted.ErrorMessages == null || ObjectDeleted.ErrorMessages.Length == 0)
                {
                    SetMessageForDisplay(Resources.Messages.OrganizationDeleted);
                }
            }
            return null;
        }

        [HttpPost]
        public ActionResult AddOrganization(ActiveDirectoryOrganizationModel inputModel)
        {
            if (inputModel != null)
            {
                DismissModalHelper();
                var dynamicViewBag = new DynamicViewBag();
                var orgObject = Mapper.Map<ActiveDirectoryOrganizationOperationModel>(inputModel);
                // The service returns the saved OrganizationId. A positive value selects the
                // edit-saved message and is sent back as RelatedId; zero sends Success true
                // without RelatedId and shows the saved message.
                var operationResult = _activeDirectoryServiceClient.SaveOrganization(orgObject, Identity.OrgId);
                if (!operationResult.ErrorMessages.Any())
                {
                    if (operationResult.OrganizationId > 0)
                    {
                        dynamicViewBag.AddViewData("RelatedId", operationResult.OrganizationId);
                        dynamicViewBag.AddViewData("Success", true);
                        SetMessageForDisplay(Resources.Messages.OrganizationEditSaved);
                    }
                    else
                    {
                        dynamicViewBag.AddViewData("Success", true);
                        SetMessageForDisplay(Resources.Messages.OrganizationSaved);
                    }
                }
                else
                {
                    // On failure the ViewBag lists are rebuilt the same way the GET action builds
                    // them for a new organization, using CreateSelectList without an id, and the
                    // first localized service error is raised as an alert.
                    var create = CreateSelectList();
                    ViewBag.LcsPoolAddress = create.Item1;
                    ViewBag.LcsPoolWebAddress = create.Item2;

                    ViewBag.ConflictResolutionModel = create.Item4;
                    ViewBag.EditConflictResolutionModel = new SelectList(Enumerable.Empty<SelectListItem>(), "Value", "Text");

                    ViewBag.OrganizationList = create.Item5;
                    ViewBag.ParentOrgs = create.Item5.Where(ou => ou.id != "0" && ou.text != "Top");

                    ViewBag.AppHostServers = create.Item6;
                    ViewBag.EditAppHostServers = new SelectList(Enumerable.Empty<SelectListItem>(), "Value", "Text");

                    ViewBag.AppHostServerWeb = create.Item7;
                    ViewBag.EditAppHostWebServers = new SelectList(Enumerable.Empty<SelectListItem>(), "Value", "Text");

                    ViewBag.EditLcsPoolAddress = new SelectList(Enumerable.Empty<SelectListItem>(), "Value", "Text");
                    ViewBag.EditLcsPoolWebAddress = new SelectList(Enumerable.Empty<SelectListItem>(), "Value", "Text");

                    ViewBag.EditOrganizationList = new SelectList(Enumerable.Empty<SelectListItem>(), "Value", "Text");
                    ViewBag.EditParentOrgs = new SelectList(Enumerable.Empty<SelectListItem>(), "Value", "Text");
                    ViewBag.EditOrganizationId = "";
                    ViewBag.ADTrusts = create.Item8;
                    ViewBag.IsDomainGrid = inputModel.IsDomainGrid;
                    SetAlert(AlertType.Error, Resources.Messages.Errors + operationResult.ErrorMessages[0].Errors[0].LocalizedMessage);
                    dynamicViewBag.AddViewData("Success", false);
                }
                return Json(dynamicViewBag.Data);
            }
            // A null model answers with the JSON string "error" instead of a Success object.
            return Json("error");
        }
        #endregion Organizations

        #region Sub OUs
        /// <summary>
        /// Opens the sub-OU list for one organization, passing its id, its name and the parent OU
        /// distinguished name to the view.
        /// </summary>
        [LayoutInjecter(Layouts.List)]
        public ActionResult SubOus(int organizationId, string organizationName, string subOuDn = "")
        {
            ViewBag.OrganizationName = organizationName;
            ViewBag.OrganizationId = organizationId;
            ViewBag.ParentOuDn = subOuDn;
            return View();
        }

        /// <summary>
        /// Fetches one page of sub-OUs below ParentOuDn, with the same paging, search, sort column
        /// and direction rule as the organization list, and maps each into the OrganizationsModel
        /// row type.
        /// </summary>
        public PartialViewResult ListSubOus(ActiveDirectoryOrganizationSearchModel orgSearch)
        {
            var subOusList =
                _activeDirectoryServiceClient.GetSubOusPagedList(orgSearch.OrganizationId, orgSearch.ParentOuDn,
                    orgSearch.PageNo, orgSearch.PageSize, orgSearch.SearchTerm, orgSearch.SortText,
                    orgSearch.OrderBy == 0 ? SortDirection.Ascending : SortDirection.Descending);

            var orgList = new List<OrganizationsModel>();
            // Here the root marker has a space, " (root)", unlike ListOrganizations; HasChildren
            // is "true" for a root OU, otherwise ChildIds as text. The sub-OU id and its parent's
            // id fill OrgId and ParentId.
            if (subOusList.SubOUList.Count > 0)
                orgList.AddRange(subOusList.SubOUList.Select(subOu => new OrganizationsModel
                {
                    OrganizationTitle = subOu.IsRootOu ? subOu.Title + " (root)" : subOu.Title,
                    DomainName = subOu.IsRootOu ? subOu.DomainName + " (root)" : subOu.DomainName,
                    ActiveDirectoryServer = subOu.Address,
                    AutoDiscoverServer = subOu.AutoDiscoverServer,
                    OrgId = subOu.SubOuId,
                    ParentId = subOu.ParentSubOuId,
                    Role = subOu.Role,
                    HasChildren = subOu.IsRootOu ? "true" : subOu.ChildIds.ToString(),
                    CompanyName = subOu.CompanyName,
                    ModernAuthentication = subOu.ModernAuthentication

                }));

            // A negative TotalCount is shown as zero.
            ViewBag.ListCount = subOusList.TotalCount > 0 ? subOusList.TotalCount : 0;
            // Stores the organization being browsed in Session as CurrentSubOUOrgId.
            Session["CurrentSubOUOrgId"] = orgSearch.OrganizationId;
            return PartialView("_ListSubOus", new Tuple<List<OrganizationsModel>>(orgList));
        }

        /// <summary>
        /// Builds the sub-OU form for one organization and parent path. Unlike AddOrganization it
        /// always asks CreateSelectList for lists tied to the organization id, and it sets no
        /// IsDomainGrid.
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        public ViewResult AddSubOu(int organizationId, string organizationName, string parentOuPath)
        {
            var viewModel = new ActiveDirectorySubOuModel
            {
                OrganizationId = organizationId,
                OrganizationName = organizationName,
                ParentOuPath = parentOuPath
            };
            var create = CreateSelectList(organizationId);
            ViewBag.LcsPoolAddress = create.Item1;
            ViewBag.LcsPoolWebAddress = create.Item2;

            ViewBag.ConflictResolutionModel = create.Item4;
            ViewBag.EditConflictResolutionModel = new SelectList(Enumerable.Empty<SelectListItem>(), "Value", "Text");

            ViewBag.OrganizationList = create.Item5;
            ViewBag.ParentOrgs = create.Item5.Where(ou => ou.id != "0" && ou.text != "Top");

            ViewBag.AppHostServers = create.Item6;
            ViewBag.EditAppHostServers = new SelectList(Enumerable.Empty<SelectListItem>(), "Value", "Text");

            ViewBag.AppHostServerWeb = create.Item7;
            ViewBag.EditAppHostWebServers = new SelectList(Enumerable.Empty<SelectListItem>(), "Value", "Text");

            ViewBag.EditLcsPoolAddress = new SelectList(Enumerable.Empty<SelectListItem>(), "Value", "Text");
            ViewBag.EditLcsPoolWebAddress = new SelectList(Enumerable.Empty<SelectListItem>(), "Value", "Text");

            ViewBag.EditOrganizationList = new SelectList(Enumerable.Empty<SelectListItem>(), "Value", "Text");
            ViewBag.EditParentOrgs = new SelectList(Enumerable.Empty<SelectListItem>(), "Value", "Text");
            ViewBag.EditOrganizationId = "";
            ViewBag.ADTrusts = create.Item8;
            return View(viewModel);
        }

        /// <summary>
        /// Deletes one sub-OU by distinguished name within the organization. As with
        /// DeleteOrganization, a null or empty ErrorMessages counts as success and the action
        /// returns an empty result.
        /// </summary>
        public ActionResult DeleteSubOu(int organizationId, string OuDn)
        {
            if (organizationId > 0)
            {
                var ObjectDeleted =
                    _activeDirectoryServiceClient.DeleteSubOu(organizationId, OuDn, Identity.OrgId);
                if (ObjectDeleted.ErrorMessages == null || ObjectDeleted.ErrorMessages.Length == 0)
                {
                    SetMessageForDisplay(Resources.Messages.SubOuDeleted);
                }
            }
            return null;
        }

        /// <summary>
        /// Saves a sub-OU. An OrganizationOperationId above zero selects the edit-saved text and is
        /// returned as RelatedId; zero selects the saved text. On failure the ViewBag lists are
        /// rebuilt for the posted OrganizationId and only Success false is returned, with no alert
        /// raised.
        /// </summary>
        [HttpPost]
        public ActionResult AddSubOu(ActiveDirectorySubOuModel inputModel)
        {
            if (inputModel != null)
            {
                DismissModalHelper();
                var dynamicViewBag = new DynamicViewBag();
                var suborgObject = Mapper.Map<ActiveDirectorySubOuOperationModel>(inputModel);
                var operationResult = _activeDirectoryServiceClient.SaveSubOu(suborgObject, Identity.OrgId);
                if (!operationResult.ErrorMessages.Any())
                {
                    SetMessageForDisplay(operationResult.OrganizationOperationId > 0
                        ? Resources.Messages.SubOrganizationEditSaved
                        : Resources.Messages.SubOrganizationSaved);
                    dynamicViewBag.AddViewData("Success", true);
                    dynamicViewBag.AddViewData("RelatedId", operationResult.OrganizationOperationId);
                }
                else
                {
                    var create = CreateSelectList(inputModel.OrganizationId);
                    ViewBag.LcsPoolAddress = create.Item1;
                    ViewBag.LcsPoolWebAddress = create.Item2;

                    ViewBag.ConflictResolutionModel = create.Item4;
                    ViewBag.EditConflictResolutionModel = new SelectList(Enumerable.Empty<SelectListItem>(), "Value", "Text");

                    ViewBag.OrganizationList = create.Item5;
                    ViewBag.ParentOrgs = create.Item5.Where(ou => ou.id != "0" && ou.text != "Top");

                    ViewBag.AppHostServers = create.Item6;
                    ViewBag.EditAppHostServers = new SelectList(Enumerable.Empty<SelectListItem>(), "Value", "Text");

                    ViewBag.AppHostServerWeb = create.Item7;
                    ViewBag.EditAppHostWebServers = new SelectList(Enumerable.Empty<SelectListItem>(), "Value", "Text");

                    ViewBag.EditLcsPoolAddress = new SelectList(Enumerable.Empty<SelectListItem>(), "Value", "Text");
                    ViewBag.EditLcsPoolWebAddress = new SelectList(Enumerable.Empty<SelectListItem>(), "Value", "Text");

                    ViewBag.EditOrganizationList = new SelectList(Enumerable.Empty<SelectListItem>(), "Value", "Text");
                    ViewBag.EditParentOrgs = new SelectList(Enumerable.Empty<SelectListItem>(), "Value", "Text");
                    ViewBag.EditOrganizationId = "";
                    ViewBag.ADTrusts = create.Item8;
                    dynamicViewBag.AddViewData("Success", false);

                }
                return Json(dynamicViewBag.Data);
            }
            return Json("error");
        }
        #endregion Sub OUs

        #region Stats

        /// <summary>
        /// Builds dashboard statistics from the signed-in organization's resource quotas.
        /// serverRole decides the shape: "ExchangeAdminCenterRole" returns JSON at once, any other
        /// value renders the stats chart partial, with extra mailbox figures for
        /// "SystemCenterVmManagerRole". Role names are compared without regard to case.
        /// </summary>
        public ActionResult GetStats(string serverRole = "")
        {
            var quotaListResult = _organizationServiceClient.GetResourceQuotas(Identity.OrgId);
            // mailboxResources also fixes the display order, since ItemIndex below is a name's
            // position in this array.
            var mailboxResources = new[] { "AdminCount", "Disabled", "Users", "Room", "Equipment", "Shared" };
            var ecpResources = new[] { "Users", "Room", "Equipment", "Shared" };

            // This branch needs the role and at least one quota whose name is in ecpResources;
            // otherwise control falls through to the partial view.
            if ((String.Equals(serverRole, "ExchangeAdminCenterRole", StringComparison.OrdinalIgnoreCase)) && (quotaListResult.QuotaResources.Exists(element => ecpResources.Contains(element.Name))))
            {
                //calculating mailbox count
                var recipientTypeDetails =
                    quotaListResult.QuotaResources.Where(
                        ecpResource => ecpResources.Contains(ecpResource.Name) && ecpResource.TotalAllocation > 0);

                var mailboxStats = recipientTypeDetails.GroupBy(a => a.Name); //group by Name

                // The outer Select ignores its element and builds stats for all groups, and
                // FirstOrDefault takes one such wrapper. The result is null when no group exists,
                // for instance when every matching quota has zero allocation, and otherwise holds
                // one BuildRecipientStats row per resource name.
                var resourceStatsModel2 =
                    mailboxStats.Select(
                        a =>
                        new
                        {
                            RecipientStatsGroupBy =
                                mailboxStats.Select(
                                    BuildRecipientStats)
                        }).FirstOrDefault();

                return Json(new
                {
                    success = true,
                    ouStats = resourceStatsModel2 != null ? resourceStatsModel2.RecipientStatsGroupBy.OrderByDescending(x => x.TotalAllocation) : null
                }, JsonRequestBehavior.AllowGet);

            }

            // An empty serverRole sends no resource filter (null) to GetSubOus; any other role
            // sends every QuotaResource enum name, in declaration order.
            var resources = string.IsNullOrEmpty(serverRole)
                ? null
                : Enum.GetValues(typeof (QuotaResource)).OfType<QuotaResource>().Select(item => item.ToString()).ToList();
            var subOusList = _organizationServiceClient.GetSubOus(Identity.OrgId, resources);
            // ViewBag.OuStats takes the Valid part of the sub-OU reply.
            ViewBag.OuStats = subOusList.Valid;

            // The default set of resources the chart shows; the SystemCenterVmManagerRole branch
            // replaces it with the mailbox set.
            var quotaResources = new[] { "DisabledUsers", "Users", "Groups", "DynamicDistributionGroups", "Contacts" };
            var resourcesToShow = new Tuple<string[]>(quotaResources);
            // Needs the role and at least one quota whose name is in mailboxResources; otherwise
            // the chart gets the raw quota list.
            if ((String.Equals(serverRole, "SystemCenterVmManagerRole", StringComparison.OrdinalIgnoreCase)) && (quotaListResult.QuotaResources.Exists(element => mailboxResources.Contains(element.Name))))
            {
                quotaResources = new[] { "AdminCount", "Disabled", "Users", "Room", "Equipment", "Shared" };
                resourcesToShow = new Tuple<string[]>(quotaResources);
                //calculating mailbox count
                var quotaListTotalUiCount =
                    quotaListResult.QuotaResources.Where(
                        mailboxResource =>
                            mailboxResources.Contains(mailboxResource.Name) && mailboxResource.TotalAllocation > 0);

                // Grouping by name sums duplicates: two "Users" quotas with Used 4 and 6 give one
                // row with TotalAllocation 10, and its ItemIndex is 2, the position of "Users" in
                // mailboxResources. The filter above keeps only names in that array, so IndexOf
                // never yields -1 here.
                var quotaListResourceGroup = quotaListTotalUiCount.GroupBy(a => a.Name); //group by Name

                //OU StatsModel List

                var ouStatsItem =
                    quotaListResourceGroup.Select(
                        x =>
                            new StatsModel
                            {
                                OuId = 0,
                                OuName = Generic.GetTypeDescription(typeof(QuotaResource), x.Key),
                                TotalAllocation = x.Sum(y => y.Used),
                                SuperUsed = x.Sum(y => y.SuperUsed),
                                NormalUsed = x.Sum(y => y.NormalUsed),
                                WarningUsed = x.Sum(y => y.WarningUsed),
                                ProhibitUsed = x.Sum(y => y.ProhibitUsed),
                                ItemIndex = mailboxResources.ToList().IndexOf(x.Key)

                            });

                //calculating mailbox count for PieChart
                var quotaListResourceStatsModels =
                    quotaListTotalUiCount.Select(
                        a =>
                            new ResourceStatsModel
                            {
                                Available = a.Available,
                                Used = a.Used,
                                Name = Generic.GetTypeDescription(typeof(QuotaResource), a.Name),
                                SuperUsed = a.SuperUsed,
                                NormalUsed = a.NormalUsed,
                                WarningUsed = a.WarningUsed,
                                ProhibitUsed = a.ProhibitUsed,
                                TotalAllocation = a.TotalAllocation
                            });

                // The chart receives one ungrouped row per quota entry, the names of the resources
                // to show, and the grouped rows ordered by summed Used, largest first. These are
                // anonymous objects, read dynamically by the view.
                ViewBag.DashboardStats = new
                {
                    quotaListResourceStatsModels,
                    resourcesToShow = resourcesToShow.Item1,
                    ouStats = ouStatsItem.OrderByDescending(x => x.TotalAllocation)
                };
            }
            else
            {
                // Outside the mailbox branch the chart receives every quota as the service
                // returned it, zero allocations included, along with the default resource names.
                ViewBag.DashboardStats = new
                {
                    quotaList = quotaListResult.QuotaResources,
                    resourcesToShow = resourcesToShow.Item1
                };
            }

            return PartialView("~/Views/ActiveDirectory/_DashboardStatsChart.cshtml");
        }

        /// <summary>
        /// Turns one name group of quotas into a chart row. TotalAllocation here holds the summed
        /// Used count and Available the summed Available. The per-kind fields add TotalAllocation
        /// only from entries whose Name matches, so in a group keyed "Users" only MailboxUsers can
        /// be nonzero, and Contacts is read from "Shared" entries. Example: a "Shared" group with
        /// Used 2 and 3 and allocations 5 and 10 gives TotalAllocation 5 and Contacts 15.
        /// </summary>
        private ResourceStatsModel BuildRecipientStats(IGrouping<string, QuotaResourceModel> a)
        {
            return new ResourceStatsModel
            {
                TotalAllocation = a.Sum(y => y.Used),
                Available = a.Sum(y => y.Available),
                Name = a.Key,
                Disabled = a.Where(z => z.Name == "Disabled").Sum(b => b.TotalAllocation),
                MailboxUsers = a.Where(z => z.Name == "Users").Sum(b => b.TotalAllocation),
                Groups = a.Where(z => z.Name == "Groups").Sum(b => b.TotalAllocation),
                AdminCount = a.Where(z => z.Name == "AdminCount").Sum(b => b.TotalAllocation),
                Contacts = a.Where(z => z.Name == "Shared").Sum(b => b.TotalAllocation),
            };
        }
        #endregion Stats

        #region qRestore

        /// <summary>
        /// Opens an organization's dashboard. When the service returns the organization it is
        /// mapped into AdObjectsModel with an empty OU path and parent object id; otherwise the
        /// view gets a blank model. The three counts are only echoed from the query string.
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult OrganizationDashboard(int organizationId, int usersCount = 0, int groupsCount = 0,
            int contactsCount = 0)
        {
            var orgDashboard = _activeDirectoryServiceClient.GetOrganizationDashboard(organizationId, Identity.OrgId);
            const string parentOu = "";
            var obj = new AdObjectsModel();
            if (orgDashboard != null)
            {
                if (orgDashboard.Organization != null)
                {
                    obj = Mapper.Map<AdObjectsModel>(orgDashboard.Organization);
                    obj.OuPath = parentOu;
                    obj.ParentOuObjectId = "";
                }
            }

            ViewBag.UsersCount = usersCount;
            ViewBag.GroupsCount = groupsCount;
            ViewBag.ContactsCount = contactsCount;
            return View(obj);
        }

        /// <summary>
        /// Renders the right-hand tree for an OU. The user and group creation flags come from the
        /// organization's role settings, and role groups are shown only to super admins.
        /// </summary>
        public PartialViewResult AdTreeview(int organizationId, string organizationName, string ouPath, int serverRoleId = 0)
        {
            var organizationRoleId = _organizationServiceClient.GetOrganizationRoleId(organizationId, Identity.OrgId);
            ViewBag.OrganizationName = organizationName;
            ViewBag.EnableGroupCreation = organizationRoleId.EnableGroupCreation;
            ViewBag.EnableUserCreation = organizationRoleId.EnableUserCreation;
            ViewBag.DisMissPanel = false;
            ViewBag.ShowRoleGroups = Identity.IsSuperAdmin;
            ViewBag.ServerRole = serverRoleId;

            // A path of "Root", surrounding spaces allowed, is sent to the service as an empty
            // path and sets DisMissPanel.
            if (ouPath.Trim() == "Root")
            {
                ViewBag.DisMissPanel = true;
                ouPath = "";
            }
            var input = new AdObjectsModel
            {
                OrganizationId = organizationId,
                ObjectType = "",
                OuPath = ouPath
            };
            var adTreeViewListR = _activeDirectoryServiceClient.GetTreeviewList(organizationId, Identity.OrgId, Mapper.Map<AdObjectsTreeviewModel>(input));

            // A null reply renders the partial with no model.
            if (adTreeViewListR == null) return PartialView("_TreeviewRight");
            var adRootObject = adTreeViewListR.AdObjectsListing.AdRootObject;
            // The service returns the root object apart from the list; when its NodeId is "0" it
            // is inserted first so the tree shows it above the other entries.
            if (adRootObject != null && adRootObject.NodeId == "0")
                adTreeViewListR.AdObjectsListing.AdRootObjects.Insert(0, adRootObject);
            var adTreeViewList = Mapper.Map<List<ActiveDirectoryTreeModel>>(adTreeViewListR.AdObjectsListing.AdRootObjects);

            return PartialView("_TreeviewRight", adTreeViewList);
        }

        /// <summary>
        /// Feeds the left tree's lazy loading from the objects under ouPath; the ObjectType sent is
        /// always "ou". A missing AdRootObjects list becomes an empty array.
        /// </summary>
        public JsonResult AdObjectsTreeviewLeft(int organizationId, string ouPath, string objectType = "ou")
        {
            var input = new AdObjectsModel
            {
                OrganizationId = organizationId,
                ObjectType = "ou",
                OuPath = ouPath
            };
            var adTreeViewList = _activeDirectoryServiceClient.GetTreeviewList(organizationId, Identity.OrgId, Mapper.Map<AdObjectsTreeviewModel>(input))
                .AdObjectsListing.AdRootObjects ?? new List<AdObjectModel>();
            // Each node's id is its distinguished name. children tests objects sharing this node's
            // name: if any is a group, any non-root group whose UserOuId is this NodeId; else if
            // any is an ou or container, a same-named one with Id not "0" and ParentOuId equal to
            // this Id; else if any is an organizationalUnit or container, a same-named one with
            // NodeId not "0" linked by UserOuId; otherwise the same but linked by ParentOuId.
            // Icons: organizationalUnit sitemap, ou folder, user, computer desktop, anything else
            // the users icon.
            return Json(adTreeViewList.Select(subOu => new
            {
                id = subOu.DistinguishedName,
                text = subOu.Name,
                children = adTreeViewList.Any(s => s.Name == subOu.Name && s.ObjectClass == "group")
                    ? adTreeViewList.Any(s => s.NodeId != "0" && s.ObjectClass == "group" && s.UserOuId == subOu.NodeId)
                    : adTreeViewList.Any(s => s.Name == subOu.Name && (s.ObjectClass == "ou" || s.ObjectClass == "container"))
                        ? adTreeViewList.Any(s => s.Name == subOu.Name && s.Id != "0" && (s.ObjectClass == "ou" || s.ObjectClass == "container") && s.ParentOuId == subOu.Id)
                        : adTreeViewList.Any(s => s.Name == subOu.Name && (s.ObjectClass == "organizationalUnit" || s.ObjectClass == "container"))
                            ? adTreeViewList.Any(s => s.Name == subOu.Name && s.NodeId != "0" && (s.ObjectClass == "organizationalUnit" || s.ObjectClass == "container") && s.UserOuId == subOu.NodeId)
                            : adTreeViewList.Any(s => s.Name == subOu.Name && s.NodeId != "0" && (s.ObjectClass == "organizationalUnit" || s.ObjectClass == "container") && s.ParentOuId == subOu.NodeId),
                icon = subOu.ObjectClass == "organizationalUnit" ? "fa fa-lg fa-sitemap" : subOu.ObjectClass == "ou" ? "fa fa-lg fa-folder-o" : subOu.ObjectClass == "user" ? "fa fa-user" : subOu.ObjectClass == "computer" ? "fa fa-desktop" : "fa fa-users"
            }), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Lists the objects inside an OU for the right pane. ViewBag.isRootOu needs the exact text
        /// "OrgWideObject", while DisMissPanel compares "Root" after trimming.
        /// </summary>
        public PartialViewResult AdObjectsTreeviewRight(int organizationId, string ouPath, string objectType = "", string objName = "", int serverRoleId = 0)
        {
            var organizationRoleId = _organizationServiceClient.GetOrganizationRoleId(organizationId, Identity.OrgId);
            var isRootOu = ouPath.Equals("OrgWideObject");
            ViewBag.EnableGroupCreation = organizationRoleId.EnableGroupCreation;
            ViewBag.EnableUserCreation = organizationRoleId.EnableUserCreation;
            ViewBag.ShowRoleGroups = Identity.IsSuperAdmin;
            ViewBag.isRootOu = isRootOu;
            ViewBag.ServerRole = serverRoleId;
            ViewBag.DisMissPanel = ouPath.Trim() == "Root";
            var input = new AdObjectsModel
            {
                OrganizationId = organizationId,
                ObjectType = objectType,
                ObjName = objName,
                OuPath = ouPath
            };
            // The search covers the whole subtree with NdrLimit 1000 and no class, property,
            // canonical or hidden filter; "Root" becomes an empty base path here, compared without
            // trimming.
            var filter = new AdObjectsFilterModel
            {
                CanonicalFilter = "",
                HiddenFilter = "",
                NamingContext = "",
                NdrLimit = 1000,
                ObjectClass = "",
                OuPath = ouPath != "Root" ? ouPath : "",
                PropertyFilter = "",
                Scope = "subtree",
                Attributes = new List<string>()
            };

            var adTreeViewList = _activeDirectoryServiceClient.GetTreeviewList(organizationId, Identity.OrgId, Mapper.Map<AdObjectsTreeviewModel>(input), filter);

            // A null reply returns a null result, which MVC sends as an empty response.
            if (adTreeViewList == null) return null;
            var adPagedObject = adTreeViewList.AdObjectsListing.AdPagedObjects;
            // Objects are grouped by class; inetOrgPerson entries are left out of the rows but
            // still counted in OuWithSubOuCount, which lists every class with its count.
            var objectsDisplayList = adPagedObject.GroupBy(u => u.ObjectClass);
            var displayedObjects = objectsDisplayList.Where(w => !w.Key.Equals("inetOrgPerson")).SelectMany(u => u);
            var objectListingModel = Mapper.Map<List<ActiveDirectoryListingModel>>(displayedObjects);
            // Braces are stripped from each Guid, so "{1A2B}" becomes "1A2B".
            objectListingModel.ForEach(u => u.Guid = u.Guid.Replace("{", "").Replace("}", ""));


            ViewBag.OuWithSubOuCount = objectsDisplayList.Select(u => new
            {
                count = u.Count(),
                type = u.Key
            }).ToList();

            return PartialView("_ObjectsTreeviewRight", objectListingModel);

        }

        /// <summary>
        /// Shows an object's properties. The Guid loses its braces before the lookup, and with no
        /// object detail the view renders without a model. The owning organization's role,
        /// lowercased, and its title are stamped onto the detail before mapping; the OU path,
        /// organization id and parent OU object id are carried over from the request.
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult AdObjectProperties(AdObjectModel input)
        {
            var objectDetail = _activeDirectoryServiceClient.GetObjectDetails(input.OrganizationId, input.ObjectClass,
                input.DistinguishedName, input.OuPath, input.Guid.Replace("{", "").Replace("}", ""),
                input.ReturnObjectType, Identity.OrgId);
            var selectedOrg = _organizationServiceClient.GetOrganizationsById(input.OrganizationId, Identity.OrgId);
            if (objectDetail?.ObjectDetail == null) return View();
            objectDetail.ObjectDetail.ParentType = selectedOrg?.OrganizationsObjects.Organizations.Role.ToLower();
            objectDetail.ObjectDetail.ObjectOrgName = selectedOrg?.OrganizationsObjects.Organizations.Title;
            var adObject = Mapper.Map<AdObjectsModel>(objectDetail.ObjectDetail);
            adObject.OuPath = input.OuPath;
            adObject.CurrentOrgId = input.OrganizationId;
            adObject.ParentOuObjectId = input.ParentOuObjectId;
            // Both ViewBag entries point at the same ExchangeServers list.
            ViewBag.PrintersExchangeServer = adObject.ExchangeServers;
            ViewBag.ElcAuditLogFolders = adObject.ExchangeServers;
            ViewBag.DistributionGroupAddresses = adObject.DistributionGroups;
            adObject.ObjectType = input.ObjectType;
            return View(adObject);
        }

        /// <summary>
        /// Opens the move dialog. The organization row is looked up in the signed-in organization's
        /// tree by OrganizationId and attached to the model when found.
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult Move(AdObjectsModel input, List<string> selectedNames)
        {
            var organizationTreeList = _organizationServiceClient.GetOrganizationTreeList(Identity.OrgId);
            var orgList = organizationTreeList?.TreeItems.Where(p => p.OrgId == input.OrganizationId).Select(p => Mapper.Map<OrganizationsModel>(p)).ToList();
            if (orgList != null && orgList.Count > 0)
                input.Organization = orgList[0];
            if (string.Equals(input.ObjectType, "user", StringComparison.OrdinalIgnoreCase) || string.Equals(input.ObjectType, "contact", StringComparison.OrdinalIgnoreCase) ||
                "group".Equals(input.ObjectType,StringComparison.OrdinalIgnoreCase))
            {
                // For users, contacts and groups, cross-organization moving stays enabled only
                // when every selected entry's text before the first "{", trimmed, equals the
                // object type ignoring case: "User {ab12}" with type "user" passes, while a
                // selection that also holds "Group {cd34}" disables it. Any other type always
                // disables it.
                ViewBag.DisableCrossOrgMove = !selectedNames.All(obj =>
                    String.Equals(obj.Split('{')[0].Trim(), input.ObjectType, StringComparison.OrdinalIgnoreCase));
            }
            else
            {
                ViewBag.DisableCrossOrgMove = true;
            }
            return View("_Move", input);
        }

        [HttpPost]
        public ActionResult MoveToOu(AdObjectsModel input)
        {
            var dynamicViewBag = new DynamicViewBag();
            Operation result;
            var moveResult = Mapper.Map<ActiveDirectoryMoveOperationModel>(input);
            // For an OU the selected OU's Id is read from TempData["OuObject"], which must hold an
            // AdObjectDetails array stored by an earlier request; reading it marks the entry for
            // removal after this request.
            moveResult.SelectedOuType = input.ObjectType.Equals("ou") ? ((AdObjectDetails[])TempData["OuObject"])[0].Id : "";
            // IsCrossOrgMove is compared with the exact text "False"; anything else, including
            // "false", takes the second branch.
            if (input.IsCrossOrgMove.Equals("False"))
            {
                // The part after the first dash is sent, so "7-OU=Sales" sends "OU=Sales" and a
                // value with no dash is sent whole; with more dashes only the second part
                // survives, so "7-a-b" sends "a".
                var ouObject = moveResult.DestinationOu.Split('-');
                moveResult.DestinationOu = ouObject.Length > 1 ? ouObject[1] : ouObject[0];
                result = _activeDirectoryServiceClient.CrossOrganizationMove(moveResult);
            }
            else
            {
                // Here DestinationOu must hold a number: it is parsed as the destination
                // organization id and the OU is cleared.
                moveResult.OrgDestination = Convert.ToInt32(moveResult.DestinationOu);
                moveResult.DestinationOu = null;
                result = _activeDirectoryServiceClient.UserAdObjectMove(moveResult);
            }

            if (result != null && !result.ErrorMessages.Any())
            {
                dynamicViewBag.AddViewData("Success", true);
            }
            else
            {
                dynamicViewBag.AddViewData("Success", false);
                // The "sourceandtargetvalidation" error name shows the app's
                // SourceTargetOuValidationError text; any other first error shows the service
                // message.
                if (result.ErrorMessages[0].Errors[0].Name == "sourceandtargetvalidation")
                {
                    SetAlert(AlertType.Error, Resources.Messages.Errors + Resources.Messages.SourceTargetOuValidationError);
                }
                else
                {
                    SetAlert(AlertType.Error, Resources.Messages.Errors + result.ErrorMessages[0].Errors[0].LocalizedMessage);
                }
            }
            return Json(dynamicViewBag.Data);
        }

        /// <summary>
        /// Prepares the general-profile editor for one object: it loads the attribute schema for
        /// the object class and, when a schema comes back, the object's details. A null schema
        /// renders an empty partial.
        /// </summary>
        public ActionResult AdObjectGeneralProfile(AdObjectModel input)
        {
            var adSchema = _activeDirectoryServiceClient.GetObjectSchema(Identity.OrgId, input.OrganizationId,
                input.ObjectClass);
            if (adSchema != null)
            {
                var serverIdOuObjectOperationsModel = new OuObjectOperationsModel
                {
                    ObjectAttributes = adSchema.ADObjectSchema.Attributes,
                    Ou = input.DistinguishedName,
                    ObjectClass = input.ObjectClass
                };
                ViewBag.ObjectType = input.ObjectType;
                var objectDetail = _activeDirectoryServiceClient.GetObjectDetails(input.OrganizationId,
                    input.ObjectClass, input.DistinguishedName, input.OuPath, input.Guid.Replace("{", "").Replace("}", ""),
                    input.ReturnObjectType, Identity.OrgId);
                var adObjectPropertiesModel = Mapper.Map<AdObjectPropertiesModel>(objectDetail.ObjectDetail);
                // The class decides which schema attributes are shown and who counts as
                // responsible. Users keep only attributes visible for user creation and the three
                // server classes only those visible for server creation. Responsible is true when
                // the object's organization is the signed-in one or the service reports the
                // organization as its child; for servers it instead requires the organization's
                // role to equal "Organization" ignoring case.
                switch (input.ObjectClass)
                {
                    case "user":
                        {
                            serverIdOuObjectOperationsModel.ObjectAttributes = serverIdOuObjectOperationsModel.ObjectAttributes.Any()
                                ? serverIdOuObjectOperationsModel.ObjectAttributes.Where(u => u.IsVisibleForUserCreation).ToArray()
                                : serverIdOuObjectOperationsModel.ObjectAttributes;
                            ViewBag.Responsible =
                                adObjectPropertiesModel.OrgId == Identity.OrgId ||
                                _organizationServiceClient.IsOrganizationChild(input.OrganizationId, Identity.OrgId).Success;
                            ViewBag.IpPhone = adObjectPropertiesModel.IpPhone != null;
                            break;
                        }
                    case "group":
                        {
                            ViewBag.Responsible =
                                adObjectPropertiesModel.OrgId == Identity.OrgId ||
                                _organizationServiceClient.IsOrganizationChild(input.OrganizationId, Identity.OrgId).Success;
                            break;
                        }
                    case "msExchServer":
                    case "domainController":
                    case "legacyExchangeDSA":
                        {
                            serverIdOuObjectOperationsModel.ObjectAttributes = serverIdOuObjectOperationsModel.ObjectAttributes.Any()
                                ? serverIdOuObjectOperationsModel.ObjectAttributes.Where(u => u.IsVisibleForServerCreation).ToArray()
                                : serverIdOuObjectOperationsModel.ObjectAttributes;
                            var selectedOrg = _organizationServiceClient.GetOrganizationsById(input.OrganizationId,
                                Identity.OrgId);
                            ViewBag.Responsible =
                                string.Equals(selectedOrg?.OrganizationsObjects.Organizations.Role, "Organization",
                                    StringComparison.CurrentCultureIgnoreCase);
                            break;
                        }
                    default:
                        {
                            ViewBag.Responsible =
                                adObjectPropertiesModel.OrgId == Identity.OrgId ||
                                _organizationServiceClient.IsOrganizationChild(input.OrganizationId, Identity.OrgId).Success;
                            break;
                        }
                }
                ViewBag.ObjectSchema = serverIdOuObjectOperationsModel.ObjectAttributes;

                // Creation and change times are formatted only when ErrorMessages is present and
                // WhenCreated is not empty.
                if (objectDetail.ErrorMessages != null && !string.IsNullOrEmpty(objectDetail.ObjectDetail?.WhenCreated))
                {
                    var timeFormatModal = new TimeFormatModal();
                    ViewBag.WhenCreated = timeFormatModal.FormatDateTimeWithSeconds(objectDetail.ObjectDetail.WhenCreated);
                    ViewBag.WhenChanged = timeFormatModal.FormatDateTimeWithSeconds(objectDetail.ObjectDetail.WhenChanged);
                }
                // The raw account type is kept on the input so it can be copied to the model and
                // to the useraccountcontrol attribute below; it is blank when there is no detail.
                input.LithiumAccountType = objectDetail != null && objectDetail.ObjectDetail != null ? objectDetail.ObjectDetail.AccountType : "";
                var adObject = Mapper.Map<AdObjectModel>(adObjectPropertiesModel);

                adObject.OrganizationId = input.OrganizationId;
                adObject.OuPath = input.OuPath;
                adObject.ParentAdObjectId = input.ParentOuObjectId;
                adObject.LithiumAccountType = input.LithiumAccountType;
                adObject.ObjectClass = input.ObjectClass;

               
                if (serverIdOuObjectOperationsModel.ObjectAttributes != null)
                {
                    // Fills schema values from the request: for users the useraccountcontrol
                    // attribute, matched ignoring case, gets the account type; for msExchServer
                    // the msexchcurrentserverroles and servertype attributes take ServerRoles and
                    // ServerType. Other classes keep the schema values.
                    foreach (var attribute  in serverIdOuObjectOperationsModel.ObjectAttributes)
                    {
                       switch (input.ObjectClass)
                        {
                            case "user":
                            {
                                if (attribute.Name.ToLower() == ("useraccountcontrol").ToString())
                                {
                                    attribute.Value = input.LithiumAccountType;
                                }
                                break;
                            }
                            case "msExchServer":
                            {
                                if (attribute.Name.ToLower() == ("msexchcurrentserverroles").ToString())
                                {
                                    attribute.Value = input.ServerRoles;
                                }
                                else if (attribute.Name.ToLower() == ("servertype").ToString())
                                {
                                    attribute.Value = input.ServerType;
                                }
                                break;
                            }

                        }
                    }
                }


                var parseDn = "";
                // The distinguished name is lowercased and split on commas into parts such as
                // "ou=sales".
                var objectNames = input.DistinguishedName.ToLower().Split(',');
                // For an object in the signed-in organization the values of the last three parts
                // are joined and the organization title is loaded; otherwise the last two.
                // Example: "cn=jo,ou=sales,dc=corp,dc=local" gives "sales - corp - local" in the
                // first case and "corp - local" in the second, and ObjectName adds " - ". The name
                // needs at least three or two parts.
                if (adObject.OrganizationId == Identity.OrgId)
                {
                    adObject.OrgName = _organizationServiceClient.GetOrganizationsById(input.OrganizationId,
                        Identity.OrgId).OrganizationsObjects.Organizations.Title;
                    parseDn = objectNames[objectNames.Length - 3].Split('=')[1] + " - " + objectNames[objectNames.Length - 2].Split('=')[1] + " - " + objectNames[objectNames.Length - 1].Split('=')[1];
                }
                else
                {
                    parseDn = objectNames[objectNames.Length - 2].Split('=')[1] + " - " + objectNames[objectNames.Length - 1].Split('=')[1];
                }
                ViewBag.ObjectName = parseDn + " - ";

                // Account settings are derived only for users whose parent OU is not LostAndFound,
                // compared ignoring case.
                if (objectDetail != null && input.ObjectClass.Equals("user") && !string.Equals(adObject.ParentOuName, "LostAndFound", StringComparison.CurrentCultureIgnoreCase))
                {
                    // The text "1" means disabled; any other account type is parsed and matched
                    // against fixed values, with 512 as NORMAL_ACCOUNT, and a value outside the
                    // listed ones gives an empty setting.
                    if (objectDetail.ObjectDetail.AccountType == "1")
                    {
                        ViewBag.AccountSettings = "UserAccountDisabled";
                    }
                    else
                    {
                        // Convert.ToInt32 turns null into 0, which matches none of the values, and
                        // throws FormatException on non-numeric text.
                        var accountControlValue = Convert.ToInt32(objectDetail.ObjectDetail.AccountType);
                        ViewBag.AccountSettings = accountControlValue == 512 //NORMAL_ACCOUNT
                            ? "NormalAccount"
                            : (accountControlValue == 66048) || (accountControlValue == 66080)
                                // Don't Expire Password / Don't expire and Password not Required
                                ? "DontExpirePassword"
                                : (accountControlValue == 2) || (accountControlValue == 4098) || (accountControlValue == 4130)
                                    ? "UserAccountDisabled"
                                    : (accountControlValue == 2048) || (accountControlValue == 4096)
                                        ? "OverridePasswordExpiration"
                                        : "";
                    }
                }
                else
                {
                    ViewBag.AccountSettings = "";
                }
                const int editPermission = 1;

                ViewBag.TimezoneData =
                    _organizationServiceClient.GetOrganizationTimezone(input.OrganizationId, Identity.OrgId).Timezone;
                // Lists every ServerRolesFlag value in declaration order.
                ViewBag.ServerRolesData = Enum.GetValues(typeof (ServerRolesFlag)).Cast<ServerRolesFlag>().ToList();
                ViewBag.EditPermission = editPermission;
                // ExchangeServerType is "1" when LegacyExchangeDn is empty or contains "mailbox"
                // (case-sensitive), and "0" otherwise.
                ViewBag.ExchangeServerType = !string.IsNullOrEmpty(adObjectPropertiesModel.LegacyExchangeDn) ? adObjectPropertiesModel.LegacyExchangeDn.Contains("mailbox") ? "1" : "0" : "1";
                ViewBag.ObjectCustomLink = _organizationServiceClient.GetOrganizationCustomLink(input.OrganizationId, Identity.OrgId, input.OrganizationContext, input.DistinguishedName, input.ObjectClass, input.ObjectType, false);
                ViewBag.PrintersExchangeHierarchy = "";

                // For print queues the hierarchy value is the text after the last "=" of the
                // fourth DN part, so "cn=q,cn=host,ou=print,ou=dept,dc=corp" gives "dept"; the
                // name needs at least four parts.
                if (string.Equals(input.ObjectClass, "printQueue", StringComparison.CurrentCultureIgnoreCase))
                {
                    var hierarchyArray = objectNames[3].Split('=');
                    ViewBag.PrintersExchangeHierarchy = hierarchyArray[hierarchyArray.Count() - 1];
                }

                ViewBag.CurrentExchangeServer = Identity.IsExchangeServer;
                // On Exchange 2007 the distribution group is disabled
                ViewBag.IsServerE2K7 = Identity.IsExchangeServer2007;
                return View(adObject);
            }

            return PartialView();
        }

        /// <summary>
        /// Saves the general profile. The object class picks the service call and operation model:
        /// users and computers, the three server classes, and every other class through the group
        /// model.
        /// </summary>
        [HttpPost]
        public ActionResult AdObjectGeneralProfile(AdObjectProfileModel input)
        {
            var dynamicViewBag = new DynamicViewBag();
            Operation result;
            switch (input.ObjectClass)
            {
                case "user":
                case "computer":
                    {
                        result = _activeDirectoryServiceClient.UpdateAdUsersGeneralProfile(Mapper.Map<AdUserOperationsModel>(input), Identity.OrgId);
                        break;
                    }
                case "msExchServer":
                case "domainController":
                case "legacyExchangeDSA":
                    {
                        result = _activeDirectoryServiceClient.UpdateAdServersGeneralProfile(Mapper.Map<ActiveDirectoryServerOperationsModel>(input), Identity.OrgId);
                        break;
                    }
                default:
                    {
                        result = _activeDirectoryServiceClient.UpdateAdGeneralProfile(Mapper.Map<ActiveDirectoryGroupOperationsModel>(input), Identity.OrgId);
                        break;
                    }
            }

            if (result != null && !result.ErrorMessages.Any())
            {
                dynamicViewBag.AddViewData("Success", true);
                // The message defaults to the generic InfoUpdated text; users, servers and groups
                // get their own, so a computer or contact gets the generic one.
                var generalInfo = Resources.Messages.InfoUpdated;
                switch (input.ObjectClass)
                {
                    case "user":
                        {
                            generalInfo = Resources.Messages.UserInfoUpdated;
                            break;
                        }
                    case "msExchServer":
                    case "domainController":
                    case "legacyExchangeDSA":
                        {
                            generalInfo = Resources.Messages.ServerInfoUpdated;
                            break;
                        }
                    case "group":
                        {
                            generalInfo = Resources.Messages.GroupInfoUpdated;
                            break;
                        }
                }
                SetMessageForDisplay(generalInfo);
            }
            else
            {
                dynamicViewBag.AddViewData("Success", false);
                // Only the first service error is shown.
                SetAlert(AlertType.Error, Resources.Messages.Errors + result.ErrorMessages[0].Errors[0].LocalizedMessage);
            }
            return Json(dynamicViewBag.Data);
        }

        public ActionResult AdObjectAccountSetting(AdUserModel input)
        {

            // Turns the raw account type into the form's settings: a base value plus three text
            // flags that start as "False". Convert.ToInt32 parses the type here first, so a
            // non-numeric value throws before any mapping.
            var accountSettingModel = new ADUserAccountSettingModel
            {
                OrganizationId = input.OrganizationId,
                AccountSettings = Convert.ToInt32(input.LithiumAccountType),
                Dn = input.DistinguishedName,
                Guid = input.Guid,
                OuPath = input.OuPath,
                IsPwdChangeRequired = "False",
                IsPwdExpired = "False",
                IsPwdNeverExpired = "False"

            };

            // "1" skips the switch and leaves AccountSettings at 1. Otherwise 512 stays 512; 66048
            // and 66080 become 512 with IsPwdNeverExpired "True"; 2, 4098 and 4130 become 514;
            // 2048 and 4096 become 512 with IsPwdExpired "True"; any other number stays as parsed.
            // Example: 66080 yields 512 with IsPwdNeverExpired "True".
            if (!input.LithiumAccountType.Equals("1"))
            {
                var accountControlValue = Convert.ToInt32(input.LithiumAccountType);
                switch (accountControlValue)
                {
                    case 512: //NORMAL_ACCOUNT
                        {
                            accountSettingModel.AccountSettings = 512;
                            break;
                        }
                    case 66048: // Don't Expire Password
                    case 66080: // Don't expire and Password not Required
                        {
                            accountSettingModel.AccountSettings = 512;
                            accountSettingModel.IsPwdNeverExpired = "True";
                            break;
                        }
                    case 2:
                    case 4098: // Account Disabled / Password Not Required
                    case 4130:
                        {
                            accountSettingModel.AccountSettings = 514;
                            break;
                        }
                    case 2048:
                    case 4096:
                        {
                            accountSettingModel.AccountSettings = 512;
                            accountSettingModel.IsPwdExpired = "True";
                            break;
                        }
                }
            }

            return PartialView("_GeneralSettings", accountSettingModel);
        }

        /// <summary>
        /// Posts the account settings form; the model maps straight to the service's operation
        /// model, and a success message is queued only when the operation comes back without
        /// errors.
        /// </summary>
        [HttpPost]
        public ActionResult UpdatedUserAccountSettings(ADUserAccountSettingModel accountSettingModel)
        {
            var userAccountOperation = Mapper.Map<ADUserAccountOperationsModel>(accountSettingModel);

            var operation = _activeDirectoryServiceClient.UpdateAdUsersAccountSetting(userAccountOperation);
            if (operation != null && !operation.ErrorMessages.Any())
            {
                SetMessageForDisplay(Resources.Messages.UserInfoUpdated);
            }
            var dynamicViewBag = new DynamicViewBag();
            if (operation != null && operation.ErrorMessages.Any())
            {
                dynamicViewBag.AddViewData("Success", false);
                SetAlert(AlertType.Error, Resources.Messages.Errors + operation.ErrorMessages[0].Errors[0].LocalizedMessage);
            }
            else
            {
                dynamicViewBag.AddViewData("Success", true);
            }
            return Json(dynamicViewBag.Data);
        }

        /// <summary>
        /// Loads the groups the object belongs to and shows them as preselected options in the
        /// member-of partial, tagged as GroupCreation. A null reply or any service error gives an
        /// empty result.
        /// </summary>
        public ActionResult AdObjectMemberOf(AdObjectModel input)
        {
            var memberOf = _activeDirectoryServiceClient.GetObjectMemberOf(input.OrganizationId, input.DistinguishedName);

            if (memberOf != null && !memberOf.ErrorMessages.Any())
            {
                var result = Mapper.Map<List<MemberOfModel>>(memberOf.ObjectMemberOf);
                ViewBag.AssignedValues = result.Select(item => Mapper.Map<AyncComboboxDataOptionModel>(item));
                ViewBag.DistinguishedName = input.DistinguishedName;
                ViewBag.requestFrom = "GroupCreation";
                ViewBag.closeModel = "CloseAddMemberOfModel";
                return PartialView("_AdMemberOf", input);
            }
            return null;
        }

        /// <summary>
        /// Replaces the object's member-of list with the posted addresses and answers with the
        /// usual Success JSON; UpdateObjectDetails does the same through POST only.
        /// </summary>
        public ActionResult UpdateMemberOf(AdObjectModel input, List<string> RecipientsAddresses)
        {
            var updateMemberOfModel = Mapper.Map<ActiveDirectoryMemberOfsModel>(input);
            var result = _activeDirectoryServiceClient.UpdateObjectMemberOf(updateMemberOfModel, RecipientsAddresses);
            var dynamicViewBag = new DynamicViewBag();
            if (result != null && !result.ErrorMessages.Any())
            {
                SetMessageForDisplay(Resources.Messages.MemberOfUpdate);
                dynamicViewBag.AddViewData("Success", true);
            }
            else
            {
                dynamicViewBag.AddViewData("Success", false);
                SetAlert(AlertType.Error, Resources.Messages.Errors + result.ErrorMessages[0].Errors[0].LocalizedMessage);
            }
            return Json(dynamicViewBag.Data);
        }

        /// <summary>
        /// The same lookup as AdObjectMemberOf for the object-details partial: only a null reply is
        /// rejected, so a reply carrying errors still renders its mapped list, and no close hook is
        /// set.
        /// </summary>
        public ActionResult GetObjectDetails(AdObjectModel input)
        {
            var memberOf = _activeDirectoryServiceClient.GetObjectMemberOf(input.OrganizationId, input.DistinguishedName);

            if (memberOf != null)
            {
                var result = Mapper.Map<List<MemberOfModel>>(memberOf.ObjectMemberOf);
                ViewBag.AssignedValues = result.Select(item => Mapper.Map<AyncComboboxDataOptionModel>(item));
                ViewBag.DistinguishedName = input.DistinguishedName;
                ViewBag.requestFrom = "MemberOf";
                ViewBag.closeModel = "";
                return PartialView("_ObjectAdMemberOf", input);
            }
            return null;
        }

        [HttpPost]
        public ActionResult UpdateObjectDetails(AdObjectModel input, List<string> RecipientsAddresses)
        {
            var updateMemberOfModel = Mapper.Map<ActiveDirectoryMemberOfsModel>(input);
            var result = _activeDirectoryServiceClient.UpdateObjectMemberOf(updateMemberOfModel, RecipientsAddresses);
            var dynamicViewBag = new DynamicViewBag();
            if (result != null && !result.ErrorMessages.Any())
            {
                SetMessageForDisplay(Resources.Messages.MemberOfUpdate);
                dynamicViewBag.AddViewData("Success", true);
            }
            else
            {
                dynamicViewBag.AddViewData("Success", false);
                SetAlert(AlertType.Error, Resources.Messages.Errors + result.ErrorMessages[0].Errors[0].LocalizedMessage);
            }
            return Json(dynamicViewBag.Data);
        }

        /// <summary>
        /// Loads the managers of a group, looked up by OU path and the Guid without braces, and
        /// shows them in the shared managed-by partial tagged as GroupAdministrator.
        /// </summary>
        public ActionResult GroupAdministrator(AdObjectModel input)
        {
            var memberOf = _activeDirectoryServiceClient.GetObjectManagedBy(input.OrganizationId, input.OuPath, input.Guid.Replace("{", "").Replace("}", ""));

            if (memberOf != null && !memberOf.ErrorMessages.Any())
            {
                var result = Mapper.Map<List<MemberOfModel>>(memberOf.ObjectManagedBy);
                ViewBag.AssignedValues = result.Select(item => Mapper.Map<AyncComboboxDataOptionModel>(item));
                ViewBag.DistinguishedName = input.DistinguishedName;
                ViewBag.requestFrom = "GroupAdministrator";
                ViewBag.closeModel = "CloseAddMemberOfModel";
                return PartialView("_ManagedBy", input);
            }
            return null;

        }

        /// <summary>
        /// Saves the managed-by value mapped from the posted model and answers with the usual
        /// Success JSON and message.
        /// </summary>
        [HttpPost]

        public ActionResult UpdateGroupAdministrator(AdObjectModel input, List<string> RecipientsAddresses)
        {
            var updateManagedBy = Mapper.Map<ActiveDirectoryManagedByModel>(input);
            var result = _activeDirectoryServiceClient.UpdateObjectManagedBy(updateManagedBy);
            var dynamicViewBag = new DynamicViewBag();
            if (result != null && !result.ErrorMessages.Any())
            {
                SetMessageForDisplay(Resources.Messages.GroupAdministratorUpdate);
                dynamicViewBag.AddViewData("Success", true);
            }
            else
            {
                SetAlert(AlertType.Error, Resources.Messages.Errors + result.ErrorMessages[0].Errors[0].LocalizedMessage);
                dynamicViewBag.AddViewData("Success", false);
            }


            return Json(dynamicViewBag.Data);

        }
        /// <summary>
        /// Loads a group's members into the same managed-by partial, adding a back link and the OU
        /// path; a null reply or any error gives an empty result.
        /// </summary>
        public ActionResult GroupMembers(AdObjectModel input)
        {
            var memberOf = _activeDirectoryServiceClient.GetGroupMembers(input.DistinguishedName, input.OrganizationId);
            if (memberOf == null || memberOf.ErrorMessages.Any()) return null;
            var result = Mapper.Map<List<MemberOfModel>>(memberOf.GroupMembers);
            ViewBag.AssignedValues = result.Select(item => Mapper.Map<AyncComboboxDataOptionModel>(item));
            ViewBag.DistinguishedName = input.DistinguishedName;
            ViewBag.BackNav = true;
            ViewBag.OuPath = input.OuPath;
            ViewBag.requestFrom = "GroupMembers";
            ViewBag.closeModel = "CloseAddMemberOfModel";
            return PartialView("_ManagedBy", input);
        }

        /// <summary>
        /// Replaces a group's member list with the posted addresses.
        /// </summary>
        [HttpPost]
        public ActionResult UpdateGroupMembers(AdObjectModel input, List<string> RecipientsAddresses)
        {
            var operation =
                _activeDirectoryServiceClient.UpdateGroupMembers(
                    Mapper.Map<ActiveDirectoryGroupMembersModel>(input), RecipientsAddresses);

            var viewBag = new DynamicViewBag();
            if (operation != null && !operation.ErrorMessages.Any())
            {
                SetMessageForDisplay(Resources.Messages.UpdatedGroupMembers);
                viewBag.AddViewData("Success", true);
            }
            else
            {
                SetAlert(AlertType.Error, Resources.Messages.Errors + operation.ErrorMessages[0].Errors[0].LocalizedMessage);
                viewBag.AddViewData("Success", false);
            }
            return Json(viewBag.Data);
        }

        /// <summary>
        /// Opens the object picker. The search starts with users, contacts and groups and is
        /// narrowed by returnProperty.
        /// </summary>
        [LayoutInjecter(Layouts.Browse)]
        public ActionResult GetMembers(int organizationId, string formId, string containerId, string returnProperty, string objectType, bool forMembers = false, bool isMemberOf = false, string groupName = "", bool isMultiSelect = false)
        {
            var input = new AdObjectsModel()
            {
                AdSearch = new AdObjectSearchModel
                {
                    FilterByExchangeObject = false,
                    ObjectTypeFilter = new List<string> { "user", "contact", "group" }
                }
            };

            // The picker counts as opened from the tree when returnProperty is "adMemberOfToTree"
            // or "adMemberOfToList".
            var fromTreeview = returnProperty == "adMemberOfToTree" || returnProperty == "adMemberOfToList";
            bool showOUs;
            bool showGroups;
            // With forMembers the default filter stays; otherwise "changeApplyToOu" and
            // "CreateEcpNewOu" switch to OUs only and "ChangeSecurityGroup" to groups only.
            if (forMembers)
            {
                ViewBag.ForMembers = forMembers;
            }
            else
            {
                showOUs = returnProperty == "changeApplyToOu" || returnProperty == "CreateEcpNewOu";
                showGroups = returnProperty == "ChangeSecurityGroup";
                if (showOUs)
                {
                    input.AdSearch.ObjectTypeFilter.Clear();
                    input.AdSearch.ObjectTypeFilter.Add("ou");
                }
                else if (showGroups)
                {
                    input.AdSearch.ObjectTypeFilter.Clear();
                    input.AdSearch.ObjectTypeFilter.Add("group");
                }
            }

            ViewBag.IsMemberOf = false;
            // Runs after the step above, so "ChangeManagedBy" leaves the filter as users and
            // contacts.
            if (returnProperty == "ChangeManagedBy")
            {
                input.AdSearch.ObjectTypeFilter.Remove("group");
                ViewBag.ObjectType = "group";
            }
            else if (returnProperty == "memberOf")
            {
                ViewBag.IsMemberOf = true;
            }

            input.AdSearch.IsFilterByExchangeObjectVisible = false;
            input.ObjectType = objectType;
            ViewBag.SelectedFormId = formId;
            ViewBag.SelectedContainerId = containerId;
            ViewBag.SelectedReturnProperty = returnProperty;
            // Loads every object of the requested type in one page of size int.MaxValue, sorted by
            // Name ascending.
            ViewBag.RecipientDetails = _activeDirectoryServiceClient.GetListOfObjects(Identity.OrgId, organizationId,
                string.Format(Resources.Messages.OrganizationActiveDirectoryTrust), Identity.ADUserName,
                objectType, "", "", 0, int.MaxValue, "Name", "ASC", string.Empty);
            ViewBag.GroupName = groupName;

            input.AdSearch.Scope = "";
            // Only "changeMembers" shows the Exchange-object filter, and it switches the filter on
            // when the signed-in context is an Exchange server.
            if (returnProperty == "changeMembers")
            {
                input.AdSearch.IsFilterByExchangeObjectVisible = true;
                var isExchangeServer = Identity.IsExchangeServer;
                if (isExchangeServer)
                {
                    input.AdSearch.FilterByExchangeObject = true;
                }
            }
            input.AdSearch.OrganizationId = organizationId;
            input.AdSearch.ObjectType = objectType;
            input.OrganizationObjectsSelectListModel = _organizationServiceClient.GetSelectedModules(organizationId, ModuleHelper.GetModules());
            ViewBag.IsMultiSelect = isMultiSelect;
            ViewBag.fromTreeview = fromTreeview;
            return PartialView("_MembersList", input);
        }

        /// <summary>
        /// Lists candidates for the radio picker. Session must hold isMemberOf; when it reads
        /// "false" in any case, the organization's member-of list is loaded as the assigned values.
        /// </summary>
        [LayoutInjecter(Layouts.List)]
        public ActionResult ListMembersRadio(int organizationId, string objType, bool isMemberOf, string objTypeToDisplay, string RecipientName = "", string searchFlag = "", bool isMultiSelect = false, string groupName = "")
        {
            if (string.Equals(Session["isMemberOf"].ToString(), "false", StringComparison.CurrentCultureIgnoreCase))
            {
                var memberOf = _activeDirectoryServiceClient.GetObjectMemberOf(organizationId, "");
                if (memberOf != null && !memberOf.ErrorMessages.Any())
                {
                    ViewBag.AssignedValues = Mapper.Map<List<AdObjectModel>>(memberOf.ObjectMemberOf);
                }
            }
            var searchModel = new AdObjectSearchModel { ObjectType = objType };

            int loadLimit;
            string sortValue;

            // Contacts and users load in growing batches: the first request takes 1000, and once
            // the Session flag is set each later one takes PagingLimit plus 1000, so a PagingLimit
            // of 200 gives 1200. Contacts sort by "Property.CN" and force the object type to
            // contact; other searches sort by Name and, except users, use PagingLimit.
            if (string.Equals(searchFlag, "contacts", StringComparison.CurrentCultureIgnoreCase))
            {
                var hasContactLoaded = Convert.ToBoolean(Session["hasContactLoaded"]);
                loadLimit = hasContactLoaded ? Convert.ToInt32(searchModel.PagingLimit) + 1000 : 1000;
                sortValue = "Property.CN";
                searchModel.SearchCols = 1;
                searchModel.SortCol = 1;
                objType = "contact";
            }
            else
            {
                var hasUserLoaded = Convert.ToBoolean(Session["hasUserLoaded"]);
                if (string.Equals(searchFlag, "users", StringComparison.CurrentCultureIgnoreCase))
                {
                    loadLimit = hasUserLoaded ? Convert.ToInt32(searchModel.PagingLimit) + 1000 : 1000;
                }
                else
                {
                    loadLimit = searchModel.PagingLimit;
                }
                sortValue = "Name";
            }

            searchModel.FilterByExchangeObject = false;

            // The letter filter holds an index: 0 to 9 become the digits "0" to "9" (index plus
            // 48), and 10 and above become lowercase letters (index plus 87), so 10 gives "a" and
            // 35 gives "z".
            if (searchModel.LetterFilter.Length > 0)
            {
                var alphabetIndex = Convert.ToInt32(searchModel.LetterFilter);
                searchModel.LetterFilter = alphabetIndex < 10 ? ((char)(alphabetIndex + 48)).ToString() : ((char)(alphabetIndex + 87)).ToString();
            }

            // An empty sort direction defaults to "asc".
            if (searchModel.SortAsc.Length == 0)
            {
                searchModel.SortAsc = "asc";
            }

            searchModel.Scope = "";
            // Always asks for the first page, with the batch size computed above.
            var recipient = _activeDirectoryServiceClient.GetListOfObjects(Identity.OrgId, organizationId,
                string.Format(Resources.Messages.OrganizationActiveDirectoryTrust), Identity.ADUserName, objType, searchModel.SearchKeyword, null, 1, loadLimit, sortValue, searchModel.SortAsc,
                searchModel.LetterFilter);

            ViewBag.OrganizationId = organizationId;
            ViewBag.ObjectType = objType;
            ViewBag.ObjectTypeToDisplay = objTypeToDisplay;
            ViewBag.IsMemberOf = isMemberOf;

            // These set the Session flags that make the next request of the same kind load the
            // larger batch.
            if (string.Equals(searchFlag, "users", StringComparison.CurrentCultureIgnoreCase))
            {
                ViewBag.HasUserLoaded = true;
                Session["hasUserLoaded"] = true;
                objType = "user";
            }

            if (string.Equals(searchFlag, "contacts", StringComparison.CurrentCultureIgnoreCase))
            {
                ViewBag.HasContactLoaded = true;
                Session["hasContactLoaded"] = true;
                objType = "contact";
            }

            var adObjectsModel = new AdObjectsModel();
            var isExchangeServer = Identity.IsExchangeServer;
            // The Exchange-object filter is offered only on an Exchange server and only for users,
            // contacts and groups.
            adObjectsModel.AdSearch.FilterByExchangeObjectVisible = false;
            if (isExchangeServer)
            {
                if (objType == "user" || objType == "contact" || objType == "group")
                {
                    adObjectsModel.AdSearch.FilterByExchangeObjectVisible = true;
                }

            }
            adObjectsModel.AdSearch.ObjectType = objType;
            ViewBag.IsMultiSelect = isMultiSelect;
            ViewBag.SelectedRecipientsAdresses = new List<ActiveDirectoryObjectsModel>();
            ViewBag.GroupName = groupName;
            // With no reply the view gets empty selections and a total of zero; with service
            // errors it renders without recipients.
            if (recipient == null)
            {
                ViewBag.SelectedRecipients = new List<string>();
                ViewBag.Recipients = new ActiveDirectoryObjectsModel { TotalCount = 0 };
                ViewBag.LetterFilter = searchModel.LetterFilter;
                return View("_DisplayListMembersRadio", adObjectsModel);
            }
            if (recipient.ErrorMessages.Any()) return View("_DisplayListMembersRadio", adObjectsModel);
            // Every returned object is listed as selected, identified by its Guid.
            ViewBag.SelectedRecipients = recipient.ListOfObjects.ListOfObjects.Select(r => new ActiveDirectoryObjectsModel { Guid = r.Guid }).ToList();
            ViewBag.Recipients = recipient.ListOfObjects;
            ViewBag.LetterFilter = searchModel.LetterFilter;

            return View("_DisplayListMembersRadio", adObjectsModel);
        }

        /// <summary>
        /// Opens the picker for choosing a manager: only users are offered, and RecipientDetails
        /// holds the first page of ten by name.
        /// </summary>
        [LayoutInjecter(Layouts.Browse)]
        public ActionResult GetManager(int organizationId, string formId, string containerId, string returnProperty, string objectType, bool forMembers = false, bool isMemberOf = false)
        {
            var input = new AdObjectsModel()
            {
                AdSearch = new AdObjectSearchModel
                {
                    FilterByExchangeObject = false,
                    ObjectTypeFilter = new List<string> { "user", }
                }
            };

            ViewBag.SelectedFormId = formId;
            ViewBag.SelectedContainerId = containerId;
            ViewBag.SelectedReturnProperty = returnProperty;
            ViewBag.RecipientDetails = _activeDirectoryServiceClient.GetListOfObjects(Identity.OrgId, organizationId,
                string.Format(Resources.Messages.OrganizationActiveDirectoryTrust), Identity.ADUserName, objectType, "", "", 1, 10, "Name", "ASC", string.Empty);
            input.AdSearch.IsFilterByExchangeObjectVisible = false;
            input.AdSearch.Scope = "";
            // "changeManager" shows the Exchange-object filter and turns it on for an Exchange
            // server.
            if (returnProperty == "changeManager")
            {
                input.AdSearch.IsFilterByExchangeObjectVisible = true;
                var isExchangeServer = Identity.IsExchangeServer;
                if (isExchangeServer)
                {
                    input.AdSearch.FilterByExchangeObject = true;
                }
            }
            input.AdSearch.OrganizationId = organizationId;
            input.OrganizationObjectsSelectListModel = _organizationServiceClient.GetSelectedModules(organizationId, ModuleHelper.GetModules());
            return PartialView("_MembersList", input);
        }

        /// <summary>
        /// Lists objects for the non-radio picker; only the "users" search uses the growing batch
        /// size, 1000 first and PagingLimit plus 1000 once the Session flag is set, and every
        /// search sorts by Name.
        /// </summary>
        [LayoutInjecter(Layouts.List)]
        public ActionResult ListMember(int organizationId, string objType, string objTypeToDisplay, string RecipientName = "", string searchFlag = "")
        {

            var searchModel = new AdObjectSearchModel { ObjectType = objType };

            int loadLimit;
            string sortValue;
            if (string.Equals(searchFlag, "users", StringComparison.CurrentCultureIgnoreCase))
            {
                var hasUserLoaded = Convert.ToBoolean(Session["hasUserLoaded"]);
                loadLimit = hasUserLoaded ? Convert.ToInt32(searchModel.PagingLimit) + 1000 : 1000;
                sortValue = "Name";
            }
            else
            {
                loadLimit = searchModel.PagingLimit;
                sortValue = "Name";
            }

            searchModel.FilterByExchangeObject = false;
            // Same index conversion as in ListMembersRadio: 0 to 9 become digits, 10 and above
            // lowercase letters.
            if (searchModel.LetterFilter.Length > 0)
            {
                var alphabetIndex = Convert.ToInt32(searchModel.LetterFilter);
                searchModel.LetterFilter = alphabetIndex < 10 ? ((char)(alphabetIndex + 48)).ToString() : ((char)(alphabetIndex + 87)).ToString();
            }

            if (searchModel.SortAsc.Length == 0)
            {
                searchModel.SortAsc = "asc";
            }

            searchModel.Scope = "";

            var recipient = _activeDirectoryServiceClient.GetListOfObjects(Identity.OrgId, organizationId, string.Format(Resources.Messages.OrganizationActiveDirectoryTrust), Identity.ADUserName, objType, searchModel.SearchKeyword, null, 1, loadLimit, sortValue, searchModel.SortAsc, searchModel.LetterFilter);

            ViewBag.OrganizationId = organizationId;

            ViewBag.ObjectType = objType;
            ViewBag.ObjectTypeToDisplay = objTypeToDisplay;

            // Both branches build the same model and view; the users branch also records in
            // ViewBag and Session that users have been loaded.
            if (!string.Equals(searchFlag, "users", StringComparison.CurrentCultureIgnoreCase))
            {
                var adObjectsModel = new AdObjectsModel();
                var isExchangeServer = Identity.IsExchangeServer;
                adObjectsModel.AdSearch.FilterByExchangeObjectVisible = false;
                if (isExchangeServer)
                {
                    if (objType == "user" || objType == "contact" || objType == "group")
                    {
                        adObjectsModel.AdSearch.FilterByExchangeObjectVisible = true;
                    }

                }
                adObjectsModel.AdSearch.ObjectType = objType;
                if (recipient == null) return View("_DisplayListMember", adObjectsModel);

                ViewBag.Recipients = recipient.ListOfObjects;
                ViewBag.LetterFilter = searchModel.LetterFilter;
                return View("_DisplayListMember", adObjectsModel);
            }
            else
            {
                ViewBag.HasUserLoaded = true;
                Session["hasUserLoaded"] = true;

                var adObjectsModel = new AdObjectsModel();
                var isExchangeServer = Identity.IsExchangeServer;
                adObjectsModel.AdSearch.FilterByExchangeObjectVisible = false;
                if (isExchangeServer)
                {
                    if (objType == "user" || objType == "contact" || objType == "group")
                    {
                        adObjectsModel.AdSearch.FilterByExchangeObjectVisible = true;
                    }

                }
                adObjectsModel.AdSearch.ObjectType = objType;

                if (recipient == null) return View("_DisplayListMember", adObjectsModel);

                ViewBag.Recipients = recipient.ListOfObjects;
                ViewBag.LetterFilter = searchModel.LetterFilter;
                return View("_DisplayListMember", adObjectsModel);
            }


        }

        /// <summary>
        /// Returns refreshed chart data as JSON. Quotas come from the signed-in organization, but
        /// the role comes from the organization passed as orgId, and the same role names as in
        /// GetStats pick the branch.
        /// </summary>
        public JsonResult RefreshStats(int orgId)
        {
            var quotaListResult = _organizationServiceClient.GetResourceQuotas(Identity.OrgId);
            var mailboxResources = new[] { "AdminCount", "Disabled", "Users", "Room", "Equipment", "Shared" };
            var ecpResources = new[] { "Users", "Room", "Equipment", "Shared" };

            var organizationRole = _organizationServiceClient.GetOrganizationById(orgId, Identity.OrgId);
            ViewBag.Role = organizationRole.Role;
            // ViewBag.Role is dynamic, so this String.Equals call is bound at run time.
            if ((String.Equals(ViewBag.Role, "ExchangeAdminCenterRole", StringComparison.OrdinalIgnoreCase)) && (quotaListResult.QuotaResources.Exists(element => ecpResources.Contains(element.Name))))
            {
                //calculating mailbox count
                var recipientTypeDetails = quotaListResult.QuotaResources.Where(ecpResource => ecpResources.Contains(ecpResource.Name) && ecpResource.TotalAllocation > 0);

                // Unlike GetStats, this branch also returns one ungrouped row per quota entry with
                // its name, Used and TotalAllocation.
                var resourceStatsModels = recipientTypeDetails.Select(a => new ResourceStatsModel
                {
                    Used = a.Used,
                    Name = a.Name,
                    TotalAllocation = a.TotalAllocation
                });

                var mailboxStats = recipientTypeDetails.GroupBy(a => a.Name); //group by Name

                var resourceStatsModel2 =
                   mailboxStats.Select(
                        a =>
                        new
                        {
                            RecipientStatsGroupBy =
                                mailboxStats.Select(
                                    BuildRefreshRecipientStats)
                        }).FirstOrDefault();

                // success is the number 1 in the two role branches and the boolean true in the
                // fallback, so a strict comparison on the client sees different values.
                return Json(new
                {
                    success = 1,
                    resourceStats = resourceStatsModels,
                    resourceStats2 = resourceStatsModel2!=null? resourceStatsModel2.RecipientStatsGroupBy.OrderByDescending(x => x.TotalAllocation): null
                }, JsonRequestBehavior.AllowGet);

            }

            if ((String.Equals(ViewBag.Role, "SystemCenterVmManagerRole", StringComparison.OrdinalIgnoreCase)) && (quotaListResult.QuotaResources.Exists(element => mailboxResources.Contains(element.Name))))
            {
                //calculating mailbox count
                var quotaListTotalUiCount =
                    quotaListResult.QuotaResources.Where(
                        mailboxResource =>
                            mailboxResources.Contains(mailboxResource.Name) && mailboxResource.TotalAllocation > 0);

                var quotaListResourceStatsModels =
                    quotaListTotalUiCount.Select(
                        a =>
                            new ResourceStatsModel
                            {
                                Available = a.Available,
                                Used = a.Used,
                                Name = Translate(a.Name),
                                SuperUsed = a.SuperUsed,
                                NormalUsed = a.NormalUsed,
                                WarningUsed = a.WarningUsed,
                                ProhibitUsed = a.ProhibitUsed
                            });

                // As in GetStats, rows are summed per resource name and ItemIndex is the name's
                // position in mailboxResources; SuperUsed is not summed here.
                var quotaListResourceGroup = quotaListTotalUiCount.GroupBy(a => a.Name); //group by Name

                //OU StatsModel List

                var ouStatsItem =
                    quotaListResourceGroup.Select(
                        x =>
                            new StatsModel
                            {
                                OuId = 0,
                                OuName = Generic.GetTypeDescription(typeof(QuotaResource), x.Key),
                                TotalAllocation = x.Sum(y => y.Used),
                                NormalUsed = x.Sum(y => y.NormalUsed),
                                WarningUsed = x.Sum(y => y.WarningUsed),
                                ProhibitUsed = x.Sum(y => y.ProhibitUsed),
                                ItemIndex = mailboxResources.ToList().IndexOf(x.Key)
                            });

                return Json(new
                {
                    success = 1,
                    resourceStats = quotaListResourceStatsModels,
                    ouStats = ouStatsItem.OrderByDescending(x => x.TotalAllocation)
                }, JsonRequestBehavior.AllowGet);

            }

            // The fallback asks for sub-OU stats over every QuotaResource description and returns
            // each quota with a positive allocation, its name passed through Translate.
            var subOusList = _organizationServiceClient.GetSubOus(Identity.OrgId, Generic.GetModuleTypeDescriptionList(typeof(QuotaResource)));
            var quotaList = quotaListResult.QuotaResources.Where(quotaResource => quotaResource.TotalAllocation > 0);
            var resourceList = quotaList.Select(quotaResource => new ResourceStatsModel
            {
                Available = quotaResource.Available,
                Used = quotaResource.Used,
                Name = Translate(quotaResource.Name),
                SuperUsed = quotaResource.SuperUsed,
                NormalUsed = quotaResource.NormalUsed,
                WarningUsed = quotaResource.WarningUsed,
                ProhibitUsed = quotaResource.ProhibitUsed
            });
            return Json(new
            {
                success = true,
                resourceStats = resourceList,
                ouStats = subOusList.Valid
            }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Returns the resource stats of the first valid sub-OU entry for one organization and
        /// role, keeping only resources with a positive allocation; total is always 0 and
        /// suborgExist always false.
        /// </summary>
        public JsonResult OrganizationSubOUList(int organizationId, string role)
        {
            var subOusList = _organizationServiceClient.GetSubOus(organizationId, new[] { role });
            const int total = 0;

            List<ResourceStatsModel> resourceList;
            // Needs a non-null Valid list holding at least one entry; when that first entry has no
            // ResourceStats the result is an empty list.
            if (subOusList.Valid != null && subOusList.Valid[0].ResourceStats != null)
            {
                var subousResult = subOusList.Valid[0].ResourceStats.Where(resourceItem => resourceItem.TotalAllocation > 0);

                resourceList = subousResult.Select(quotaResource => new ResourceStatsModel
                {
                    Available = quotaResource.Available,
                    Used = quotaResource.Used,
                    Name = Translate(quotaResource.Name),
                    SuperUsed = quotaResource.SuperUsed,
                    NormalUsed = quotaResource.NormalUsed,
                    WarningUsed = quotaResource.WarningUsed,
                    ProhibitUsed = quotaResource.ProhibitUsed
                }).ToList();
            }
            else
            {
                resourceList = new List<ResourceStatsModel>();
            }

            const bool suborgExist = false;
            return Json(new
            {
                success = true,
                resourceStats = resourceList,
                total,
                suborgExist
            }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// The same computation as BuildRecipientStats, used by RefreshStats: summed Used as
        /// TotalAllocation, summed Available, and per-kind totals taken only from entries whose
        /// name matches.
        /// </summary>
        private ResourceStatsModel BuildRefreshRecipientStats(IGrouping<string, QuotaResourceModel> a)
        {
            return new ResourceStatsModel
            {
                TotalAllocation = a.Sum(y => y.Used),
                Available = a.Sum(y => y.Available),
                Name = a.Key,
                Disabled = a.Where(z => z.Name == "Disabled").Sum(b => b.TotalAllocation),
                MailboxUsers = a.Where(z => z.Name == "Users").Sum(b => b.TotalAllocation),
                Groups = a.Where(z => z.Name == "Groups").Sum(b => b.TotalAllocation),
                AdminCount = a.Where(z => z.Name == "AdminCount").Sum(b => b.TotalAllocation),
                Contacts = a.Where(z => z.Name == "Shared").Sum(b => b.TotalAllocation),
            };
        }
        #endregion

        #region Suffixes
        /// <summary>
        /// Lists the suffixes of an organization in the partial, together with its id and name.
        /// </summary>
        public PartialViewResult OrganizationSuffixes(int organziationId, string organizationName, string ouPath)
        {
            var suffixes = _activeDirectoryServiceClient.GetOrganizationSuffixes(organziationId, Identity.OrgId, "");
            var adSuffixSearchModel = new OrganizationSuffixSearchModel
            {
                OrganizationId = organziationId,
                OrganizationName = organizationName,
                ADSuffixes = suffixes.ADSuffixes
            };
            return PartialView("~/Views/ActiveDirectory/_ListOrganizationSuffixes.cshtml", adSuffixSearchModel);
        }
        /// <summary>
        /// Opens the add-suffix form with an empty suffix list and the organization's id, name and
        /// OU path.
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult AddOrganizationSuffix(int organizationId, string organziationName, string ouPath)
        {
            var emptyList = new List<AyncComboboxDataOptionModel>();
            var input = new OrganizationSuffixSearchModel
            {
                OrganizationId = organizationId,
                OrganizationName = organziationName,
                OuPath = ouPath
            };
            ViewBag.SuffixList = emptyList;
            return View("AddEditOrganizationSuffixes", input);
        }

        [HttpPost]
        public ActionResult AddOrganizationSuffix(OrganizationSuffixSearchModel input)
        {
            // Saving needs a positive organization id and a non-empty suffix; anything else, or a
            // service error, answers Success false with no alert.
            if (input.OrganizationId > 0 && !string.IsNullOrEmpty(input.ADSuffix))
            {
                var suffixModel = Mapper.Map<OrganizationSuffixOperationModel>(input);
                var result = _activeDirectoryServiceClient.AddSuffix(suffixModel);
                if (result != null && !result.ErrorMessages.Any())
                {
                    var suffixMsg = Resources.Messages.OrganizationSuffixSaved;
                    SetMessageForDisplay(suffixMsg);
                    var viewBag = new DynamicViewBag();
                    viewBag.AddViewData("Success", true);
                    return Json(viewBag.Data);
                }
            }
            var dynamicViewBag = new DynamicViewBag();
            dynamicViewBag.AddViewData("Success", false);
            return Json(dynamicViewBag.Data);
        }

        /// <summary>
        /// Removes one suffix from the organization at the given OU path; a message is queued only
        /// on success, and the result is always empty.
        /// </summary>
        public ActionResult DeleteOrganizationSuffix(int organizationId, string suffix, string ouPath)
        {
            var suffixOperation = new OrganizationSuffixOperationModel
            {
                OrganizationId = organizationId,
                ADSuffix = suffix,
                OuPath = ouPath
            };

            var operation = _activeDirectoryServiceClient.DeleteSuffix(suffixOperation);

            if (operation != null && !operation.ErrorMessages.Any())
            {
                var suffixRemoved = Resources.Messages.OrganizationSuffixRemoved;
                SetMessageForDisplay(suffixRemoved);
            }
            return null;
        }
        #endregion
    }
}
