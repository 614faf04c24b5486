/*
 * Exposes organization-scoped HTTP endpoints that read and change single directory objects:
 * general profile, group members and group admin, the groups an object belongs to, moving objects
 * to an OU, enabling or disabling users, passwords, details and account settings. Every action
 * first calls DoesAdObjectExist with an identifier taken from the request and only then calls
 * _activeDirectoryTransaction, so the existence check always runs before any read or write. Reads
 * bind their dto from the query string and return the transaction's result as the body. Updates
 * take the dto from the body and return an empty OK.
 */
using BRARENEX.Workflow.Apis.Models.Organization;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.Exchange;
using System.Collections.Generic;
using BRARENEX.Common.Constants;
using System;
using BRARENEX.Workflow.Apis.Helpers;
using BRARENEX.Workflow.Apis.Models.ActiveDirectory;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Controllers
{
    public partial class ActiveDirectoryObjectController
    {
        /// <summary>
        /// The GET and the PUT below share this template, so only the HTTP verb decides which one
        /// runs. This read forwards both organizationId and the GUID that was checked.
        /// </summary>
        [Route("organizations/{organizationId:int:min(1)}/objects/general-profile", Name = "GetADObjectGeneralProperties")]
        [HttpGet]
        public HttpResponseMessage GetADObjectGeneralProperties(int organizationId, [FromUri] AdObjectDto input)
        {
            DoesAdObjectExist(input.DdObjectGudId, "adObjectId"); // to test the existance of this user
            var response = _activeDirectoryTransaction.GetADObjectGeneralProperties(organizationId, input.DdObjectGudId);
            return Request.CreateResponse("List of users", HttpStatusCode.Found, response);
        }

        /// <summary>
        /// The id that is checked comes from DdObjectGudId in the request body. The whole profile
        /// dto then goes to the transaction together with organizationId.
        /// </summary>
        [Route("organizations/{organizationId:int:min(1)}/objects/general-profile", Name = "UpdateADObjectGeneralProperties")]
        [HttpPut]
        [Audit("ActiveDirectoryObject", "UpdateActiveDirectoryObjectGeneralProperties", "organizationId", "")]
        public HttpResponseMessage UpdateADObjectGeneralProperties(int organizationId,
            UserGeneralProfileDto userProfileDto)
        { 
            DoesAdObjectExist(userProfileDto.DdObjectGudId, "adObjectId"); // to test the existance of this user
            _activeDirectoryTransaction.UpdateADObjectGeneralProperties(organizationId, userProfileDto);
            return Request.CreateResponse(HttpStatusCode.OK);
        }

        #region Group Objects

        /// <summary>
        /// Unlike the general-profile read, this action does not forward organizationId. The
        /// transaction receives only the query dto, so the route value limits which URLs match but
        /// does not reach the lookup.
        /// </summary>
        [HttpGet]
        [Route("organizations/{organizationId:int:min(1)}/groups/members", Name = "GetGroupMembers")]
        public HttpResponseMessage GetGroupMembers(int organizationId, [FromUri] AdObjectDto input)
        {
            DoesAdObjectExist(input.DdObjectGudId, "adObjectId"); // to test the existance of this user
            var response = _activeDirectoryTransaction.GetObjectMemberDetails(input);
            return Request.CreateResponse("List of users", HttpStatusCode.Found, response);
        }

        /// <summary>
        /// The check here uses the dto's DistinguishedName rather than a GUID. The body must
        /// therefore carry the group's distinguished name for the check to find it.
        /// </summary>
        [Audit("ActiveDirectoryGroup", "UpdateGroupMembers", "organizationId", "")]
        [HttpPut]
        [Route("organizations/{organizationId:int:min(1)}/groups/members", Name = "UpdateGroupMembers")]
        public HttpResponseMessage UpdateGroupMembers(int organizationId, AdObjectsListDto input)
        {
            DoesAdObjectExist(input.DistinguishedName, "adObjectId"); // to test the existance of this user
            _activeDirectoryTransaction.UpdateGroupMembers(input);
            return Request.CreateResponse(HttpStatusCode.OK);
        }

        [HttpGet]
        [Route("organizations/{organizationId:int:min(1)}/groups/admin", Name = "GetGroupAdmin")]
        public HttpResponseMessage GetGroupAdmin(int organizationId, [FromUri] AdObjectDto input)
        {
            DoesAdObjectExist(input.DdObjectGudId, "adObjectId"); // to test the existance of this user
            var response = _activeDirectoryTransaction.GetObjectAdmin(input);
            return Request.CreateResponse("List of Groups", HttpStatusCode.Found, response);
        }

        /// <summary>
        /// Both admin branches below run only after the distinguished name in the body has passed
        /// the existence check.
        /// </summary>
        [Route("organizations/{organizationId:int:min(1)}/groups/admin", Name = "UpdateGroupAdmin")]
        [Audit("ActiveDirectoryGroup", "UpdateGroupAdmin", "organizationId", "")]
        [HttpPut]
        public HttpResponseMessage UpdateGroupAdmin(int organizationId, GroupMangaedByDto input)
        {
            DoesAdObjectExist(input.DistinguishedName, "userGuid"); // to test the existance of this user

            // A case-insensitive match on "org-admin" selects the single-argument overload; any
            // other value selects the overload that also receives DistinguishedName. For example,
            // "Org-Admin" lowercases to "org-admin" and takes the first branch, while "user" takes
            // the second. A null GroupManagedBy throws NullReferenceException at ToLower, so no
            // update is made.
            if (input.GroupManagedBy.ToLower().Equals("org-admin"))
                _activeDirectoryTransaction.UpdateObjectAdmin(input);
            else
                _activeDirectoryTransaction.UpdateObjectAdmin(input.DistinguishedName, input);
            return Request.CreateResponse(HttpStatusCode.OK);
        }
        #endregion
        #region Objects MemberOf Group
        /// <summary>
        /// This is the reverse of the members endpoint: it lists the groups the object belongs to.
        /// As with that endpoint, organizationId does not reach the transaction.
        /// </summary>
        [Route("organizations/{organizationId:int:min(1)}/objects/memberof", Name = "GetGroupMemberOfDetails")]
        [HttpGet]
        public HttpResponseMessage GetObjectMemberOfDetails(int organizationId, [FromUri] AdObjectDto input)
        {
            DoesAdObjectExist(input.DdObjectGudId, "adObjectId"); // to test the existance of this user

            var response = _activeDirectoryTransaction.GetObjectMemberOfDetails(input);
            return Request.CreateResponse("List of users", HttpStatusCode.Found, response);

        }

        /// <summary>
        /// The dto has the same shape as the group-member update, but the transaction call updates
        /// the object's memberships instead.
        /// </summary>
        [Route("organizations/{organizationId:int:min(1)}/objects/memberof", Name = "UpdateGroupMemberOfDetails")]
        [Audit("ActiveDirectoryGroup", "UpdateGroupMemberOfDetails", "organizationId", "")]
        [HttpPut]
        public HttpResponseMessage UpdateObjectMemberOfDetails(int organizationId, AdObjectsListDto input)
        {
            DoesAdObjectExist(input.DistinguishedName, "adObjectId"); // to test the existance of this users/object/group
            _activeDirectoryTransaction.UpdateObjectMemberOfDetails(input);
            return Request.CreateResponse(HttpStatusCode.OK);
        }
        #endregion
        #region Move to Object Transfer

        [Route("organizations/{organizationId:int:min(1)}/objects/move", Name = "MoveObjectToOu")]
        [Audit("ActiveDirectoryObject", "MoveObjectToOu", "organizationId", "")]
        [HttpPut]
        public HttpResponseMessage MoveObjectToOu(int organizationId, ADMoveObjectListDto input)
        {
            // The name checked is the destination OU taken from TargetRelativeDistinguishedName.
            // The objects listed for the move are not checked in this method.
            DoesAdObjectExist(input.TargetRelativeDistinguishedName, "OU"); // to test The Ou where the user is tranfered to
            _activeDirectoryTransaction.MoveObjectToOu(input);
            return Request.CreateResponse(HttpStatusCode.OK);
        }

        #endregion

        /// <summary>
        /// This route, like the password route below it, has no Name, so it cannot be used for
        /// route-name link generation. ValidateModel runs on the body before the action.
        /// </summary>
        [Route("organizations/{organizationId:int:min(1)}/users/enable-disable")]
        [ValidateModel]
        [Audit("ActiveDirectoryObject", "ToggleAdUserState", "organizationId", "")]
        [HttpPut]
        public HttpResponseMessage ToggleAdUserState(int organizationId, AdUsersDto input)
        {
            DoesAdObjectExist(input.DistinguishedName, "userName");
            _activeDirectoryTransaction.ToggleAdUserState(input);
            return Request.CreateResponse(HttpStatusCode.OK);
        }

        [ValidateModel]
        [Route("organizations/{organizationId:int:min(1)}/users/password")]
        [Audit("ActiveDirectoryUser", "ChangeAdUserPassword", "organizationId", "")]
        [HttpPut]
        public HttpResponseMessage ChangeAdUserPassword(int organizationId, AdUserPasswordDto input)
        {
            DoesAdObjectExist(input.DistinguishedName, "userName");
            _activeDirectoryTransaction.ChangeAdUserPassword(input);
            return Request.CreateResponse(HttpStatusCode.OK);
        }

        /// <summary>
        /// Both organizationId and the query dto reach the transaction. Its result is written
        /// directly into the response body without an intermediate variable.
        /// </summary>
        [Route("organizations/{organizationId:int:min(1)}/objects/details", Name = "GetObjectDetails")]
        [HttpGet]
        public HttpResponseMessage GetObjectDetails(int organizationId, [FromUri] AdObjectDto input)
        {
            DoesAdObjectExist(input.DdObjectGudId, "adObjectId"); // to test the existance of this user

            return Request.CreateResponse("AD Details", HttpStatusCode.OK, _activeDirectoryTransaction.GetObjectDetails(organizationId, input));
        }

        [Route("organizations/{organizationId:int:min(1)}/objects/details", Name = "SetObjectDetails")]
        [Audit("ActiveDirectoryObject", "SetObjectDetails", "organizationId", "")]
        [HttpPut]
        public HttpResponseMessage SetObjectDetails(int organizationId, AdObjectDto input)
        {
            DoesAdObjectExist(input.DdObjectGudId, "adObjectId"); // to test the existance of this user
            _activeDirectoryTransaction.SetObjectDetails(organizationId, input);
            return Request.CreateResponse(HttpStatusCode.OK);
        }

        /// <summary>
        /// The same ADUserAccountSettingDto type serves both directions: it is bound from the query
        /// string here and from the body in the PUT below.
        /// </summary>
        [Route("organizations/{organizationId:int:min(1)}/objects/account", Name = "GetObjectAccountSettings")]
        [HttpGet]
        public HttpResponseMessage GetObjectAccountSettings(int organizationId, [FromUri] ADUserAccountSettingDto input)
        {
            DoesAdObjectExist(input.DdObjectGudId, "adObjectId"); // to test the existance of this user

            return Request.CreateResponse("AD user account setting", HttpStatusCode.OK, _activeDirectoryTransaction.GetObjectAccountSettings(organizationId, input));
        }

        /// <summary>
        /// The existence check uses the same DdObjectGudId that is then saved together with
        /// organizationId.
        /// </summary>
        [Route("organizations/{organizationId:int:min(1)}/objects/account", Name = "SetObjectAccountSettings")]
        [Audit("ActiveDirectoryObject", "SetObjectAccountSettings", "organizationId", "")]
        [HttpPut]
        public HttpResponseMessage SetObjectAccountSettings(int organizationId, ADUserAccountSettingDto input)
        {
            DoesAdObjectExist(input.DdObjectGudId, "adObjectId"); // to test the existance of this user
            _activeDirectoryTransaction.SetObjectAccountSettings(organizationId, input);
            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
