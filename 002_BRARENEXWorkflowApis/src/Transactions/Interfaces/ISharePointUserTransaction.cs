/*
 * Declares the SharePoint user operations: creating, listing, reading, cloning and deleting users,
 * and reading or changing their roles, password and profile properties. It also finds existing
 * directory users. The DTO members carry everything in one object. The site-scoped members take
 * site and user ids directly, plus the calling API user id and a PMC-user flag. Several of those
 * return the site through an out parameter.
 */
using BRARENEX.Workflow.Apis.Models.ActiveDirectory;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.SharePoint;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ISharePointUserTransaction
    {
        StatusDto AddSharePointUser(SharePointUserDto sharePointUserDto, ServerRoleDto serverRoleDetails);

        SharePointUserListDto GetAllSharePointUsers(SharePointUserSearchDto searchDetails);

        SharePointUserDto GetSharePointUserDetails(int sharePointUserId);

        StatusDto DeleteSharePointUser(SharePointUserDeleteDto deleteDto);

        SharePointRoleListDto GetSharePointUserRoles(SharePointUserDto sharePointUserDto);

        StatusDto UpdateSharePointUser(SharePointUserDto sharePointUserDto);

        StatusDto ChangeSharePointUserPassword(SharePointUserDto sharePointUserDto);

        StatusDto UpdateSharePointUserProperties(SharePointGeneralProfileDto userProfileDto);

        SharePointGeneralProfileDto GetSharePointUserProperties(SharePointGeneralProfileDto userProfileDto);

        ActiveDirectoryUsersListDto GetExistingSharePointUsers(ExistingSharePointUserDto orgDto);

        // The forms in which the SharePoint user controller calls the transaction.
        AbstractResult CreateSharePointSiteUser(SharePointUserDto sharePointUserDto, int siteId, bool siteIsDeleted, bool isPmcUser, int currentApiUserId);

        /// <summary>
        /// Takes only the id of the user whose data the returned DTO is built from.
        /// </summary>
        SharePointUserDto CloneSharePointSiteUser(int sharePointUserId);

        /// <summary>
        /// The two flags are passed straight to the implementation; the signature alone fixes no
        /// default for either.
        /// </summary>
        SharePointUserDto GetSharePointSiteUserDetails(int sharePointUserId, bool takeAdmins, bool validateSite);

        /// <summary>
        /// isSiteActive is a nullable bool, so it has a third value, null, besides true and false.
        /// </summary>
        SharePointUserListDto GetSharePointSiteUsers(int siteId, bool? isSiteActive, string sortType, string sortOrder, bool showAllAliasUsers, bool showOnlyAliasUsers);

        /// <summary>
        /// Returns ResponseStatus, unlike the StatusDto of the DTO-based DeleteSharePointUser.
        /// </summary>
        ResponseStatus DeleteSharePointSiteUser(int sharePointUserId);

        /// <summary>
        /// The language requires the out site to be assigned before a normal return, so a caller
        /// reading it after the call always gets a value, though that value may be null.
        /// </summary>
        SharePointRoleListDto GetSharePointUserRoles(int siteId, int userId, int? organizationId, int accountTypeId, int currentApiUserId, out SharePointSiteDto site);

        AbstractResult UpdateSharePointUserRoles(int siteId, int userId, SharePointRoleListDto roleList, bool isPmcUser, int currentApiUserId, out SharePointSiteDto site);

        /// <summary>
        /// Returns nothing; its only output is the out site.
        /// </summary>
        void UpdateSharePointUserRolesAsDeleted(int userId, bool isPmcUser, int currentApiUserId, out SharePointSiteDto site);

        /// <summary>
        /// The new password comes twice, as newPassword and newPasswordAgain.
        /// </summary>
        AbstractResult ChangeSharePointUserPassword(int siteId, int userId, string newPassword, string newPasswordAgain, bool isPmcUser, int currentApiUserId, out SharePointSiteDto site);

        AbstractResult UpdateSharePointUserProperties(int siteId, int userId, SharePointGeneralProfileDto userProfileDto, bool isPmcUser, int currentApiUserId, out SharePointSiteDto site);

        /// <summary>
        /// organizationId is nullable, so a caller may leave the organization unset.
        /// </summary>
        ActiveDirectoryUsersListDto GetExistingSharePointUsers(int siteId, int? organizationId, int currentApiUserId, out SharePointSiteDto site);
    }
}
