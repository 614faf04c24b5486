/*
 * Serves the MVC pages and endpoints for managing an organization's Office 365 users: adding,
 * editing, listing, deleting, changing passwords and setting Skype policy. Every action hands its
 * data work to the one Office365UserServiceClient created with the controller, then wraps the
 * outcome as a view, partial view, JSON or RedirectSuccess result. Form posts check ModelState
 * first and skip the service call when validation fails. Adding and editing share the SaveUser
 * view, and the two subscription actions share Office365UsersList. The class runs with read-only
 * session state, so its requests can read session values but not write them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BRARENEX.Common.Logging;
using BRARENEX.Web.Attributes.ActionFilter;
using BRARENEX.Web.Common.Constants;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Common.ServiceClients;
using BRARENEX.Web.Models.Office365;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Controllers
{
    /// <summary>
    /// Office365 User Controller.
    /// </summary>
    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    public class Office365UserController : BaseController
    {
        #region Private Properties.
        /// <summary>
        /// The Office365 User Service Client.
        /// </summary>
        private readonly Office365UserServiceClient _office365UserServiceClient = new Office365UserServiceClient();
        #endregion

        /// <summary>
        /// Add Office 365 user action.
        /// </summary>
        /// <param name="organizationId">The organization Id.</param>
        /// <returns>Returns view.</returns>
        [LayoutInjecter(Layouts.Detail)]
        public ViewResult AddUser(int organizationId)
        {
            // Renders SaveUser with no model, so the form starts empty; EditUser reuses the same
            // view with a loaded user.
            return View("SaveUser");
        }

        /// <summary>
        /// Add Office 365 user action.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>Returns view.</returns>
        [HttpPost]
        public ActionResult AddOffice365User(Office365UserModel model)
        {
            // When validation fails, RedirectSuccess gets null and the service is never called, so
            // an invalid model cannot reach AddOffice365User.
            return RedirectSuccess(
                    !ModelState.IsValid
                    ? null
                    : this._office365UserServiceClient.AddOffice365User(model));
        }

        /// <summary>
        /// Edit Office 365 user action.
        /// </summary>
        /// <param name="organizationId">The organization Id.</param>
        /// <param name="userId">The user Id.</param>
        /// <returns>Returns view.</returns>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult EditUser(int organizationId, int userId)
        {
            //Get user details.
            var o365User = _office365UserServiceClient.GetUserDetails(organizationId, userId);
            // The service may return null for an unknown user. The guard skips the error lookup,
            // and the view then gets a null model.
            if (o365User != null)
            {
                // A missing BuiltinResultCode is passed as 0, so the lookup always gets an int,
                // together with the custom code as returned.
                o365User.CustomErrorMessage = GetCustomErrorMessage(o365User.BuiltinResultCode ?? 0, o365User.CustomResultCode);
            } 

            return View("SaveUser", o365User);
        }

        /// <summary>
        /// Index page of Office 365 user.
        /// </summary>
        /// <param name="organizationId">Organization Id.</param>
        /// <param name="organizationName">Organization Name.</param>
        /// <returns>Returns view.</returns>
        [LayoutInjecter(Layouts.List)]
        public ActionResult Index(int organizationId, string organizationName)
        {
            // The list page gets only the default value of the search model type, not a filled
            // search.
            return View("Index", default(Office365UserSearchModel));
        }


        /// <summary>
        /// List Users action.
        /// </summary>
        /// <param name="searchModel">The search model.</param>
        /// <returns>Returns view.</returns>
        public PartialViewResult ListUsers(Office365UserSearchModel searchModel)
        {
            // Returns just the _ListUsers fragment built from the service's search result for the
            // posted criteria.
            return PartialView("_ListUsers", _office365UserServiceClient.GetOffice365UserSearchResult(searchModel));
        }

        /// <summary>
        /// Delete action.
        /// </summary>
        /// <param name="o365UserId">User id.</param>
        /// <param name="organizationId">Organization id</param>
        /// <returns>Returns json.</returns>
        public ActionResult DeleteUser(int o365UserId, int organizationId)
        {
            // The service takes the organization id first and the user id second, which is the
            // reverse of this action's parameter order.
            return RedirectSuccess(_office365UserServiceClient.DeleteOffice365User(organizationId, o365UserId));
        }

        /// <summary>
        /// Change User Password
        /// </summary>
        /// <param name="organizationId">The organization id</param>
        /// <param name="userId">The user id</param>
        /// <returns>Returns view.</returns>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult ChangeUserPassword(int organizationId, int userId)
        {
            // Flags the shared ChangePassword view as being in edit mode for this request.
            ViewBag.IsEdit = true;
            // Only the two ids are set here; the password fields stay empty until the form is
            // posted to ChangePassword.
            return View("ChangePassword", new Office365UserPasswordModel { OrganizationId = organizationId, UserId = userId });
        }

        /// <summary>
        /// Change Password action
        /// </summary>
        /// <param name="model">The Password model</param>
        /// <returns>Action RedirectSuccess(_office365UserServiceClient.ChangePassword(model))</returns>
        [HttpPost]
        public ActionResult ChangePassword(Office365UserPasswordModel model)
        {
            // Same guard as AddOffice365User: an invalid model passes null to RedirectSuccess
            // without calling the service.
            return RedirectSuccess(
                    !ModelState.IsValid
                    ? null
                    : this._office365UserServiceClient.ChangePassword(model));
        }

        /// <summary>
        /// Get the country.
        /// </summary>
        /// <returns>Action json(_office365UserServiceClient.GetCountries())</returns>
        public JsonResult GetCountries()
        {
            // Maps each country to an id/text pair, with CountryCode as id and CountryName as
            // text. AllowGet lets a plain GET request receive the JSON.
            return Json(_office365UserServiceClient.GetCountries().Select(country => new AyncComboboxDataOptionModel
            {
                 id = country.CountryCode,
                 text = country.CountryName
             })
            , JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Provide service to list the skype configurations
        /// </summary>
        /// <param name="organizationId">The organization Id.</param>
        /// <param name="userId">The user Id.</param>
        /// <returns>Action ViewResult PartialViewResult</returns>
        public ActionResult SkypeSettings(int organizationId, int userId)
        {
            // Loads the same user details as EditUser but does not add a custom error message.
            var user = _office365UserServiceClient.GetUserDetails(organizationId, userId);

            // The user is wrapped as the Office365UserModel of a SkypePolicyModel, in whatever
            // form the service returned it.
            return View(new SkypePolicyModel
            {
                Office365UserModel = user
            });
        }

        /// <summary>
        /// Returns the service's reply to the policy update as JSON, and GET requests are allowed.
        /// </summary>
        public JsonResult UpdateSkypeUserPolicy(UpdateSkypeUserPolicyModel updateSkypeUserPolicyModel)
        {

            return Json(_office365UserServiceClient.UpdateSkypeUserPolicy(updateSkypeUserPolicyModel), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Display office365 user skype dashboard.
        /// </summary>
        /// <param name="organizationId">The organization Id.</param>
        /// <param name="userId">The user Id.</param>
        /// <returns>Action ViewResult.</returns>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult Office365UserSkypeDashboard(int organizationId, int userId)
        {
            // The model is an anonymous object that carries just the two ids.
            return View("Office365UsersSkypeDashboard", new { organizationId, userId });
        }

        /// <summary>
        /// Get Subscription User List action.
        /// </summary>
        /// <param name="organizationId">Organization Id of selected user.</param>
        /// <param name="subscriptionId">Selected subscription id.</param>
        /// <returns>Action ViewResult.</returns>
        [LayoutInjecter(Layouts.Browse)]
        public ActionResult GetSubscriptionUsersList(int organizationId, int subscriptionId)
        {
            // Only the organization and the subscription filter are set; every other search field
            // keeps its default.
            var o365SearchModel = new Office365UserSearchModel
            {
                Office365OrganizationId = organizationId,
                SubscriptionUsersFilter = subscriptionId
            };
            // Renders Office365UsersList with the unexecuted search model, whereas
            // GetSubscriptionUserList renders the same view with the service result.
            return View("Office365UsersList", o365SearchModel);
        }

        /// <summary>
        /// Get Subscription User List.
        /// </summary>
        /// <param name="searchModel">Search Model.</param>
        /// <returns>Action ViewResult.</returns>
        [LayoutInjecter(Layouts.List)]
        public ActionResult GetSubscriptionUserList(Office365UserSearchModel searchModel)
        {
            // Runs the same search that ListUsers uses, but the result goes to a full view with
            // the List layout rather than a partial.
            var recordsAvailable = this._office365UserServiceClient.GetOffice365UserSearchResult(searchModel);
            return View("Office365UsersList", recordsAvailable);
        }
    }
}
