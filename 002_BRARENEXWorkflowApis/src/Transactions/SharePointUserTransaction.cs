/*
 * Manages the users of SharePoint sites by pairing a local SharePointUser row, which holds only
 * the site id and login name, with the user's details kept on the site's SharePoint server. Writes
 * reach the server first and touch the database only after the server call returns. A failed
 * create therefore leaves no row, and a failed delete keeps the row. Reads match rows with the
 * server's user list by login name, ignoring case, and mark a user Owner when its login is the
 * user name of the site's owner. Profile, password and role changes all pass through Change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Common.Provisioning.Dtos.SharePoint;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Workflow.Apis.Models.ActiveDirectory;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.SharePoint;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The users of the SharePoint sites (SharePointUser rows, by login name), kept on the site's
    /// SharePoint server through its agent, which holds their names, e-mail, password and roles.
    /// </summary>
    public class SharePointUserTransaction : TransactionBase, ISharePointUserTransaction
    {
        /// <summary>
        /// Must be assigned before any method that reaches the server runs; OnSharePoint hands it
        /// to SharePointSiteTransaction.OnSharePoint together with the site's server role.
        /// </summary>
        public IEndpointsTransaction Endpoints { get; set; }

        /// <summary>
        /// Only GetExistingSharePointUsers uses it, so it must be assigned before that call.
        /// </summary>
        public IOrganizationTransaction Organizations { get; set; }

        public SharePointUserTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        #region Helpers

        /// <summary>
        /// Each lookup opens a fresh UnitOfWork and gives null for an id with no row.
        /// </summary>
        private static SharePointUser Row(int sharePointUserId) => new UnitOfWork().Repository<SharePointUser>().FirstOrDefault(x => x.Id == sharePointUserId);

        private static SharePointSite Site(int siteId) => new UnitOfWork().Repository<SharePointSite>().FirstOrDefault(x => x.Id == siteId);

        /// <summary>
        /// Runs the operation on the server agent of the site's ServerRoleId. Callers that catch
        /// exceptions from it treat them as a server failure.
        /// </summary>
        private T OnSharePoint<T>(SharePointSite site, Func<ISharePointServerEndpoint, T> operation) => SharePointSiteTransaction.OnSharePoint(Endpoints, site.ServerRoleId, operation);

        /// <summary>
        /// Identity fields come from the row and the rest from details. With null details, as
        /// CloneSharePointSiteUser passes, the name and e-mail stay null and Roles is an empty list
        /// rather than null. A null site always yields Member, because IsOwner needs a site.
        /// </summary>
        private static SharePointUserDto ToDto(SharePointUser row, SharePointSite site, SharePointUserPDto details) => new SharePointUserDto
        {
            SharePointUserId = row.Id,
            SiteId = row.SiteId,
            LoginName = row.LoginName,
            DisplayName = details?.DisplayName,
            Email = details?.Email,
            Roles = (details?.Roles ?? new List<string>()).Select(x => new SharePointRoleDto { Name = x }).ToList(),
            SharePointUserRoleTypeId = (int)(IsOwner(row, site) ? SharePointUsersRoleType.Owner : SharePointUsersRoleType.Member)
        };

        /// <summary>The site's owner is the panel user that owns it.</summary>
        private static bool IsOwner(SharePointUser row, SharePointSite site) =>
            site != null && string.Equals(new UnitOfWork().Repository<User>().FirstOrDefault(x => x.Id == site.OwnerId)?.UserName, row.LoginName, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Fetches every user of the site URL in one call. A null Users list becomes empty so
        /// callers can search it, and a recorded user missing from the list simply gets null
        /// details.
        /// </summary>
        private List<SharePointUserPDto> ServerUsers(SharePointSite site) =>
            OnSharePoint(site, sharePoint => sharePoint.GetSharePointSiteUsers(new SharePointSitePDto { SiteUrl = site.SiteUrl })).Users ?? new List<SharePointUserPDto>();

        /// <summary>Runs the change on the user's site; an unknown user or site, or a failure on the server, is an error.</summary>
        private AbstractResult Change(int siteId, int userId, out SharePointSiteDto site, Func<SharePointSite, SharePointUser, string> change)
        {
            var siteRow = Site(siteId);
            var row = Row(userId);
            // site is filled whenever the site row exists, even when the user check below fails,
            // so the caller's out value is set in the error case too.
            site = siteRow == null ? null : new SharePointSiteTransaction(_logger, _transectionName).GetSharePointSite(siteId);
            // A user recorded on another site counts as not found. For example, user 7 of site 3
            // asked for through site 4 gives this error.
            if (siteRow == null || row == null || row.SiteId != siteId)
            {
                return new AbstractResult { ResponseStatus = ResponseStatus.Error, Message = "user not found on the site" };
            }
            try
            {
                // The delegate makes the server call and returns the success message. Any
                // exception it throws becomes an Error result carrying the exception's message.
                return new AbstractResult { ResponseStatus = ResponseStatus.Success, Message = change(siteRow, row) };
            }
            catch (Exception ex)
            {
                return new AbstractResult { ResponseStatus = ResponseStatus.Error, Message = ex.Message };
            }
        }

        #endregion

        /// <summary>Adds the user to the site on its SharePoint server and records it; a login that the site has is refused.</summary>
        public AbstractResult CreateSharePointSiteUser(SharePointUserDto sharePointUserDto, int siteId, bool siteIsDeleted, bool isPmcUser, int currentApiUserId)
        {
            var site = Site(siteId);
            // Only recorded rows are checked for a duplicate login. A user present on the server
            // but without a row is not caught here.
            if (site == null || new UnitOfWork().Repository<SharePointUser>().Any(x => x.SiteId == siteId && x.LoginName == sharePointUserDto.LoginName))
            {
                return new AbstractResult { ResponseStatus = ResponseStatus.Error, Message = site == null ? "site not found" : "User " + sharePointUserDto.LoginName + " already exists" };
            }
            try
            {
                // The server is called before any row is written, so a refused add leaves the
                // database unchanged. When the DTO has no Roles, null is sent rather than an empty
                // list.
                OnSharePoint(site, sharePoint => sharePoint.AddSharePointUser(new SharePointUserPDto
                {
                    SiteUrl = site.SiteUrl, LoginName = sharePointUserDto.LoginName, DisplayName = sharePointUserDto.DisplayName, Email = sharePointUserDto.Email,
                    Password = sharePointUserDto.Password, Roles = sharePointUserDto.Roles?.Select(x => x.Name).ToList()
                }));
            }
            catch (Exception ex)
            {
                return new AbstractResult { ResponseStatus = ResponseStatus.Error, Message = ex.Message };
            }
            // Name, e-mail, password and roles are never stored in the row; they exist only on the
            // server.
            var row = new SharePointUser { SiteId = siteId, LoginName = sharePointUserDto.LoginName };
            using (var scope = new UnitOfWorkScope())
            {
                new UnitOfWork().Repository<SharePointUser>().Add(row);
                scope.Complete();
            }
            // Output carries the row's Id, read after the scope has completed, under the key
            // SharePointUserId.
            return new AbstractResult
            {
                ResponseStatus = ResponseStatus.Success, Message = "User " + row.LoginName + " added",
                Output = new Dictionary<string, object> { ["SharePointUserId"] = row.Id }
            };
        }

        /// <summary>The user's row, or null when there is none.</summary>
        public SharePointUserDto CloneSharePointSiteUser(int sharePointUserId)
        {
            var row = Row(sharePointUserId);
            // Makes no server call, so only id, site, login and Owner/Member are filled, and Roles
            // is empty.
            return row == null ? null : ToDto(row, Site(row.SiteId), null);
        }

        /// <summary>The user with its details from the server, or null when there is none.</summary>
        public SharePointUserDto GetSharePointSiteUserDetails(int sharePointUserId, bool takeAdmins, bool validateSite)
        {
            var row = Row(sharePointUserId);
            var site = row == null ? null : Site(row.SiteId);
            // Gives null both for a missing row and for a row whose site is gone.
            if (site == null)
            {
                return null;
            }
            // The DTO is still returned when the server lacks the user; only the server-side
            // fields stay empty.
            return Ok(ToDto(row, site, ServerUsers(site).FirstOrDefault(x => string.Equals(x.LoginName, row.LoginName, StringComparison.OrdinalIgnoreCase))));
        }

        /// <summary>The site's recorded users with their details from the server, by login name (SortOrder "desc" reverses).</summary>
        public SharePointUserListDto GetSharePointSiteUsers(int siteId, bool? isSiteActive, string sortType, string sortOrder, bool showAllAliasUsers, bool showOnlyAliasUsers)
        {
            var site = Site(siteId);
            var details = ServerUsers(site);
            // ToList ends the database query, so the projection and sort run in memory. Each row
            // gets the server entry with the same login, ignoring case.
            var users = new UnitOfWork().Repository<SharePointUser>().Where(x => x.SiteId == siteId).ToList()
                .Select(row => ToDto(row, site, details.FirstOrDefault(x => string.Equals(x.LoginName, row.LoginName, StringComparison.OrdinalIgnoreCase))))
                .OrderBy(x => x.LoginName).ToList();
            // The list is always sorted by LoginName ascending, and only sortOrder "desc", in any
            // casing, reverses it. For example, alice, bob becomes bob, alice.
            if (string.Equals(sortOrder, "desc", StringComparison.OrdinalIgnoreCase))
            {
                users.Reverse();
            }
            return Ok(new SharePointUserListDto { Users = users });
        }

        /// <summary>Removes the user from its site on the server, then its row.</summary>
        public ResponseStatus DeleteSharePointSiteUser(int sharePointUserId)
        {
            var row = Row(sharePointUserId);
            var site = row == null ? null : Site(row.SiteId);
            if (site == null)
            {
                return ResponseStatus.Error;
            }
            try
            {
                // Removal on the server comes first. If it throws, Error is returned and the row
                // stays, so the row and the server still agree.
                OnSharePoint(site, sharePoint => sharePoint.DeleteSharePointUser(new SharePointUserDeletePDto { SiteUrl = site.SiteUrl, LoginName = row.LoginName }));
            }
            catch (Exception)
            {
                return ResponseStatus.Error;
            }
            using (var scope = new UnitOfWorkScope())
            {
                // The row is fetched again through this scope's repository, and that repository
                // performs the delete.
                var rows = new UnitOfWork().Repository<SharePointUser>();
                rows.Delete(rows.FirstOrDefault(x => x.Id == sharePointUserId));
                scope.Complete();
            }
            return ResponseStatus.Success;
        }

        /// <summary>The user's roles on the site: "Forbidden" for another organization's site, "Owner" for the site's owner.</summary>
        public SharePointRoleListDto GetSharePointUserRoles(int siteId, int userId, int? organizationId, int accountTypeId, int currentApiUserId, out SharePointSiteDto site)
        {
            var siteRow = Site(siteId);
            var row = Row(userId);
            // As in Change, site is filled whenever the site row exists, even when access is
            // refused below.
            site = siteRow == null ? null : new SharePointSiteTransaction(_logger, _transectionName).GetSharePointSite(siteId);
            // Any mismatch returns only the Message "Forbidden" with no roles. A null
            // organizationId skips the organization test.
            if (siteRow == null || row == null || row.SiteId != siteId || (organizationId != null && siteRow.OrganizationId != organizationId))
            {
                return new SharePointRoleListDto { Message = "Forbidden" };
            }
            // Unlike the Change-based methods, this server call is not caught, so a failure
            // propagates to the caller.
            var roles = OnSharePoint(siteRow, sharePoint => sharePoint.GetSharePointUserRoles(new SharePointUserPDto { SiteUrl = siteRow.SiteUrl, LoginName = row.LoginName })).Roles ?? new List<string>();
            var list = Ok(new SharePointRoleListDto { Roles = roles.Select(x => new SharePointRoleDto { Name = x }).ToList() });
            // Message is set after Ok and so is the value the caller sees: "Owner" when the login
            // matches the owner's user name, otherwise "Success".
            list.Message = IsOwner(row, siteRow) ? "Owner" : "Success";
            return list;
        }

        public AbstractResult UpdateSharePointUserRoles(int siteId, int userId, SharePointRoleListDto roleList, bool isPmcUser, int currentApiUserId, out SharePointSiteDto site) =>
            Change(siteId, userId, out site, (siteRow, row) =>
            {
                // Sends the given role names for the user. A null roleList or null Roles sends an
                // empty list.
                OnSharePoint(siteRow, sharePoint => sharePoint.UpdateSharePointUser(new SharePointUserPDto { SiteUrl = siteRow.SiteUrl, LoginName = row.LoginName, Roles = (roleList?.Roles ?? new List<SharePointRoleDto>()).Select(x => x.Name).ToList() }));
                return "Roles of " + row.LoginName + " updated";
            });

        /// <summary>Finds the user's site; the roles are kept on the server alone, so no role rows are left to mark.</summary>
        public void UpdateSharePointUserRolesAsDeleted(int userId, bool isPmcUser, int currentApiUserId, out SharePointSiteDto site)
        {
            var row = Row(userId);
            // site is null when the user row is missing, and nothing else is touched.
            site = row == null ? null : new SharePointSiteTransaction(_logger, _transectionName).GetSharePointSite(row.SiteId);
        }

        public AbstractResult ChangeSharePointUserPassword(int siteId, int userId, string newPassword, string newPasswordAgain, bool isPmcUser, int currentApiUserId, out SharePointSiteDto site)
        {
            // Empty or mismatched passwords are refused before anything reaches the server. Change
            // is still called with user 0 and a null delegate only to fill site, and its result is
            // dropped.
            if (string.IsNullOrEmpty(newPassword) || newPassword != newPasswordAgain)
            {
                Change(siteId, 0, out site, null);
                return new AbstractResult { ResponseStatus = ResponseStatus.Error, Message = "the passwords are empty or differ" };
            }
            return Change(siteId, userId, out site, (siteRow, row) =>
            {
                OnSharePoint(siteRow, sharePoint => sharePoint.UpdateSharePointUser(new SharePointUserPDto { SiteUrl = siteRow.SiteUrl, LoginName = row.LoginName, Password = newPassword }));
                return "Password of " + row.LoginName + " changed";
            });
        }

        public AbstractResult UpdateSharePointUserProperties(int siteId, int userId, SharePointGeneralProfileDto userProfileDto, bool isPmcUser, int currentApiUserId, out SharePointSiteDto site) =>
            Change(siteId, userId, out site, (siteRow, row) =>
            {
                // Only display name and e-mail are sent, and a null profile sends null for both.
                OnSharePoint(siteRow, sharePoint => sharePoint.UpdateSharePointUser(new SharePointUserPDto { SiteUrl = siteRow.SiteUrl, LoginName = row.LoginName, DisplayName = userProfileDto?.DisplayName, Email = userProfileDto?.Email }));
                return "Profile of " + row.LoginName + " updated";
            });

        /// <summary>The directory users of the site's organization.</summary>
        public ActiveDirectoryUsersListDto GetExistingSharePointUsers(int siteId, int? organizationId, int currentApiUserId, out SharePointSiteDto site)
        {
            site = new SharePointSiteTransaction(_logger, _transectionName).GetSharePointSite(siteId);
            // A site that cannot be found gives an empty list. Otherwise Organizations looks up
            // users by the site's server role and organization.
            return site == null ? new ActiveDirectoryUsersListDto() : Organizations.GetExistingOrganizationUsers(site.ServerRoleId, site.OrganizationId, 0, siteId, currentApiUserId);
        }

        #region The first commit's forms

        public StatusDto AddSharePointUser(SharePointUserDto sharePointUserDto, ServerRoleDto serverRoleDetails)
        {
            // Uses the DTO's own SiteId. The new id in Output is dropped, leaving only success and
            // message.
            var result = CreateSharePointSiteUser(sharePointUserDto, sharePointUserDto.SiteId, false, true, 0);
            return new StatusDto { Success = result.ResponseStatus == ResponseStatus.Success, Message = result.Message };
        }

        public SharePointUserListDto GetAllSharePointUsers(SharePointUserSearchDto searchDetails) =>
            GetSharePointSiteUsers(searchDetails.SiteId, searchDetails.IsSiteActive, searchDetails.SortType, searchDetails.SortOrder, searchDetails.ShowAllAliasUsers, searchDetails.ShowOnlyAliasUsers);

        public SharePointUserDto GetSharePointUserDetails(int sharePointUserId) => GetSharePointSiteUserDetails(sharePointUserId, false, true);

        public StatusDto DeleteSharePointUser(SharePointUserDeleteDto deleteDto) =>
            new StatusDto { Success = DeleteSharePointSiteUser(deleteDto.SharePointUserId) == ResponseStatus.Success };

        public SharePointRoleListDto GetSharePointUserRoles(SharePointUserDto sharePointUserDto) =>
            GetSharePointUserRoles(sharePointUserDto.SiteId, sharePointUserDto.SharePointUserId, null, 0, 0, out _);

        /// <summary>
        /// Routes through the profile overload below, which ends in Change.
        /// </summary>
        public StatusDto UpdateSharePointUser(SharePointUserDto sharePointUserDto) =>
            UpdateSharePointUserProperties(new SharePointGeneralProfileDto { SiteId = sharePointUserDto.SiteId, SharePointUserId = sharePointUserDto.SharePointUserId, DisplayName = sharePointUserDto.DisplayName, Email = sharePointUserDto.Email });

        public StatusDto ChangeSharePointUserPassword(SharePointUserDto sharePointUserDto)
        {
            // The single Password is passed as both entries, so the match check refuses only an
            // empty password.
            var result = ChangeSharePointUserPassword(sharePointUserDto.SiteId, sharePointUserDto.SharePointUserId, sharePointUserDto.Password, sharePointUserDto.Password, true, 0, out _);
            return new StatusDto { Success = result.ResponseStatus == ResponseStatus.Success, Message = result.Message };
        }

        public StatusDto UpdateSharePointUserProperties(SharePointGeneralProfileDto userProfileDto)
        {
            var result = UpdateSharePointUserProperties(userProfileDto.SiteId, userProfileDto.SharePointUserId, userProfileDto, true, 0, out _);
            return new StatusDto { Success = result.ResponseStatus == ResponseStatus.Success, Message = result.Message };
        }

        public SharePointGeneralProfileDto GetSharePointUserProperties(SharePointGeneralProfileDto userProfileDto)
        {
            var user = GetSharePointSiteUserDetails(userProfileDto.SharePointUserId, false, true);
            // Null when the user or its site is missing; otherwise the display name and e-mail
            // come from the server's entry for the user.
            return user == null ? null : Ok(new SharePointGeneralProfileDto { SiteId = user.SiteId, SharePointUserId = user.SharePointUserId, DisplayName = user.DisplayName, Email = user.Email });
        }

        public ActiveDirectoryUsersListDto GetExistingSharePointUsers(ExistingSharePointUserDto orgDto) => GetExistingSharePointUsers(orgDto.SiteId, orgDto.OrganizationId, orgDto.ApiUserId, out _);

        #endregion
    }
}
