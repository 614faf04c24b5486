/*
 * Exposes HTTP endpoints under the "active-directory" prefix that read and change Active Directory
 * data: organizational units, domain controllers, trusted directories, the organizations linked to
 * a trust, and per-organization group members and objects. Each action first gets AD connection
 * details from server info held by the base controller, or from the request body. It then checks
 * the caller's rights through the user-permissions transaction and hands the real work to the
 * Active Directory transaction, wrapping the result in an HttpResponseMessage. Trust actions load
 * the stored trust first, because its default organization is what the permission check is scoped
 * to.
 */
#region

using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Common.Constants;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models;
using BRARENEX.Workflow.Apis.Models.ActiveDirectory;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Organization;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using Newtonsoft.Json;

#endregion

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// Every action also passes the class-level ValidateRights filter before its own code runs, on
    /// top of any permission check made inside the action body.
    /// </summary>
    [RoutePrefix("active-directory")]
    [ValidateRights]
    public class ActiveDirectoryController : BaseController
    {
        /// <summary>
        /// Every AD read and write made by this controller goes through this transaction; the
        /// controller only checks rights and shapes responses.
        /// </summary>
        private readonly IActiveDirectoryTransaction _activeDirectoryTransaction;
        private readonly IOrganizationTransaction _organizationTransaction;
        private readonly IServersTransaction _serversTransaction;
        /// <summary>
        /// Answers whether the current API user holds a given right on an application object,
        /// optionally scoped to one organization id.
        /// </summary>
        private readonly IUserPermissionsTransaction _userPermTransaction;

		#region Constructor

	    /// <summary>
	    /// Dependencies arrive by constructor injection and are stored unchanged; parameter order
	    /// differs from field order, so match them by name when adding one.
	    /// </summary>
	    public ActiveDirectoryController(IActiveDirectoryTransaction activeDirectoryTransaction,
		    IOrganizationTransaction organizationTransaction, IUserPermissionsTransaction userPermTransaction,
		    IServersTransaction serverTransaction)
	    {
		    _activeDirectoryTransaction = activeDirectoryTransaction;
		    _organizationTransaction = organizationTransaction;
		    _userPermTransaction = userPermTransaction;
		    _serversTransaction = serverTransaction;
	    }

		#endregion

		/// <summary>
        ///     "Active Directory" --> "Organizations" --> "Add or Edit Organization"
        /// </summary>
        [HttpPost]
        [Route("ous", Name = "GetAllOrganizationalUnits")]
        public HttpResponseMessage GetAllOrganizationalUnits(ExchangeSettingsDto exchangeSettings)
        {
            // The AD server to query comes from the referring server's record returned by the base
            // controller.
            var adServer = GetReferrerServerInfo();
            var adSettings = adServer.GetAdConnectionDetails();
            // Both the server address and the domain controller FQDN must be present; if either is
            // null, AD is not contacted and the call returns 500 with the fixed OU error text.
            if (adSettings.ServerIPAddress != null && adSettings.ControllerFQDN != null)
            {
                var result = _activeDirectoryTransaction.GetAllOrganizationalUnits(adSettings);
                return Request.CreateResponse(HttpStatusCode.OK, result);
            }
            return Request.CreateResponse(HttpStatusCode.InternalServerError, ADContants.ExceptionGetAllOrganizationalUnits);
        }






        /// <summary>
        ///     "Active Directory" --> "Organizations"
        /// </summary>
        [Route("connect", Name = "CheckADConnectivity")]
        [HttpPost]
        public HttpResponseMessage CheckADConnectivity(ExchangeSettingsDto exchangeSettings)
        {
            // Connectivity is tested only for callers holding the Create right on organizations;
            // everyone else gets 401 with no body.
            if (HasUserPermission(ApplicationObjects.Organization, AuthorizationTypes.Create))
            {
                var adServer = GetReferrerServerInfo();
                var adSettings = adServer.GetAdConnectionDetails();
                // Unlike the OU lookup, only the IP address is required here; a missing address
                // yields 200 with false, so the client sees "not connected" rather than an error
                // status.
                if (adSettings.ServerIPAddress != null)
                {
                    var result = _activeDirectoryTransaction.CheckADConnectivity(adSettings);
                    return Request.CreateResponse(HttpStatusCode.OK, result);
                }
                return Request.CreateResponse<bool>(HttpStatusCode.OK, false);
            }
                return Request.CreateResponse(HttpStatusCode.Unauthorized);
        }














        /// <summary>
        /// Fetches child organizational units for an organization, passing the
        /// OrganizationalUnitDto bound from the query string straight to the transaction.
        /// </summary>
        [HttpGet]
        [Route("sub-ous/{organizationId:int:min(1)}", Name = "GetAllChildOrganizationalUnits")]
        public HttpResponseMessage GetAllChildOrganizationalUnits(int organizationId, [FromUri] OrganizationalUnitDto organizationalUnitDto)
        {
            // The route's min(1) constraint keeps ids below 1 from reaching this action, so the
            // 400 below is returned here only when the organization's AD server address is null.
            if (organizationId != 0)
            {
                // Uses the organization's server info rather than the referring server used by the
                // OU and connectivity endpoints.
                var orgSettings = GetOrgServerInfo().GetAdConnectionDetails();

                if (orgSettings.ServerIPAddress != null)
                {
                    var result = _activeDirectoryTransaction.GetAllChildOrganizationalUnits(organizationId, orgSettings, organizationalUnitDto);
                    return Request.CreateResponse(HttpStatusCode.OK, result);
                }
            }
            return Request.CreateResponse(HttpStatusCode.BadRequest, ADContants.ExceptionGetAllChildOrganizationalUnits);
        }






        /// <summary>
        ///     "Active Directory" --> "Organizations" --> "Manual Configuration"
        /// </summary>
        [HttpPost]
        [Route("domain-controllers", Name = "GetActiveDirectoryDomainControllers")]
        public HttpResponseMessage GetActiveDirectoryDomainControllers(ActiveDirectorySettingsDto adSettings)
        {
            // Settings come directly from the request body here, so a null body, address or FQDN
            // all lead to 500 with the same OU error text used by the OU lookup.
            if (adSettings != null && adSettings.ServerIPAddress != null && adSettings.ControllerFQDN != null)
            {
                var result = _activeDirectoryTransaction.GetActiveDirectoryDomainControllers(adSettings);
                return Request.CreateResponse(HttpStatusCode.OK, result);
            }
            return Request.CreateResponse(HttpStatusCode.InternalServerError, ADContants.ExceptionGetAllOrganizationalUnits);
        }






        /// <summary>
        ///     "Active Directory" --> "Trusts"
        /// </summary>
        [Route("trust")]
        [ValidateModel]
        [Audit("ActiveDirectory", "AddTrustedActiveDirectory", "", "input.DisplayName")]
        [HttpPost]
        public HttpResponseMessage AddTrustedActiveDirectory(ActiveDirectoryDto input)
        {
            // The trust does not exist yet, so the Create right is checked against the default
            // organization named in the request itself.
            var apiUserId = GetCurrentApiUser();
            if (_userPermTransaction.ValidateUserPermission(ApplicationObjects.ActiveDirectory, AuthorizationTypes.Create, apiUserId, input.DefaultOrgId))
            {
            // The new trust is recorded together with the calling user's id and the requested
            // default organization.
            _activeDirectoryTransaction.AddTrustedActiveDirectory(input.DisplayName, input.ActiveDirectoryServerFQDN, apiUserId, input.DefaultOrgId);

            return Request.CreateResponse(HttpStatusCode.OK);
        }
            return Request.CreateResponse(HttpStatusCode.Unauthorized);
        }






        /// <summary>
        ///     "Active Directory" --> "Trusts"
        /// </summary>
        [Route("trust")]
        [ValidateModel]
        [Audit("ActiveDirectory", "EditTrustedActiveDirectory", "", "input.DisplayName")]
        [HttpPut]
        public HttpResponseMessage EditTrustedActiveDirectory(ActiveDirectoryDto input)
        {
            var apiUserId = GetCurrentApiUser();
            // The stored trust is loaded first so the Update right is checked against its recorded
            // default organization, not one sent by the client; this lookup runs even for callers
            // who are then refused.
            var adTrustedFqdn = _activeDirectoryTransaction.GetTrustedActiveDirectoryServerFqdn(input.Id);
            if (_userPermTransaction.ValidateUserPermission(ApplicationObjects.ActiveDirectory, AuthorizationTypes.Update, apiUserId, adTrustedFqdn.DefaultOrgId))
            {
                // Only the id, display name and server FQDN are passed on to the edit.
                _activeDirectoryTransaction.EditTrustedActiveDirectory(input.Id, input.DisplayName,
                input.ActiveDirectoryServerFQDN);

            return Request.CreateResponse(HttpStatusCode.OK);
            }
    
            return Request.CreateResponse(HttpStatusCode.Unauthorized);
        }






        /// <summary>
        ///     "Active Directory" --> "Trusts"
        /// </summary>
        [HttpGet]
        [ValidateModel]
        [Route("trust")]
        public HttpResponseMessage GetAllTrustedActiveDirectories([FromUri] ActiveDirectorySearchDto searchDto)
        {
            var apiUserId = GetCurrentApiUser();
            // Listing is scoped by the DefaultOrgId in the search criteria, so the View right is
            // checked for that organization before any trusts are read.
            if (_userPermTransaction.ValidateUserPermission(ApplicationObjects.ActiveDirectory, AuthorizationTypes.View, apiUserId, searchDto.DefaultOrgId))
            {
                var data = _activeDirectoryTransaction.GetAllTrustedActiveDirectories(searchDto);
                return Request.CreateResponse(HttpStatusCode.OK, data);
            }
            return Request.CreateResponse(HttpStatusCode.Unauthorized);
        }






        /// <summary>
        ///     "Active Directory" --> "Trusts" --> "Edit Trust"
        /// </summary>
        [Route("trust/{activeDirectoryTrustId:int:min(1)}", Name = "GetTrustedActiveDirectoryDetails")]
        [HttpGet]
        public HttpResponseMessage GetTrustedActiveDirectoryDetails(int activeDirectoryTrustId)
        {
            var apiUserId = GetCurrentApiUser();
            // As with editing, the trust's stored default organization decides the View check
            // before its details are read.
            var adTrustedFqdn = _activeDirectoryTransaction.GetTrustedActiveDirectoryServerFqdn(activeDirectoryTrustId);
            if (_userPermTransaction.ValidateUserPermission(ApplicationObjects.ActiveDirectory, AuthorizationTypes.View, apiUserId, adTrustedFqdn.DefaultOrgId))
            {
            var data = _activeDirectoryTransaction.GetTrustedActiveDirectoryDetails(activeDirectoryTrustId);
            return Request.CreateResponse(HttpStatusCode.OK, data);
        }
            return Request.CreateResponse(HttpStatusCode.Unauthorized);
        }






        /// <summary>
        ///     "Active Directory" --> "Trusts"
        /// </summary>
        [Route("trust/{activeDirectoryTrustId:int:min(1)}")]
        [HttpDelete]
        [Audit("ActiveDirectory", "DeleteTrustedActiveDirectory", "activeDirectoryTrustId", "")]
        public HttpResponseMessage DeleteTrustedActiveDirectory(int activeDirectoryTrustId)
        {
            var apiUserId = GetCurrentApiUser();
            var adTrustedFqdn = _activeDirectoryTransaction.GetTrustedActiveDirectoryServerFqdn(activeDirectoryTrustId);
            // Deleting needs the Delete right on the trust's stored default organization, found by
            // the lookup just above.
            if (_userPermTransaction.ValidateUserPermission(ApplicationObjects.ActiveDirectory, AuthorizationTypes.Delete, apiUserId, adTrustedFqdn.DefaultOrgId))
            {
                _activeDirectoryTransaction.DeleteTrustedActiveDirectory(activeDirectoryTrustId);
                return Request.CreateResponse(HttpStatusCode.OK);
            }

            return Request.CreateResponse(HttpStatusCode.Unauthorized);
        }






        /// <summary>
        ///     "Active Directory" --> "Trusts" --> "Edit Trust"
        /// </summary>
        [ValidateModel]
        [Route("trust/{activeDirectoryTrustId:int:min(1)}/organizations")]
        [HttpGet]
        public HttpResponseMessage GetActiveDirectoryTrustOrganizations(int activeDirectoryTrustId)
        {
            var apiUserId = GetCurrentApiUser();
            // Viewing the organizations linked to a trust needs the View right on that trust's
            // default organization.
            var adTrustedFqdn = _activeDirectoryTransaction.GetTrustedActiveDirectoryServerFqdn(activeDirectoryTrustId);
            if (_userPermTransaction.ValidateUserPermission(ApplicationObjects.ActiveDirectory, AuthorizationTypes.View, apiUserId, adTrustedFqdn.DefaultOrgId))
            {
            var data = _activeDirectoryTransaction.GetActiveDirectoryTrustOrganizations(activeDirectoryTrustId);
            return Request.CreateResponse(HttpStatusCode.OK, data);
        }
            return Request.CreateResponse(HttpStatusCode.Unauthorized);
        }






        /// <summary>
        ///     "Active Directory" --> "Trusts" --> "Edit Trust" --> "Trusted Organizations List"
        ///     "Active Directory" --> "Trusts" --> "Edit Trust" --> "Organizations Selector" --> "+" or "-" Trusted Organization
        /// </summary>
        [ValidateModel]
        [Audit("ActiveDirectory", "AddRemoveTrustOrganizations", "", "")]
        [Route("trust/{activeDirectoryTrustId:int:min(1)}/organizations")]
        [HttpPost]
        public HttpResponseMessage AddRemoveTrustOrganizations(int activeDirectoryTrustId,
            ActiveDirectoryTrustOrganizationListDto input)
        {
            var apiUserId = GetCurrentApiUser();
            // Adding or removing linked organizations counts as an Update of the trust and is
            // checked against its stored default organization.
            var adTrustedFqdn = _activeDirectoryTransaction.GetTrustedActiveDirectoryServerFqdn(activeDirectoryTrustId);
            if (_userPermTransaction.ValidateUserPermission(ApplicationObjects.ActiveDirectory, AuthorizationTypes.Update, apiUserId, adTrustedFqdn.DefaultOrgId))
            {
            // The whole list of trust-organization entries is handed over in one call; the
            // transaction decides how each entry is added or removed.
            _activeDirectoryTransaction.AddRemoveTrustOrganizations(activeDirectoryTrustId,
                input.ActiveDirectoryTrustOrganizationDtos);

            return Request.CreateResponse(HttpStatusCode.OK);
        }
            return Request.CreateResponse(HttpStatusCode.Unauthorized);
        }






        /// <summary>
        ///     Server Configuration Wizard (Find Active Directory Server’s List Object Mode Status)
        /// </summary>
        [HttpPost]
        [Route("server-list-object", Name = "IsListObjectModeEnabledOnServer")]
        public HttpResponseMessage IsListObjectModeEnabledOnServer(ExchangeSettingsDto serverSettings)
        {
            var apiUserId = GetCurrentApiUser();
            // No organization id is passed, so the View right on organizations is evaluated
            // without an organization scope; the posted server settings go to the transaction as
            // they are.
            if (_userPermTransaction.ValidateUserPermission(ApplicationObjects.Organization, AuthorizationTypes.View, apiUserId))
            {
            // The response body is whatever the transaction reports about list object mode on the
            // given server.
            return Request.CreateResponse(HttpStatusCode.OK, _activeDirectoryTransaction.IsListObjectModeEnabledOnServer(serverSettings));
        }
            return Request.CreateResponse(HttpStatusCode.Unauthorized);
        }






        /// <summary>
        /// Returns members of one AD group in the organization, named by GroupName from the query
        /// string; this action makes no user permission check of its own beyond the class-level
        /// filter.
        /// </summary>
        [HttpGet]
        [Route("panel-users/group/members/{organizationId:int:min(1)}", Name = "GetAdGroupMembers")]
        public HttpResponseMessage GetAdGroupMembers(int organizationId, [FromUri] AdObjectDto input)
        {
            if (organizationId != 0)
            {
                // Connection details come from the organization's server info; only the address is
                // tested before AD is queried.
                var adSettings = GetOrgServerInfo().GetAdConnectionDetails();
                if (adSettings.ServerIPAddress != null)
                {
                    return Request.CreateResponse(HttpStatusCode.OK,
                        _activeDirectoryTransaction.GetAdGroupMembers(organizationId, adSettings, input.GroupName));
                }
            }
            // Reached when the AD server address is null; the condition goes to HandleError and
            // the client still receives 400 with the same text.
            HandleError(ExceptionTypes.ObjectDoesNotExist, "Organization doesnt exist");
            return Request.CreateResponse(HttpStatusCode.BadRequest, "Organization doesnt exist");
        }






        /// <summary>
        ///     "Organization" --> "Panel Users" --> "Manage AD Group Objects"
        /// </summary>
        [Route("panel-users/group/members/{organizationId:int:min(1)}", Name = "UpdateADGroupMembers")]
        [Audit("ActiveDirectory", "UpdateADGroupMembers", "organizationId", "")]
        [HttpPut]
        public HttpResponseMessage UpdateADGroupMembers(int organizationId, [FromUri] string groupName, AdObjectsListDto input)
        {
            var apiUserId = GetCurrentApiUser();
            // The Update right on the organization is checked before anything else, so a refused
            // caller gets 401 whatever the organization's state.
            if (_userPermTransaction.ValidateUserPermission(ApplicationObjects.ActiveDirectory, AuthorizationTypes.Update, apiUserId, organizationId))
            {
            if (organizationId != 0)
            {
                var orgSettings = GetOrgServerInfo().GetAdConnectionDetails();
                // When the organization's AD server has no address the update call is skipped, yet
                // the response below is still 200 OK.
                if (orgSettings.ServerIPAddress != null)
                {
                    // Group name comes from the query string and the object list from the body;
                    // both go to the transaction with the organization's AD settings.
                    _activeDirectoryTransaction.UpdateADGroupMembers(groupName, organizationId, orgSettings,
                        input.AdObjectDtos);
                }
            }
            return Request.CreateResponse(HttpStatusCode.OK);
        }
            return Request.CreateResponse(HttpStatusCode.Unauthorized);
        }






        /// <summary>
        ///     "Organization" --> "Panel Users" --> "Manage AD user objects"--> Select user --> Click "Edit" button
        /// </summary>
        [HttpGet]
        [Route("panel-users/objects/{organizationId:int:min(1)}", Name = "GetADOrganizationObjects")]
        public HttpResponseMessage GetADOrganizationObjects(int organizationId, [FromUri] OrganizationObjectSearchDto input)
        {
            var apiUserId = GetCurrentApiUser();
            // The View right is checked for the organization in the route before any AD lookup.
            if (_userPermTransaction.ValidateUserPermission(ApplicationObjects.ActiveDirectory, AuthorizationTypes.View, apiUserId, organizationId))
            {
            if (organizationId != 0)
            {
                var adSettings = GetOrgServerInfo().GetAdConnectionDetails();
                if (adSettings.ServerIPAddress != null)
                {
                    // Returns details for a single user, looked up by the Name property of the
                    // query-string search DTO.
                    return Request.CreateResponse(HttpStatusCode.OK,
                        _activeDirectoryTransaction.GetADSingleUserDetails(organizationId, adSettings, input.Name));
                }
            }
            // Taken when the organization's AD server address is null; reported through
            // HandleError and answered with 400.
            HandleError(ExceptionTypes.ObjectDoesNotExist, "Organization doesnt exist");
            return Request.CreateResponse(HttpStatusCode.BadRequest, "Organization doesnt exist");
        }
            return Request.CreateResponse(HttpStatusCode.Unauthorized);
        }






        [HttpGet]
        [Route("organizations/{organizationId:int:min(1)}/objects", Name = "GetOrganizationObjects")]
        public HttpResponseMessage GetOrganizationObjects(int organizationId, [FromUri] OrganizationObjectSearchDto input)
        {
            var apiUserId = GetCurrentApiUser();
            // Listing organization objects needs the View right on that organization.
            if (_userPermTransaction.ValidateUserPermission(ApplicationObjects.ActiveDirectory, AuthorizationTypes.View, apiUserId, organizationId))
            {
            if (organizationId != 0)
            {
                var orgSettings = GetOrgServerInfo().GetAdConnectionDetails();
                if (orgSettings.ServerIPAddress != null)
                {
                    // The whole search DTO is forwarded, so paging and filtering are left to the
                    // transaction.
                    return Request.CreateResponse(HttpStatusCode.OK, _activeDirectoryTransaction.GetAdOrganizationObjects(organizationId, orgSettings, input));
                }
            }
            // Same fallback as the other organization lookups: a null AD server address yields
            // HandleError plus 400 with a fixed message.
            HandleError(ExceptionTypes.ObjectDoesNotExist, "Organization doesnt exist");
            return Request.CreateResponse(HttpStatusCode.BadRequest, "Organization doesnt exist");
        }
            return Request.CreateResponse(HttpStatusCode.Unauthorized);
        }






        /// <summary>
        ///     "Organization" --> "Panel Users" --> "Manage AD Group Objects"
        /// </summary>
        [HttpPut]
        [ValidateModel]
        [Route("organizations/{organizationId:int:min(1)}/objects")]
        [Audit("ActiveDirectoryObject", "DeleteMultipleObjects", "organizationId", "")]
        public HttpResponseMessage DeleteMultipleObjects(int organizationId, AdObjectsDto input)
        {
            var apiUserId = GetCurrentApiUser();
            // Deleting objects needs the Delete right on the organization in the route.
            if (_userPermTransaction.ValidateUserPermission(ApplicationObjects.ActiveDirectory, AuthorizationTypes.Delete, apiUserId, organizationId))
            {
            if (organizationId != 0)
            {
                // Unlike the other actions, server info is fetched with the organization id passed
                // explicitly.
                var orgServer = GetOrgServerInfo(organizationId);
                    // The organization server's own remote PowerShell port is used when set;
                    // otherwise composerConfig.RemoteQueuePowershellPort is used. For example, if
                    // the organization's port is null and the config port is set, the config port
                    // is passed on.
                    var portNumber = (orgServer.RemotePowerShellPort != null)
                        ? orgServer.RemotePowerShellPort
                        : composerConfig.RemoteQueuePowershellPort;
                    // Reading .Value needs a non-null port from one of the two sources; if both
                    // are null, an InvalidOperationException is thrown before the delete runs.
                    _activeDirectoryTransaction.DeleteMadObjects(organizationId, input.ADGroupName, portNumber.Value);
            }
            // Returns 200 with no body once the delete call returns.
            return Request.CreateResponse(HttpStatusCode.OK);
        }
            return Request.CreateResponse(HttpStatusCode.Unauthorized);
        }
    }
}
