/*
 * Passes group operations for a recorded SharePoint site to that site's SharePoint server and
 * turns the answers into the workflow's DTOs. Every public method goes through OnSite. OnSite uses
 * Read to check that the site row exists, run the operation and turn any exception into a failed
 * status. Call opens the agent endpoint for the site's server role through
 * SharePointSiteTransaction.OnSharePoint, which throws when the agent reports a failed status.
 * Changes send a SharePointGroupPDto built by Group with the site URL and group name, after the
 * caller adds the roles or users. Endpoints must be assigned before any method runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.Common.Provisioning.Dtos.SharePoint;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.SharePoint;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The security groups of the SharePoint sites, kept on the SharePoint server of the site's role
    /// (through its agent): a group has roles and members (the site's users, by login name). A
    /// failure answers a failed status with the server's message.
    /// </summary>
    public class SharePointGroupTransaction : TransactionBase, ISharePointGroupTransaction
    {
        public IEndpointsTransaction Endpoints { get; set; }

        public SharePointGroupTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>
        /// Loads the site row a second time inside the operation. Read has already checked that it
        /// exists, so this throw happens only if the row disappears between the two reads, and Read
        /// then answers it as a 502.
        /// </summary>
        private static SharePointSite Site(int siteId) =>
            new UnitOfWork().Repository<SharePointSite>().FirstOrDefault(x => x.Id == siteId) ?? throw new InvalidOperationException("Site " + siteId + " does not exist");

        /// <summary>
        /// Runs the operation on the site's SharePoint server; an unknown site is 404, a failure 502.
        /// A change (StatusDto result) that fails throws instead, with the message: its callers answer
        /// 200 whatever a status says.
        /// </summary>
        private T OnSite<T>(T result, int siteId, Func<SharePointSite, T> operation) where T : StatusDto
        {
            // The check is on the exact type, so list results, which derive from StatusDto, come
            // back carrying their failed status instead of being thrown.
            if (typeof(T) == typeof(StatusDto))
            {
                var status = Read(result, siteId, operation);
                return status.Success ? status : throw new InvalidOperationException(status.Message);
            }
            return Read(result, siteId, operation);
        }

        private T Read<T>(T result, int siteId, Func<SharePointSite, T> operation) where T : StatusDto
        {
            // All is true when no row has this id, including when the table is empty, so the 404
            // is decided before the server is contacted.
            if (new UnitOfWork().Repository<SharePointSite>().All(x => x.Id != siteId))
            {
                return Fail(result, HttpStatusCode.NotFound, "site not found");
            }
            try
            {
                // Ok is applied to whatever the operation returns; an exception from the lookup,
                // the agent, or a failed agent status lands in the catch below.
                return Ok(operation(Site(siteId)));
            }
            catch (Exception ex)
            {
                return Fail(result, HttpStatusCode.BadGateway, ex.Message);
            }
        }

        /// <summary>
        /// OnSharePoint resolves the server from the site's ServerRoleId, opens and disposes the
        /// agent endpoint, and throws on a failed agent status, so callers may ignore the returned
        /// value.
        /// </summary>
        private T Call<T>(SharePointSite site, Func<BRARENEX.Provisioning.Endpoints.Interfaces.ISharePointServerEndpoint, T> operation) =>
            SharePointSiteTransaction.OnSharePoint(Endpoints, site.ServerRoleId, operation);

        /// <summary>
        /// Carries only the site URL and group name; each caller fills in Roles or Users itself.
        /// </summary>
        private static SharePointGroupPDto Group(SharePointSite site, string name) => new SharePointGroupPDto { SiteUrl = site.SiteUrl, Name = name };

        /// <summary>
        /// A null role list becomes an empty list; only the names are kept, in their order,
        /// duplicates included.
        /// </summary>
        private static List<string> RoleNames(IEnumerable<SharePointRoleDto> roles) => (roles ?? new List<SharePointRoleDto>()).Select(x => x.Name).ToList();

        /// <summary>
        /// The site id is taken from the DTO itself.
        /// </summary>
        public StatusDto AddSharePointGroup(SharePointGroupDto sharePointGroupDto) => AddSharePointGroup(sharePointGroupDto, sharePointGroupDto.SiteId);

        public StatusDto AddSharePointGroup(SharePointGroupDto sharePointGroupDto, int siteId) =>
            OnSite(new StatusDto(), siteId, site =>
            {
                // The agent's answer is dropped: a failure reaches OnSite as the exception thrown
                // by OnSharePoint, and OnSite then throws with its message.
                Call(site, sharePoint => sharePoint.AddSharePointSiteGroup(new SharePointGroupPDto { SiteUrl = site.SiteUrl, Name = sharePointGroupDto.Name, Description = sharePointGroupDto.Description, Roles = RoleNames(sharePointGroupDto.Roles) }));
                return new StatusDto { Message = "Group " + sharePointGroupDto.Name + " added" };
            });

        public StatusDto DeleteSharePointGroup(SharePointGroupDeleteDto groupDeleteDto) => DeleteSharePointGroups(groupDeleteDto.SiteId, groupDeleteDto.Name);

        public StatusDto DeleteSharePointGroups(int siteId, string groupName) =>
            OnSite(new StatusDto(), siteId, site =>
            {
                Call(site, sharePoint => sharePoint.DeleteSharePointGroup(Group(site, groupName)));
                return new StatusDto { Message = "Group " + groupName + " deleted" };
            });

        /// <summary>
        /// A null Groups list from the agent becomes empty. Each group's role names are wrapped as
        /// SharePointRoleDto, its Users are passed through unchanged, and the local site id is
        /// stamped on it.
        /// </summary>
        public SharePointGroupListDto GetSharePointSiteGroups(SharePointSiteDto spSiteDto) =>
            OnSite(new SharePointGroupListDto(), spSiteDto.SiteId, site => new SharePointGroupListDto
            {
                Groups = (Call(site, sharePoint => sharePoint.GetSharePointSiteGroups(new SharePointSitePDto { SiteUrl = site.SiteUrl })).Groups ?? new List<SharePointGroupPDto>())
                    .Select(x => new SharePointGroupDto { SiteId = site.Id, Name = x.Name, Description = x.Description, Users = x.Users, Roles = (x.Roles ?? new List<string>()).Select(r => new SharePointRoleDto { Name = r }).ToList() }).ToList()
            });

        public SharePointUserListDto GetSharePointGroupUsers(SharePointGroupDto sharePointGroupDto) => GetSharePointGroupUsers(sharePointGroupDto.SiteId, sharePointGroupDto.Name);

        /// <summary>
        /// Because the result type is not StatusDto itself, an unknown site or a server failure
        /// comes back as a failed list (404 or 502) instead of throwing. A null Users list becomes
        /// empty.
        /// </summary>
        public SharePointUserListDto GetSharePointGroupUsers(int siteId, string groupName) =>
            OnSite(new SharePointUserListDto(), siteId, site => new SharePointUserListDto
            {
                Users = (Call(site, sharePoint => sharePoint.GetSharePointGroupUsers(Group(site, groupName))).Users ?? new List<SharePointUserPDto>())
                    .Select(x => new SharePointUserDto { SiteId = site.Id, LoginName = x.LoginName, DisplayName = x.DisplayName, Email = x.Email }).ToList()
            });

        public SharePointRoleListDto GetSharePointGroupRoles(SharePointGroupDto sharePointGroupDto) => GetSharePointGroupRoles(sharePointGroupDto.SiteId, sharePointGroupDto.Name);

        /// <summary>
        /// A null Roles list from the agent becomes empty; each name is wrapped as a
        /// SharePointRoleDto.
        /// </summary>
        public SharePointRoleListDto GetSharePointGroupRoles(int siteId, string groupName) =>
            OnSite(new SharePointRoleListDto(), siteId, site => new SharePointRoleListDto
            {
                Roles = (Call(site, sharePoint => sharePoint.GetSharePointGroupRoles(Group(site, groupName))).Roles ?? new List<string>()).Select(x => new SharePointRoleDto { Name = x }).ToList()
            });

        public StatusDto UpdateSharePointGroupRoles(SharePointGroupDto sharePointGroupDto) =>
            UpdateSharePointGroupRoles(sharePointGroupDto.SiteId, sharePointGroupDto.Name, new SharePointRoleListDto { Roles = sharePointGroupDto.Roles });

        /// <summary>
        /// A null roleList or null Roles sends an empty role list to the agent. The returned status
        /// carries no message.
        /// </summary>
        public StatusDto UpdateSharePointGroupRoles(int siteId, string groupName, SharePointRoleListDto roleList) =>
            OnSite(new StatusDto(), siteId, site =>
            {
                var group = Group(site, groupName);
                group.Roles = RoleNames(roleList?.Roles);
                Call(site, sharePoint => sharePoint.UpdateSharePointGroupRoles(group));
                return new StatusDto();
            });

        public StatusDto AddSharePointGroupUsers(SharePointGroupDto sharePointGroupDto) =>
            AddSharePointGroupUsers(sharePointGroupDto.SiteId, sharePointGroupDto.Name, new SharePointGroupMemberListDto { Users = sharePointGroupDto.Users });

        /// <summary>Adds the site's users named to the group.</summary>
        public StatusDto AddSharePointGroupUsers(int siteId, string groupName, SharePointGroupMemberListDto userList) =>
            OnSite(new StatusDto(), siteId, site =>
            {
                var group = Group(site, groupName);
                // A null member list sends an empty Users list; the login names are passed exactly
                // as given.
                group.Users = userList?.Users ?? new List<string>();
                Call(site, sharePoint => sharePoint.AddSharePointGroupUsers(group));
                return new StatusDto();
            });

        public StatusDto RemoveSharePointGroupUsers(SharePointGroupDto sharePointGroupDto) =>
            RemoveSharePointGroupUsers(sharePointGroupDto.SiteId, sharePointGroupDto.Name, new SharePointGroupMemberListDto { Users = sharePointGroupDto.Users });

        public StatusDto RemoveSharePointGroupUsers(int siteId, string groupName, SharePointGroupMemberListDto userList) =>
            OnSite(new StatusDto(), siteId, site =>
            {
                var group = Group(site, groupName);
                // As in AddSharePointGroupUsers, a null list sends an empty Users list.
                group.Users = userList?.Users ?? new List<string>();
                Call(site, sharePoint => sharePoint.RemoveSharePointGroupUsers(group));
                return new StatusDto();
            });
    }
}
