using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;
using BRARENEX.Web.Common;
using BRARENEX.Web.Common.Connector;
using BRARENEX.Web.Common.ServiceClients;
using BRARENEX.Web.Models.Common;
using BRARENEX.Web.Models.Plan;
using BRARENEX.Web.Models.Reports;
using BRARENEX.Web.Models.Setting;
using BRARENEX.Web.Models.User;

namespace BRARENEX.Web.Controllers
{
    /// <summary>The members that the users pages (UserController) call as inherited.</summary>
    public abstract partial class BaseController
    {
        /// <summary>The session key under which a page names the list it returns to after a change.</summary>
        public const string PreviousPageSessionKey = "loadPreviousPageFlag";

        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            if (Session != null && Session[PreviousPageSessionKey] == null)
            {
                Session[PreviousPageSessionKey] = string.Empty;
            }
            base.OnActionExecuting(filterContext);
        }

        /// <summary>The signed-in user's profile and what the session keeps for the users pages.</summary>
        protected UserManagementSessionModel UserManagementSession
        {
            get
            {
                var signedIn = CurrentUserId;
                return new UserManagementSessionModel(Session);
            }
        }

        /// <summary>Whether the page shows its action buttons.</summary>
        protected bool ViewButton
        {
            get { return ViewData["ViewButton"] as bool? ?? false; }
            set { ViewData["ViewButton"] = value; }
        }

        /// <summary>Whether the signed-in user acts under a sub-administrator (who may not add users).</summary>
        protected bool IsParentSubAdmin
        {
            get { return CurrentUserRole == (int)BRARENEX.Common.Helpers.Enums.UserRoles.Subadmin; }
        }

        /// <summary>The host name the panel is reached at; a user's e-mail address may not be of it.</summary>
        protected string Host
        {
            get { return Request.Url.Host; }
        }

        /// <summary>The region the panel serves (appSetting Region, e.g. "Europe"); empty when unset.</summary>
        protected string RegionKey()
        {
            return ConfigurationManager.AppSettings["Region"] ?? string.Empty;
        }

        /// <summary>Whether billing profiles carry the full address (appSetting BillingProfileFullModel).</summary>
        protected bool BillingProfileType()
        {
            return string.Equals(ConfigurationManager.AppSettings["BillingProfileFullModel"], "true", System.StringComparison.OrdinalIgnoreCase);
        }

        protected ErrorsModel GetErrorMessage(int errorCode)
        {
            return new ErrorsModel { ExceptionErrorCode = errorCode, ErrorMessages = Translation.GetText(errorCode) };
        }

        protected ErrorsModel GetTranslatedText(int textId)
        {
            var text = Translation.GetText(textId);
            return new ErrorsModel { ExceptionErrorCode = textId, ErrorMessages = text, ConfirmSuccessForSendEmail = text, CancelSuccessForSendEmail = text };
        }

        protected DataResponseModel<GetCountryModel> GetCountries()
        {
            return new SettingsServiceClient().GetCountries();
        }

        /// <summary>The second sign-in level users may be given: allowed when a two-factor method is set for the signed-in user.</summary>
        protected TwoLevelModel Enable2Level()
        {
            var setting = new UsersServiceClient().GetTwoFactorAuthSetting().Entity;
            return new TwoLevelModel { IsTwoFalevelAllow = !string.IsNullOrEmpty(setting?.PreferedAuthType), UnlockedFor = setting?.PreferedAuthType };
        }

        /// <summary>The owner's sold plan; an owner who is the signed-in user needs none (0).</summary>
        protected int? getSoldPlanOfOwner(int ownerId)
        {
            var plan = new SoldPlanServiceClient().GetAllSoldPlans(new SoldPlanSearchModel { UserId = ownerId, Page = 1, PageSize = 1 })?.Data.FirstOrDefault();
            return plan?.SoldPlanId ?? (ownerId == CurrentUserId ? 0 : (int?)null);
        }

        /// <summary>The search fields applied to a users list, by name.</summary>
        protected Dictionary<string, string> BuildApplyFilterString(UsersSearchModel search)
        {
            return new Dictionary<string, string> { { "UserName", search.UserName }, { "Status", search.Status > 0 ? search.Status.ToString() : null }, { "UserType", search.UserType } }
                .Where(f => !string.IsNullOrEmpty(f.Value)).ToDictionary(f => f.Key, f => f.Value);
        }

        protected List<KeyValuePair<string, string>> BuildFilterStringForTerminateUser(BillingReportSearchModel search)
        {
            return search.Data;
        }

        /// <summary>The page of the users list, with the search the session keeps applied.</summary>
        protected PagedDataModel LoadSessionValue(UsersSearchModel search)
        {
            var applied = UserManagementSession.GetUserManagement;
            return new PagedDataModel
            {
                PageSize = search.PageSize,
                CurrentPage = search.CurrentPage,
                SortDirection = search.SortDirection,
                SortExpression = search.SortExpression,
                UserId = UserManagementSession.UserSecurityProfile.UserId,
                CommonSearch = applied?.UserName
            };
        }

        protected PagedDataModel LoadUserSessionValue(UsersSearchModel search, bool customersOnly)
        {
            var page = LoadSessionValue(search);
            page.CommonSearch = search.CommonSearch ?? page.CommonSearch;
            return page;
        }

        /// <summary>
        /// Completes the billing profile from its user (name, e-mail, address where the profile has
        /// none); from the credit-card list it is saved here. Null when nothing stops the caller.
        /// </summary>
        protected ActionResult RewriteBillingProfile(BillingProfileModel model, UserModel user)
        {
            if (user == null)
            {
                return RedirectToAction("RestrictAccess", "Error");
            }
            model.BillingCustomerName = string.IsNullOrWhiteSpace(model.BillingCustomerName) ? (user.FirstName + " " + user.LastName).Trim() : model.BillingCustomerName;
            model.Email = string.IsNullOrWhiteSpace(model.Email) ? user.Email : model.Email;
            model.Address = model.Address ?? user.Address;
            model.City = model.City ?? user.City;
            if ((Session[PreviousPageSessionKey] as string ?? string.Empty).Trim().ToLower() != "addbillingprofiletempview")
            {
                return null;
            }
            var result = new UsersServiceClient().SetBillingProfileDetail(model);
            if (result.ErrorCode == -1)
            {
                return RedirectToAction("RestrictAccess", "Error");
            }
            if (result.ErrorCode > 0)
            {
                ModelState.AddModelError("OtherMessage", GetErrorMessage(result.ErrorCode).ErrorMessages);
                return View("AddBillingProfile", model);
            }
            return null;
        }

        /// <summary>
        /// A redirect to the action with the values of the list's model (its page and sorting) and of
        /// the route values. It takes a PagedDataModel, so that RedirectToAction(action, controller,
        /// values) keeps meaning Controller's overload.
        /// </summary>
        protected RedirectToRouteResult RedirectToAction(string actionName, PagedDataModel model, object routeValues)
        {
            var values = new RouteValueDictionary(model);
            foreach (var value in new RouteValueDictionary(routeValues))
            {
                values[value.Key] = value.Value;
            }
            return RedirectToAction(actionName, values);
        }
    }
}
