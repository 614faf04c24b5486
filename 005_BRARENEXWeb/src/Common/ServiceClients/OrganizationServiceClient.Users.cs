using System.Collections.Generic;
using System.Linq;
using BRARENEX.Web.Models.Common;
using UserService = BRARENEX.Servers.ServiceContracts.UserServiceReference;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>The users pages' calls of this client: the organizations a user may be given (organizations routes).</summary>
    public partial class OrganizationServiceClient : ServiceClientBase
    {
        private List<UserService.OrganizationModel> Organizations(string search)
        {
            return CallOperation("GET organizations", new { SearchTerm = search, PageNumber = 1, PageSize = 0 }).GetDataSetResult<UserService.OrganizationModel>().DataList ?? new List<UserService.OrganizationModel>();
        }

        /// <summary>The signed-in user's organizations (GET organizations).</summary>
        public DataResponseModel<UserService.OrganizationModel> BrowseOrganizationsForSelection(PagedDataModel model)
        {
            var list = Organizations(model.CommonSearch);
            return new DataResponseModel<UserService.OrganizationModel> { EntityList = list, TotalCount = list.Count };
        }

        /// <summary>The organizations given to the user (GET organizations/exchange/assign-organizations/{userId}).</summary>
        public DataResponseModel<UserService.UserOrganizationModel> BrowseUserOrganizations(PagedDataModel model)
        {
            var result = CallOperation("GET organizations/exchange/assign-organizations/{0}", null, model.Value("CustomerId"));
            var list = result.OperationFailed() ? new List<UserService.UserOrganizationModel>() : result.GetDataSetResult<UserService.UserOrganizationModel>().DataList;
            return new DataResponseModel<UserService.UserOrganizationModel> { EntityList = list, TotalCount = list.Count, ErrorCode = result.OperationFailed() ? -1 : 0 };
        }

        /// <summary>The organization of that distinguished name (its OU path or system name).</summary>
        public UserService.OrganizationModel GetOrganizationDetail(PagedDataModel model)
        {
            var name = model.Value("DistinguishedName");
            return Organizations(null).FirstOrDefault(o => o.OUPath == name || o.SystemName == name || o.DistinguishedName == name);
        }
    }
}
