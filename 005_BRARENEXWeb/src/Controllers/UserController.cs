using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using BRARENEX.Common.Helpers;
using BRARENEX.Common.Logging;
using BRARENEX.Web.Common.Connector;
using BRARENEX.Web.Attributes.ActionFilter;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Common.ServiceClients;
using BRARENEX.Web.Converter.EntityToViewModelConversions;
using BRARENEX.Web.Models.Common;
using BRARENEX.Web.Models.CustomField;
using BRARENEX.Web.Models.Exchange;
using BRARENEX.Web.Models.Gateway;
using BRARENEX.Web.Models.Organizations;
using BRARENEX.Web.Models.Reports;
using BRARENEX.Web.Models.Setting;
using BRARENEX.Web.Models.User;
using BRARENEX.Web.Models.Security;
using BRARENEX.Web.Models.Shared;
using BRARENEX.Web.Models.MessageCenter;
using UserModel = BRARENEX.Web.Models.User.UserModel;
using BillingProfileModel = BRARENEX.Web.Models.User.BillingProfileModel;
using BillingProfileSearchModel = BRARENEX.Web.Models.User.BillingProfileSearchModel;
using CountryModel = BRARENEX.Web.Models.Setting.CountryModel;
using StateModel = BRARENEX.Web.Models.Setting.StateModel;

namespace BRARENEX.Web.Controllers
{
    public class UserController : BaseController
    {
        #region Declarations

        /// <summary>
        /// Each service client is a separate proxy kept for the life of this controller instance.
        /// Actions pick the client whose service owns the data, for example _orgObjectClient for
        /// staff members and directory group objects, and _orgServiceClient for organizations.
        /// </summary>
        private readonly UsersServiceClient _usersServiceClient;
        private readonly SettingsServiceClient _settingsServiceClient;
        private readonly ReportServiceClient _reportServiceClient;
        private readonly VmServiceClient _vmServiceClient;
        private readonly QueuedOperationServiceClient _queuedOperationServiceClient;
        private readonly CustomFieldServiceClient _customFieldsServiceClient;
        private readonly WebsitesServiceClient _websitesServiceClient;
        private readonly DatabaseServiceClient _DatabaseServiceClient;
        private readonly MailDomainServiceClient _maildomainServiceClient;
        private readonly UserRolesServiceClient _userRolesServiceClient;
        private readonly GatewayServiceClient _gatewayServiceClient;
        private readonly TicketsServiceClient _ticketsServiceClient;
        private readonly MessageCenterServiceClient _messageCenterServiceClient;
        private readonly ServersServiceClient _serversServiceClient;
        private readonly AmazonVmServiceClient _amazonVmServiceClient;
        private readonly AzureVmServiceClient _azureVmServiceClient;
        private readonly ConfigurationServiceClient _configurationServiceClient;
        private readonly SoldPlanServiceClient _soldServiceClient;
        private readonly PlanServiceClient _planServiceClient;
        private readonly OrganizationServiceClient _orgServiceClient;
        private readonly ActiveDirectoryServiceClient _orgObjectClient;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates every service client up front, although a single action uses only one or two of
        /// them. ASP.NET MVC's default controller factory builds a new controller for each request,
        /// so these clients are created again on every request.
        /// </summary>
        public UserController()
        {
            _usersServiceClient = new UsersServiceClient();
            _settingsServiceClient = new SettingsServiceClient();
            _reportServiceClient = new ReportServiceClient();
            _vmServiceClient = new VmServiceClient();
            _queuedOperationServiceClient = new QueuedOperationServiceClient();
            _customFieldsServiceClient = new CustomFieldServiceClient();
            _websitesServiceClient = new WebsitesServiceClient();
            _DatabaseServiceClient = new DatabaseServiceClient();
            _maildomainServiceClient = new MailDomainServiceClient();
            _userRolesServiceClient = new UserRolesServiceClient();
            _gatewayServiceClient = new GatewayServiceClient();
            _ticketsServiceClient = new TicketsServiceClient();
            _messageCenterServiceClient = new MessageCenterServiceClient();
            _serversServiceClient = new ServersServiceClient();
            _amazonVmServiceClient = new AmazonVmServiceClient();
            _azureVmServiceClient = new AzureVmServiceClient();
            _configurationServiceClient = new ConfigurationServiceClient();
            _soldServiceClient = new SoldPlanServiceClient();
            _planServiceClient = new PlanServiceClient();
            _orgServiceClient = new OrganizationServiceClient();
            _orgObjectClient = new ActiveDirectoryServiceClient();
        }
        #endregion        

        //
        // GET: /User/
        [LayoutInjecter(Layouts.List)]
        public ActionResult Index()
        {             
            // Starts from an empty search model. When an earlier search saved a user filter in the
            // session, its fields are copied in and IsSearchApplied is set, so the view opens with
            // that filter shown as active.
            var userModel = new UsersSearchModel();
            var reportData = new Dictionary<string, string>();
            if (UserManagementSession.GetUserManagement != null)
            {
                // StaffMembersIndex and EditUser copy the same filter fields, so a new filter
                // field must be added in all three places.
                userModel.IsSearchApplied = true;
                userModel.UserName = UserManagementSession.GetUserManagement.UserName;
                userModel.ResourceQuotaStatus = UserManagementSession.GetUserManagement.ResourceQuotaStatus;
                userModel.RegistrationDate = UserManagementSession.GetUserManagement.RegistrationDate;
                userModel.ExpirationDate = UserManagementSession.GetUserManagement.ExpirationDate;
                userModel.BillingContactName = UserManagementSession.GetUserManagement.BillingContactName;
                userModel.BillingContactEmail = UserManagementSession.GetUserManagement.BillingContactEmail;
                userModel.Status = UserManagementSession.GetUserManagement.Status;
                userModel.UserType = UserManagementSession.GetUserManagement.UserType;
                userModel.RoNo = UserManagementSession.GetUserManagement.RoNo;
                userModel.BillingLanguage = UserManagementSession.GetUserManagement.BillingLanguage;
                reportData = BuildApplyFilterString(userModel);
            }
            // Loads the custom field definitions for the signed-in user so the view can render
            // them. The request asks for page 1, no sorting, an empty filter clause and a PageSize
            // of -1. The CustomFieldClientModel results are converted to CustomFieldModel.
            userModel.CustomFields = GenericExtensions.ConvertTo<CustomFieldModel, CustomFieldClientModel>(_customFieldsServiceClient.BrowseCustomeFiledsWithClientClinet(new PagedDataModel()
            {
                SiDx = UserManagementSession.UserSecurityProfile.UserId,
                CurrentPage = 1,
                EnableSorting = false,
                FilterWhereClause = "",
                PageSize = -1,
                SortDirection = 0,
                SortExpression = null
            }).EntityList);

            return View(userModel);
        }

        /// <summary>
        /// Sets up the page exactly as Index does. ValidateRights checks the Users-AddSubadmins
        /// right before the body runs, with PermissionActions.Alert as the action it is given.
        /// </summary>
        [LayoutInjecter(Layouts.List)]
        [ValidateRights("Users-AddSubadmins", PermissionActions.Alert)]
        public ActionResult StaffMembersIndex()
        {
            var userModel = new UsersSearchModel();
            var reportData = new Dictionary<string, string>();
            if (UserManagementSession.GetUserManagement != null)
            {
                userModel.IsSearchApplied = true;
                userModel.UserName = UserManagementSession.GetUserManagement.UserName;
                userModel.ResourceQuotaStatus = UserManagementSession.GetUserManagement.ResourceQuotaStatus;
                userModel.RegistrationDate = UserManagementSession.GetUserManagement.RegistrationDate;
                userModel.ExpirationDate = UserManagementSession.GetUserManagement.ExpirationDate;
                userModel.BillingContactName = UserManagementSession.GetUserManagement.BillingContactName;
                userModel.BillingContactEmail = UserManagementSession.GetUserManagement.BillingContactEmail;
                userModel.Status = UserManagementSession.GetUserManagement.Status;
                userModel.UserType = UserManagementSession.GetUserManagement.UserType;
                userModel.RoNo = UserManagementSession.GetUserManagement.RoNo;
                userModel.BillingLanguage = UserManagementSession.GetUserManagement.BillingLanguage;
                reportData = BuildApplyFilterString(userModel);
            }
            // Uses the same custom field lookup as Index: page 1 for the signed-in user, unsorted,
            // an empty filter and a PageSize of -1.
            userModel.CustomFields = GenericExtensions.ConvertTo<CustomFieldModel, CustomFieldClientModel>(_customFieldsServiceClient.BrowseCustomeFiledsWithClientClinet(new PagedDataModel()
            {
                SiDx = UserManagementSession.UserSecurityProfile.UserId,
                CurrentPage = 1,
                EnableSorting = false,
                FilterWhereClause = "",
                PageSize = -1,
                SortDirection = 0,
                SortExpression = null
            }).EntityList);

            return View(userModel);
        }

        /// <summary>
        /// Returns the partial user grid that paging and sorting requests reload.
        /// </summary>
        public PartialViewResult ListUsers(UsersSearchModel user)
        {
            var userId = UserManagementSession.UserSecurityProfile.UserId;

            // Without a saved session filter, the page and sort fields come straight from the
            // posted model, together with the signed-in user's id. With a saved filter,
            // LoadSessionValue builds the paged request from the posted model and the session, so
            // the grid keeps applying that filter across pages.
            var pagedDataModel = UserManagementSession.GetUserManagement == null ? new PagedDataModel()
            {
                PageSize = user.PageSize,
                CurrentPage = user.CurrentPage,
                SortDirection = user.SortDirection,
                SortExpression = user.SortExpression,
                UserId = userId,

            } : LoadSessionValue(user);
            // Converts the service's CustomerModel entities to web UserModel objects. Only
            // EntityList is passed on, so this partial receives no total count.
            var alertShortListModel = GenericExtensions.ConvertTo
                <UserModel, BRARENEX.Servers.ServiceContracts.SecurityServiceReference.CustomerModel>(_usersServiceClient.GetUserBybasicsFilterClientModel(pagedDataModel).EntityList);


            return PartialView(alertShortListModel);

        }

        /// <summary>
        /// Renders a selectable user list. The query flags are stored in ViewData as "True" or
        /// "False" strings so the view can echo them back on later requests.
        /// </summary>
        [LayoutInjecter(Layouts.List)]
        public ActionResult ListUsersForSeletion(string searchParam = "",int pageNumber = 1, int pageSize = 0, bool directChild = false, bool forServerdedication = false, bool customersOnly = true)
        {
            ViewData["directChild"] = directChild.ToString();
            ViewData["forServerdedication"] = forServerdedication.ToString();
            ViewData["customersOnly"] = customersOnly.ToString();
            ViewButton = "permission=Accounts-Accounts-Users-Add" == null ? false : true;
            // Moves any alert that a previous action left in TempData into ViewData, then clears
            // it so the message appears only once.
            ViewData["Alert"] = TempData["Alert"];
            TempData["Alert"] = null;

            var userModel = new UsersSearchModel();
            var reportData = new Dictionary<string, string>();
            if (UserManagementSession.GetUserManagement != null)
            {
                // When a session filter exists, only IsSearchApplied is set here. Unlike Index,
                // the individual filter fields are not copied into the model.
                userModel.IsSearchApplied = true;
                reportData = BuildApplyFilterString(userModel);
            }

            // pageNumber always sets the page. pageSize overrides the model's page size only when
            // it is positive, so the default 0 keeps the model's own size. An empty searchParam
            // leaves CommonSearch untouched.
            userModel.CurrentPage = pageNumber;
            if (pageSize > 0)
            {
                userModel.PageSize = pageSize;
            }
            if (!String.IsNullOrEmpty(searchParam))
            {
                userModel.CommonSearch = searchParam;
            }

           

            // LoadUserSessionValue builds the paged request from the model, and customersOnly is
            // passed along with it.
            var pagedDataModel = LoadUserSessionValue(userModel, customersOnly);
            var endUserList = _usersServiceClient.GetUserBybasicsFilterClientModel(pagedDataModel);
            
            // Pairs the converted short models with the service's TotalCount so the view can build
            // its pager.
            var alertShortListModel = GenericExtensions.ConvertTo<UserShortModel, BRARENEX.Servers.ServiceContracts.SecurityServiceReference.CustomerShortModel>(endUserList.EntityList);

            var endUserModel = new UserSelectionModel
            {
                EntityList = alertShortListModel,
                TotalCount = endUserList.TotalCount
            };

            return View(endUserModel);
            
        }

       
        /// <summary>
        /// Shows the empty form for creating a user. When IsParentSubAdmin is true, the request
        /// goes to RestrictAccess before any model is built.
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        [ValidateRights("Users-AddUser", PermissionActions.Alert)]
        public ActionResult AddUser(string flag = "")
        {
            if (IsParentSubAdmin)
            {
                return RedirectToAction("RestrictAccess", "Error");
            }

            // Enable2Level supplies the two-level settings. They are copied onto a fresh
            // TwoLevelModel with both the edit and the clear controls visible.
            var tmodel = Enable2Level();
            var userModel = new UserModel();
            userModel.TwoLevelType = new TwoLevelModel();
            userModel.TwoLevelType.ShowEditLevel = true;
            userModel.TwoLevelType.ShowClearLevel = true;
            userModel.IsTwoFalevelAllow = tmodel.IsTwoFalevelAllow;
            userModel.TwoLevelType.UnlockedFor = tmodel.UnlockedFor;
            userModel.TwoLevelType.UnlocktForValue = tmodel.UnlocktForValue;
            userModel.TwoLevelType.SettingReference = tmodel.SettingReference;
            userModel.TwoLevelType.CreatedDate = tmodel.CreatedDate;
            userModel.TwoLevelType.UpdatedDate = tmodel.UpdatedDate;
            // IsAddUser travels with the form and tells SetUserDetail to treat the post as a
            // creation. That turns on the role check and the "User added" status message.
            userModel.IsAddUser = true;
           return View(userModel);
        }

        /// <summary>
        /// Loads the user edit page with the specifice "UserId"
        /// </summary>
        /// <returns>Edit Page for the specific UserId in UserDetail Model</returns>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult EditUser(int userId)
        {
            // Fetches the user through a single UserId key/value pair. ChangePassword,
            // ChangeOwnership, EnableDisableUser and the billing profile actions use the same
            // lookup pattern.
            var queryData = new List<KeyValuePair<string, string>>();            
            queryData.Add(new KeyValuePair<string, string>("UserId", userId.ToString()));

            var dataModel = new PagedDataModel();
            dataModel.Data = queryData;
            var details = _usersServiceClient.GetUserByUserIdFilterClientModel(dataModel);
            var tmodel = Enable2Level();
            // A default model carrying the two-level settings is built first, before it is known
            // whether the user exists.
            UserModel userModel = new UserModel();
            userModel.TwoLevelType = new TwoLevelModel();
            userModel.TwoLevelType.ShowEditLevel = true;
            userModel.TwoLevelType.ShowClearLevel = true;
            userModel.IsTwoFalevelAllow = tmodel.IsTwoFalevelAllow;
            userModel.TwoLevelType.UnlockedFor = tmodel.UnlockedFor;
            userModel.TwoLevelType.UnlocktForValue = tmodel.UnlocktForValue;
            userModel.TwoLevelType.SettingReference = tmodel.SettingReference;
            userModel.TwoLevelType.CreatedDate = tmodel.CreatedDate;
            userModel.TwoLevelType.UpdatedDate = tmodel.UpdatedDate;
            userModel.IsAddUser = false;
            if (details!=null)
            {
                // The converted service entity replaces the default model, so only the two-level
                // settings set again below reach the edit form.
                var detailsEntity = GenericExtensions.ConvertTo<UserModel, BRARENEX.Servers.ServiceContracts.SecurityServiceReference.CustomerModel>(details);

                userModel = detailsEntity;
                userModel.TwoLevelType = new TwoLevelModel();
                userModel.TwoLevelType.ShowEditLevel = true;
                userModel.TwoLevelType.ShowClearLevel = true;
                userModel.IsTwoFalevelAllow = tmodel.IsTwoFalevelAllow;
                // The owner's sold plan must resolve. If the lookup throws or returns null, the
                // editor is sent to RestrictAccess instead of the form.
                try
                {
                    userModel.SoldPlanId = getSoldPlanOfOwner(userModel.OwnerId);
                }
                catch(Exception )
                {
                    return RedirectToAction("RestrictAccess", "Error");
                }
                if (userModel.SoldPlanId == null)
                {
                    return RedirectToAction("RestrictAccess", "Error");
                }
                // UserId is restored from the route value after the conversion, and
                // ConfirmPassword is cleared so the form starts without a confirmation value.
                userModel.UserId = userId;
                userModel.ConfirmPassword = null;
                ViewBag.SelectedProfile = userModel.BillingLanguage;
                ViewButton = "permission=Accounts-Accounts-Users-Add" == null ? false : true;
                // Moves the back-button flag from TempData into ViewData once, clearing it so it
                // does not carry over to a later request.
                ViewData["ViewBackButton"] = TempData["ViewBackButton"];
                TempData["ViewBackButton"] = null;
                // ViewBag.AutoUserNameFlag gets the raw setting text when it parses as true, and
                // the string "False" otherwise. A setting that is neither "True" nor "False" makes
                // Convert.ToBoolean throw.
                if (ConfigurationManager.AppSettings["AutoUserNameFlag"] != null && Convert.ToBoolean(ConfigurationManager.AppSettings["AutoUserNameFlag"]) == true)
                {
                    ViewBag.AutoUserNameFlag = ConfigurationManager.AppSettings["AutoUserNameFlag"];
                }
                else
                {
                    ViewBag.AutoUserNameFlag = "False";
                }
                // CreditAssignFlag defaults to false and is overridden only when the app setting
                // is present.
                ViewBag.CreditAssignFlag = false;
                if (ConfigurationManager.AppSettings["CreditAssignFlag"] != null)
                {
                    ViewBag.CreditAssignFlag = Convert.ToBoolean(ConfigurationManager.AppSettings["CreditAssignFlag"]);
                }
                #region Get Countries and states
                try
                {
                    // Fills the country dropdown from GetCountries, keeping only id and name. The
                    // state list starts as null and changes only if the Spain check below returns
                    // true.
                    userModel.countrylist = GetCountries().entityList.Select(x => new CountryModel() { CountryId = x.CountryId, CountryName = x.CountryName }).ToList();
                    userModel.statelist = null;

                    // InitRequestCheck("US") runs on a long-running task, so it proceeds while the
                    // state lookup below is prepared and executed. Its boolean result is collected
                    // later by reading tsk.Result.
                    var tsk = Task<bool>.Factory.StartNew(() => _settingsServiceClient.InitRequestCheck("US"), TaskCreationOptions.LongRunning);

                    Task<DataResponseModel<GetCountryModel>> tskC = null;
                    if (userModel.CountryId == null)
                    {

                        tskC = Task<DataResponseModel<GetCountryModel>>.Factory.StartNew(() => GetCountries(), TaskCreationOptions.LongRunning);
                    }
                    
                    // The state lookup filters by ISO code, with paging off and PageSize 0. The
                    // Spanish lookup reuses this same object and changes only the filter clause.
                    var pagedDataModel = new PagedDataModel();
                    pagedDataModel.FilterWhereClause = "IsoCode2 = 'US'";
                    pagedDataModel.PageSize = 0;
                    pagedDataModel.CurrentPage = 1;
                    pagedDataModel.SortDirection = 0;
                    pagedDataModel.SortExpression = null;
                    pagedDataModel.EnablePaging = false;

                    // Restores the saved search filter onto the edit model, the same way Index
                    // does.
                    if (UserManagementSession.GetUserManagement != null)
                    {
                        userModel.IsSearchApplied = true;
                        userModel.UserName = UserManagementSession.GetUserManagement.UserName;
                        userModel.ResourceQuotaStatus = UserManagementSession.GetUserManagement.ResourceQuotaStatus;
                        userModel.RegistrationDate = UserManagementSession.GetUserManagement.RegistrationDate;
                        userModel.ExpirationDate = UserManagementSession.GetUserManagement.ExpirationDate;
                        userModel.BillingContactName = UserManagementSession.GetUserManagement.BillingContactName;
                        userModel.BillingContactEmail = UserManagementSession.GetUserManagement.BillingContactEmail;
                        userModel.Status = UserManagementSession.GetUserManagement.Status;
                        userModel.UserType = UserManagementSession.GetUserManagement.UserType;
                        userModel.RoNo = UserManagementSession.GetUserManagement.RoNo;
                        userModel.BillingLanguage = UserManagementSession.GetUserManagement.BillingLanguage;
                    }

                    var states = _settingsServiceClient.BrowseStates(pagedDataModel);                          

                    // Reading Result blocks until InitRequestCheck finishes. If the task failed,
                    // its exception surfaces here and lands in the catch below. Only a true result
                    // loads the Spanish states: they go to ViewData["StatesSpainList"], and the
                    // model gets an empty state list.
                    if (tsk.Result)
                    {
                        pagedDataModel.FilterWhereClause = "IsoCode2 = 'ES'";
                        var spainStates = _settingsServiceClient.BrowseSpainStates(pagedDataModel);
                        if (spainStates != null)
                        {
                            userModel.statelist = new List<StateModel>();
                            ViewData["StatesSpainList"] = GenericExtensions.ConvertTo<StateModel, BRARENEX.Servers.ServiceContracts.SettingsServiceReference.StateModel>(spainStates.EntityList);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while loading the lookups is logged, and the user is sent to
                    // Error404.
                    Logger.Error("Loading User Detail Page for editing: Error occured for Spain States loading when user edit page is called:" + ex);
                    return RedirectToAction("Error404", "Error");
                }
                #endregion
                // The edit reuses the AddUser view. IsAddUser stays false, which tells the view
                // and SetUserDetail that this is an update.
                return View("AddUser", userModel);
            }
            // A user id that the service does not return leads to Error404.
            if (details == null)
            {
                return RedirectToAction("Error404", "Error");
            }
            return View("AddUser", userModel);
        }

        /// <summary>
        /// Setting the user detail entered in the page after adding/editing
        /// </summary>
        /// <param name="user">UserModel containing the user detail</param>
        /// <returns>User Index page once the user is successfully edited</returns>
        [LayoutInjecter(Layouts.Detail)]
        [HttpPost]
        
        public ActionResult SetUserDetail(UserModel user)
        {
            // Handles both creation and update posted from the AddUser view. Each failed check
            // re-renders that view, and the method redirects only after the service accepts the
            // change. Checks run in a fixed order: country chosen, state chosen, model state,
            // sub-admin permission, phone numbers, role, mandatory parameters, host e-mail domain,
            // then the service call. AutoUserNameFlag is set first because every early return
            // renders the AddUser view.
            if (ConfigurationManager.AppSettings["AutoUserNameFlag"] != null && Convert.ToBoolean(ConfigurationManager.AppSettings["AutoUserNameFlag"]) == true)
            {
                ViewBag.AutoUserNameFlag = ConfigurationManager.AppSettings["AutoUserNameFlag"];
            }
            else
            {
                ViewBag.AutoUserNameFlag = "False";
            }

            ViewButton = "permission=Accounts-Accounts-Users-Add" == null ? false : true;
            //Validate DropDown fields
            if (user != null && user.CountryId == null)
            {
                // With no country chosen, the country, US state and Spanish state lists are
                // rebuilt and the form is returned as posted.
                var countries = GetCountries();
                if (countries != null)
                {
                    user.countrylist = GetCountries().entityList.Select(x => new CountryModel() { CountryId = x.CountryId, CountryName = x.CountryName }).ToList();
                    user.statelist = null;

                    // This InitRequestCheck task is started but never awaited. Unlike in EditUser,
                    // its result does not decide whether the Spanish states are loaded.
                    Task<bool>.Factory.StartNew(() => _settingsServiceClient.InitRequestCheck("US"), TaskCreationOptions.LongRunning);

                    var pagedDataModel = new PagedDataModel();
                    pagedDataModel.FilterWhereClause = "IsoCode2 = 'US'";
                    pagedDataModel.PageSize = 0;
                    pagedDataModel.CurrentPage = 1;
                    pagedDataModel.SortDirection = 0;
                    pagedDataModel.SortExpression = null;
                    pagedDataModel.EnablePaging = false;
                    var states = _settingsServiceClient.BrowseStates(pagedDataModel);
                    if (states != null)
                    {
                        user.statelist = GenericExtensions.ConvertTo<StateModel, BRARENEX.Servers.ServiceContracts.SettingsServiceReference.StateModel>(states.EntityList);
                    }


                    //for Spanish only...
                    pagedDataModel.FilterWhereClause = "IsoCode2 = 'ES'";
                    var spainStates = _settingsServiceClient.BrowseSpainStates(pagedDataModel);
                    if (spainStates != null)
                    {
                        ViewData["StatesSpainList"] = GenericExtensions.ConvertTo<StateModel, BRARENEX.Servers.ServiceContracts.SettingsServiceReference.StateModel>(spainStates.EntityList);
                    }

                }
                return View("AddUser", user);
            }
            if (TempData["editModel"] != null)
            {
                var editModel = (UserModel)TempData["editModel"];
            }
            // If the form had a state list but posted an empty StateId, StateId is reset to null
            // and the form is returned.
            if (user.statelist != null)
            {
                if (user.StateId != null && user.StateId.Equals(""))
                {
                    user.StateId = null;
                    return View("AddUser", user);
                }
            }           


            // Everything below runs only when model binding and the data annotations passed.
            // Otherwise the form is returned at the end of the method.
            if (ModelState.IsValid)
            {
                // Members of the SubAdministrators role may save users only when the
                // CustomerGenerationActive app setting is true. A missing setting converts to
                // false and also redirects to RestrictAccess.
                if (User.IsInRole("SubAdministrators"))
                {
                    Boolean customerGenerationActive = Convert.ToBoolean(ConfigurationManager.AppSettings["CustomerGenerationActive"]);
                    if (!customerGenerationActive)
                    {
                        return RedirectToAction("RestrictAccess", "Error");
                    }
                }

                // paramList names the customer parameters that ParamValidation must treat as
                // mandatory. Only the keys matter; every value is an empty string. The password
                // rule always applies. Leased users add business name and address fields, and
                // other users add billing name, e-mail type and gender.
                var paramList = new List<KeyValuePair<int, string>>();
                paramList.Add(new KeyValuePair<int, string>((int)EnumCustomerParameters.PasswordMandatoryForProfileCustomer, ""));
                if (user.IsLeasedUser)
                {
                    paramList.Add(new KeyValuePair<int, string>((int)EnumCustomerParameters.BusinessNameMandatory, ""));
                    paramList.Add(new KeyValuePair<int, string>((int)EnumCustomerParameters.AddressMandatory, ""));
                    paramList.Add(new KeyValuePair<int, string>((int)EnumCustomerParameters.Zip5Mandatory, ""));
                    paramList.Add(new KeyValuePair<int, string>((int)EnumCustomerParameters.CountryMandatory, ""));
                    paramList.Add(new KeyValuePair<int, string>((int)EnumCustomerParameters.StateMandatory, ""));
                    paramList.Add(new KeyValuePair<int, string>((int)EnumCustomerParameters.CityMandatory, ""));
                }
                else
                {
                    paramList.Add(new KeyValuePair<int, string>((int)EnumCustomerParameters.BillingFirstNameMandatory, ""));
                    paramList.Add(new KeyValuePair<int, string>((int)EnumCustomerParameters.BillingLastNameMandatory, ""));     
                    paramList.Add(new KeyValuePair<int, string>((int)EnumCustomerParameters.EnterEmailTypeSelectionMandatory, ""));
                    paramList.Add(new KeyValuePair<int, string>((int)EnumCustomerParameters.GenderSelectionMandatory, ""));

                    // On the short billing form with "same as contact" ticked, the contact fields
                    // are copied into the billing fields before validation, so the billing checks
                    // see filled values. The billing country is taken from OriginalCountryId.
                    if (user.IsBillingAddressSame && !user.IsFullModel)
                    {
                        user.BillingFirstName = user.FirstName;
                        user.BillingLastName = user.LastName;
                        user.BillingAddress = user.Address;
                        user.BillingZipCode = user.ZipCode;
                        user.BillingFaxNumber = user.FaxNumber;
                        user.BillingCountryId = user.OriginalCountryId;
                        user.BillingEmail = user.Email;
                        user.BillingStateProvince = user.StateProvince;
                        user.BillingCity = user.City;

                    }
                }

                // hasParameter defaults to true. When TempData still holds a country chosen
                // earlier, that country's HasMandatoryParameter decides instead, and a null state
                // or city becomes an empty string.
                bool hasParameter = true;
                if (TempData["UserCountry"] != null) {
                    var countryEntity = (CountryModel)TempData["UserCountry"];
                    if (user.StateProvince == null)
                    {
                        user.StateProvince = "";
                    }
                    if (user.City == null)
                    {
                        user.City = "";
                    }
                    hasParameter = countryEntity.HasMandatoryParameter;
                }

                // Validates the landline against the configured telephone types with type "TEL".
                // An ErrorCode of 1 and a false Value both produce the TelNumber_Mandatory message
                // followed by the validator's own text, and the form is returned.
                ParamValidation.TelTypeStatus telTypeStatus = ParamValidation.Validate_TelnumberType(_configurationServiceClient, user.TelNumber, user.puid, "TEL");
                if (telTypeStatus.ErrorCode == 1)
                {
                    var resultTelTypeError = GetErrorMessage((int)ModelDataValidation.TelNumberType_Mandatory);
                    ModelState.AddModelError("TelNumber", resultTelTypeError.ErrorMessages + ' ' + telTypeStatus.ErrorMessage);
                    return View("AddUser", user);
                }
                else if (!telTypeStatus.Value) 
                {
                    var resultTelTypeError = GetErrorMessage((int)ModelDataValidation.TelNumberType_Mandatory);
                    ModelState.AddModelError("TelNumber", resultTelTypeError.ErrorMessages + ' ' + telTypeStatus.ErrorMessage);
                    return View("AddUser", user);
                }


                // The mobile number goes through the same check with type "CELL" and reports its
                // error under MobileNumber.
                ParamValidation.TelTypeStatus MbTelTypeStatus = ParamValidation.Validate_TelnumberType(_configurationServiceClient, user.MobileNumber, user.puid, "CELL");
                if (MbTelTypeStatus.ErrorCode == 1)
                {
                    var resultTelTypeError = GetErrorMessage((int)ModelDataValidation.MblTelNumberType_Mandatory);
                    ModelState.AddModelError("MobileNumber", resultTelTypeError.ErrorMessages + ' ' + MbTelTypeStatus.ErrorMessage);
                    return View("AddUser", user);
                }
                else if (!MbTelTypeStatus.Value) 
                {
                    var resultTelTypeError = GetErrorMessage((int)ModelDataValidation.MblTelNumberType_Mandatory);
                    ModelState.AddModelError("MobileNumber", resultTelTypeError.ErrorMessages + ' '+ MbTelTypeStatus.ErrorMessage);
                    return View("AddUser", user);
                }

                // Only new users must have a role. A RoleAssignedId of "0" counts as no role.
                if (user.IsAddUser && user.RoleAssignedId == "0")
                {
                    var error = GetErrorMessage((int)Errors.RoleAssigned);
                    ModelState.AddModelError("RoleAssignedId", error.ErrorMessages);
                    return View("AddUser", user);
                }
                // Checks the mandatory parameters collected above against the directory form of
                // the user, passing hasParameter and the region key.
                var validationResult = ParamValidation.ValidateCustomerParamater(user.ConvertToDirectoryModel(), paramList, hasParameter,RegionKey());
                if (!validationResult.Value)
                {
                    // The headline message depends on the account kind: LeasedUserMandatory for
                    // leased users, EndUserMandatory for others. The validator's ResultValue is
                    // translated for the signed-in user and appended.
                    int errorResult = 0;
                    if (user.IsLeasedUser)
                    {
                        errorResult = (int)ModelDataValidation.LeasedUserMandatory;
                    }
                    else
                    {
                        errorResult = (int)ModelDataValidation.EndUserMandatory;
                    }

                    var locTelError = _configurationServiceClient.GetTranslatedText(validationResult.ResultValue,
                        UserManagementSession.UserSecurityProfile.UserId);

                    var error = GetErrorMessage(errorResult);

                    // For API callers, the two parts are joined with '|' under the APIResults key
                    // so they can be split apart. For browser posts, they are joined with a space
                    // under OtherMessage.
                    if (user.IsCallFromAPI == true)
                    {
                        ModelState.AddModelError("APIResults", error.ErrorMessages + '|' + locTelError);     
                    }
                    else
                    {
                        ModelState.AddModelError("OtherMessage", error.ErrorMessages + ' ' + locTelError);     
                    }
                                             
                    return View("AddUser", user);
                }
                // When phone or e-mail authorization is chosen for future billing, the contact and
                // billing phone or e-mail become the security and secondary billing values.
                if (user.futureBillingSetting.IsAuthPhone)
                {
                    user.futureBillingSetting.SecurityPhone = user.Telephone;
                    user.futureBillingSetting.SecondaryBillingPhone = user.BillingTelephone;
                }
                if (user.futureBillingSetting.IsAuthEmail)
                {
                    user.futureBillingSetting.SecurityEmail = user.Email;
                    user.futureBillingSetting.SecondaryBillingEmail = user.BillingEmail;
                }
                user.UserId = Convert.ToInt32(ViewData["ownerId"]);

                // ThridLevelpassword normally mirrors Password. When credentials are to be
                // e-mailed, it takes password3Level instead, and an update posted without a
                // password falls back to userpwd for Password.
                user.ThridLevelpassword = user.Password;
                if(user.IsSendCredentialEmail==true)
                {
                    user.ThridLevelpassword = user.password3Level;
                    if ((user.Password == null && user.IsAddUser == false))
                    {
                        user.Password = user.userpwd;
                       
                    }
                    
                }
                // An e-mail address on the portal's own Host domain is refused by redisplaying the
                // form. No model error is added for it.
                if (user.Email.Contains("@" + Host))
                {
                    return View("AddUser", user);
                }
                // ConvertToUserDirectoryModel also takes Host, and UpdateUser serves both the add
                // and the update cases.
                var dataModel = user.ConvertToUserDirectoryModel(Host);        

                UserCreatedDirectoryModel mailboxCreationResult = _usersServiceClient.UpdateUser(dataModel);
                // An ErrorCode of -1 is logged at debug level with the service text and ends at
                // RestrictAccess.
                if (mailboxCreationResult.ErrorCode == -1)
                {
                    ModelState.AddModelError("OtherMessage", mailboxCreationResult.Value);
                    ViewButton = "permission=Accounts-Accounts-Users-Add" == null ? false : true;

                    //Log the status as reported for diagnosticdata.
                    Logger.Debug(mailboxCreationResult.Value);
                    return RedirectToAction("RestrictAccess", "Error");
                }
                // Positive codes are business errors. For QuotaLimitReached, LType holds a
                // ResourceQuotaExceptionModel whose ErrorType picks the message: a UserName error
                // replaces it with the service's ErrorText, ResourceQuotaExceeded appends that
                // text after a space, and other types keep the catalog message. Without a detail
                // or a message, the request goes to RestrictAccess.
                if (mailboxCreationResult.ErrorCode > 0)
                {
                    if (mailboxCreationResult.ErrorCode == (int)ModelDataValidation.QuotaLimitReached)
                    {
                        ResourceQuotaExceptionModel errorInner = (ResourceQuotaExceptionModel)mailboxCreationResult.LType;
                        if (errorInner != null)
                        {
                            var result = GetErrorMessage(errorInner.ErrorType);
                            if (result != null)
                            {
                                switch (result.ExceptionErrorCode)
                                {
                                    case (int)ErrorNumber.UserName:
                                        result.ErrorMessages = errorInner.ErrorText;
                                        break;
                                    case (int)ErrorNumber.ResourceQuotaExceeded:
                                        result.ErrorMessages += " " + errorInner.ErrorText;
                                        break;

                                }
                                    
                                ModelState.AddModelError("OtherMessage", result.ErrorMessages);

                                return View("AddUser", user);
                            }
                        }
                        return RedirectToAction("RestrictAccess", "Error");
                    }
                    else 
                    {
                        // For any other positive code on an update, a user name already in use or
                        // a failed authorization ends at RestrictAccess after logging. On an add,
                        // a failed authorization is shown as the staff user limit message. Every
                        // other code shows its own catalog message on the form.
                        int errorCode = mailboxCreationResult.ErrorCode;
                        if (user.IsAddUser == false && (errorCode == (int)ModelDataValidation.UsernameAlreadyInUse ||
                                                         errorCode == (int)ModelDataValidation.AuthorizationAccessFailed))
                        {
                            //Log the status as reported for diagnosticdata.
                            Logger.Debug("Code 111: " + mailboxCreationResult.Value);
                            return RedirectToAction("RestrictAccess", "Error");
                            
                        }
                        else if(user.IsAddUser && errorCode == (int)ModelDataValidation.AuthorizationAccessFailed)
                        {
                            ModelState.AddModelError("OtherMessage", GetErrorMessage((int)ErrorNumber.StaffUserLimitExceeded).ErrorMessages);
                            return View("AddUser", user);
                        }
                        else
                        {
                            var result = GetErrorMessage(errorCode);
                            ModelState.AddModelError("OtherMessage", result.ErrorMessages);
                            return View("AddUser", user);
                        }
                    }
                }

                // The status text travels in TempData to whichever page the redirect below opens.
                TempData["UserDetailMessageStatus"] = user.IsAddUser ? "User added successfully." : "User updated successfully.";
                ViewButton = "permission=Accounts-Accounts-Users-Add" == null ? false : true;
                 
                // Session["loadPreviousPageFlag"] must already be set here, because it is read
                // with ToString. The value "usertempview" refreshes the cached user item and
                // returns to that user's dashboard. Any other value returns to the user list.
                switch (Session["loadPreviousPageFlag"].ToString().Trim().ToLower())
                {
                    case "usertempview":
                       
                        UserManagementSession.GetUserItem.UserId = user.UserId;
                        UserManagementSession.GetUserItem.UserName = user.UserName;
                        UserManagementSession.GetUserItem.FirstName = user.FirstName;
                        UserManagementSession.GetUserItem.LastName = user.LastName;

                        return RedirectToAction("UserDashboard", "User", new { userId = user.UserId });                    
                }

                return RedirectToAction("Index", "User");
                
                
            }
            return View("AddUser", user);
        }

        /// <summary>
        /// Display data for the user profile page
        /// </summary>        
        /// <param name="userId">UserId number</param>
        /// <returns>User Profile Data</returns>
        [LayoutInjecter(Layouts.Detail)]
        [HttpGet]
        public ActionResult GetUserProfile(int userId)
        {
            // ViewData holds the id for the view whether or not a profile is found. A found
            // profile is converted and also gets the id set on it.
            ViewData["UserId"] = userId;
            var queryData = new List<KeyValuePair<string, string>>();            
            queryData.Add(new KeyValuePair<string, string>("UserId", userId.ToString()));

            var dataModel = new PagedDataModel();
            dataModel.Data = queryData;
            var details = _usersServiceClient.GetUserProfileById(dataModel);
            UserProfileModel userProfileModel = new UserProfileModel();
            if (details!=null)
            {
                var detailsEntity = GenericExtensions.ConvertTo<UserProfileModel, BRARENEX.Servers.ServiceContracts.SecurityServiceReference.CustomerProfileModel>(details);
                userProfileModel = detailsEntity;
                userProfileModel.UserId = userId;
            }
            return View(userProfileModel);
        }

        /// <summary>
        /// called from the ajax on click of the USER INFO dialog 
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <returns>Ajax call response</returns>
        [LayoutInjecter(Layouts.Detail)]
        [HttpGet]
        public ActionResult UserProfileTab(int userId)
        {
            // The id goes into TempData, for the next request, and into ViewData, for this partial
            // view.
            TempData["UserId"] = userId;
            ViewData["UserId"] = userId;
            var queryData = new List<KeyValuePair<string, string>>();            
            queryData.Add(new KeyValuePair<string, string>("UserId", userId.ToString()));

            var dataModel = new PagedDataModel();
            dataModel.Data = queryData;
            var user = _usersServiceClient.GetUserInfoTabById(dataModel);
            dataModel.CurrentPage = 1;
            // Fields are copied one by one into the tab model. A missing user yields an empty
            // model rather than an error.
            UserDashBoardTabModel userDashBoardTabModel = new UserDashBoardTabModel();
            if (user!=null)
            {
                userDashBoardTabModel.UserName = user.UserName;
                userDashBoardTabModel.FirstName = user.FirstName;
                userDashBoardTabModel.LastName = user.LastName;
                userDashBoardTabModel.Email = user.Email;
                userDashBoardTabModel.Company = user.Company;
                userDashBoardTabModel.CountryId = user.CountryId;
                userDashBoardTabModel.City = user.City;
                userDashBoardTabModel.StateProvince = user.StateProvince;
                userDashBoardTabModel.IsActive = user.IsActive;
                userDashBoardTabModel.Telephone = user.Telephone;
                userDashBoardTabModel.Address = user.Address;
                userDashBoardTabModel.ZipCode = user.ZipCode;
                userDashBoardTabModel.FaxNumber = user.FaxNumber;
                userDashBoardTabModel.Mobile = user.Mobile;
                userDashBoardTabModel.ActivationDate = user.ActivationDate;
                userDashBoardTabModel.CreationDate = user.CreationDate;
            }
            return PartialView(userDashBoardTabModel);
        }
        
        /// <summary>
        /// Update the User Info page
        /// </summary>
        /// <param name="userProfileModel">Preferences model values</param>       
        /// <returns>Ajax call response</returns>
        [HttpPost]
        
        public ActionResult SetUserProfile(UserProfileModel userProfileModel)
        {
            // Saves the profile through its directory model. An ErrorCode of -1 redirects to
            // RestrictAccess, a positive code redisplays the partial with the catalog message, and
            // success returns to the user list.
            userProfileModel.CurrentPage = 1;
            var setName = _usersServiceClient.UpdateUserProfile(userProfileModel.ConvertToUserProfileModelDirectoryModel());            

            if (setName.ErrorCode == -1)
            {
                return RedirectToAction("RestrictAccess", "Error");
            }
            if (setName.ErrorCode > 0)
            {
                var result = GetErrorMessage(setName.ErrorCode);
                ModelState.AddModelError("OtherMessage", result.ErrorMessages);
                return PartialView(userProfileModel);
            }   
            return RedirectToAction("Index");
        }

        /// <summary>
        /// Change Password page called on the onclick
        /// </summary>
        /// <returns>Change Password page view</returns>
        [LayoutInjecter(Layouts.Detail)]
        [HttpGet]
        public ActionResult ChangePassword(int userId)
        {
            // Only the id, user name, first name and last name are copied from the service entity.
            // Both password fields stay null, so no password reaches the page.
            var queryData = new List<KeyValuePair<string, string>>();

            queryData.Add(new KeyValuePair<string, string>("UserId", userId.ToString()));

            var dataModel = new PagedDataModel();
            dataModel.Data = queryData;
            var details = _usersServiceClient.GetUserByUserIdFilterClientModel(dataModel);
            UserModel userModel = new UserModel();
            if (details != null)
            {
                var detailsEntity = GenericExtensions.ConvertTo<UserModel, BRARENEX.Servers.ServiceContracts.SecurityServiceReference.CustomerModel>(details);

                userModel.UserId = userId;
                userModel.UserName = detailsEntity.UserName;
                userModel.FirstName = detailsEntity.FirstName;
                userModel.LastName = detailsEntity.LastName;

                userModel.Password = null;
                userModel.ConfirmPassword = null;

            }

            // The user id is also kept in TempData under UserManagemenUserId for the following
            // request.
            TempData["UserManagemenUserId"] = userId;
            return View(userModel);
        }

        /// <summary>
        /// Setting the new password to the given user id..
        /// </summary>
        /// <param name="model">UserId and Password fields only used</param>        
        /// <returns>Ok or Error</returns>
        [HttpPost]
        public ActionResult ChangePassword([Bind(Include = "UserId,UserName,Password,ConfirmPassword")] UserModel model)
        {
            // Bind limits binding to UserId, UserName, Password and ConfirmPassword, so any other
            // posted field stays at its default. Success returns to the user's dashboard, and a
            // positive code redisplays the form with its message.
            if (ModelState.IsValid)
            {
                var setName = _usersServiceClient.ChangeUserPassword(model.ConvertToDirectoryModel());

                if (setName.ErrorCode == -1)
                {
                    return RedirectToAction("RestrictAccess", "Error");
                }
                if (setName.ErrorCode > 0)
                {
                    var result = GetErrorMessage(setName.ErrorCode);
                    ModelState.AddModelError("OtherMessage", result.ErrorMessages);
                    return View(model);
                }
                return RedirectToAction("UserDashboard", new { userId = model.UserId });
            }
            else
            {
                return View(model);
            }
        }

        [HttpPost]
        public ActionResult EditUserDetail(UserModel model)
        {
            // Every outcome, including validation and service errors, redirects to the user's
            // dashboard. A missing Password is checked before a missing ConfirmPassword. An
            // exception anywhere renders the UserDashboard view instead.
            try
            {
                if (model.Password==null || model.ConfirmPassword == null)
                {
                    if (model.Password == null)
                    {
                        var error = GetErrorMessage((int)Errors.Password);
                        ModelState.AddModelError("Password", error.ErrorMessages);
                        return RedirectToAction("UserDashboard", new { userId = model.UserId});
                    }
                    if (model.ConfirmPassword == null)
                    {
                        var error = GetErrorMessage((int)Errors.ConfirmPassword);
                        ModelState.AddModelError("ConfirmPassword", error.ErrorMessages);
                        return RedirectToAction("UserDashboard", new { userId = model.UserId });
                    }
                }               
                var resultdata = _usersServiceClient.ChangeUserPassword(model.ConvertToDirectoryModel());
                if (resultdata.ErrorCode == -1)
                {
                    return RedirectToAction("RestrictAccess", "Error");
                }
                if (resultdata.ErrorCode > 0)
                {
                    var result = GetErrorMessage(resultdata.ErrorCode);
                    ModelState.AddModelError("OtherMessage", result.ErrorMessages);
                    return RedirectToAction("UserDashboard", new { userId = model.UserId });
                }
                return RedirectToAction("UserDashboard", new { userId = model.UserId });
            }
            catch 
            {
                return View("UserDashboard");
            }
        }
        #region ChnageOwnership
        [LayoutInjecter(Layouts.Detail)]
        [HttpGet]
        public ActionResult ChangeOwnership()
        {
            // The form is filled for the signed-in user taken from the session, not for a user
            // from the route.
            var sessionUserid = UserManagementSession.UserSecurityProfile.UserId;
            var queryData = new List<KeyValuePair<string, string>>();            
            queryData.Add(new KeyValuePair<string, string>("UserId", sessionUserid.ToString()));

            var dataModel = new PagedDataModel();
            dataModel.Data = queryData;
            var details = _usersServiceClient.GetUserByUserIdFilterClientModel(dataModel);
            UserModel userModel = new UserModel();
            if (details != null)
            {
                var detailsEntity = GenericExtensions.ConvertTo<UserModel, BRARENEX.Servers.ServiceContracts.SecurityServiceReference.CustomerModel>(details);

                userModel.UserId = sessionUserid;
                userModel.UserName = detailsEntity.UserName;
                userModel.FirstName = detailsEntity.FirstName;
                userModel.LastName = detailsEntity.LastName;
            }
            return View(userModel);
        }

       [HttpPost]
        public ActionResult ChangeOwnership([Bind(Include = "OwnerId,UserName")] ChangeOwnershipModel model)
        {
          // Bind accepts only OwnerId and UserName from the post. The signed-in user's id is read
          // here for the failure path below.
          var sessionUserid = UserManagementSession.UserSecurityProfile.UserId;
          if (ModelState.IsValid)
            {
                var setName = _usersServiceClient.ChangeOwnershipInformation(model.ConvertToDirectoryModel());

             

                if (setName.ErrorCode == -1)
                {
                    return RedirectToAction("RestrictAccess", "Error");
                }
                if (setName.ErrorCode > 0)
                {
                    var result = GetErrorMessage(setName.ErrorCode);
                    ModelState.AddModelError("OtherMessage", result.ErrorMessages);
                    // The failure message is matched as exact text. For the failed-ownership text,
                    // the signed-in user's details are reloaded and shown in place of the posted
                    // model. Any other failure redisplays the posted model with its message.
                    if (result.ErrorMessages.Equals("Ownership change to the provided parent id failed."))
                    {
                        var error = GetErrorMessage((int)Errors.FaildOwnership);

                        var queryData = new List<KeyValuePair<string, string>>();

                        queryData.Add(new KeyValuePair<string, string>("UserId", sessionUserid.ToString()));

                        var dataModel = new PagedDataModel();
                        dataModel.Data = queryData;
                        var details = _usersServiceClient.GetUserByUserIdFilterClientModel(dataModel);
                        UserModel userModel = GenericExtensions.ConvertTo<UserModel, BRARENEX.Servers.ServiceContracts.SecurityServiceReference.CustomerModel>(details);

                        return View(userModel);
                     
                    }
                    return View(model);
                }
                return RedirectToAction("UserDashboard", new { userId = model.UserId });
               
            }
            else
            {
                return View(model);
            }
        }
        #endregion
        #region Action functions

        /// <summary>
        /// Change the user password
        /// </summary>
        /// <returns>Successful or Error</returns>
        [HttpPost]
        
        public JsonResult ChangeUserPassword(int userId,
                                            string newPassword)
        {
            // success only reports that the call did not throw. A returned error code is passed
            // back inside data for the client to inspect, and any exception yields success false
            // with data "error".
            try
            {
                var resultdata = _usersServiceClient.ChangeUserPassword(new UserModel()
                {
                    UserId = userId,
                    Password = newPassword                    
                }.ConvertToDirectoryModel());

                var result = new { success = true, data = resultdata };
                return Json(result, JsonRequestBehavior.AllowGet);
            }
            catch
            {
                var result = new { success = false, data = "error" };
                return Json(result, JsonRequestBehavior.AllowGet);
            }
        }
        #endregion

        /// <summary>
        /// Check if the given username exist in the system or not
        /// </summary>
        /// <param name="model">Containing the username for which to search for</param>
        /// <returns>True/False if the username found</returns>
         [OutputCache(NoStore=true, Duration=0, VaryByParam="None")]
        
        public JsonResult IsUserNameAvailable([Bind(Include = "UserName")] UserModel model)
        {
            try
            {

                // Returns JSON: success true with the service result when the name is well formed
                // and not taken, otherwise success false with a message. Each stage has its own
                // try block, so the message tells which stage failed.
                UserCreatedDirectoryModel userNameAvailableDm = new UserCreatedDirectoryModel();

                // The invalid-characters text is fetched first because it is used both for the
                // format error and for the already-taken case.
                var userNameError = Translation.GetLatestTranslatedText(_configurationServiceClient, RegionKey(), (int)ModelDataValidation.LoginUserName_InvalidCharacters,
                         model.UserId);
                // A name needs 4 to 255 characters: a letter or digit first, then letters, digits,
                // '-', '.', '?' or '*', with no two of those four symbols next to each other
                // anywhere. For example, "ab.c1" passes, while "ab..c", "abc" (too short) and
                // ".abc" fail. A null UserName makes IsMatch throw and ends in the outer
                // connection message.
                if (!(new Regex(@"^(?!.*[-.?*][-.?*]+)[a-zA-Z0-9][a-zA-Z0-9-.?*]{3,254}$")).IsMatch(model.UserName))
                {
                    var error2 = new { success = false, errormessage = userNameError };
                    return Json(error2, JsonRequestBehavior.AllowGet);
                }
                try
                {
                    userNameAvailableDm = _usersServiceClient.IsUserNameAvailable(model.ConvertToDirectoryModel());
                }
                catch (Exception errorSendingResults)
                {
                    var error3 = new { success = false, errormessage = "There was some error from the server while transfering results" };
                    return Json(error3, JsonRequestBehavior.AllowGet);
                }
                try
                {

                    if (userNameAvailableDm.Exist)
                    {
                        var error = new { success = false, errormessage = userNameError };
                        return Json(error, JsonRequestBehavior.AllowGet);
                    }
                    else
                    {
                        var result = new { success = true, data = userNameAvailableDm };
                        return Json(result, JsonRequestBehavior.AllowGet);
                    }
                }
                catch (Exception errorSendin)
                {
                    var error3 = new { success = false, errormessage = "There was some error from the server while sending results" };
                    return Json(error3, JsonRequestBehavior.AllowGet);
                }
            }
            catch(Exception ex)
            {
                var error = new { success = false, errormessage = "Sorry some issue with the connection with Service"};
                return Json(error, JsonRequestBehavior.AllowGet);
            }
        }
        public ActionResult AdvancedDeleteUser(int userId)
        {
            ViewButton = "permission=Accounts-Accounts-Users-Delete" == null ? false : true;
            // The service deletes by a CustomerId key. Only an ErrorCode of -1 stops the flow;
            // every other result continues to the success message.
            var listOfModelsToBind = new List<KeyValuePair<string, string>>();
            listOfModelsToBind.Add(new KeyValuePair<string, string>("CustomerId", userId.ToString()));
            var mailBoxResult = _usersServiceClient.DeleteUserByUserId(new PagedDataModel()
            {
                Data = listOfModelsToBind
            });
            if (mailBoxResult.ErrorCode == -1)
            {
                //Log the status as reported for diagnosticdata.
                Logger.Debug(mailBoxResult.Value);
                return RedirectToAction("RestrictAccess", "Error");
            }

            // The message is placed in ViewData and then copied to TempData, where it survives the
            // redirect.
            ViewData["DeleteStatus"] = "User successfully deleted";
            TempData["UserDetailMessageStatus"] = ViewData["DeleteStatus"];
            // A session flag of "usertempview" returns to UsersCreditCard; any other value returns
            // to the user list.
            switch (Session["loadPreviousPageFlag"].ToString().Trim().ToLower())
            {
                case "usertempview":
                    return RedirectToAction("UsersCreditCard");

            }

            return RedirectToAction("Index");
        }

        public ActionResult DeleteUser(int userId)
        {
            ViewButton = "permission=Accounts-Accounts-Users-Delete" == null ? false : true;

            var listOfModelsToBind = new List<KeyValuePair<string, string>>();
            listOfModelsToBind.Add(new KeyValuePair<string, string>("CustomerId", userId.ToString()));

            var mailBoxResult = _usersServiceClient.DeleteUserByUserId(new PagedDataModel()
            {
                Data = listOfModelsToBind
            });
            if (mailBoxResult.ErrorCode == -1)
            {
                //Log the status as reported for diagnosticdata.
                Logger.Debug(mailBoxResult.Value);
                return RedirectToAction("RestrictAccess", "Error");
            }

            ViewData["DeleteStatus"] = "User successfully deleted";
            TempData["UserDetailMessageStatus"] = ViewData["DeleteStatus"];

            // A GoToPage entry in TempData takes precedence and returns to UsersCreditCard before
            // the session flag is checked.
            var extractGoToPage = TempData["GoToPage"];
            if (extractGoToPage!= null)
            {
                return RedirectToAction("UsersCreditCard","User");
            }
            switch (Session["loadPreviousPageFlag"].ToString().Trim().ToLower())
            {
                case "usertempview":
                    return RedirectToAction("UsersCreditCard","User");
                  
            }
            return RedirectToAction("Index");
        }

        /// <summary>
        /// Advanced user Delete
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult AdvancedDelete(int userId)
        {
            ViewData["UserId"] = userId;
            var model = new UserModel();
           
            // Loads the user's consumed resources. The result is converted to a UserModel, and its
            // TotalSize is copied into TotalMail for the confirmation page.
            var user = _usersServiceClient.GetConsumedResource(new PagedDataModel()
            {
                Data = new List<KeyValuePair<string, string>>() { new KeyValuePair<string, string>("UserId", userId.ToString(CultureInfo.InvariantCulture)) }
            });
            if (user != null)
            {
                var entity = user as ResourceModel;
                model = entity.ConvertTo<UserModel, BRARENEX.Servers.ServiceContracts.SecurityServiceReference.CustomerModel>();
                model.TotalMail = entity.TotalSize;
            }
            return View(model);
        }

        #region getConsumedResource
        public PartialViewResult GetConsumedResource(int userId,string resourceType)
        {
            // A null or empty resource type defaults to the MailQuota name. Usage comes from the
            // sold plan report, and a negative ErrorCode gives an empty ResourceModel instead of
            // converting LType.
            if (resourceType == null || resourceType == "")
            {
                resourceType = ResourceType.MailQuota.ToString();
            }
            var usageData = _reportServiceClient.GetSoldPlanConsumedResource(new PagedDataModel()
            {
                Data = new List<KeyValuePair<string, string>>()
                {
                    new KeyValuePair<string, string>("UserId", userId.ToString(CultureInfo.InvariantCulture)),
                    new KeyValuePair<string, string>("ResourceName", resourceType)
                }
            });          

            ResourceModel resource = usageData.ErrorCode < 0 ? new ResourceModel() : usageData.LType.ConvertTo<ResourceModel ,BRARENEX.Servers.ServiceContracts.ReportServiceReference.ResourceModel>();

            return PartialView(resource);
        }
        #endregion
        /// <summary>The user's page that the changes of a user return to: its details.</summary>
        public ActionResult UserDashboard(int userId)
        {
            return RedirectToAction("GetDetails", new { userId });
        }

        #region Enable Disable user
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult EnableDisableUser(int userId, int isDisabled)
        {
            var queryData = new List<KeyValuePair<string, string>>();            
            queryData.Add(new KeyValuePair<string, string>("UserId", userId.ToString()));

            var dataModel = new PagedDataModel();
            dataModel.Data = queryData;
            // The user's current disabled state is read so the confirmation model can carry it as
            // IsDisableUser.
            var details = _usersServiceClient.GetUserByUserIdFilterClientModel(dataModel);
            var detailsEntity = GenericExtensions.ConvertTo<UserModel, BRARENEX.Servers.ServiceContracts.SecurityServiceReference.CustomerModel>(details); 

            UserModel userModel = new UserModel();
            // The signed-in user cannot target their own account. For their own id, the model
            // keeps its defaults and carries no user id.
            if (userId != UserManagementSession.UserSecurityProfile.UserId)
            {
                userModel.UserId = userId;
                userModel.isDisable = isDisabled;
                userModel.IsDisableUser = detailsEntity.IsDisableUser;
            }

            ViewButton = "permission=Accounts-Accounts-Users-Edit" == null ? false : true;
            // The referring page's path and query are kept in ViewData["Page"].
            @ViewData["Page"] = System.Web.HttpContext.Current.Request.UrlReferrer.PathAndQuery.ToString();
            // isDisabled 0 shows the translated DisableMessage and 1 shows EnableMessage. Any
            // other value leaves UserText unset.
            switch (isDisabled)
            {
                case 0:
                    ViewData["UserText"] = Translation.GetTranslatedText(_configurationServiceClient, "DisableMessage");//"Do you really want to disable the user";
                    break;
                case 1:
                    ViewData["UserText"] = Translation.GetTranslatedText(_configurationServiceClient, "EnableMessage");//"Do you really want to enable the user";
                    break;
            }
            return View(userModel);
        }

        public ActionResult EnDisableUser(int userId, int isDisabled, string disableUser = "")
        {
            UserModel userModel = new UserModel();
            // Without a disableUser value, the self check applies and the model stays empty for
            // the signed-in user's own id. With a value, the id, the flag and DisableUser are
            // always sent. ChangeActiveStatus then applies the change, and the user's dashboard is
            // shown.
            if ((disableUser == "") || (disableUser == null))
            {
                if (userId != UserManagementSession.UserSecurityProfile.UserId)
                {
                    userModel.UserId = userId;
                    userModel.isDisable = isDisabled;
                }
            }
            else
            {
                userModel.UserId = userId;
                userModel.isDisable = isDisabled;
                userModel.DisableUser = disableUser;
            }

            var result = _usersServiceClient.ChangeActiveStatus(userModel.ConvertToDirectoryModel());
           
            if (result.ErrorCode == -1)
            {
                //Log the status as reported for diagnosticdata.
                Logger.Debug(result.Value);
                return RedirectToAction("RestrictAccess", "Error");
            }

            return RedirectToAction("UserDashboard", "User", new { userId = userModel.UserId});
        }
        #endregion Enable Disable user

        #region AutoLogin
        public ActionResult AutoLogin(int userId)
        {
            // Asks the queued operation service for an auto-login value for the user. A null
            // response or an ErrorCode of -1 ends at RestrictAccess.
            var tempVariable = _queuedOperationServiceClient.AutoLogin(new PagedDataModel()
            {
                Data = new List<KeyValuePair<string, string>>() { new KeyValuePair<string, string>("UserId", userId.ToString(CultureInfo.InvariantCulture)) }
            });
           
            if (tempVariable == null)
            {
                return RedirectToAction("RestrictAccess", "Error");
            }
            if (tempVariable.ErrorCode == -1)
            {
                return RedirectToAction("RestrictAccess", "Error");
            }

            // Double quotes are stripped from the returned value before it is placed in ViewData,
            // and the browser is redirected to Redirect/ShowAutologinResults.
            ViewData["data"] = tempVariable.Value.Replace("\"", "");
            return RedirectToAction("ShowAutologinResults", "Redirect");
        }
        #endregion

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult AddBillingProfile(int userId, string flag)
        {
            var userModel = new UserModel();
            // The region sets the preselected profile option: "Europe" gives 4, and any other
            // region gives 1.
            var regionValue = RegionKey();
            if (regionValue == "Europe")
            { userModel.SelectedProfileOption = 4; }
            else { userModel.SelectedProfileOption = 1; }
            ViewData["UserId"] = userId;
            ViewButton = "permission=Accounts-Accounts-Users-AddBillingProfile" == null ? false : true;
            ViewBag.Flag = flag;
            // The current organization id travels in the model, so SetBillingProfile can write it
            // back to the session profile.
            userModel.CurrentOrgId = UserManagementSession.UserSecurityProfile.CurrentOrganizationId;
            ViewData["SimilarAddress"] = GetErrorMessage((int)Errors.AddressMatch).ErrorMessages;

            var queryData = new List<KeyValuePair<string, string>>();            
            queryData.Add(new KeyValuePair<string, string>("UserId", userId.ToString()));

            var dataModel = new PagedDataModel();
            dataModel.Data = queryData;
            // The owner's name, e-mail, fax and address become the new profile's defaults. The
            // name is the first and last name joined by a space.
            var userResult = _usersServiceClient.GetUserByUserIdFilterClientModel(dataModel);
            var userEntity = GenericExtensions.ConvertTo<UserModel, BRARENEX.Servers.ServiceContracts.SecurityServiceReference.CustomerModel>(userResult);
            
            userModel.BillingCustomerName = userEntity.FirstName + " " + userEntity.LastName;
            userModel.City = userEntity.City;
            userModel.Email = userEntity.Email;
            userModel.FaxNumber = userEntity.FaxNumber;
            userModel.StateProvince = userEntity.StateProvince;
            userModel.Address = userEntity.Address;
            userModel.ZipCode = userEntity.ZipCode;
            // BillingProfileType decides IsFullModel, which selects between the full and the short
            // billing form.
            userModel.IsFullModel = BillingProfileType();
            
            #region Get Countries and states
            // Loads countries and US and Spanish states the same way SetUserDetail does. Any
            // failure goes to Error404.
            try
            {
                userModel.countrylist = GetCountries().entityList.Select(x => new CountryModel() { CountryId = x.CountryId, CountryName = x.CountryName }).ToList();
                userModel.statelist = null;

                Task<bool>.Factory.StartNew(() => _settingsServiceClient.InitRequestCheck("US"), TaskCreationOptions.LongRunning);

                var pagedDataModel = new PagedDataModel();
                pagedDataModel.FilterWhereClause = "IsoCode2 = 'US'";
                pagedDataModel.PageSize = 0;
                pagedDataModel.CurrentPage = 1;
                pagedDataModel.SortDirection = 0;
                pagedDataModel.SortExpression = null;
                pagedDataModel.EnablePaging = false;
                var states = _settingsServiceClient.BrowseStates(pagedDataModel);
                if (states != null)
                {
                    userModel.statelist = GenericExtensions.ConvertTo<StateModel, BRARENEX.Servers.ServiceContracts.SettingsServiceReference.StateModel>(states.EntityList);
                }


                //for Spanish only...
                pagedDataModel.FilterWhereClause = "IsoCode2 = 'ES'";
                var spainStates = _settingsServiceClient.BrowseSpainStates(pagedDataModel);
                if (spainStates != null)
                {
                    ViewData["StatesSpainList"] = GenericExtensions.ConvertTo<StateModel, BRARENEX.Servers.ServiceContracts.SettingsServiceReference.StateModel>(spainStates.EntityList);
                }

            }
            catch (Exception)
            {
                return RedirectToAction("Error404", "Error");
            }
            #endregion
            return View(userModel);
        }

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult EditBillingProfile(int userId, int billingProfileId)
        {
            ViewData["UserId"] = userId;
            var regionValue = RegionKey();
            ViewButton = "permission=Accounts-Accounts-Users-AddBillingProfile" == null ? false : true;
            var billingProfileDetails = new BillingProfileModel();
            var userModel = new UserModel();
            userModel.CurrentOrgId = UserManagementSession.UserSecurityProfile.CurrentOrganizationId;
            var queryData = new List<KeyValuePair<string, string>>();            
            queryData.Add(new KeyValuePair<string, string>("UserId", userId.ToString()));
            queryData.Add(new KeyValuePair<string, string>("BillingProfileId", billingProfileId.ToString()));
            var dataModel = new PagedDataModel();
            dataModel.Data = queryData;
            // Fetches the profile by both the user id and the profile id.
            var billingProfileResult = _usersServiceClient.GetBillingProfileById(dataModel);
            var billingProfileEntityDetail = GenericExtensions.ConvertTo<BillingProfileModel, BRARENEX.Servers.ServiceContracts.SecurityServiceReference.BillingProfileModel>(billingProfileResult);
            
            // Literal "null" text is replaced in these strings. In Email each occurrence becomes a
            // space, and in the telephone, mobile and fax fields it is removed, so a TelNumber of
            // "null" becomes an empty value.
            billingProfileEntityDetail.Email = billingProfileEntityDetail.Email.Replace("null", " ");
            // A fresh model takes only the listed fields. IsFullModel is recomputed here rather
            // than taken from the service.
            billingProfileDetails = new BillingProfileModel() {
                BillingProfileId = billingProfileEntityDetail.BillingProfileId,
                BillingCustomerName = billingProfileEntityDetail.BillingCustomerName,
                IsActive = billingProfileEntityDetail.IsActive,
                Address = billingProfileEntityDetail.Address,
                ZipCode = billingProfileEntityDetail.ZipCode,
                City = billingProfileEntityDetail.City,
                StateProvince = billingProfileEntityDetail.StateProvince,
                CountryId = billingProfileEntityDetail.CountryId,
                TelNumber = billingProfileEntityDetail.TelNumber.Replace("null", ""),
                MobileNumber = billingProfileEntityDetail.MobileNumber.Replace("null", ""),
                FaxNumber = billingProfileEntityDetail.FaxNumber.Replace("null", ""),
                Email = billingProfileEntityDetail.Email,
                IsDefault = billingProfileEntityDetail.IsDefault,
                IsFullModel = BillingProfileType()

            };

            #region Get Countries and states
            try
            {
                // The lookups go into the profile's own dropdown properties, and the page reuses
                // the AddBillingProfile view.
                billingProfileDetails.CountryIdDropLookup = GetCountries().entityList.Select(x => new CountryModel() { CountryId = x.CountryId, CountryName = x.CountryName }).ToList();
                billingProfileDetails.StateProvinceDropLookup = null;

                Task<bool>.Factory.StartNew(() => _settingsServiceClient.InitRequestCheck("US"), TaskCreationOptions.LongRunning);

                var pagedDataModel = new PagedDataModel();
                pagedDataModel.FilterWhereClause = "IsoCode2 = 'US'";
                pagedDataModel.PageSize = 0;
                pagedDataModel.CurrentPage = 1;
                pagedDataModel.SortDirection = 0;
                pagedDataModel.SortExpression = null;
                pagedDataModel.EnablePaging = false;
                var states = _settingsServiceClient.BrowseStates(pagedDataModel);
                if (states != null)
                {
                    billingProfileDetails.StateProvinceDropLookup = GenericExtensions.ConvertTo<StateModel, BRARENEX.Servers.ServiceContracts.SecurityServiceReference.StateModel>(states.EntityList);
                }


                //for Spanish only...
                pagedDataModel.FilterWhereClause = "IsoCode2 = 'ES'";
                var spainStates = _settingsServiceClient.BrowseSpainStates(pagedDataModel);
                if (spainStates != null)
                {
                    ViewData["StatesSpainList"] = GenericExtensions.ConvertTo<StateModel, BRARENEX.Servers.ServiceContracts.SecurityServiceReference.StateModel>(spainStates.EntityList);
                }

            }
            catch (Exception)
            {
                return RedirectToAction("Error404", "Error");
            }
            #endregion

            return View("AddBillingProfile", billingProfileDetails);
        }

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult HostBillingProfile()
        {
            // Always redirects to RestrictAccess.
            return RedirectToAction("RestrictAccess", "Error");
        }

        [HttpPost]        
        public ActionResult SetBillingProfile(BillingProfileModel model)
        {
            // Saves a new or edited billing profile. The owning user is loaded first because the
            // phone checks need that user's PUID.
            var regionValue = RegionKey();
            ViewData["UserModel"] = null;
            ViewData["UserId"] = model.ReferenceUserId;
            ViewButton = "permission=Accounts-Accounts-Users-AddBillingProfile" == null ? false : true;

            var queryData = new List<KeyValuePair<string, string>>();            
            queryData.Add(new KeyValuePair<string, string>("UserId", model.ReferenceUserId.ToString()));

            var dataModel = new PagedDataModel();
            dataModel.Data = queryData;
            var userResult = _usersServiceClient.GetUserByUserIdFilterClientModel(dataModel);
            var userEntity = GenericExtensions.ConvertTo<UserModel, BRARENEX.Servers.ServiceContracts.SecurityServiceReference.CustomerModel>(userResult);

            

            // Each literal "null" in the posted e-mail becomes a space before any check runs.
            model.Email = model.Email.Replace("null", " ");     
            // When the session flag is "addbillingprofiletempview", RewriteBillingProfile handles
            // the post. A non-null result is returned as is; otherwise the success message is set
            // and the credit card list is shown. This path skips the checks below.
            if (Session["loadPreviousPageFlag"].ToString().Trim().ToLower() == "addbillingprofiletempview")
            {
                var result = RewriteBillingProfile(model, userEntity);
                if (result != null)
                {
                    return result;
                }
                TempData["UserDetailMessageStatus"] = model.IsAddRequest ? "Billing Profile added successfully" : "Billing Profile updated successfully";
                return RedirectToAction("UsersCreditCard");
            }
            // On the normal path RewriteBillingProfile also runs first, and only a null result
            // lets the checks and the save continue.
            var result1 = RewriteBillingProfile(model, userEntity);
            if (result1 != null)
            {
                return result1;
            }
            // Billing first name, last name and e-mail type are mandatory. hasParameter comes from
            // a country saved in TempData["SelecedCountryModel"], as in SetUserDetail.
            var paramList = new List<KeyValuePair<int, string>>();
            paramList.Add(new KeyValuePair<int, string>((int)EnumCustomerParameters.BillingFirstNameMandatory, ""));
            paramList.Add(new KeyValuePair<int, string>((int)EnumCustomerParameters.BillingLastNameMandatory, ""));
            paramList.Add(new KeyValuePair<int, string>((int)EnumCustomerParameters.EnterEmailTypeSelectionMandatory, ""));
            bool hasParameter = true;
            if (TempData["SelecedCountryModel"] != null) {
                var countryEntity = (CountryModel)TempData["SelecedCountryModel"];
                if (model.StateProvince == null)
                {
                    model.StateProvince = "";
                }
                if (model.City == null)
                {
                    model.City = "";
                }
                hasParameter = countryEntity.HasMandatoryParameter;
            }
            // The telephone and mobile checks mirror SetUserDetail but use the owner's PUID. Each
            // failure re-renders AddBillingProfile with the model converted through the customer
            // service BillingProfileModel.
            ParamValidation.TelTypeStatus telTypeStatus = ParamValidation.Validate_TelnumberType(_configurationServiceClient, model.TelNumber, userEntity.PUID, "TEL");
            if (telTypeStatus.ErrorCode == 1)
            {
                var resultTelTypeError = GetErrorMessage((int)ModelDataValidation.TelNumberType_Mandatory);
                ModelState.AddModelError("TelNumber", resultTelTypeError.ErrorMessages + ' ' + telTypeStatus.ErrorMessage);
                return View("AddBillingProfile", GenericExtensions.ConvertTo<BillingProfileModel, BRARENEX.Servers.ServiceContracts.CustomerServiceReference.BillingProfileModel>(model));
            }
            else if (!telTypeStatus.Value) 
            {
                var resultTelTypeError = GetErrorMessage((int)ModelDataValidation.TelNumberType_Mandatory);
                ModelState.AddModelError("TelNumber", resultTelTypeError.ErrorMessages + ' ' + telTypeStatus.ErrorMessage);
                return View("AddBillingProfile", GenericExtensions.ConvertTo<BillingProfileModel, BRARENEX.Servers.ServiceContracts.CustomerServiceReference.BillingProfileModel>(model));
            }

            ParamValidation.TelTypeStatus MbTelTypeStatus = ParamValidation.Validate_TelnumberType(_configurationServiceClient, model.MobileNumber, userEntity.PUID, "CELL");
            if (MbTelTypeStatus.ErrorCode == 1)
            {
                var resultTelTypeError = GetErrorMessage((int)ModelDataValidation.MblTelNumberType_Mandatory);
                ModelState.AddModelError("MobileNumber", resultTelTypeError.ErrorMessages + ' ' + MbTelTypeStatus.ErrorMessage);
                return View("AddBillingProfile", GenericExtensions.ConvertTo<BillingProfileModel, BRARENEX.Servers.ServiceContracts.CustomerServiceReference.BillingProfileModel>(model));
            }
            else if (!MbTelTypeStatus.Value) 
            {
                var resultTelTypeError = GetErrorMessage((int)ModelDataValidation.MblTelNumberType_Mandatory);
                ModelState.AddModelError("MobileNumber", resultTelTypeError.ErrorMessages + ' ' + MbTelTypeStatus.ErrorMessage);
                return View("AddBillingProfile", GenericExtensions.ConvertTo<BillingProfileModel, BRARENEX.Servers.ServiceContracts.CustomerServiceReference.BillingProfileModel>(model));
            }
            // A failed mandatory-parameter check shows the BillingMandatory message followed by
            // the translated validator text.
            var result2 = ParamValidation.ValidateCustomerParamater(model.ConvertToDirectoryModel(), paramList, hasParameter,RegionKey());
            if (!result2.Value)
            {
                var locTelError = _configurationServiceClient.GetTranslatedText(result2.ResultValue,
                    UserManagementSession.UserSecurityProfile.UserId);
                var error = GetErrorMessage((int)ModelDataValidation.BillingMandatory);
                ModelState.AddModelError("OtherMessage",
                    error.ErrorMessages + ' ' + locTelError);
                return View("AddBillingProfile", GenericExtensions.ConvertTo<BillingProfileModel, BRARENEX.Servers.ServiceContracts.CustomerServiceReference.BillingProfileModel>(model));
            }
            // ConvertToDirectoryModel(true, RegionKey()) builds the save request. An ErrorCode of
            // -1 goes to RestrictAccess, and a positive code goes back to the form with its
            // message.
            var resultdata = _usersServiceClient.SetBillingProfileDetail(model.ConvertToDirectoryModel(true,RegionKey()));
            if (resultdata.ErrorCode == -1)
            {
                return RedirectToAction("RestrictAccess", "Error");
            }
            if (resultdata.ErrorCode > 0)
            {
                var result = GetErrorMessage(resultdata.ErrorCode);
                ModelState.AddModelError("OtherMessage", result.ErrorMessages);
                return View("AddBillingProfile", GenericExtensions.ConvertTo<BillingProfileModel, BRARENEX.Servers.ServiceContracts.CustomerServiceReference.BillingProfileModel>(model));
            }
            // After saving, the session's current organization is set from the model, which
            // AddBillingProfile and EditBillingProfile filled from the session. The profile list
            // then opens for the owning user.
            UserManagementSession.UserSecurityProfile.CurrentOrganizationId = (int)model.CurrentOrgId;
            TempData["UserDetailMessageStatus"] = model.IsAddRequest ? "Billing Profile added successfully" : "Billing Profile updated successfully";
            return RedirectToAction("BillingProfiles", new { userId = model.ReferenceUserId });
        }

        public ActionResult SetAsDefault(int billingProfileId)
        {
            var queryData = new List<KeyValuePair<string, string>>();            
            queryData.Add(new KeyValuePair<string, string>("BillingProfileId", billingProfileId.ToString()));
            var dataModel = new PagedDataModel();
            dataModel.Data = queryData;
            // Marks the profile as the default. An ErrorCode of -1 ends at RestrictAccess; any
            // other result returns to BillingProfiles.
            var result = _usersServiceClient.MarkAsDefaultBillingProfile(dataModel);
            if (result.ErrorCode == -1)
            {
                return RedirectToAction("RestrictAccess", "Error");
            }

            return RedirectToAction("BillingProfiles");
        }

        public ActionResult ActivateDeactivateBillingProfile(int billingProfileId, bool isEnabled)
        {
            var queryData = new List<KeyValuePair<string, string>>();            
            queryData.Add(new KeyValuePair<string, string>("BillingProfileId", billingProfileId.ToString()));
            // The flag is sent as the bool.ToString text, "True" or "False".
            queryData.Add(new KeyValuePair<string, string>("IsActive", isEnabled.ToString()));

            var dataModel = new PagedDataModel();
            dataModel.Data = queryData;

            var result = _usersServiceClient.ActivateDeactivateBillingProfile(dataModel);
            if (result.ErrorCode == -1)
            {
                return RedirectToAction("RestrictAccess", "Error");
            }
            // Deactivating the default profile is refused with DefaultBillingProfileConstraint.
            // The BillingProfiles view is then rendered directly with the message and the code in
            // ViewData, without a model.
            if (result.ErrorCode == (int)ModelDataValidation.DefaultBillingProfileConstraint)
            {
                ViewData["DefaultBillingStatus"] = "Default Billing Profile can not be marked as in-active.";
                ViewData["DefaultBillingErrorCode"] = (int)ModelDataValidation.DefaultBillingProfileConstraint;
                return View("BillingProfiles");
            }
            return RedirectToAction("BillingProfiles");
        }

        [LayoutInjecter(Layouts.Detail)]
        [HttpGet]
        public ActionResult BillingProfiles(int userId)
        {
            // First load of the profile list: ShowList is false, page 1 of 12 rows, sorted by
            // IsDefault descending so the default profile comes first.
            ViewData["ShowList"] = false;
            BillingProfileSearchModel search = new BillingProfileSearchModel();
            search.ReferenceUserId = userId;
            search.CurrentPage = 1;
            search.PageSize = 12;
            search.SortExpression = "IsDefault";
            search.SortDirection = (int)SortDirection.Descending;
            search.Data = new List<KeyValuePair<string, string>>();

            if (TempData["DefaultBillingStatus"] != null)
                ViewData["DefaultBillingStatus"] = TempData["DefaultBillingStatus"].ToString();


            // The owner id is sent both on the search model and as a ReferenceUserId data pair,
            // formatted with the invariant culture.
            search.Data.Add(new KeyValuePair<string, string>("ReferenceUserId", search.ReferenceUserId.ToString(CultureInfo.InvariantCulture)));
            var list = _usersServiceClient.BrowseBillingProfiles(search.ConvertToDirectoryModel());
            ErrorsModel errorResult = null;
            // A DefaultBillingProfileConstraint code from the browse call still shows the list,
            // and adds the catalog message and the code to ViewData.
            if (list.ErrorCode == (int)ModelDataValidation.DefaultBillingProfileConstraint)
            {
                errorResult = GetErrorMessage(list.ErrorCode);
            }
            var billings = GenericExtensions.ConvertTo<BillingProfileModel, BRARENEX.Servers.ServiceContracts.CustomerServiceReference.BillingProfileModel>(list.EntityList);
            if (errorResult != null)
            {
                if (list.ErrorCode == (int)ModelDataValidation.DefaultBillingProfileConstraint)
                {
                    ViewData["DefaultBillingStatus"] = errorResult.ErrorMessages;
                    ViewData["DefaultBillingErrorCode"] = (int)ModelDataValidation.DefaultBillingProfileConstraint;
                }
            }

            // ViewData keyed by the sort column holds "0" when the direction is zero and "1"
            // otherwise. The current page is stored alongside it.
            string sortOrder = search.SortDirection == 0 ? "0" : "1";
            ViewData[search.SortExpression] = sortOrder;
            ViewData["CurrentPage"] = search.CurrentPage;

            return View(billings);
        }

        public PartialViewResult ListBillingProfiles(BillingProfileSearchModel billingProfileSearch)
        {
            // Grid refresh for paging and sorting, with the same browse and constraint handling as
            // BillingProfiles. The posted search model's Data list is rebuilt to hold only the
            // ReferenceUserId pair.
            ViewData["ShowList"] = true;
            if (TempData["DefaultBillingStatus"] != null)
            {
                ViewData["DefaultBillingStatus"] = TempData["DefaultBillingStatus"].ToString();
            }

            billingProfileSearch.Data = new List<KeyValuePair<string, string>>();
            billingProfileSearch.Data.Add(new KeyValuePair<string, string>("ReferenceUserId", billingProfileSearch.ReferenceUserId.ToString(CultureInfo.InvariantCulture)));
            var listSortingOrder = _usersServiceClient.BrowseBillingProfiles(billingProfileSearch.ConvertToDirectoryModel());
            ErrorsModel defaulErrorResult = null;
            if (listSortingOrder.ErrorCode == (int)ModelDataValidation.DefaultBillingProfileConstraint)
            {
                defaulErrorResult = GetErrorMessage(listSortingOrder.ErrorCode);
            }

            var billingSortingOrders = GenericExtensions.ConvertTo<BillingProfileModel, BRARENEX.Servers.ServiceContracts.CustomerServiceReference.BillingProfileModel>(listSortingOrder.EntityList);
            if (defaulErrorResult != null)
            {
                if (listSortingOrder.ErrorCode == (int)ModelDataValidation.DefaultBillingProfileConstraint)
                {
                    ViewData["DefaultBillingStatus"] = defaulErrorResult.ErrorMessages;
                    ViewData["DefaultBillingErrorCode"] = (int)ModelDataValidation.DefaultBillingProfileConstraint;
                }
            }
            return PartialView(billingSortingOrders);
        }
        

        public ActionResult DeleteBillingProfile(int userId, int billingProfileId)
        {
            var queryData = new List<KeyValuePair<string, string>>();            
            queryData.Add(new KeyValuePair<string, string>("BillingProfileId", billingProfileId.ToString()));

            var dataModel = new PagedDataModel();
            dataModel.Data = queryData;
            // Deletes by profile id alone. userId is used only for the redirect.
            var result = _usersServiceClient.DeleteBillingProfileById(dataModel);
            if (result.ErrorCode == -1)
            {
                return RedirectToAction("RestrictAccess", "Error");
            }

            //We are comparing the complete URL against the regex expression to detect the pages individually
            string completeQuery = System.Web.HttpContext.Current.Request.Url.PathAndQuery;
            // The next page is chosen in order. First, a request URL containing "BillingProfiles"
            // in any letter case returns to that list. Next, a session flag of
            // "addbillingprofiletempview" goes to UsersCreditCard. Otherwise, the list is shown.
            if (System.Text.RegularExpressions.Regex.IsMatch(completeQuery, "BillingProfiles", RegexOptions.IgnoreCase))
            {
                
                return RedirectToAction("BillingProfiles", new { userId = userId });
            }
            switch (Session["loadPreviousPageFlag"].ToString().Trim().ToLower())
            {
                case "addbillingprofiletempview":
                    return RedirectToAction("UsersCreditCard");
            }
            return RedirectToAction("BillingProfiles", new { userId = userId });

        }

        [LayoutInjecter(Layouts.List)]
        public ActionResult UsersCreditCard()
        {
            // First page of the credit card list: page 1, 12 rows, default sort.
            BillingProfileSearchModel billingProfileSearch = new BillingProfileSearchModel();
            billingProfileSearch.PageSize = 12;
            billingProfileSearch.CurrentPage = 1;

            var alertShortListModel = GenericExtensions.ConvertTo<BillingProfileModel, BRARENEX.Servers.ServiceContracts.SecurityServiceReference.BillingProfileModel>(_usersServiceClient.BrowseCreditCardOfUser(billingProfileSearch.ConvertToDirectoryModel()).EntityList);

            return View(alertShortListModel);
        }

        public PartialViewResult ListUsersCreditCard(BillingProfileSearchModel billingProfileSearchModel)
        {
            // Grid refresh: the posted search model is filled with the converted rows and the
            // total count, then returned as the partial's model.
            var list = _usersServiceClient.BrowseCreditCardOfUser(billingProfileSearchModel.ConvertToDirectoryModel());
            billingProfileSearchModel.EntityList = list.GetEntityList<BillingProfileModel, BillingProfileMailServiceModel>();
            billingProfileSearchModel.TotalCount = list.TotalCount;
            return PartialView(billingProfileSearchModel);
        }

        public ActionResult EnDisableCreditCard(int userId, bool isEnabled, int billingProfileId)
        {
            // Sends the active flag for that user's profile, then always returns to the credit
            // card list.
            var result = _usersServiceClient.ActiveInActiveCreditCard(new BRARENEX.Web.Models.CustomerUsers.BillingProfileModel()
            {
                ReferenceUserId=userId,
                BillingProfileId=billingProfileId,
                IsActive =isEnabled,
            
            }.ConvertToDirectoryModel());

            return RedirectToAction("UsersCreditCard");
        }

        public ActionResult GetChildren(int pageNo = 1, int Id = 0)
        {
            // Pages through the family tree with a CustomerId of "0" and the page size from the
            // signed-in profile. pageNo picks the page.
            var data = _usersServiceClient.GetFamilyTreeData(new PagedDataModel()
            {
                Data = new List<KeyValuePair<string, string>>() { new KeyValuePair<string, string>("CustomerId", "0") },
                PageSize = UserManagementSession.UserSecurityProfile.PageSize,
                CurrentPage = pageNo
            });

            var relatedUsers = data.EntityList.
                ConvertTo<CustomerFamilyTreeModel, BRARENEX.Servers.ServiceContracts.SecurityServiceReference.CustomerFamilyTreeModel>();
            return PartialView(relatedUsers);
        }

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult UserFamilyTree()
        {
            var user = UserManagementSession.UserSecurityProfile.UserId;
            // Loads the tree rooted at the signed-in user, passed as OwnerId, with the profile's
            // page size and no explicit page.
            var data = _usersServiceClient.GetFamilyTreeData(new PagedDataModel() { Data = new List<KeyValuePair<string, string>>() { new KeyValuePair<string, string>("OwnerId", user.ToString()) }, PageSize = UserManagementSession.UserSecurityProfile.PageSize });
            var relatedUsers = data.EntityList.ConvertTo<CustomerFamilyTreeModel, BRARENEX.Servers.ServiceContracts.SecurityServiceReference.CustomerFamilyTreeModel>();
            return View(relatedUsers);

        }

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult GetDetails(int userId)
        {
            ViewData["UserId"] = userId;
            var queryData = new List<KeyValuePair<string, string>>();             
            queryData.Add(new KeyValuePair<string, string>("UserId", userId.ToString()));

            var dataModel = new PagedDataModel();
            dataModel.Data = queryData;
            // GetUserByUserId returns the detail model for this page, and UserDashboard forwards
            // here.
            var details = _usersServiceClient.GetUserByUserId(dataModel);
            var detailsEntity = GenericExtensions.ConvertTo<UserDetailsModel, BRARENEX.Servers.ServiceContracts.SecurityServiceReference.CustomerDetailsModel>(details);
            // The plan description, the plan migration status and whether demo accounts may be
            // modified go into ViewData.
            ViewData["PlanDesciption"] = detailsEntity.PlanDescription;
            ViewData["PlanMigrationStatus"] = detailsEntity.PlanMigrationStatus;
            ViewData["AllowUserModification"] = UserManagementSession.UserSecurityProfile.AllowDemoAccountModifications;

            if (details != null)
            {
                // Both branches load the states of the user's country with PageSize 0. For Spanish
                // users they go to ViewData["StatesSpainList"]; for others they go onto the
                // model's StatesList.
                if (detailsEntity.IsSpanish)
                {
                    var spanishStates = _settingsServiceClient.GetListCountryStates(new PagedDataModel()
                    {
                        Data = new List<KeyValuePair<string, string>>() { new KeyValuePair<string, string>("CountryId", detailsEntity.CountryId.ToString()) },
                        CurrentPage = 1,
                        SortDirection = 0,
                        SortExpression = null,
                        PageSize = 0

                    }).EntityList;
                    if (spanishStates != null)
                    {
                        ViewData["StatesSpainList"] = spanishStates.ConvertTo<StateModel, BRARENEX.Servers.ServiceContracts.SettingsServiceReference.StateModel>();
                    }
                }
                else
                {
                    var spanishStates = _settingsServiceClient.GetListCountryStates(new PagedDataModel()
                    {
                        Data = new List<KeyValuePair<string, string>>() { new KeyValuePair<string, string>("CountryId", detailsEntity.CountryId.ToString()) },
                        CurrentPage = 1,
                        SortDirection = 0,
                        SortExpression = null,
                        PageSize = 0

                    }).EntityList;
                    if (spanishStates != null)
                    {
                        detailsEntity.StatesList = spanishStates.ConvertTo<StateModel, BRARENEX.Servers.ServiceContracts.SettingsServiceReference.StateModel>();
                    }
                }
            }

            return View(detailsEntity);
        }

        public JsonResult GetAllUsers(string term, bool directChildOnly = true)
        {
            // Autocomplete source: term becomes the common search, and results are ordered by
            // company name. With directChildOnly, the filter keeps only users whose ParentId is
            // the signed-in user; otherwise no filter is applied.
            var response = _usersServiceClient.GetUserListByBasicFitClientModel(new PagedDataModel()
            {
                CurrentPage = 1,
                SortExpression = "CompanyName",
                SortDirection = 0,
                CommonSearch = term,
                FilterWhereClause = directChildOnly ? "ParentId = " + UserManagementSession.UserSecurityProfile.UserId : string.Empty
            });

            // Each user is reduced to an OwnershipModel with id, user name and company for the
            // JSON reply.
            var resultList = response.EntityList.ToList().Select(x => new OwnershipModel()
            {
                OwnerId = x.UserId,
                UserName = x.UserName,
                CompanyName = x.Company
            }).ToList();


            return Json(resultList, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetStaffMembers(int ownerId, bool isOrgSubAdmin = false)
        {
            
            // Builds the filter text from the integer owner id. For an organization sub-admin it
            // also requires ParentId 0 and a customer type other than SubAdmin, and the clause
            // carries its own ordering. For ownerId 5 without the flag it reads " OwnerId = 5
            // ORDER BY FirstName ASC ".
            var response = _orgObjectClient.GetStaffMembers(new PagedDataModel()
            {
                CurrentPage = 1,
                SortExpression = "FirstName",
                SortDirection = 0,
                FilterWhereClause = " OwnerId = " + ownerId + (isOrgSubAdmin? (" AND ParentId = 0 AND CustomerTypeId <> " + ((int) EnumCustomer.SubAdmin)):string.Empty) + " ORDER BY FirstName ASC "
            });

            var resultList = response.EntityList.ToList().Select(x => new OwnershipModel()
            {
                OwnerId = x.UserId,
                UserName = x.UserName,
                CompanyName = x.Company
            }).ToList();


            return Json(resultList, JsonRequestBehavior.AllowGet);
        }

        #region validatepassword
        /// <summary>
        /// ValidateInput(false) lets passwords that contain markup characters reach the action
        /// without request validation rejecting them. The settings service's complexity result is
        /// returned as the JSON value.
        /// </summary>
        [ValidateInput(false)]
        public JsonResult ComplexPassword(string password)
        {            
            var response = _settingsServiceClient.CheckComplexPassword(new PagedDataModel()
            {
                Data = new List<KeyValuePair<string, string>>() { new KeyValuePair<string, string>("Password", password) }
            });

            return Json(response.Value, JsonRequestBehavior.AllowGet);
        }
        #endregion validatepassword

        #region Check Existence
        public JsonResult CheckUserExistence(String userName)
        {
            // Asks the users service whether the name exists, sent under the lowercase key
            // "username", and returns the matching entity list as JSON.
            var response = _usersServiceClient.CheckIfUserNameExistsClientModel(new PagedDataModel()
            {
                Data = new List<KeyValuePair<string,string>>() { new KeyValuePair<string, string>("username", userName) }
            });

            return Json(response.EntityList, JsonRequestBehavior.AllowGet);
        }
        #endregion Check Existence

        #region Org Organization

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult AssignOrganizations(int userId, string flag = "")
        {
            // Passes the user id and flag through ViewData. No service call is made here.
            ViewData["UserId"] = userId;
            ViewData["flag"] = flag;
            return View();
        }

        [LayoutInjecter(Layouts.Browse)]
        public ActionResult Organizations(string formId = "", int userId = 0, bool isAssignProfileTemplate = false)
        {
            // A missing form id is built from the user id, so userId 42 gives
            // "OrganizationsListFormId42". The organizations offered for selection come from an
            // unfiltered browse.
            if (String.IsNullOrEmpty(formId))
            {
                formId = String.Concat("OrganizationsListFormId", userId);
            }
            ViewData["FormId"] = formId;
            ViewData["UserId"] = userId.ToString();
            ViewData["IsAssignProfileTemplate"] = isAssignProfileTemplate.ToString();
            var result = _orgServiceClient.BrowseOrganizationsForSelection(new PagedDataModel());
            return View(result.EntityList.ConvertTo<OrganizationModel, BRARENEX.Servers.ServiceContracts.UserServiceReference.OrganizationModel>());
        }

        [LayoutInjecter(Layouts.List)]
        public ActionResult ListExgOrganizations(UserMailboxRecipientsModel userMailboxRecipientsModel, int userId, bool isAssignProfileTemplate)
        {
            // Messages that a previous step left in TempData are moved into ViewData for this
            // render.
            if (TempData["exgexpection"] != null)
            {
                ViewData["exgexpection"] = TempData["exgexpection"].ToString();
            }
            if (TempData["exgexpectionMessage"] != null)
            {
                ViewData["exgexpectionMessage"] = TempData["exgexpectionMessage"].ToString();
            }

            ViewData["SortField"] = "OrganizationId";
            ViewData["UserId"] = userId.ToString();
            ViewData["IsAssignProfileTemplate"] = isAssignProfileTemplate.ToString();
            // Lists the customer's organizations with the posted sort and page. PageSize 0 is
            // sent, and the returned TotalCount goes on the model for the pager.
            var result =
                _orgServiceClient.BrowseUserOrganizations(new PagedDataModel()
                {
                    SortExpression = userMailboxRecipientsModel.SortExpression,
                    SortDirection = userMailboxRecipientsModel.SortDirection,
                    PageSize = 0,
                    CurrentPage = userMailboxRecipientsModel.CurrentPage,
                    Data = new List<KeyValuePair<string, string>>()
                    {
                        new KeyValuePair<string, string>("CustomerId", userId.ToString())
                    }
                });
            // GetSortString returns the sort expression and direction as two strings, which are
            // stored in ViewData.
            var sortString = Utilities.GetSortString(userMailboxRecipientsModel.SortExpression,
                userMailboxRecipientsModel.SortDirection);
            ViewData["SortExpre"] = sortString[0];
            ViewData["SortTypedirection"] = sortString[1];
            var model = new UserAssignedOrganizationsModel()
            {
                CurrentPage = userMailboxRecipientsModel.CurrentPage,
                EnablePaging = true,
                EnableSorting = true,
                SortDirection = userMailboxRecipientsModel.SortDirection,
                SortExpression = userMailboxRecipientsModel.SortExpression,
                TotalCount = result.TotalCount,
                EntityList = result.EntityList.ConvertTo<UserOrganizationsModel, BRARENEX.Servers.ServiceContracts.UserServiceReference.UserOrganizationModel>()
            };
            return PartialView(model);
        }

        [HttpPost]        
        public ActionResult AssignExgOrganizations(UserAssignedOrganizationsModel model)
        {
            // Only rows ticked IsAssigned count. Their OrganizationIds are joined with commas and
            // the trailing comma is trimmed, so ticks on 3 and 7 produce "3,7".
            var userIds = model.EntityList.Where(x => x.IsAssigned == true).Select(x => x.OrganizationId);
            var sessionUserId = UserManagementSession.UserSecurityProfile.UserId;
            var userIdEntity = GenericExtensions.ConvertTo<int, Object>(userIds);
            string assignUserIds = "";
            foreach (var id in userIdEntity)
            {
                assignUserIds += id.ToString() + ",";
            }

            if (assignUserIds.EndsWith(","))
            {
                assignUserIds = assignUserIds.Substring(0, assignUserIds.Length - 1);
            }

            // The id list travels in EmailModel.Email, together with the profile template and data
            // transfer flags.
            var result = _usersServiceClient.AssignExchangeOrganizations(new EmailModel() {
                UserId = model.UserId,
                Email = assignUserIds,
                ApplyProfileTemplate = model.ApplyProfileTemplate,
                IsTransferData = model.IsTransferData
            }.ConvertToDirectoryModel());
            // The redirect returns to the list for the same user with the same page and sort
            // state. MergeResult combines it with a partial result carrying those same paging
            // values.
            return RedirectToAction("ListExgOrganizations", new UserMailboxRecipientsModel()
            {
                CurrentPage = model.CurrentPage,
                SortDirection = model.SortDirection,
                SortExpression = model.SortExpression
            }, new
            {
                userId = model.UserId,
                isAssignProfileTemplate = model.ApplyProfileTemplate
            }).MergeResult(new PartialViewResult()
            {
                ViewData = new ViewDataDictionary(new UserMailboxRecipientsModel()
                {
                    CurrentPage = model.CurrentPage,
                    SortDirection = model.SortDirection,
                    SortExpression = model.SortExpression
                })
            });
        }
        #endregion

        #region Org Ad Members

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult AddMembers(string groupName, int userId)
        {
            // The group name is trimmed before use. A zero user id or a missing group ends at
            // RestrictAccess.
            if (groupName != null)
                groupName = groupName.Trim();

            if (userId == 0 || groupName == null)
            {
                return RedirectToAction("RestrictAccess", "Error");
            }
            OrganizationModel org = null;
            // An organization cached by TempDataManager is reused only if its DistinguishedName
            // equals the requested group. Otherwise the organization is looked up by that name.
            if (TempDataManager.GetValue(Key.OrganizationDetails) != null)
            {
                org = (OrganizationModel)TempDataManager.GetValue(Key.OrganizationDetails);
                if (org.DistinguishedName != groupName)
                {
                    org = null;
                }
            }
            if (org == null)
            {
                var orgDetails =
                    _orgServiceClient.GetOrganizationDetail(new PagedDataModel()
                    {
                        CurrentPage = 1,
                        Data = new List<KeyValuePair<string, string>>() { new KeyValuePair<string, string>("DistinguishedName", groupName) },
                        EnableSorting = false,
                        PageSize = 0
                    });
                
                if (orgDetails != null)
                {
                    org = orgDetails.ConvertTo<OrganizationModel, BRARENEX.Servers.ServiceContracts.UserServiceReference.OrganizationModel>();
                }
            }
            else
            {
                // When the cached organization is reused, the cached member values (name, e-mail,
                // first and last name, LDAP base, customer id) are copied into ViewData.
                ViewData["Name"] = TempDataManager.GetValue(Key.Name, false);
                ViewData["Email"] = TempDataManager.GetValue(Key.Email, false);
                ViewData["FirstName"] = TempDataManager.GetValue(Key.FirstName, false);
                ViewData["LastName"] = TempDataManager.GetValue(Key.LastName, false);
                ViewData["LdapBase"] = TempDataManager.GetValue(Key.LdapBase, false);
                ViewData["CustomerId"] = TempDataManager.GetValue(Key.CustomerId, false);
            }
            ViewData["UserId"] = userId;
            ViewData["GroupName"] = groupName;

            return View(org);
        }

        public ActionResult NewAdMembers(string groupName, int organizationId)
        {
            ViewData["GroupName"] = groupName;
            ViewData["OrganizationId"] = organizationId;
            // Assigning the value back keeps the TempData entry for the next request.
            if (TempData["exg"] != null)
                TempData["exg"] = TempData["exg"];
            var LdapBase = UserManagementSession.UserSecurityProfile.LdapBase;
            var customerId = UserManagementSession.UserSecurityProfile.UserId;
            // Takes the first component of the profile's LdapBase, cut at the first comma and with
            // the text up to '=' dropped, so "OU=Sales,DC=corp,DC=local" yields "Sales". That
            // value prefills every field. LdapBase must contain a comma for the Substring call to
            // succeed.
            LdapBase = LdapBase.Substring(0, LdapBase.IndexOf(','));
            LdapBase = LdapBase.Substring(LdapBase.IndexOf('=') + 1);
            ViewData["Name"] = LdapBase;
            ViewData["Email"] = LdapBase;
            ViewData["FirstName"] = LdapBase;
            ViewData["LastName"] = LdapBase;
            ViewData["LdapBase"] = LdapBase;
            ViewData["CustomerId"] = customerId;
            return PartialView();
        }

        public ActionResult SearchAdMembers(string objName, string groupName, int organizationId)
        {

            // An empty search text returns null, which MVC renders as an empty response.
            if (String.IsNullOrEmpty(objName) == true)
            {
                return null;
            }

            //enable and disable sorting
            var sortStr = Request.QueryString["Sort"];
            bool enableSorting = sortStr != "false";
            bool isListSorting = TempData["sortData"] == null ? false : true;
            // TempData["sortData"] is read and cleared on every search.
            TempData["sortData"] = null;


            var fieldSort = Request.QueryString["sortColumn"];


            var sortDirection = Request.QueryString["sortTypedirection"];

            // The requested direction is flipped: "0" becomes "1" and anything else becomes "0".
            // Without a Sort parameter, the column comes from ViewBag and the direction is used
            // unflipped. With no column at all, results are sorted by DistinguishedName with
            // direction "0". A missing direction string converts to 0.
            string sortDirection1 = "0";
            if (sortDirection.ConvertTo<string>() == "0")
            {
                sortDirection1 = "1";
            }
            else
            {
                sortDirection1 = "0";
            }

            if (String.IsNullOrEmpty(sortStr) == true)
            {
                fieldSort = ViewBag.fieldSort;
                sortDirection1 = sortDirection;
            }
            if (String.IsNullOrEmpty(fieldSort) == true)
            {
                fieldSort = "DistinguishedName";
                sortDirection1 = "0";
            }

            // Single quotes are doubled before the names are embedded in the filter clause, so
            // O'Neil becomes O''Neil. A null group name is treated as empty.
            var safeObjName = objName.Replace("'", "''");
            var safeGroupName = (groupName ?? string.Empty).Replace("'", "''");
            
            // The clause limits results to the organization and the exact group, then matches the
            // search text as a prefix of the DistinguishedName, first name or last name.
            var response = _orgObjectClient.SearchAdMembers(new PagedDataModel()
            {
                CurrentPage =1, 
                SortExpression = fieldSort, 
                SortDirection = Convert.ToInt32(sortDirection1),
                FilterWhereClause = " OrganizationId = " + organizationId + " AND DistinguishedName = '" + safeGroupName + "' AND ( DistinguishedName LIKE '" + safeObjName + "%' OR  FirstName LIKE '" + safeObjName + "%' OR  FirstName LIKE '" + safeObjName + "%' OR LastName LIKE '" + safeObjName + "%' )"
            });

            var resultList = response.EntityList.ToList().ConvertTo<AdObjectModel, BRARENEX.Servers.ServiceContracts.UserServiceReference.OrganizationObjectModel>();
            return PartialView("AdMemberList", resultList);
        }

        [HttpPost]
        
        public JsonResult AddAdUser(string userDn, string groupName, int organizationId)
        {
            // Only a user DN that contains a comma is processed. Anything else returns JSON null
            // without calling the service.
            if (userDn.IndexOf(',') != -1)
            {
                var orgObject =
                _orgObjectClient.GetAdObjectDetail(new PagedDataModel()
                {
                    CurrentPage = 1,
                    Data = new List<KeyValuePair<string, string>>() { new KeyValuePair<string, string>("DistinguishedName", userDn) },
                    FilterWhereClause = "",
                    PageSize = 0
                });
                var adObject = orgObject.ConvertTo<AdObjectModel, BRARENEX.Servers.ServiceContracts.UserServiceReference.OrganizationObjectModel>();

                if (adObject == null)
                    return Json(null, JsonRequestBehavior.AllowGet);

                // The looked-up object is pointed at the target organization, and its
                // DistinguishedName is replaced by the group name before AddAdObject is called.
                adObject.OrganizationId = organizationId;
                adObject.DistinguishedName = groupName;

                BRARENEX.Servers.ServiceContracts.Core.EntityDirectoryModel response =
                _orgObjectClient.AddAdObject(adObject.ConvertToDirectoryModel());

                // A non-zero ErrorCode returns an object naming the organization and group, whose
                // Name is the service message wrapped in braces, such as "{message}". Success also
                // returns JSON null.
                if (response.ErrorCode != 0)
                {
                    var resultList = new BRARENEX.Servers.ServiceContracts.ActiveDirectoryService.OrganizationObjectModel();
                    resultList.OrganizationId = organizationId;
                    resultList.DistinguishedName = groupName;
                    resultList.Name = "{" + response.Message + "}";
                    return Json(resultList, JsonRequestBehavior.AllowGet);
                }
                else
                {
                    return Json(null, JsonRequestBehavior.AllowGet);
                }
            }
            else
            {
                return Json(null, JsonRequestBehavior.AllowGet);
            }

        }

        public JsonResult DeleteAdUser(string groupName, List<string> adUsersDn, int organizationId)
        {
            // Only the first DN in adUsersDn is checked, looked up and removed, following the same
            // rules and replies as AddAdUser.
            if (adUsersDn[0].IndexOf(',') != -1)
            {
                var orgObject =
                _orgObjectClient.GetAdObjectDetail(new PagedDataModel()
                {
                    CurrentPage = 1,
                    Data = new List<KeyValuePair<string, string>>() { new KeyValuePair<string, string>("DistinguishedName", adUsersDn[0]) },
                    FilterWhereClause = "",
                    PageSize = 0
                });

                var adObject = orgObject.ConvertTo<AdObjectModel, BRARENEX.Servers.ServiceContracts.UserServiceReference.OrganizationObjectModel>();

                if (adObject == null)
                    return Json(null, JsonRequestBehavior.AllowGet);

                adObject.OrganizationId = organizationId;
                adObject.DistinguishedName = groupName;

                BRARENEX.Servers.ServiceContracts.Core.EntityDirectoryModel response =
                _orgObjectClient.DeleteAdObject(adObject.ConvertToDirectoryModel());

                if (response.ErrorCode != 0)
                {
                    var resultList = new BRARENEX.Servers.ServiceContracts.ActiveDirectoryService.OrganizationObjectModel();
                    resultList.OrganizationId = organizationId;
                    resultList.DistinguishedName = groupName;
                    resultList.Name = "{" + response.Message + "}";
                    return Json(resultList, JsonRequestBehavior.AllowGet);
                }
                else
                {
                    return Json(null, JsonRequestBehavior.AllowGet);
                }
            }
            else
            {
                return Json(null, JsonRequestBehavior.AllowGet);
            }

        }

        #endregion Org Ad Members

        #region Terminated users
        [LayoutInjecter(Layouts.List)]
        public ActionResult TerminateUserIndex(BillingReportSearchModel user)
        {
            // The first page comes from a new search for the signed-in user: page 1 of 12 rows,
            // sorted by CreationDate descending.
            var billingReportSearch = new BillingReportSearchModel();

            var userId = UserManagementSession.UserSecurityProfile.UserId;

            // Data must already be a list on a new BillingReportSearchModel, because the UserId
            // pair is added to it directly.
            billingReportSearch.Data.Add(new KeyValuePair<string, string>("UserId", userId.ToString()));
            billingReportSearch.CurrentPage = 1;
            billingReportSearch.PageSize = 12;
            billingReportSearch.SortDirection = (int)SortDirection.Descending;
            billingReportSearch.SortExpression = "CreationDate";

            // BuildFilterStringForTerminateUser turns the search into report pairs.
            // DateOfTermination is the fallback sort when no expression is set.
            var reportData = BuildFilterStringForTerminateUser(billingReportSearch);
            var terminateReport = _usersServiceClient.BrowseTerminatedUser(new PagedDataModel()
            {
                Data = reportData.ToList(),
                PageSize = billingReportSearch.PageSize,
                CurrentPage = billingReportSearch.CurrentPage,
                SortDirection = billingReportSearch.SortDirection,
                SortExpression = (string.IsNullOrEmpty(billingReportSearch.SortExpression) ? "DateOfTermination" : billingReportSearch.SortExpression)
            });
            var billingFilterReportList = terminateReport.EntityList.ConvertTo<BillingFilterReportModel, BRARENEX.Servers.ServiceContracts.UserServiceReference.BillingFilterReportModel>();
            // ViewData keyed by the sort column gets "0" or "1" depending on whether the direction
            // is zero.
            if (!string.IsNullOrEmpty(billingReportSearch.SortExpression))
            {
                ViewData[billingReportSearch.SortExpression] = billingReportSearch.SortDirection == 0 ? "0" : "1";
            }

            return View(billingFilterReportList);
        }

        public PartialViewResult TerminateUserList(BillingReportSearchModel billingReportSearch)
        {
            // Handles paging and sorting requests. The signed-in user's id is appended to the
            // posted Data before the browse, and the converted rows and total count are returned
            // on the same search model.
            var userId = UserManagementSession.UserSecurityProfile.UserId;
            billingReportSearch.Data.Add(new KeyValuePair<string, string>("UserId", userId.ToString()));

            var terminateReport = _usersServiceClient.BrowseTerminatedUser(new PagedDataModel()
            {
                Data = billingReportSearch.Data,
                CurrentPage = billingReportSearch.CurrentPage,
                EnableSorting = true,
                PageSize = billingReportSearch.PageSize,
                SortExpression = billingReportSearch.SortExpression,
                SortDirection = billingReportSearch.SortDirection
            });

            billingReportSearch.EntityList = terminateReport.GetEntityList<BillingFilterReportModel, BillingFilterReportMailServiceModel>();
            billingReportSearch.TotalCount = terminateReport.TotalCount;
            return PartialView(billingReportSearch);
        }

        #endregion
        /// <summary>
        /// Sends an email to the user with their temporary password
        /// </summary>
        public ActionResult SendPasswordToUser(string userName)
        {
            // Fetches the temporary password for the user name and resolves the name to a user id.
            // An ErrorCode of -1 ends at RestrictAccess, and a positive code returns JSON with
            // success false and the catalog message.
            var queryData = new List<KeyValuePair<string, string>>();            
            queryData.Add(new KeyValuePair<string, string>("UserName", userName));

            var dataModel = new PagedDataModel();
            dataModel.Data = queryData;
            var defaultPassword = _usersServiceClient.BrowseTempPassword(dataModel);
            UserCreatedDirectoryModel mailboxCreationResult = _usersServiceClient.GetUserIdByUserName(new UserNameModel()
            {
                UsernameFilter = userName
            }.ConvertToDirectoryModel());
            if (mailboxCreationResult.ErrorCode == -1)
            {
                return RedirectToAction("RestrictAccess", "Error");

            }
            if (mailboxCreationResult.ErrorCode > 0)
            {
                var emailSendError = GetErrorMessage(mailboxCreationResult.ErrorCode);
                return Json(new { success = false, message = emailSendError.ErrorMessages}, JsonRequestBehavior.AllowGet);
            }
            // Value holds the user id as text and is parsed for both calls. The password is
            // changed to the temporary one before the SendPasswordToUser notification workflow
            // starts.
            var user = mailboxCreationResult.Value;
            _usersServiceClient.ChangeUserPassword(new UserModel()
            {
                UserId = Convert.ToInt32(user),
                Password = defaultPassword.Value
            }.ConvertToDirectoryModel());

            _usersServiceClient.ChangePasswordSendNotification(EnumEmailWorkFlowConfig.SendPasswordToUser, int.Parse(user));


            // The translated confirmation text contains a [UserName] placeholder, which is
            // replaced with the requested name.
            var translatedMessage = Translation.GetTranslatedText(_usersServiceClient, "PasswordSentPasswordToSentAppendUserName");
            return Json(new { success = true, message = translatedMessage.Replace("[UserName]",userName) }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// User Confirmation from message center
        /// </summary>
       [AllowAnonymous]
        public ActionResult ConfirmAction(string confirmationHash)
        {
            // AllowAnonymous lets this action run without sign-in. The hash holds two encrypted
            // ids separated by '-': DecryptId turns the first into the user id and the second into
            // the template id. Any other number of parts leaves both unset.
            var decryptartorKeys = confirmationHash.Split('-');
            var userId = string.Empty;
            var templateId = string.Empty;
            if (decryptartorKeys.Length == 2)
            {
               userId =  BRARENEX.Common.Helpers.Encryptor.Helper.DecryptId(decryptartorKeys[0]);
               templateId = BRARENEX.Common.Helpers.Encryptor.Helper.DecryptId(decryptartorKeys[1]);
            }

            // Asks the service for the third-party action mail by customer id, with the template
            // id passed in FromEmail.
            var thirdPartyAction = _usersServiceClient.GetThirdPartyActionMail(new MailModel()
            {
                CustomerId = Convert.ToInt32(userId),
                FromEmail = templateId
            }.ConvertToDirectoryModel());
            


            // An ErrorCode of -1 whose text says the mail has expired goes to the generic Error
            // page. Any other -1 result goes to RestrictAccess.
            if (thirdPartyAction.ErrorCode == -1)
            {
                if (thirdPartyAction.Value.Contains("Mail has been expired"))
                {
                    return RedirectToAction("Error", "Error");
                }
                else
                {
                    return RedirectToAction("RestrictAccess", "Error");
                }
            }
            else if (thirdPartyAction.LType is MailModel)
            {
                // When a MailModel comes back, its e-mail workflow status is looked up, and a
                // Pending result stops at RestrictAccess.
                var mailModel = thirdPartyAction.LType.ConvertTo<EmailModel, BRARENEX.Servers.ServiceContracts.CoreServiceReference.MailModel>();
                var emailWorkflowStatus = _usersServiceClient.GetEmailworkFlow(new PagedDataModel()
                {
                    Data = new List<KeyValuePair<string, string>>()
                    {
                        new KeyValuePair<string, string>("Id", mailModel.EmailWorkflowStatusId.ToString(CultureInfo.InvariantCulture))
                    }
                });

                if (emailWorkflowStatus.ErrorCode == (int) ModelDataValidation.Pending)
                {
                    return RedirectToAction("RestrictAccess", "Error");
                }
                // An ErrorCode of 1 selects the confirm-success text and any other code the
                // cancel-success text. The same code then decides which action is carried out.
                ViewData["ActionMessage"] = thirdPartyAction.ErrorCode == 1 ? GetTranslatedText((int)EmailWorkFlowConfig.ConfirmThirdPartyAction).ConfirmSuccessForSendEmail :
                    GetTranslatedText((int)EnumEmailWorkFlowConfig.CancelThirdPartyAction).CancelSuccessForSendEmail;
                
                // CancelThirdPartyAction cancels the action. ConfirmThirdPartyAction forwards the
                // e-mail to the new recipient with IsContinueFromConfirmAction set. Other codes
                // change nothing, and every non-error case renders the confirmation view.
                switch ((EmailWorkFlowConfig)thirdPartyAction.ErrorCode)
                {
                    case EmailWorkFlowConfig.CancelThirdPartyAction:
                        _usersServiceClient.CancelThirdPartyAction(new EmailModel()
                        {
                            CustomerId = Convert.ToInt32(userId),
                            Id = Convert.ToInt64(templateId),
                        }.ConvertToDirectoryModel());
                        break;
                    case EmailWorkFlowConfig.ConfirmThirdPartyAction:
                        _usersServiceClient.ForwardEmailToNewRecipientThirdPartyAction(new EmailModel()
                        {
                            CustomerId = Convert.ToInt32(userId),
                            Id = Convert.ToInt64(templateId),
                            IsContinueFromConfirmAction = true
                        }.ConvertToDirectoryModel());
                        break;

                }
            }

            return View();
        }
    }
}
