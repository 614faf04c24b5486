/*
 * Serves HTTP endpoints under the "sharepoint" prefix for managing a site's groups: creating,
 * listing and deleting them, reading and replacing their roles, and listing, adding and removing
 * their members. Each action passes its route values and body to one of the injected transaction
 * interfaces and wraps the outcome with SamHelpers.BuildResponse. Actions that change state carry
 * an Audit attribute keyed on the siteId route value. Adding and removing members first loads the
 * site and checks the caller with TryValidateOwner; a caller who fails the check gets 403
 * Forbidden and the transactions are never called.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http;

using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Apis.Models.SharePoint;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.Organization;
using BRARENEX.Workflow.Apis.Models.User;
using BRARENEX.Workflow.Apis.Helpers;
using BRARENEX.Workflow.Apis.Transactions;

namespace BRARENEX.Workflow.Apis.Controllers
{
	/// <summary>
	/// ValidateRights at class level applies to every action. The siteId constraint int:min(1)
	/// means a zero, negative or non-numeric id never matches a route, so none of these actions
	/// runs for it.
	/// </summary>
	[RoutePrefix("sharepoint")]
    [ValidateRights]
    public class SharePointGroupController : BaseController
    {
		readonly IUserPermissionsTransaction _userPermTransaction;
		readonly ISharePointGroupTransaction _sharePointGroupTransaction;
		readonly IOrganizationTransaction _organizationTransaction;
		readonly ISharePointSiteTransaction _sharePointSiteTransaction;

		/// <summary>
		/// The transactions arrive through the constructor, so whatever builds controllers must be
		/// able to supply all four.
		/// </summary>
		public SharePointGroupController(ISharePointGroupTransaction sharePointGroupTransaction,
			IUserPermissionsTransaction userPermTransaction,
			IOrganizationTransaction organizationTransaction,
			ISharePointSiteTransaction sharePointSiteTransaction)
		{
			_sharePointGroupTransaction = sharePointGroupTransaction;
			_userPermTransaction = userPermTransaction;
			_organizationTransaction = organizationTransaction;
			_sharePointSiteTransaction = sharePointSiteTransaction;
		}

		[ValidateModel]
		[HttpPost]
		[Route("sites/{siteId:int:min(1)}/groups")]
		[Audit("SharePointGroup", "AddSharePointGroup", "siteId")]
		public HttpResponseMessage AddSharePointGroup(int siteId, SharePointGroupDto input)
		{
			// The transaction takes the body first and the siteId second, the reverse of the
			// action's parameter order.
			_sharePointGroupTransaction.AddSharePointGroup(input, siteId);

			return SamHelpers.BuildResponse(HttpStatusCode.OK);
		}

		[ValidateModel]
		[HttpGet]
		[Route("sites/{siteId:int:min(1)}/groups")]
		public HttpResponseMessage GetSharePointGroups(int siteId)
		{
			// The group list is read through the site transaction, not the group transaction.
			var output = _sharePointSiteTransaction.GetSharePointGroups(siteId);

			return SamHelpers.BuildResponse(output);
		}

		[ValidateModel]
		[HttpDelete]
		[Route("sites/{siteId:int:min(1)}/groups/{groupName}")]
		[Audit("SharePointGroup", "DeleteSharePointGroups", "siteId")]
		public HttpResponseMessage DeleteSharePointGroups(int siteId, string groupName)
		{
			// groupName comes from a URL segment, so names containing reserved characters must be
			// URL-encoded by the caller.
			_sharePointGroupTransaction.DeleteSharePointGroups(siteId, groupName);

			return SamHelpers.BuildResponse(HttpStatusCode.OK);
		}

		[ValidateModel]
		[HttpGet]
		[Route("sites/{siteId:int:min(1)}/groups/{groupName}/roles")]
        public HttpResponseMessage GetSharePointGroupRoles(int siteId, string groupName)
		{
			// get all roles for this group
			var output = _sharePointGroupTransaction.GetSharePointGroupRoles(siteId, groupName);

			return SamHelpers.BuildResponse(output);
		}

		[ValidateModel]
		[HttpPut]
		[Route("sites/{siteId:int:min(1)}/groups/{groupName}/roles")]
		[Audit("SharePointGroup", "UpdateSharePointGroupRoles", "siteId")]
		public HttpResponseMessage UpdateSharePointGroupRoles(int siteId, string groupName, SharePointRoleListDto roleList)
		{
			// PUT sends the whole role list for the group in a single call.
			_sharePointGroupTransaction.UpdateSharePointGroupRoles(siteId, groupName, roleList);

			return SamHelpers.BuildResponse(HttpStatusCode.OK);
		}

		[ValidateModel]
		[HttpGet]
		[Route("sites/{siteId:int:min(1)}/groups/{groupName}/group-members")]
        public HttpResponseMessage GetSharePointGroupUsers(int siteId, string groupName)
		{
			var output = _sharePointGroupTransaction.GetSharePointGroupUsers(siteId, groupName);

			return SamHelpers.BuildResponse(output);
		}

		[HttpPut]
		[ValidateModel]
		[Route("sites/{siteId:int:min(1)}/groups/{groupName}/group-members")]
		[Audit("SharePointGroup", "AddSharePointGroupUsers", "siteId")]
		public HttpResponseMessage AddSharePointGroupUsers(int siteId, string groupName, SharePointGroupMemberListDto userList)
		{
			// The site is loaded before the check because both the owner check and the member
			// processing need its data.
			SharePointSiteDto site = _sharePointSiteTransaction.GetSharePointSite(siteId);
			// The caller's id comes from the request's authenticated API user, not from the body.
			int apiUserId = AuthorizationManager.ApiUser.ApiUserId;

			if (TryValidateOwner(site, apiUserId))
			{
				// The list returned here replaces the posted one, and that replaced list is what
				// the transaction and the login-time update receive.
				userList = PopulateOwnerDetails(site.IsDefaultSite, site.OrganizationId, userList);
				_sharePointGroupTransaction.AddSharePointGroupUsers(siteId, groupName, userList);
				// Runs only after the transaction call returns; if that call throws, this step is
				// skipped.
				UpdateServiceLoginTime(site.SharePointSiteId, userList);

				return SamHelpers.BuildResponse(HttpStatusCode.OK);
			}

			return SamHelpers.BuildResponse(HttpStatusCode.Forbidden, "Only site owner can add users to a security group.");
		}

		[HttpDelete]
		[ValidateModel]
		[Route("sites/{siteId:int:min(1)}/groups/{groupName}/group-members")]
		[Audit("SharePointGroup", "RemoveSharePointGroupUsers", "siteId")]
		public HttpResponseMessage RemoveSharePointGroupUsers(int siteId, string groupName, [FromBody] SharePointGroupMemberListDto userList)
		{
			// Uses the same site load and owner check as the add action, with the member list read
			// from the DELETE request body.
			SharePointSiteDto site = _sharePointSiteTransaction.GetSharePointSite(siteId);
			int apiUserId = AuthorizationManager.ApiUser.ApiUserId;

			if (TryValidateOwner(site, apiUserId))
			{
				userList = PopulateOwnerDetails(site.IsDefaultSite, site.OrganizationId, userList);
				_sharePointGroupTransaction.RemoveSharePointGroupUsers(siteId, groupName, userList);
				UpdateServiceLoginTime(site.SharePointSiteId, userList);

				return SamHelpers.BuildResponse(HttpStatusCode.OK);
			}

			// Nothing has been changed when this 403 is returned, because the check comes before
			// every transaction call.
			return SamHelpers.BuildResponse(HttpStatusCode.Forbidden, "Only site owner can remove users from a security group.");
		}
	}
}
