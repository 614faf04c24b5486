/*
 * Declares the contract for SharePoint Online group operations on a site in two styles. The first
 * set passes a single DTO per call. The second set passes an O365SharePointSiteDto and the
 * Organization entity on each call, adds the group name wherever a single group is meant, and
 * takes role and member lists as separate arguments.
 */
using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.SharePoint;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IOffice365SharePointGroupTransaction
    {
        StatusDto AddSharePointGroup(Office365SharePointGroupDto sharePointGroupDto);
        StatusDto DeleteSharePointGroup(Office365SharePointGroupDeleteDto groupDeleteDto);
        /// <summary>
        /// Listing a site's groups takes a SharePointSiteDto here, while GetGroupsForSite takes an
        /// O365SharePointSiteDto.
        /// </summary>
        Office365SharePointGroupListDto GetSharePointSiteGroups(SharePointSiteDto spSiteDto);
        /// <summary>
        /// Users and roles are read, added and removed through the same
        /// Office365SharePointGroupDto.
        /// </summary>
        Office365SharePointUserListDto GetSharePointGroupUsers(Office365SharePointGroupDto sharePointGroupDto);
        SharePointRoleListDto GetSharePointGroupRoles(Office365SharePointGroupDto sharePointGroupDto);
        StatusDto AddSharePointGroupRoles(Office365SharePointGroupDto sharePointGroupDto);
        StatusDto RemoveharePointGroupRoles(Office365SharePointGroupDto sharePointGroupDto);
        StatusDto AddSharePointGroupUsers(Office365SharePointGroupDto sharePointGroupDto);
        StatusDto RemoveSharePointGroupUsers(Office365SharePointGroupDto sharePointGroupDto);

        // As Office365SharePointGroupController calls them
        StatusDto CreateGroup(O365SharePointSiteDto site, string groupName, BRARENEX.DAL.Entities.Organization organization);
        /// <summary>
        /// GetGroupsForSite returns an IEnumerable of Office365SharePointSiteGroup from the
        /// Transactions namespace rather than a list DTO.
        /// </summary>
        System.Collections.Generic.IEnumerable<Transactions.Office365SharePointSiteGroup> GetGroupsForSite(O365SharePointSiteDto site, BRARENEX.DAL.Entities.Organization organization);
        StatusDto DeleteGroup(O365SharePointSiteDto site, string groupName, BRARENEX.DAL.Entities.Organization organization);
        SharePointRoleListDto GetGroupRoles(O365SharePointSiteDto site, string groupName, BRARENEX.DAL.Entities.Organization organization);
        /// <summary>
        /// Role changes take a SharePointRoleListDto and member changes take a
        /// SharePointGroupMemberListDto, the same types GetGroupRoles and GetGroupMembers return.
        /// </summary>
        StatusDto AddGroupRoles(O365SharePointSiteDto site, string groupName, SharePointRoleListDto roleList, BRARENEX.DAL.Entities.Organization organization);
        StatusDto RemoveGroupRoles(O365SharePointSiteDto site, string groupName, SharePointRoleListDto roleList, BRARENEX.DAL.Entities.Organization organization);
        SharePointGroupMemberListDto GetGroupMembers(O365SharePointSiteDto site, string groupName, BRARENEX.DAL.Entities.Organization organization);
        StatusDto AddMemberToGroup(O365SharePointSiteDto site, string groupName, SharePointGroupMemberListDto userList, BRARENEX.DAL.Entities.Organization organization);
        StatusDto RemoveMemberFromGroup(O365SharePointSiteDto site, string groupName, SharePointGroupMemberListDto userList, BRARENEX.DAL.Entities.Organization organization);
    }
}
