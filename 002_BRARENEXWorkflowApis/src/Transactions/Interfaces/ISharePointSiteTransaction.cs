/*
 * Declares the SharePoint site operations: adding a site on a given server role, searching,
 * reading details and statistics, deleting, listing roles and adding sub-sites. The later members
 * address sites by numeric id. They also import an existing site for an API user and server role,
 * and list a site's groups and sub-sites.
 */
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.SharePoint;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ISharePointSiteTransaction
    {
        SharePointSiteDto AddSharePointSite(SharePointSiteDto sharePointSiteDto, ServerRoleDto serverRoleDetails);

        SharePointSiteListDto GetAllSharePointSites(SharePointSiteSearchDto searchDetails);

        SharePointSiteDto GetSharePointSiteDetails(int sharePointSiteId);

        StatusDto DeleteSharePointSite(SharePointSiteDeleteDto deleteDto);

        SharePointRoleListDto GetSharePointSiteRoles(SharePointSiteDto sharePointSiteDto);

        SharePointSubSiteDto AddSharePointSubSite(SharePointSubSiteDto sharePointSiteDto);

        SharePointSiteDetailDto GetSharePointSiteStats(SharePointSiteDto sharePointSiteDto);
    
        // The forms in which the organizations and SharePoint controllers call the transaction.
        SharePointSiteDto ImportSharePointSite(SharePointSiteDto sharePointSiteDto, int apiUserId, int serverRoleId);

        SharePointSiteDto GetSharePointSite(int sharePointSiteId);

        /// <summary>
        /// This is a third read by the same site id, besides GetSharePointSite and
        /// GetSharePointSiteDetails, each with its own member.
        /// </summary>
        SharePointSiteDto GetSharePointSiteEssentialInfo(int sharePointSiteId);

        SharePointGroupListDto GetSharePointGroups(int sharePointSiteId);

        SharePointSiteListDto GetAllSharePointSubSites(int sharePointSiteId);
    }
}
