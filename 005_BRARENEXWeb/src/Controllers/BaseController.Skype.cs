using System.Collections.Generic;
using System.IO;
using System.Linq;
using BRARENEX.Web.Common;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Models.Skype;
using BRARENEX.Web.Models.User;
using BRARENEX.Web.Common.ServiceClients;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Controllers
{
    /// <summary>The members that the Skype for Business pages call as inherited.</summary>
    public abstract partial class BaseController
    {
        protected BaseController()
        {
        }

        /// <summary>A controller whose log entries go under the category (LogCategory).</summary>
        protected BaseController(string logCategory)
        {
            LogCategoryName = logCategory;
        }

        protected string LogCategoryName { get; }

        /// <summary>The signed-in user whose rights a list page shows its actions by.</summary>
        protected PermissionModel GetUserPermissions()
        {
            return new PermissionModel { UserId = CurrentUserId, UserName = UserName };
        }

        /// <summary>A grid's paging default: a search that asks for no page size gets Constants.GridPageSize rows.</summary>
        protected void ModeratorGridBinderDefaults<T>(object searchModel = null)
        {
            var take = searchModel?.GetType().GetProperty("Take");
            if (take != null && (int)take.GetValue(searchModel) == 0)
                take.SetValue(searchModel, BRARENEX.Common.Constants.Constants.GridPageSize);
        }

        /// <summary>The user's name as the API knows it (a login name carries its domain).</summary>
        protected ApiResponse<string> GetUserNameWithDomain(string userName)
        {
            return new ApiResponse<string> { CurrentItem = string.IsNullOrEmpty(userName) ? null : userName };
        }

        /// <summary>The Skype for Business servers (their Lync role id and server name) for the pages' server choice.</summary>
        protected List<AyncComboboxDataOptionModel> GetSkypeServersList()
        {
            return new SkypeServerServiceClient().GetSkypeServers();
        }
            /// <summary>The signed-in user (its id and login).</summary>
        protected UserDetailsModel GetLoggedInUser()
        {
            return new Models.Security.HCRoutingIdentityModel { UserId = CurrentUserId, UserIdentity = UserName, FirstName = UserName, LastName = "", HasUserViewFeasibility = CurrentUserId > 0, SecurityToken = bearerToken };
        }

        protected UserDetailsModel loggedInUser => GetLoggedInUser();

        /// <summary>Tells the signed-in user what was done on a Skype user (a failure as an error).</summary>
        protected void AddPortalUserNotification(int notificationId, UserAction action, UserActionStatus status, int skypeUserId, string userName)
        {
            Notify(action + " " + skypeUserId + " (" + userName + "): " + status, status == UserActionStatus.Failure);
        }

        /// <summary>Whether the Skype user of the page is one its server holds (CheckActiveDirectoryForSkypeUser).</summary>
        protected bool IsValidUser { get; private set; }

        /// <summary>A user is valid while its server holds it and it is not being deleted or cleaned up.</summary>
        protected void CheckActiveDirectoryForSkypeUser<T>(T model) where T : EditSkypeUserModel
        {
            IsValidUser = model.IsUserInServer && !model.IsPendingDelete && !model.IsCleanedUp;
        }

        /// <summary>A bulk file is valid when it is there and its first line names its columns; else the link names the file refused.</summary>
        protected bool IsFileFormatValid(string filePath, out string csvDownloadLink)
        {
            var valid = System.IO.File.Exists(filePath) && (System.IO.File.ReadLines(filePath).FirstOrDefault() ?? "").Contains(",");
            csvDownloadLink = valid ? null : Path.GetFileName(filePath ?? "");
            return valid;
        }

        /// <summary>The messages of the Skype users pages: the "skype-users." captions.</summary>
        protected static string Skype_Fail_Update => SkypeUserCaption("Skype_Fail_Update");
        protected static string Skype_Fail_PinPolicy => SkypeUserCaption("Skype_Fail_PinPolicy");
        protected static string ServerAndForwarding_Success_Update => SkypeUserCaption("ServerAndForwarding_Success_Update");
        protected static string ServerAndForwarding_Success_SettingsUpdate => SkypeUserCaption("ServerAndForwarding_Success_SettingsUpdate");
        protected static string Success_ChangePassword => SkypeUserCaption("Success_ChangePassword");
        protected static string Common_Error => SkypeUserCaption("Common_Error");

        private static readonly Localizer.CaptionDelegate SkypeUserCaption = Localizer.Make("skype-users");
    }
}
