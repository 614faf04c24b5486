using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.SharePoint;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ISharePointGroupTransaction
    {
        /// <summary>
        /// Adds a group to a collaboration site; success or failure comes back in the status rather
        /// than as a return value.
        /// </summary>
        StatusDto AddSharePointGroup(SharePointGroupDto sharePointGroupDto);

        StatusDto DeleteSharePointGroup(SharePointGroupDeleteDto groupDeleteDto);

        /// <summary>
        /// Lists the groups of the site described by the given site details.
        /// </summary>
        SharePointGroupListDto GetSharePointSiteGroups(SharePointSiteDto spSiteDto);

        SharePointUserListDto GetSharePointGroupUsers(SharePointGroupDto sharePointGroupDto);

        SharePointRoleListDto GetSharePointGroupRoles(SharePointGroupDto sharePointGroupDto);

        /// <summary>
        /// Takes the group's roles from the same group details used to read them.
        /// </summary>
        StatusDto UpdateSharePointGroupRoles(SharePointGroupDto sharePointGroupDto);

        StatusDto AddSharePointGroupUsers(SharePointGroupDto sharePointGroupDto);

        StatusDto RemoveSharePointGroupUsers(SharePointGroupDto sharePointGroupDto);
    }
}
