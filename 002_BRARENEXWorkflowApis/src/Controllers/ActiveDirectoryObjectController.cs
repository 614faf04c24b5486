/*
 * Serves the "active-directory" route prefix with endpoints that add, list, fetch, update and
 * delete directory users, contacts and groups, with ValidateRights applied to every action. Most
 * actions are thin wrappers: adds go to AddActiveDirectoryObject, lists go to
 * GetAllActiveDirectoryObjects with a type string ("User", "Contact", "Group"), and deletes go to
 * DeleteADObject by numeric id. Lookups by id either call
 * _activeDirectoryTransaction.GetActiveDirectoryObject or GetAdObject, and a null result gives a
 * 404 error response. The six transaction services are injected once through the constructor and
 * shared by all actions of the partial class.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

using AutoMapper;
using BRARENEX.Common.Constants;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Helpers;
using BRARENEX.Workflow.Apis.Models.ActiveDirectory;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.Organization;
using BRARENEX.Workflow.Apis.Models.ServerResourcesReport;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Controllers
{
    [RoutePrefix("active-directory")]
    [ValidateRights]
    public partial class ActiveDirectoryObjectController : BaseController
    {
        /// <summary>
        /// All six services are readonly and assigned only in the constructor, so every request
        /// handled by this instance uses the same ones.
        /// </summary>
        private readonly IActiveDirectoryObjectTransaction _activeDirectoryTransaction;
        private readonly IExgMailboxTransaction _exgMailboxTransaction;
        private readonly IOrganizationTransaction _organizationTransaction;
        private readonly IUserPermissionsTransaction _userPermTransaction;
        private readonly IServersTransaction _serversTransaction;
        private readonly IServerResourcesReportTransaction _serverResourceTransaction;

        public ActiveDirectoryObjectController(IServersTransaction serversTransaction,
            IServerResourcesReportTransaction serverResourceTransaction,
            IActiveDirectoryObjectTransaction activeDirectoryTransaction,
            IOrganizationTransaction organizationTransaction, IUserPermissionsTransaction userPermTransaction,
            IExgMailboxTransaction exgMailboxTransaction)
        {
            _serversTransaction = serversTransaction;
            _serverResourceTransaction = serverResourceTransaction;
            _activeDirectoryTransaction = activeDirectoryTransaction;
            _organizationTransaction = organizationTransaction;
            _userPermTransaction = userPermTransaction;
            _exgMailboxTransaction = exgMailboxTransaction;
        }

        /// <summary>
        /// NonAction keeps this public method from being routed as an endpoint. It collects the
        /// roles with the given RoleId from every entry of the resources report and maps that list
        /// onto a new ServerRoleDto.
        /// </summary>
        [NonAction]
        public ServerRoleDto GetLicensingInformation(int serverRoleId)
        {
            var servers = _serversTransaction.GetServers();

            var rolesReport = _serverResourceTransaction.GetServerResoucesReport();
            // SelectMany flattens the roles of all report entries before filtering. For example,
            // two entries whose roles have ids {3, 5} and {3} give two roles for serverRoleId 3
            // and one for 5. An id that matches nothing gives an empty list, and the dto is still
            // mapped and returned.
            var exchangeRoles = rolesReport.SelectMany(item => item.Roles).Where(role => role.RoleId == serverRoleId).ToList();
            ServerRoleDto dto = new ServerRoleDto();
            Mapper.Map(exchangeRoles, dto); //To get maxplan per server role id
            return dto;
        }

        /// <summary>
        /// The action carries two route templates, so the same add is reachable with or without the
        /// organizations segment. The plain "users" template has no organizationId segment.
        /// </summary>
        [Route("organizations/{organizationId:int:min(1)}/users")]
        [Audit("ActiveDirectoryUser", "AddActiveDirectoryUser", "", "input.SystemName")]
        [HttpPost]
        [Route("users")]
        public HttpResponseMessage AddActiveDirectoryUser(int organizationId, ActiveDirectoryObjectDto input)
        {
            // Users pass organizationId, Ou.Users and "UserPrincipalName". Contacts and groups
            // pass null instead of an organization and use their OuName value for both OU
            // arguments.
            return AddActiveDirectoryObject(organizationId, input, Ou.Users, OuName.Users, AuditLogConstants.AddActiveDirectoryUser, "User", "UserPrincipalName", true);
        }

        /// <summary>
        /// This looks up the object through the transaction by numeric id, while the contact and
        /// group detail routes use GetAdObject.
        /// </summary>
        [HttpGet]
        [Route("users/{userId:int:min(1)}", Name = "GetActiveDirectoryObjectDetails")]
        public HttpResponseMessage GetActiveDirectoryObjectDetails(int userId)
        {
            //first get the user by id returned from the database
            var activeDirectoryObject = _activeDirectoryTransaction.GetActiveDirectoryObject(userId);

            /// then access the AD method to return the details
            return activeDirectoryObject == null
                ? Request.CreateErrorResponse(HttpStatusCode.NotFound, "Active Directory object details not found")
                : Request.CreateResponse("General Active Directory object details", HttpStatusCode.OK, activeDirectoryObject);
        }

        /// <summary>
        /// The stored object found by userId is handed to the transaction together with the
        /// password dto. The route name does not match this action, but it is only used for link
        /// generation.
        /// </summary>
        [Route("users/{userId:int:min(1)}/general-profile", Name = "GetActiveDirectoryObjectGeneralProperties")]
        [HttpPut]
        public HttpResponseMessage ChangeActiveDirectoryPassword(int userId, ActiveDirectoryChangePasswordDto userProfileDto)
        {
            // first check if the user is a system user or an ad user
            var dbUser = _activeDirectoryTransaction.GetActiveDirectoryObject(userId);
            //update the current status
            _activeDirectoryTransaction.ChangeActiveDirectoryPassword(dbUser, userProfileDto);

            return Request.CreateResponse("User password has been updated.");
        }

        /// <summary>
        /// The status update follows the same pattern: the object is loaded by id and then passed
        /// with the dto to the transaction.
        /// </summary>
        [Route("users/{userId:int:min(1)}/status", Name = "UpdateActiveDirectoryUserStatus")]
        [HttpPut]
        public HttpResponseMessage UpdateActiveDirectoryUserStatus(int userId, ActiveDirectoryObjectStatusDto statusDto)
        {
            // first check if the user is a system user or an ad user
            var dbUser = _activeDirectoryTransaction.GetActiveDirectoryObject(userId);

            //update the current status
            _activeDirectoryTransaction.UpdateActiveDirectoryUserStatus(dbUser, statusDto);

            return Request.CreateResponse("The user status has been updated.");
        }

        /// <summary>
        /// This shares the "users" template with the POST above, and the verb decides which action
        /// runs. ValidateModel checks the search dto before the list is built.
        /// </summary>
        [ValidateModel]
        [Route("users")]
        [HttpGet]
        public HttpResponseMessage GetAllActiveDirectoryUsers([FromUri]ActiveDirectoryObjectSearchDto searchDto)
        {
            return GetAllActiveDirectoryObjects(searchDto, "User");
        }

        /// <summary>
        /// Users, contacts and groups are all deleted through DeleteADObject with only the numeric
        /// id, so the type of the object is not checked here.
        /// </summary>
        [Route("users/{userId:int:min(1)}")]
        [Audit("ActiveDirectoryUser", "DeleteActiveDirectoryUser", "userId", "")]
        [HttpDelete]
        public HttpResponseMessage DeleteActiveDirectoryUser(int userId)
        {
            return DeleteADObject(userId);
        }

        /// <summary>
        /// userName comes from the route, while subOu and checkExistence come from the query
        /// string. checkExistence defaults to true when it is left out.
        /// </summary>
        [Route("users/{userName}/general-profile", Name = "GetExistingActiveDirectoryObjectGeneralProperties")]
        [HttpGet]
        public HttpResponseMessage GetActiveDirectoryObjectGeneralProperties(string userName, string subOu, bool checkExistence = true)
        {
            // This three-argument form of the check receives the sub-OU and the user name. The
            // transaction call below also passes checkExistence on.
            DoesAdObjectExist(subOu, "userName", userName); // to test the member of whether the user already exist or not
            var userProfileDto = _activeDirectoryTransaction.GetActiveDirectoryGeneralProperties(subOu, userName, checkExistence);
            // A null profile produces a message naming both the sub-OU and the user name.
            // Otherwise the properties are returned.
            return userProfileDto == null ? Request.CreateResponse($"Active Directory {subOu} {userName} does not exist.", HttpStatusCode.NotFound) : Request.CreateResponse($"Active Directory {subOu} form properties", HttpStatusCode.OK, userProfileDto);
        }

        [Audit("ActiveDirectoryContact", "AddActiveDirectoryContact", "", "input.DisplayName")]
        [HttpPost]
        [Route("contacts")]
        public HttpResponseMessage AddActiveDirectoryContact(ActiveDirectoryObjectDto input)
        {
            // Contacts use OuName.Contacts in both OU positions and "PrimarySmtpAddress" where
            // users use "UserPrincipalName".
            return AddActiveDirectoryObject(null, input, OuName.Contacts, OuName.Contacts, AuditLogConstants.AddActiveDirectoryContact, "Mail Contact", "PrimarySmtpAddress", true);
        }

        [HttpGet]
        [Route("contacts")]
        [ValidateModel]
        public HttpResponseMessage GetAllActiveDirectoryContacts([FromUri]ActiveDirectoryObjectSearchDto searchDto)
        {
            // This uses the same list path as users, with the type string "Contact".
            return GetAllActiveDirectoryObjects(searchDto, "Contact");
        }

        /// <summary>
        /// A contact id is resolved through GetAdObject, and a null result gives the same 404 text
        /// as the user lookup.
        /// </summary>
        [Route("contacts/{contactId:int:min(1)}", Name = "GetActiveDirectoryContactDetails")]
        [HttpGet]
        public HttpResponseMessage GetActiveDirectoryContactDetails(int contactId)
        {
            //first get the user by id returned from the database
            var activeDirectoryObject = GetAdObject(contactId);

            /// then access the AD method to return the details
            return activeDirectoryObject == null
                ? Request.CreateErrorResponse(HttpStatusCode.NotFound, "Active Directory object details not found")
                : Request.CreateResponse("General active directory contact details", HttpStatusCode.OK, activeDirectoryObject);
        }

        /// <summary>
        /// Unlike the user and group deletes, this DELETE is mapped to the contact's
        /// general-profile path, so a client must call that path to remove a contact.
        /// </summary>
        [Route("contacts/{contactId:int:min(1)}/general-profile", Name = "GetActiveDirectoryContactGeneralProperties")]
        [Audit("ActiveDirectoryContact", "DeleteActiveDirectoryContact", "contactId", "")]
        [HttpDelete]
        public HttpResponseMessage DeleteActiveDirectoryContact(int contactId)
        {
            return DeleteADObject(contactId);
        }

        [Audit("ActiveDirectoryGroup", "AddActiveDirectoryGroup", "", "input.DisplayName")]
        [Route("groups")]
        [HttpPost]
        public HttpResponseMessage AddActiveDirectoryGroup(ActiveDirectoryObjectDto input)
        {
            // Groups follow the contact pattern: no organization, OuName.Groups twice, and
            // "PrimarySmtpAddress".
            return AddActiveDirectoryObject(null, input, OuName.Groups, OuName.Groups, AuditLogConstants.AddActiveDirectoryGroup, "Group", "PrimarySmtpAddress", true);
        }

        [HttpGet]
        [Route("groups")]
        [ValidateModel]
        public HttpResponseMessage GetAllActiveDirectoryGroups([FromUri]ActiveDirectoryObjectSearchDto searchDto)
        {
            // This uses the same list path with the type string "Group".
            return GetAllActiveDirectoryObjects(searchDto, "Group");
        }

        /// <summary>
        /// The group is resolved through GetAdObject, the same way as a contact.
        /// </summary>
        [Route("groups/{groupId:int:min(1)}", Name = "GetActiveDirectoryGroupDetails")]
        [HttpGet]
        public HttpResponseMessage GetActiveDirectoryGroupDetails(int groupId)
        {
            //first get the user by id returned from the database
            var activeDirectoryObject = GetAdObject(groupId);

            /// then access the AD method to return the details
            return activeDirectoryObject == null
                ? Request.CreateErrorResponse(HttpStatusCode.NotFound, "Active Directory object details not found")
                : Request.CreateResponse("General Active Directory object details", HttpStatusCode.OK, activeDirectoryObject);
        }

        [Audit("ActiveDirectoryGroup", "DeleteActiveDirectoryGroup", "groupId", "")]
        [Route("groups/{groupId:int:min(1)}")]
        [HttpDelete]
        public HttpResponseMessage DeleteActiveDirectoryGroup(int groupId)
        {
            // Like the user and contact deletes, this hands only the numeric id to DeleteADObject.
            return DeleteADObject(groupId);
        }
    }
}
