/*
 * Declares the SharePoint group operations of the transaction layer: adding and deleting groups,
 * listing a site's groups, and reading or changing a group's users and roles. Most operations have
 * two forms. One takes a group DTO; the other names the group by site id and group name. Every
 * change in either form returns a StatusDto.
 */
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.SharePoint;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ISharePointGroupTransaction
    {
        StatusDto AddSharePointGroup(SharePointGroupDto sharePointGroupDto);

        StatusDto DeleteSharePointGroup(SharePointGroupDeleteDto groupDeleteDto);

        SharePointGroupListDto GetSharePointSiteGroups(SharePointSiteDto spSiteDto);

        SharePointUserListDto GetSharePointGroupUsers(SharePointGroupDto sharePointGroupDto);

        SharePointRoleListDto GetSharePointGroupRoles(SharePointGroupDto sharePointGroupDto);

        StatusDto UpdateSharePointGroupRoles(SharePointGroupDto sharePointGroupDto);

        StatusDto AddSharePointGroupUsers(SharePointGroupDto sharePointGroupDto);

        StatusDto RemoveSharePointGroupUsers(SharePointGroupDto sharePointGroupDto);
    
        // The forms in which SharePointGroupController calls the transaction: a group by its site and name.
        StatusDto AddSharePointGroup(SharePointGroupDto sharePointGroupDto, int siteId);

        /// <summary>
        /// The name is plural, so this is a separate member from DeleteSharePointGroup, which takes
        /// a delete DTO instead of a site id and name.
        /// </summary>
        StatusDto DeleteSharePointGroups(int siteId, string groupName);

        SharePointRoleListDto GetSharePointGroupRoles(int siteId, string groupName);

        /// <summary>
        /// The replacement roles come as a role list beside the site id and group name.
        /// </summary>
        StatusDto UpdateSharePointGroupRoles(int siteId, string groupName, SharePointRoleListDto roleList);

        SharePointUserListDto GetSharePointGroupUsers(int siteId, string groupName);

        /// <summary>
        /// The members to add come as a member list, apart from the group's site and name.
        /// </summary>
        StatusDto AddSharePointGroupUsers(int siteId, string groupName, SharePointGroupMemberListDto userList);

        StatusDto RemoveSharePointGroupUsers(int siteId, string groupName, SharePointGroupMemberListDto userList);
    }
}
