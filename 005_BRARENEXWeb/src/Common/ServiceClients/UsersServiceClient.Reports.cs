using System.Collections.Generic;
using System.Linq;
using BRARENEX.Web.Common.Constants;
using BRARENEX.Web.Models.User;
using Newtonsoft.Json.Linq;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>The report pages' calls of this client, on the API's panel-users routes.</summary>
    public partial class UsersServiceClient
    {
        public PanelUserModel GetUserById(int userId)
        {
            var result = CallOperation("GET panel-users/{0}", null, userId);
            return result.OperationFailed() ? null : ToPanelUser(result.Data["User"] ?? result.Data);
        }

        /// <summary>The team leads to choose from: the API keeps no teams, so there are none.</summary>
        public Models.Invoice.DropDownListModel GetUserTeamLeadsDd()
        {
            return new Models.Invoice.DropDownListModel();
        }

        /// <summary>The level of a user group: a role of this panel is its own level.</summary>
        public int GetUserGroupLevelById(int groupId)
        {
            return groupId;
        }

        /// <summary>Whether the owner may manage the user: itself or one of its customers.</summary>
        public bool HasAccessToManageUser(int ownerId, int userId)
        {
            if (ownerId == userId) return true;
            var result = CallOperation("GET panel-users/{0}", null, userId);
            return !result.OperationFailed() && (int?)(result.Data["User"] ?? result.Data)["PrimaryOwnerId"] == ownerId;
        }

        public List<PanelUserModel> SelectUsers(UserListSearchModal search)
        {
            return Users(new { PageSize = search.PageSize > 0 ? search.PageSize : 1000, Page = search.PageNo > 0 ? search.PageNo : 1 });
        }

        public List<PanelUserModel> SelectAllUserIdAndUserName()
        {
            return Users(new { PageSize = 1000 });
        }

        /// <summary>The user of the given login name (the key names the plug-in script, which this panel has one of).</summary>
        public PanelUserModel GetUserByPluginUserName(string userName, int pluginScriptUserKey)
        {
            return Users(new { UserName = userName, PageSize = 1000 }).FirstOrDefault(u => u.UserName == userName);
        }

        /// <summary>The administrator's settings of the user: the API keeps none (no 002 route), so there are none.</summary>
        public AdminSettingModel GetAdminSettings(int userId)
        {
            return null;
        }

        private List<PanelUserModel> Users(object search)
        {
            var result = CallOperation("GET panel-users", search);
            return result.OperationFailed() ? new List<PanelUserModel>() : (result.Data["Users"] ?? new JArray()).Select(ToPanelUser).ToList();
        }

        private static PanelUserModel ToPanelUser(JToken user)
        {
            return new PanelUserModel
            {
                UserId = (int?)user["UserId"] ?? 0,
                UserName = (string)user["UserName"],
                Name = (string)user["FullName"] ?? (string)user["UserName"],
                Email = (string)user["Email"],
                GroupId = (int?)user["RoleId"] ?? 0,
                TypeKey = (bool?)user["IsAdmin"] == true ? UserTypeKey.Administrator : UserTypeKey.User,
                FirstName = (string)user["FirstName"] ?? (string)user["UserName"],
                LastName = (string)user["Surname"],
                CompanyAdminId = (int?)user["OwnerId"] ?? 0
            };
        }
    }
}
