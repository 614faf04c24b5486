/*
 * Manages SharePoint Online groups as tenant objects of the SharePointGroup kind. Each group is
 * keyed by its site's URL, a slash and the group name, and holds the Site, Group, Roles and
 * Members properties. Role and member changes first look the group up through Item, which reports
 * a missing group as 404 through Check, and then change one multi-valued property through
 * Office365Tenant.ChangeValues. The methods in the region take ids from request DTOs, resolve the
 * site through the site transaction and its organization through Find, and then call the
 * site-and-organization methods above them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.Common.Provisioning.Dtos.Office365;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.SharePoint;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Apis.Transactions.Transactions;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The groups of the SharePoint Online site collections of the Office 365 organizations: the
    /// tenant keeps each group (named by its site's URL and its own name) with its roles and members.
    /// A refused change is thrown as the request's answer.
    /// </summary>
    public class Office365SharePointGroupTransaction : TransactionBase, IOffice365SharePointGroupTransaction
    {
        private const string Kind = Office365Kinds.SharePointGroup;

        /// <summary>
        /// Passed to every Office365Tenant call; it must be assigned before use.
        /// </summary>
        public IEndpointsTransaction Endpoints { get; set; }
        /// <summary>
        /// Used only to resolve site ids in the region's methods.
        /// </summary>
        public IOffice365SharePointSiteTransaction SharePointSiteTransaction { get; set; }

        public Office365SharePointGroupTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>
        /// For example, a site URL ending in /sites/team and the group Owners give
        /// .../sites/team/Owners. Create, lookup, change and delete must all build the name the
        /// same way to reach the same object.
        /// </summary>
        private static string Name(O365SharePointSiteDto site, string groupName) => site.Url + "/" + groupName;

        /// <summary>
        /// Copies the group name, roles and members; the Site property is not carried into the
        /// result.
        /// </summary>
        private static Office365SharePointSiteGroup ToGroup(Office365ObjectPDto item) => new Office365SharePointSiteGroup
        {
            Group = item.Property("Group"), Roles = item.Values("Roles"), Members = item.Values("Members")
        };

        private Office365ObjectPDto Item(O365SharePointSiteDto site, string groupName, Organization organization)
        {
            // Only the first matching object is used.
            var item = Office365Tenant.List(Endpoints, organization, Kind, Name(site, groupName)).FirstOrDefault();
            if (item == null)
            {
                // Item returns right after this call, so its callers rely on the not-found case
                // leaving through Check rather than on a null check.
                SkypeServerCommunication.Check(Fail(new StatusDto(), HttpStatusCode.NotFound, "group " + groupName + " not found"));
            }
            return item;
        }

        private StatusDto Change(O365SharePointSiteDto site, string groupName, Organization organization, string property, IEnumerable<string> values, bool add)
        {
            // The result is not used; the lookup only makes a missing group fail with 404 before
            // the tenant is changed.
            Item(site, groupName, organization);
            // The values are passed as given. The role methods turn a null list into an empty one
            // first, while the member methods pass userList?.Users, which can be null.
            return SkypeServerCommunication.Check(Office365Tenant.ChangeValues(Endpoints, organization, Kind, Name(site, groupName), property, values, add));
        }

        /// <summary>
        /// No existence check is made before creating. Only Site and Group are set, and
        /// GetGroupsForSite and ToGroup read them back; roles and members are added later through
        /// Change.
        /// </summary>
        public StatusDto CreateGroup(O365SharePointSiteDto site, string groupName, Organization organization) =>
            SkypeServerCommunication.Check(Office365Tenant.Run(Endpoints, organization, new StatusDto(), o => o.AddObject(Office365Tenant.Item(organization, Kind, Name(site, groupName), new Dictionary<string, string> { ["Site"] = site.Url, ["Group"] = groupName }))));

        public IEnumerable<Office365SharePointSiteGroup> GetGroupsForSite(O365SharePointSiteDto site, Organization organization) =>
            Office365Tenant.List(Endpoints, organization, Kind).Where(x => x.Property("Site") == site.Url).Select(ToGroup).ToList();

        public StatusDto DeleteGroup(O365SharePointSiteDto site, string groupName, Organization organization)
        {
            // Checks existence first, so a missing group gives this class's 404 rather than
            // whatever the tenant answers to the removal.
            Item(site, groupName, organization);
            return SkypeServerCommunication.Check(Office365Tenant.Run(Endpoints, organization, new StatusDto(), o => o.RemoveObject(Office365Tenant.Item(organization, Kind, Name(site, groupName)))));
        }

        public SharePointRoleListDto GetGroupRoles(O365SharePointSiteDto site, string groupName, Organization organization) =>
            Ok(new SharePointRoleListDto { Roles = Item(site, groupName, organization).Values("Roles").Select(x => new SharePointRoleDto { Name = x }).ToList() });

        public StatusDto AddGroupRoles(O365SharePointSiteDto site, string groupName, SharePointRoleListDto roleList, Organization organization) =>
            Change(site, groupName, organization, "Roles", (roleList?.Roles ?? new List<SharePointRoleDto>()).Select(x => x.Name), true);

        public StatusDto RemoveGroupRoles(O365SharePointSiteDto site, string groupName, SharePointRoleListDto roleList, Organization organization) =>
            Change(site, groupName, organization, "Roles", (roleList?.Roles ?? new List<SharePointRoleDto>()).Select(x => x.Name), false);

        public SharePointGroupMemberListDto GetGroupMembers(O365SharePointSiteDto site, string groupName, Organization organization) =>
            new SharePointGroupMemberListDto { Users = Item(site, groupName, organization).Values("Members") };

        public StatusDto AddMemberToGroup(O365SharePointSiteDto site, string groupName, SharePointGroupMemberListDto userList, Organization organization) =>
            Change(site, groupName, organization, "Members", userList?.Users, true);

        public StatusDto RemoveMemberFromGroup(O365SharePointSiteDto site, string groupName, SharePointGroupMemberListDto userList, Organization organization) =>
            Change(site, groupName, organization, "Members", userList?.Users, false);

        #region The first forms of the contract

        /// <summary>
        /// GetById returns null for an unknown id; the ?? turns that null into a 404 through Check.
        /// </summary>
        private O365SharePointSiteDto Site(int siteId) => SharePointSiteTransaction.GetById(siteId) ?? SkypeServerCommunication.Check(Fail(new O365SharePointSiteDto(), HttpStatusCode.NotFound, Office365SharePointSiteTransaction.SiteNotFound));

        /// <summary>
        /// Resolves the site first, then its organization from the site's OrganizationId, and runs
        /// the given change with both.
        /// </summary>
        private StatusDto OnSite(int siteId, System.Func<O365SharePointSiteDto, Organization, StatusDto> change)
        {
            var site = Site(siteId);
            return change(site, Find(site.OrganizationId));
        }

        public StatusDto AddSharePointGroup(Office365SharePointGroupDto sharePointGroupDto) => OnSite(sharePointGroupDto.SharePointSiteId, (s, o) => CreateGroup(s, sharePointGroupDto.GroupName, o));
        public StatusDto DeleteSharePointGroup(Office365SharePointGroupDeleteDto groupDeleteDto) => OnSite(groupDeleteDto.SharePointSiteId, (s, o) => DeleteGroup(s, groupDeleteDto.GroupName, o));

        public Office365SharePointGroupListDto GetSharePointSiteGroups(SharePointSiteDto spSiteDto)
        {
            var site = Site(spSiteDto.SiteId);
            // Only the group names are returned, not their roles or members.
            return Ok(new Office365SharePointGroupListDto { Groups = GetGroupsForSite(site, Find(site.OrganizationId)).Select(x => x.Group).ToList() });
        }

        public Office365SharePointUserListDto GetSharePointGroupUsers(Office365SharePointGroupDto sharePointGroupDto)
        {
            var site = Site(sharePointGroupDto.SharePointSiteId);
            // Reuses GetGroupMembers, so a missing group still ends in its 404.
            return Ok(new Office365SharePointUserListDto { Users = GetGroupMembers(site, sharePointGroupDto.GroupName, Find(site.OrganizationId)).Users });
        }

        public SharePointRoleListDto GetSharePointGroupRoles(Office365SharePointGroupDto sharePointGroupDto)
        {
            var site = Site(sharePointGroupDto.SharePointSiteId);
            return GetGroupRoles(site, sharePointGroupDto.GroupName, Find(site.OrganizationId));
        }

        public StatusDto AddSharePointGroupRoles(Office365SharePointGroupDto sharePointGroupDto) => OnSite(sharePointGroupDto.SharePointSiteId, (s, o) => AddGroupRoles(s, sharePointGroupDto.GroupName, sharePointGroupDto.Roles, o));
        public StatusDto RemoveharePointGroupRoles(Office365SharePointGroupDto sharePointGroupDto) => OnSite(sharePointGroupDto.SharePointSiteId, (s, o) => RemoveGroupRoles(s, sharePointGroupDto.GroupName, sharePointGroupDto.Roles, o));
        /// <summary>
        /// The DTO's Users list is wrapped in a member-list DTO; a null list passes through as
        /// null.
        /// </summary>
        public StatusDto AddSharePointGroupUsers(Office365SharePointGroupDto sharePointGroupDto) => OnSite(sharePointGroupDto.SharePointSiteId, (s, o) => AddMemberToGroup(s, sharePointGroupDto.GroupName, new SharePointGroupMemberListDto { Users = sharePointGroupDto.Users }, o));
        public StatusDto RemoveSharePointGroupUsers(Office365SharePointGroupDto sharePointGroupDto) => OnSite(sharePointGroupDto.SharePointSiteId, (s, o) => RemoveMemberFromGroup(s, sharePointGroupDto.GroupName, new SharePointGroupMemberListDto { Users = sharePointGroupDto.Users }, o));

        #endregion
    }
}
