/*
 * Exposes HTTP endpoints under office365/sharepoint-sites/{siteId}/groups to create, list and
 * delete groups on a SharePoint site, and to read and change a group's roles and members. Every
 * action runs the same sequence: load the site by id, load the site's organization, fetch the
 * caller's SharePointSites permissions in that organization, then pass the site, group name and
 * organization to the group transaction. A missing site or organization gives 401, and a caller
 * who neither owns the site nor holds the Edit right gets 403. Actions that change data are
 * audited and return 200 with no body, while read actions return the transaction's result as the
 * body.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Exceptions;
using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.Models.SharePoint;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Apis.Transactions.Transactions;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// The class-level prefix and the ValidateRights filter apply to every action below, and Web
    /// API filters run before any action body, so they run ahead of the per-site checks in each
    /// method.
    /// </summary>
    [RoutePrefix("office365")]
    [ValidateRights]
    public class Office365SharePointGroupController 
        : BaseController
    {
        /// <summary>
        /// The four transaction dependencies are set once by the constructor and never reassigned;
        /// every action uses the site, organization and permission transactions for its access
        /// check before touching the group transaction.
        /// </summary>
        private readonly IUserPermissionsTransaction _userPermissionsTransaction;
        private readonly IOffice365SharePointGroupTransaction _sharePointGroupTransaction;
        private readonly IOrganizationTransaction _organizationTransaction;
        private readonly IOffice365SharePointSiteTransaction _sharePointSiteTransaction;
        public Office365SharePointGroupController(IOffice365SharePointGroupTransaction sharePointGroupTransaction,
            IUserPermissionsTransaction userPermTransaction, IOrganizationTransaction organizationTransaction,
            IOffice365SharePointSiteTransaction sharePointSiteTransaction)
        {
            _sharePointGroupTransaction = sharePointGroupTransaction;
            _userPermissionsTransaction = userPermTransaction;
            _organizationTransaction = organizationTransaction;
            _sharePointSiteTransaction = sharePointSiteTransaction;
        }

        /// <summary>
        /// The int:min(1) constraint means a siteId of 0, a negative number or a non-numeric
        /// segment does not match this route, so the method body never sees such ids.
        /// </summary>
        [Route("sharepoint-sites/{siteId:int:min(1)}/groups")]
        [HttpPost]
        [ValidateModel]
        [Audit("Office365SharePointGroup","AddSharePointGroup", "", "input.GroupName")]
        public HttpResponseMessage AddSharePointGroup(int siteId, Office365SharePointGroupDto input)
        {
            // A site id with no stored site is reported as 401 Unauthorized, not 404; every action
            // below does the same.
            var site = _sharePointSiteTransaction.GetById(siteId);
            if (site == null)
                throw new ErrorException(HttpStatusCode.Unauthorized);
            // The organization comes from the site, not from the caller, so permissions are
            // checked against whichever organization owns the site.
            var organization = _organizationTransaction.GetById(site.OrganizationId);
            if (organization == null)
                throw new ErrorException(HttpStatusCode.Unauthorized);

            // Permissions are looked up by the enum member's name as a string, for the current API
            // user in the site's organization, and they are fetched even when the caller turns out
            // to be the owner.
            var permissions = _userPermissionsTransaction.GetByPermissionTypeAndOrganizationId(site.OrganizationId,
                BRARENEX.Common.Constants.Common.FeaturePermissionType.SharePointSites.ToString(), CurrentApiUser);

            // Only the Edit access level counts here; a caller whose rights list lacks an Edit
            // entry is treated as having no permission, and this holds for the read-only GET
            // actions too.
            var hasPermissions = permissions.UserRightsList.Any(x => x == BRARENEX.Common.Constants.Common.FeaturePermissionAccesLevel.Edit);
            // Ownership bypasses the rights check. For example, if the caller is user 7 and the
            // site's owner is 7, the call passes whatever the rights list holds; if the caller is
            // 8 with no Edit entry, it throws 403.
            if (CurrentApiUser != site.OwnerApiUserId)
                if (!hasPermissions)
                    throw new ErrorException(HttpStatusCode.Forbidden);

            // The group name comes from the request body; ValidateModel has already run on it by
            // the time this line executes.
            _sharePointGroupTransaction.CreateGroup(site, input.GroupName, organization);

            // Success returns 200 with an empty body, not the created group.
            var result = Request.CreateResponse(HttpStatusCode.OK);
            return result;
        }

        /// <summary>
        /// This GET uses the same template as the POST above, so only the HTTP verb selects between
        /// listing and creating.
        /// </summary>
        [Route("sharepoint-sites/{siteId:int:min(1)}/groups")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetSharePointGroups(int siteId)
        {
            var site = _sharePointSiteTransaction.GetById(siteId);
            if (site == null)
                throw new ErrorException(HttpStatusCode.Unauthorized);
            // Same organization, permission and owner checks as AddSharePointGroup, so reading the
            // group list also needs owner status or the Edit right.
            var organization = _organizationTransaction.GetById(site.OrganizationId);
            if (organization == null)
                throw new ErrorException(HttpStatusCode.Unauthorized);

            var permissions = _userPermissionsTransaction.GetByPermissionTypeAndOrganizationId(site.OrganizationId,
                BRARENEX.Common.Constants.Common.FeaturePermissionType.SharePointSites.ToString(), CurrentApiUser);

            var hasPermissions = permissions.UserRightsList.Any(x => x == BRARENEX.Common.Constants.Common.FeaturePermissionAccesLevel.Edit);
            if (CurrentApiUser != site.OwnerApiUserId)
                if (!hasPermissions)
                    throw new ErrorException(HttpStatusCode.Forbidden);


            // Entries whose Group is exactly "/" are dropped. For example, groups "/" and
            // "Members" come back as only "Members". The Where is deferred, so the filter runs
            // when the response serializer enumerates the result.
            var groups = _sharePointGroupTransaction.GetGroupsForSite(site, organization).Where(x => x.Group != "/");
            var result = Request.CreateResponse(HttpStatusCode.OK, groups);
            return result;
        }

        /// <summary>
        /// The group name is taken from the URL path segment, so a name containing a path separator
        /// cannot be addressed through this route.
        /// </summary>
        [Route("sharepoint-sites/{siteId:int:min(1)}/groups/{groupName}")]
        [HttpDelete]
        [ValidateModel]
        [Audit("Office365SharePointGroup", "DeleteSharePointGroups", "siteId", "groupName")]
        public HttpResponseMessage DeleteSharePointGroups(int siteId, string groupName)
        {
            // Same site, organization and Edit-or-owner checks as the other actions, applied
            // before anything is deleted.
            var site = _sharePointSiteTransaction.GetById(siteId);
            if (site == null)
                throw new ErrorException(HttpStatusCode.Unauthorized);
            var organization = _organizationTransaction.GetById(site.OrganizationId);
            if (organization == null)
                throw new ErrorException(HttpStatusCode.Unauthorized);

            var permissions = _userPermissionsTransaction.GetByPermissionTypeAndOrganizationId(site.OrganizationId,
                BRARENEX.Common.Constants.Common.FeaturePermissionType.SharePointSites.ToString(), CurrentApiUser);

            var hasPermissions = permissions.UserRightsList.Any(x => x == BRARENEX.Common.Constants.Common.FeaturePermissionAccesLevel.Edit);
            if (CurrentApiUser != site.OwnerApiUserId)
                if (!hasPermissions)
                    throw new ErrorException(HttpStatusCode.Forbidden);

            // Deletion goes to the group transaction with the site and organization; any failure
            // there surfaces as an exception rather than a status code chosen here.
            _sharePointGroupTransaction.DeleteGroup(site, groupName, organization);

            var result = Request.CreateResponse(HttpStatusCode.OK);
            return result;
        }

        /// <summary>
        /// Reads the roles of one named group on the site; the group name is passed through
        /// unchanged from the route.
        /// </summary>
        [Route("sharepoint-sites/{siteId:int:min(1)}/groups/{groupName}/roles")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetSharePointGroupRoles(int siteId, string groupName)
        {
            var site = _sharePointSiteTransaction.GetById(siteId);
            if (site == null)
                throw new ErrorException(HttpStatusCode.Unauthorized);
            var organization = _organizationTransaction.GetById(site.OrganizationId);
            if (organization == null)
                throw new ErrorException(HttpStatusCode.Unauthorized);

            var permissions = _userPermissionsTransaction.GetByPermissionTypeAndOrganizationId(site.OrganizationId,
                BRARENEX.Common.Constants.Common.FeaturePermissionType.SharePointSites.ToString(), CurrentApiUser);

            var hasPermissions = permissions.UserRightsList.Any(x => x == BRARENEX.Common.Constants.Common.FeaturePermissionAccesLevel.Edit);
            if (CurrentApiUser != site.OwnerApiUserId)
                if (!hasPermissions)
                    throw new ErrorException(HttpStatusCode.Forbidden);

            // The roles object from the transaction is serialized as the 200 response body.
            var roles = _sharePointGroupTransaction.GetGroupRoles(site, groupName, organization);
            var result = Request.CreateResponse(HttpStatusCode.OK, roles);
            return result;
        }

        /// <summary>
        /// PUT on the roles path adds roles. The complex roleList parameter binds from the request
        /// body by Web API's default rules.
        /// </summary>
        [Route("sharepoint-sites/{siteId:int:min(1)}/groups/{groupName}/roles")]
        [HttpPut]
        [ValidateModel]
        [Audit("Office365SharePointGroup", "AddSharePointGroupRoles", "siteId", "groupName")]
        public HttpResponseMessage AddSharePointGroupRoles(int siteId, string groupName, SharePointRoleListDto roleList)
        {
            // Same access sequence as the other actions; a missing site or organization gives 401
            // and a non-owner without Edit gets 403.
            var site = _sharePointSiteTransaction.GetById(siteId);
            if (site == null)
                throw new ErrorException(HttpStatusCode.Unauthorized);
            var organization = _organizationTransaction.GetById(site.OrganizationId);
            if (organization == null)
                throw new ErrorException(HttpStatusCode.Unauthorized);

            var permissions = _userPermissionsTransaction.GetByPermissionTypeAndOrganizationId(site.OrganizationId,
                BRARENEX.Common.Constants.Common.FeaturePermissionType.SharePointSites.ToString(), CurrentApiUser);

            var hasPermissions = permissions.UserRightsList.Any(x => x == BRARENEX.Common.Constants.Common.FeaturePermissionAccesLevel.Edit);
            if (CurrentApiUser != site.OwnerApiUserId)
                if (!hasPermissions)
                    throw new ErrorException(HttpStatusCode.Forbidden);

            // Adds the roles in roleList to the named group; this method does nothing itself on an
            // empty or duplicate list and leaves that to the transaction.
            _sharePointGroupTransaction.AddGroupRoles(site, groupName, roleList, organization);

            var result = Request.CreateResponse(HttpStatusCode.OK);
            return result;
        }

        /// <summary>
        /// DELETE on the same roles path removes roles; [FromBody] makes the role list come from
        /// the DELETE request's body, so clients must send one.
        /// </summary>
        [Route("sharepoint-sites/{siteId:int:min(1)}/groups/{groupName}/roles")]
        [HttpDelete]
        [ValidateModel]
        [Audit("Office365SharePointGroup", "RemoveSharePointGroupRoles", "siteId", "groupName")]
        public HttpResponseMessage RemoveSharePointGroupRoles(int siteId, string groupName, [FromBody] SharePointRoleListDto roleList)
        {
            // The access checks are repeated in full here and are not shared with the PUT action.
            var site = _sharePointSiteTransaction.GetById(siteId);
            if (site == null)
                throw new ErrorException(HttpStatusCode.Unauthorized);
            var organization = _organizationTransaction.GetById(site.OrganizationId);
            if (organization == null)
                throw new ErrorException(HttpStatusCode.Unauthorized);

            var permissions = _userPermissionsTransaction.GetByPermissionTypeAndOrganizationId(site.OrganizationId,
                BRARENEX.Common.Constants.Common.FeaturePermissionType.SharePointSites.ToString(), CurrentApiUser);

            var hasPermissions = permissions.UserRightsList.Any(x => x == BRARENEX.Common.Constants.Common.FeaturePermissionAccesLevel.Edit);
            if (CurrentApiUser != site.OwnerApiUserId)
                if (!hasPermissions)
                    throw new ErrorException(HttpStatusCode.Forbidden);

            // Removes the listed roles from the named group with the site and organization as
            // context.
            _sharePointGroupTransaction.RemoveGroupRoles(site, groupName, roleList, organization);

            var result = Request.CreateResponse(HttpStatusCode.OK);
            return result;
        }

        /// <summary>
        /// Lists the members of a named group; it uses the same Edit-or-owner rule as the actions
        /// that change data.
        /// </summary>
        [Route("sharepoint-sites/{siteId:int:min(1)}/groups/{groupName}/group-members")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetSharePointGroupUsers(int siteId, string groupName)
        {
            var site = _sharePointSiteTransaction.GetById(siteId);
            if (site == null)
                throw new ErrorException(HttpStatusCode.Unauthorized);
            var organization = _organizationTransaction.GetById(site.OrganizationId);
            if (organization == null)
                throw new ErrorException(HttpStatusCode.Unauthorized);

            var permissions = _userPermissionsTransaction.GetByPermissionTypeAndOrganizationId(site.OrganizationId,
                BRARENEX.Common.Constants.Common.FeaturePermissionType.SharePointSites.ToString(), CurrentApiUser);

            var hasPermissions = permissions.UserRightsList.Any(x => x == BRARENEX.Common.Constants.Common.FeaturePermissionAccesLevel.Edit);
            if (CurrentApiUser != site.OwnerApiUserId)
                if (!hasPermissions)
                    throw new ErrorException(HttpStatusCode.Forbidden);

            // The member list from the transaction is returned unfiltered as the 200 body, unlike
            // the group list, which drops "/".
            var users = _sharePointGroupTransaction.GetGroupMembers(site, groupName, organization);
            var result = Request.CreateResponse(HttpStatusCode.OK, users);
            return result;
        }

        /// <summary>
        /// PUT on group-members adds users; the member list binds from the body.
        /// </summary>
        [Route("sharepoint-sites/{siteId:int:min(1)}/groups/{groupName}/group-members")]
        [HttpPut]
        [ValidateModel]
        [Audit("Office365SharePointGroup", "AddSharePointGroupUsers", "siteId", "groupName")]
        public HttpResponseMessage AddSharePointGroupUsers(int siteId, string groupName, SharePointGroupMemberListDto userList)
        {
            // Same site, organization and permission checks as every other action in this
            // controller.
            var site = _sharePointSiteTransaction.GetById(siteId);
            if (site == null)
                throw new ErrorException(HttpStatusCode.Unauthorized);
            var organization = _organizationTransaction.GetById(site.OrganizationId);
            if (organization == null)
                throw new ErrorException(HttpStatusCode.Unauthorized);

            var permissions = _userPermissionsTransaction.GetByPermissionTypeAndOrganizationId(site.OrganizationId,
                BRARENEX.Common.Constants.Common.FeaturePermissionType.SharePointSites.ToString(), CurrentApiUser);

            var hasPermissions = permissions.UserRightsList.Any(x => x == BRARENEX.Common.Constants.Common.FeaturePermissionAccesLevel.Edit);
            if (CurrentApiUser != site.OwnerApiUserId)
                if (!hasPermissions)
                    throw new ErrorException(HttpStatusCode.Forbidden);

            // Adds every user in userList to the named group in one transaction call.
            _sharePointGroupTransaction.AddMemberToGroup(site, groupName, userList, organization);

            var result = Request.CreateResponse(HttpStatusCode.OK);
            return result;
        }

        /// <summary>
        /// DELETE on group-members removes users and, as with role removal, reads the member list
        /// from the request body through [FromBody].
        /// </summary>
        [Route("sharepoint-sites/{siteId:int:min(1)}/groups/{groupName}/group-members")]
        [HttpDelete]
        [ValidateModel]
        [Audit("Office365SharePointGroup", "RemoveSharePointGroupUsers", "siteId", "groupName")]
        public HttpResponseMessage RemoveSharePointGroupUsers(int siteId, string groupName, [FromBody] SharePointGroupMemberListDto userList)
        {
            // Access is checked again here before any member is removed.
            var site = _sharePointSiteTransaction.GetById(siteId);
            if (site == null)
                throw new ErrorException(HttpStatusCode.Unauthorized);
            var organization = _organizationTransaction.GetById(site.OrganizationId);
            if (organization == null)
                throw new ErrorException(HttpStatusCode.Unauthorized);

            var permissions = _userPermissionsTransaction.GetByPermissionTypeAndOrganizationId(site.OrganizationId,
                BRARENEX.Common.Constants.Common.FeaturePermissionType.SharePointSites.ToString(), CurrentApiUser);

            var hasPermissions = permissions.UserRightsList.Any(x => x == BRARENEX.Common.Constants.Common.FeaturePermissionAccesLevel.Edit);
            if (CurrentApiUser != site.OwnerApiUserId)
                if (!hasPermissions)
                    throw new ErrorException(HttpStatusCode.Forbidden);

            // Removes the listed users from the named group; the response is 200 with no body once
            // this call returns without throwing.
            _sharePointGroupTransaction.RemoveMemberFromGroup(site, groupName, userList, organization);

            var result = Request.CreateResponse(HttpStatusCode.OK);
            return result;
        }
    }
}
