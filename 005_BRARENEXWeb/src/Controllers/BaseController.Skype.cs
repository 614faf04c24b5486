using System.Collections.Generic;
using BRARENEX.Web.Common;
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
    }
}
