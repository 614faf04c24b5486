using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.SharePoint;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Contract for groups within collaboration sites, their users and their roles.
    /// </summary>
    public interface IOffice365SharePointGroupTransaction
    {
        StatusDto AddSharePointGroup(Office365SharePointGroupDto sharePointGroupDto);
        StatusDto DeleteSharePointGroup(Office365SharePointGroupDeleteDto groupDeleteDto);
        /// <summary>
        /// Lists the groups of the site given by the site DTO.
        /// </summary>
        Office365SharePointGroupListDto GetSharePointSiteGroups(SharePointSiteDto spSiteDto);
        Office365SharePointUserListDto GetSharePointGroupUsers(Office365SharePointGroupDto sharePointGroupDto);
        /// <summary>
        /// Roles and users are read, added and removed through the group DTO itself.
        /// </summary>
        SharePointRoleListDto GetSharePointGroupRoles(Office365SharePointGroupDto sharePointGroupDto);
        StatusDto AddSharePointGroupRoles(Office365SharePointGroupDto sharePointGroupDto);
        /// <summary>
        /// Role removal, named as it stands, pairs with the role add above.
        /// </summary>
        StatusDto RemoveharePointGroupRoles(Office365SharePointGroupDto sharePointGroupDto);
        StatusDto AddSharePointGroupUsers(Office365SharePointGroupDto sharePointGroupDto);
        StatusDto RemoveSharePointGroupUsers(Office365SharePointGroupDto sharePointGroupDto);
    }
}
