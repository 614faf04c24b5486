using System.Linq;
using System.Text.RegularExpressions;
using BRARENEX.Web.Models.Common;
using BRARENEX.Web.Models.Organizations;
using Core = BRARENEX.Servers.ServiceContracts.Core;
using Security = BRARENEX.Servers.ServiceContracts.SecurityServiceReference;
using UserService = BRARENEX.Servers.ServiceContracts.UserServiceReference;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>The users pages' calls of this client: staff members and the members of a directory group.</summary>
    public partial class ActiveDirectoryServiceClient : ServiceClientBase
    {
        public const string NoGroupMembersRoute = "The API has no route that adds or removes a member of a directory group";

        /// <summary>The number that the caller's filter gives the field ("OwnerId = 5"), or 0.</summary>
        private static int Filtered(PagedDataModel model, string field)
        {
            var match = Regex.Match(model.FilterWhereClause ?? string.Empty, field + @"\s*=\s*(\d+)");
            return match.Success ? int.Parse(match.Groups[1].Value) : 0;
        }

        /// <summary>The owner's users (GET panel-users: the signed-in user's users, those of that owner kept).</summary>
        public DataResponseModel<Security.CustomerModel> GetStaffMembers(PagedDataModel model)
        {
            var ownerId = Filtered(model, "OwnerId");
            var users = new UsersServiceClient().GetUserBybasicsFilterClientModel(new PagedDataModel { PageSize = 0 });
            users.EntityList = users.EntityList.Where(u => u.OwnerId == ownerId).ToList();
            users.TotalCount = users.EntityList.Count;
            return users;
        }

        /// <summary>The directory users of the organization whose name starts with the text searched (GET active-directory/users).</summary>
        public DataResponseModel<UserService.OrganizationObjectModel> SearchAdMembers(PagedDataModel model)
        {
            var search = Regex.Match(model.FilterWhereClause ?? string.Empty, @"LIKE '([^%']*)%'").Groups[1].Value;
            var result = CallOperation("GET active-directory/users", new { OrganizationId = Filtered(model, "OrganizationId"), SearchTerm = search, PageNumber = 1, PageSize = 0 });
            var list = result.GetDataSetResult<UserService.OrganizationObjectModel>();
            return new DataResponseModel<UserService.OrganizationObjectModel> { EntityList = list.DataList ?? new System.Collections.Generic.List<UserService.OrganizationObjectModel>(), TotalCount = list.TotalCount, ErrorCode = result.OperationFailed() ? -1 : 0 };
        }

        /// <summary>The directory object of that distinguished name, among the users of the directory.</summary>
        public UserService.OrganizationObjectModel GetAdObjectDetail(PagedDataModel model)
        {
            var name = model.Value("DistinguishedName");
            return CallOperation("GET active-directory/users", new { PageNumber = 1, PageSize = 0 }).GetDataSetResult<UserService.OrganizationObjectModel>().DataList?
                .FirstOrDefault(o => o.ObjectDN == name || o.DistinguishedName == name);
        }

        public Core.EntityDirectoryModel AddAdObject(AdObjectModel member)
        {
            return new Core.EntityDirectoryModel { ErrorCode = 501, Value = NoGroupMembersRoute };
        }

        public Core.EntityDirectoryModel DeleteAdObject(AdObjectModel member)
        {
            return new Core.EntityDirectoryModel { ErrorCode = 501, Value = NoGroupMembersRoute };
        }
    }
}
