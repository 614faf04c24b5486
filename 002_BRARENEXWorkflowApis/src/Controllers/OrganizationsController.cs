/*
 * Exposes HTTP endpoints for listing, creating, importing, transferring and deleting organizations
 * across the Exchange, SharePoint, Skype and Active Directory branches, plus domain suffixes,
 * list-object mode, sub-OUs and profile templates. Nearly every action follows the same path. It
 * reads the calling API user id from the request header through ConditionalAccessAttribute, passes
 * that id and the route or body input to an injected transaction service, and wraps the result in
 * an HttpResponseMessage. The controller keeps no per-request state of its own beyond the injected
 * services. GetOrganizationStats is the one action that builds its result here, combining server
 * resources, mailbox servers and certificate totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Constants;
using BRARENEX.Workflow.Apis.Models.ActiveDirectory;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.Organization;
using BRARENEX.Workflow.Apis.Models.Roles;
using BRARENEX.Workflow.Apis.Models.ServerResourcesReport;
using BRARENEX.Workflow.Apis.Models.Servers;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.SharePoint;
using BRARENEX.Workflow.Apis.Models.Skype;
using BRARENEX.Workflow.Apis.Models.Users;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// ValidateRights applies to every action in the class, and the prefix places all routes under
    /// organizations/. An id that is non-numeric or below a route's int:min bound matches no route,
    /// so the action never runs for it.
    /// </summary>
    [ValidateRights]
    [RoutePrefix("organizations")]
    public class OrganizationsController : BaseController
    {
        /// <summary>
        /// Most actions delegate to this organization service. The fields below it hold the other
        /// injected services, and several of them are only reached from GetOrganizationStats.
        /// </summary>
        private readonly IOrganizationTransaction _orgnizationTransaction;
        /// <summary>
        /// Used by GetOrganizationStats to load the calling API user, whose conditional and
        /// production flags decide whether permissions are added to the stats.
        /// </summary>
        private readonly IUserPermissionsTransaction _userTransaction;
        private readonly IServersTransaction _serversTransaction;
        private readonly ICustomerSettingTransaction _customerSettingTransaction;
        private readonly IServerResourcesReportTransaction _serverResourceTransaction;
        private readonly ISharePointSiteTransaction _spSiteTransaction;
        private readonly ISkypeSipDomainTransaction _sipDomainTransaction;
        private readonly IExchangeServicesTransaction _mailboxServiceTransaction;
        private readonly IUserTransaction _usersTransaction;
        
        /// <summary>
        /// The container supplies the services through the constructor. The constructor does no
        /// work beyond copying references into the readonly fields, so no data is loaded until an
        /// action runs.
        /// </summary>
        public OrganizationsController(IServerResourcesReportTransaction serverResourceTransaction,
            IOrganizationTransaction organizationTransaction,
            IUserPermissionsTransaction userTransaction,
            IExchangeMailDomainTransaction mailDomainTransaction,
            IServersTransaction serversTransaction,
            ICustomerSettingTransaction customerSettingTransaction,
            ISharePointSiteTransaction spSiteTransaction,
            ISkypeSipDomainTransaction sipDomainTransaction,
            IExchangeServicesTransaction mailboxServiceTransaction,
            IUserTransaction usersTransaction)
        {
            _orgnizationTransaction = organizationTransaction;
            _userTransaction = userTransaction;
            _serversTransaction = serversTransaction;
            _customerSettingTransaction = customerSettingTransaction;
            _serverResourceTransaction = serverResourceTransaction;
            _spSiteTransaction = spSiteTransaction;
            _sipDomainTransaction = sipDomainTransaction;
            _mailboxServiceTransaction = mailboxServiceTransaction;
            _usersTransaction=usersTransaction;
        }

        /// <summary>
        /// The search DTO is bound from the query string and passed to the ValidateModel filter
        /// before this body runs. The transaction receives the caller id first and the filter
        /// second, and applies both.
        /// </summary>
        [ValidateModel]
        [HttpGet]
        [Route("")]
        public HttpResponseMessage GetAllOrganizations([FromUri] OrganizationSearchDto orgSearch)
        {
            var apiUserId = ConditionalAccessAttribute.GetApiUserIdFromHeader(Request);
            var organizations = _orgnizationTransaction.GetOrganizationsByFilter(apiUserId, orgSearch);
            return Request.CreateResponse(HttpStatusCode.OK, organizations);
        }

        /// <summary>
        /// The route is named so other code can generate links to it. Because the constraint is
        /// min(0), an id of 0 reaches the transaction rather than failing routing.
        /// </summary>
        [Route("{organizationId:int:min(0)}", Name = "GetOrganizationDetails")]
        [HttpGet]
        public HttpResponseMessage GetOrganizationDetails(int organizationId)
        {
            var apiUserId = ConditionalAccessAttribute.GetApiUserIdFromHeader(Request);
            var organization = _orgnizationTransaction.GetOrganizationDetails(apiUserId,organizationId);
            return Request.CreateResponse(HttpStatusCode.OK, organization);
        }
        #region Exchange

        /// <summary>
        /// Audit receives the input.SystemName path to identify the imported organization. Unlike
        /// most calls here, the transaction takes the input before the caller id.
        /// </summary>
        [Route("import")]
        [HttpPost]
        [ValidateModel]
        [Audit("Organizations", "ImportOrganization", "", "input.SystemName")]
        public HttpResponseMessage ImportOrganization(ImportOrganizationDto input)
        {
            var apiUserId = ConditionalAccessAttribute.GetApiUserIdFromHeader(Request);
            var response = _orgnizationTransaction.ImportOrganization(input,apiUserId);
            return Request.CreateResponse(HttpStatusCode.OK, response);
        }

        /// <summary>
        /// The response is always 200 with whatever SaveExchangeOrganization returns, so any
        /// failure has to be read from the body rather than from the status code.
        /// </summary>
        [Route("exchange")]
        [HttpPost]
        [ValidateModel]
        [Audit("Organizations", "AddExchangeOrganization", "", "input.SystemName")]
        public HttpResponseMessage AddExchangeOrganization(OrganizationDto input)
        {
            var apiUserId = ConditionalAccessAttribute.GetApiUserIdFromHeader(Request);
            var response = _orgnizationTransaction.SaveExchangeOrganization(input, apiUserId);
            return Request.CreateResponse(HttpStatusCode.OK, response);
        }

        /// <summary>
        /// The organization id comes only from the route; the audit entry is keyed by that route
        /// parameter rather than by a body field.
        /// </summary>
        [Route("{organizationId:int:min(0)}/exchange")]
        [HttpDelete]
        [ValidateModel]
        [Audit("Organizations", "DeleteExchangeOrganization", "organizationId", "")]
        public HttpResponseMessage DeleteExchangeOrganization(int organizationId)
        {
            var apiUserId = ConditionalAccessAttribute.GetApiUserIdFromHeader(Request);
            var response = _orgnizationTransaction.DeleteExchangeOrganization(organizationId, apiUserId);
            return Request.CreateResponse(HttpStatusCode.OK, response);
        }

        /// <summary>
        /// The filtered list comes from the organization service, which receives the search DTO
        /// before the caller id.
        /// </summary>
        [ValidateModel]
        [Route("exchange")]
        [HttpGet]
        public HttpResponseMessage GetAllExchangeOrganizations([FromUri] OrganizationSearchDto orgSearch)
        {
            var apiUserId = ConditionalAccessAttribute.GetApiUserIdFromHeader(Request);
            var mailDomains = _orgnizationTransaction.GetExchangeOrganizations(orgSearch, apiUserId);
            return Request.CreateResponse(HttpStatusCode.OK, mailDomains);
        }

        /// <summary>
        /// Mailbox data comes from the Exchange services transaction rather than the organization
        /// service; the organization id scopes the lookup to one organization.
        /// </summary>
        [ValidateModel]
        [Route("{organizationId:int:min(0)}/exchange/mailboxes")]
        [HttpGet]
        public HttpResponseMessage GetAllExchangeSystemMailboxes(int organizationId)
        {
            var apiUserId = ConditionalAccessAttribute.GetApiUserIdFromHeader(Request);
            var mailDomains = _mailboxServiceTransaction.GetAllSystemMailboxesByOrganizationId(organizationId, apiUserId);
            return Request.CreateResponse(HttpStatusCode.OK, mailDomains);
        }

        /// <summary>
        /// Unlike the add and delete actions, both the HTTP status and the body come from the
        /// transaction's result. The service therefore decides between success and error codes, and
        /// the client sees only the Message text.
        /// </summary>
        [Route("exchange/transfer")]
        [HttpPut]
        [Audit("Organizations", "TransferExgOrganization", "organizationId", "")]
        public HttpResponseMessage TransferExgOrganization(OrganizationSearchDto search)
        {
            var apiUserId = ConditionalAccessAttribute.GetApiUserIdFromHeader(Request);

            var status =_orgnizationTransaction.TransferExgOrganization(search, apiUserId);
            return Request.CreateResponse(status.StatusCode, status.Message);

        }

        /// <summary>
        /// The posted DTO is passed whole to the organization service. As with the transfer, the
        /// result's StatusCode and Message become the response.
        /// </summary>
        [Route("exchange/assign-organizations")]
        [HttpPost]
        [Audit("Organizations", "TransferExgOrganization", "organizationId", "")]
        public HttpResponseMessage AssignUserOrganizations(UserAssignedOrganizationsDto input)
        {
            var apiUserId = ConditionalAccessAttribute.GetApiUserIdFromHeader(Request);
            var status = _orgnizationTransaction.AssignUserOrganizations(input, apiUserId);
            return Request.CreateResponse(status.StatusCode, status.Message);

        }

        /// <summary>
        /// userId names the user whose assignments are read, while apiUserId is the caller. The
        /// response status is taken from the result rather than fixed at 200.
        /// </summary>
        [Route("exchange/assign-organizations/{userId:int:min(0)}")]
        [HttpGet]
        [Audit("Organizations", "TransferExgOrganization", "organizationId", "")]
        public HttpResponseMessage GetUserOrganizations(int userId)
        {
            var apiUserId = ConditionalAccessAttribute.GetApiUserIdFromHeader(Request);
            var status = _orgnizationTransaction.GetUserOrganizations(userId, apiUserId);
            return Request.CreateResponse(status.StatusCode, status.Message);

        }
        #endregion

        #region SharePoint



        /// <summary>
        /// The SharePoint list uses the same OrganizationSearchDto as the other list endpoints, so
        /// paging and filter fields are shared across branches.
        /// </summary>
        [HttpGet]
        [ValidateModel]
        [Route("sharepoint")]
        public HttpResponseMessage GetAllSharePointOrganizations([FromUri] OrganizationSearchDto orgSearch)
        {
            var apiUserId = ConditionalAccessAttribute.GetApiUserIdFromHeader(Request);
            var getSharePointOrgs = _orgnizationTransaction.GetSharePointOrganizations(orgSearch, apiUserId);
            return Request.CreateResponse(HttpStatusCode.OK, getSharePointOrgs);
        }

        /// <summary>
        /// The save result is returned as the body with a fixed 200. Validation of the DTO happens
        /// in ValidateModel before this point.
        /// </summary>
        [Route("sharepoint")]
        [HttpPost]
        [ValidateModel]
        [Audit("Organizations", "AddSharePointOrganization", "", "input.SystemName")]
        public HttpResponseMessage AddSharePointOrganization(SharePointOrganizationDto input)
        {
            var apiUserId = ConditionalAccessAttribute.GetApiUserIdFromHeader(Request);
            var status = _orgnizationTransaction.SaveSharePointOrganization(input, apiUserId);
            return Request.CreateResponse(HttpStatusCode.OK, status);
        }

        /// <summary>
        /// This is the SharePoint counterpart of the Exchange delete: the route id is passed with
        /// the caller id, and the result is the body of a 200.
        /// </summary>
        [Route("{organizationId:int:min(0)}/sharepoint")]
        [HttpDelete]
        [ValidateModel]
        [Audit("Organizations", "DeleteSharePointOrganization", "organizationId", "")]
        public HttpResponseMessage DeleteSharePointOrganization(int organizationId)
        {
            var apiUserId = ConditionalAccessAttribute.GetApiUserIdFromHeader(Request);
            var status = _orgnizationTransaction.DeleteSharePointOrganization(organizationId, apiUserId);
            return Request.CreateResponse(HttpStatusCode.OK, status);
        }

        /// <summary>
        /// Import goes to the SharePoint site service instead of the organization service and
        /// passes a fixed 0 as the third argument. No ValidateModel runs on this input.
        /// </summary>
        [Route("sharepoint/import")]
        [HttpPost]
        [Audit("Organizations", "ImportSharePointOrganization", "", "input.SystemName")]
        public HttpResponseMessage ImportSharePointOrganization(SharePointSiteDto input)
        {
            var apiUserId = ConditionalAccessAttribute.GetApiUserIdFromHeader(Request);
            var status = _spSiteTransaction.ImportSharePointSite(input,apiUserId,0);
            return Request.CreateResponse(HttpStatusCode.OK, status);
        }

        #endregion

        #region skype

        /// <summary>
        /// The Skype list is filtered by the organization service using the search DTO and the
        /// caller id.
        /// </summary>
        [Route("skype")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetAllSkypeOrganizations([FromUri] OrganizationSearchDto orgSearch)
        {
            var apiUserId = ConditionalAccessAttribute.GetApiUserIdFromHeader(Request);
            var getSharePointOrgs = _orgnizationTransaction.GetSkypeOrganizations(orgSearch, apiUserId);
            return Request.CreateResponse(HttpStatusCode.OK, getSharePointOrgs);
        }

        /// <summary>
        /// The Skype save result is returned whole in a 200 response.
        /// </summary>
        [Route("skype")]
        [HttpPost]
        [ValidateModel]
        [Audit("Organizations", "AddSkypeOrganization", "", "input.SystemName")]
        public HttpResponseMessage AddSkypeOrganization(SkypeOrganizationDto input)
        {
            var apiUserId = ConditionalAccessAttribute.GetApiUserIdFromHeader(Request);
            var status = _orgnizationTransaction.SaveSkypeOrganization(input, apiUserId);
            return Request.CreateResponse(HttpStatusCode.OK, status);
        }

        /// <summary>
        /// The Skype delete follows the same route-id pattern as the other branch deletes.
        /// </summary>
        [Route("{organizationId:int:min(0)}/skype")]
        [HttpDelete]
        [ValidateModel]
        [Audit("Organizations", "DeleteSkypeOrganization", "organizationId", "")]
        public HttpResponseMessage DeleteSkypeOrganization(int organizationId)
        {
            var apiUserId = ConditionalAccessAttribute.GetApiUserIdFromHeader(Request);
            var status = _orgnizationTransaction.DeleteSkypeOrganization(organizationId, apiUserId);
            return Request.CreateResponse(HttpStatusCode.OK, status);
        }
        


        /// <summary>
        /// Import is handled by the SIP domain service with a fixed 0 as the third argument. Audit
        /// keys this entry by input.OrganizationName rather than SystemName.
        /// </summary>
        [Route("skype/import")]
        [HttpPost]
        [ValidateModel]
        [Audit("Organizations", "ImportSkypeOrganization", "", "input.OrganizationName")]
        public HttpResponseMessage ImportSkypeOrganization(ImportSkypeOrganizationDto input)
        {
            var apiUserId = ConditionalAccessAttribute.GetApiUserIdFromHeader(Request);

            var status = _sipDomainTransaction.ImportSkypeOrganization(input, apiUserId, 0);
            return Request.CreateResponse(HttpStatusCode.OK, status);
        }

        #endregion

        [Route("profile-defaults")]
        [HttpPut]
        [Audit("Organizations", "AddOrgGenProfileDefaults", "", "")]
        public HttpResponseMessage AddOrgGenProfileDefaults(ProfileDefaultDto input)
        {
            return Request.CreateResponse(HttpStatusCode.OK);
        }

        /// <summary>
        /// Because the constraint is min(1), organization 0 does not match this route. The JSON
        /// formatter is passed explicitly, so the body is serialized as JSON regardless of the
        /// Accept header.
        /// </summary>
        [Route("{organizationId:int:min(1)}/existing-users", Name = "GetExistingOrganizationUsers")]
        [HttpGet]
        public HttpResponseMessage GetExistingOrganizationUsers(int organizationId, [FromUri]OrganizationAdUsersSearchDto orgAdUsersSearchDto)
        {
            var apiUserId = ConditionalAccessAttribute.GetApiUserIdFromHeader(Request);
            var existingUsers = _orgnizationTransaction.GetOrganizationADUsers(organizationId, apiUserId, orgAdUsersSearchDto);
            return Request.CreateResponse(HttpStatusCode.OK, existingUsers, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// This is also JSON-only, like the existing-users endpoint. Only the search key from the
        /// bound DTO reaches the transaction.
        /// </summary>
        [Route("{organizationId:int:min(1)}/groups", Name = "GetOrganizationADGroups")]
        [HttpGet]
        public HttpResponseMessage GetOrganizationADGroups(int organizationId, [FromUri]OrganizationExistingRecipientsDto organizationExistingRecipients)
        {
            var apiUserId = ConditionalAccessAttribute.GetApiUserIdFromHeader(Request);
            // The DTO may be null when no query values are given, so the search key falls back to
            // null instead of being read from a null object.
            var existingGroup = _orgnizationTransaction.GetOrganizationADGroups(organizationId, apiUserId, organizationExistingRecipients != null ? organizationExistingRecipients.SearchKey : null);
            return Request.CreateResponse(HttpStatusCode.OK, existingGroup, Configuration.Formatters.JsonFormatter);
        }

        #region Active Directory

        /// <summary>
        /// This is the Active Directory list, filtered by the search DTO and the caller id.
        /// </summary>
        [HttpGet]
        [ValidateModel]
        [Route("active-directory")]
        public HttpResponseMessage GetAllActiveDirectoryOrganizations([FromUri] OrganizationSearchDto orgSearch)
        {
            var apiUserId = ConditionalAccessAttribute.GetApiUserIdFromHeader(Request);
            var getActiveDirectoryOrgs = _orgnizationTransaction.GetActiveDirectoryOrganizations(orgSearch, apiUserId);
            return Request.CreateResponse(HttpStatusCode.OK, getActiveDirectoryOrgs);
        }

        /// <summary>
        /// The Active Directory save result is returned in a 200 response after ValidateModel has
        /// run on the input.
        /// </summary>
        [HttpPost]
        [Route("active-directory")]
        [ValidateModel]
        [Audit("Organizations", "AddActiveDirectoryOrganization", "", "input.SystemName")]
        public HttpResponseMessage AddActiveDirectoryOrganization(ActiveDirectoryOrganizationDto input)
        {
            var apiUserId = ConditionalAccessAttribute.GetApiUserIdFromHeader(Request);
            var status = _orgnizationTransaction.SaveActiveDirectoryOrganization(input, apiUserId);
            return Request.CreateResponse(HttpStatusCode.OK, status);
        }

        /// <summary>
        /// The HTTP status is read from input.AdSubOuUserCreationResult.LogStatus after the save
        /// call returns. Whatever the transaction leaves on the input object therefore decides the
        /// response code, while the returned status is the body.
        /// </summary>
        [Route("active-directory/sub-ou")]
        [HttpPost]
        [ValidateModel]
        [Audit("Organizations", "AddActiveDirectorySubOrganization", "", "input.SystemName")]
        public HttpResponseMessage AddActiveDirectorySubOrganization(ActiveDirectorySubOrganizationDto input)
        {
            var apiUserId = ConditionalAccessAttribute.GetApiUserIdFromHeader(Request);
            var status = _orgnizationTransaction.SaveActiveDirectorySubOrganization(input, apiUserId);
            return Request.CreateResponse(input.AdSubOuUserCreationResult.LogStatus, status);
        }

        /// <summary>
        /// The Active Directory delete returns the transaction's result as the body of a 200
        /// response.
        /// </summary>
        [Route("{organizationId:int:min(0)}/active-directory")]
        [HttpDelete]
        [ValidateModel]
        [Audit("Organizations", "DeleteActiveDirectoryOrganization", "organizationId", "")]
        public HttpResponseMessage DeleteActiveDirectoryOrganization(int organizationId)
        {
            var apiUserId = ConditionalAccessAttribute.GetApiUserIdFromHeader(Request);
            var status = _orgnizationTransaction.DeleteActiveDirectoryOrganization(organizationId, apiUserId);
            return Request.CreateResponse(HttpStatusCode.OK, status);
        }

        /// <summary>
        /// The sync result supplies both the status code and the message text, so the client sees
        /// the service's chosen status.
        /// </summary>
        [Route("{organizationId:int:min(0)}/trigger-sync")]
        [HttpPut]
        [Audit("Organizations", "TriggerOrganizationSync", "organizationId", "")]
        public HttpResponseMessage TriggerOrganizationSync(int organizationId)
        {
            var apiUserId = ConditionalAccessAttribute.GetApiUserIdFromHeader(Request);
            var status = _orgnizationTransaction.TriggerOrganizationSync(organizationId, apiUserId);
            return Request.CreateResponse(status.StatusCode, status.Message);
        }

        /// <summary>
        /// The result's own LogStatus becomes the HTTP status, and the entire result object is also
        /// sent as the body.
        /// </summary>
        [Route("active-directory/import")]
        [HttpPost]
        [Audit("Organizations", "ImportSharePointOrganization", "", "input.SystemName")]
        public HttpResponseMessage ImportActiveDirectoryOrganization(ImportADOrganizationDto input)
        {
            var apiUserId = ConditionalAccessAttribute.GetApiUserIdFromHeader(Request);
            var status = _orgnizationTransaction.ImportADOrganization(input, apiUserId);
            return Request.CreateResponse(status.LogStatus, status);
        }
        #endregion

        #region Organization suffix

        /// <summary>
        /// The suffix calls take the caller id first, then the route organization id, then the DTO.
        /// This order differs from the branch list calls.
        /// </summary>
        [ValidateModel]
        [HttpGet]
        [Route("{organizationId:int:min(1)}/suffixes")]
        public HttpResponseMessage GetOrganizationSuffixes(int organizationId, [FromUri] OrganizationSuffixSearchDto input)
        {
            var apiUserId = ConditionalAccessAttribute.GetApiUserIdFromHeader(Request);
            var suffxies = _orgnizationTransaction.GetOrganizationDomainSuffixList(apiUserId, organizationId, input);
            return Request.CreateResponse(HttpStatusCode.OK, suffxies);
        }

        /// <summary>
        /// The organization id comes from the route and the suffix data from the body. The response
        /// status and message come from the transaction result.
        /// </summary>
        [Route("{organizationId:int:min(1)}/suffixes")]
        [HttpPut]
        [Audit("Organizations", "AddOrganizationSuffix", "organizationId", "")]
        public HttpResponseMessage AddOrganizationSuffix(int organizationId, OrganizationSuffixSearchDto input)
        {
            var apiUserId = ConditionalAccessAttribute.GetApiUserIdFromHeader(Request);
           var status = _orgnizationTransaction.AddOrganizationDomainSuffix(apiUserId, organizationId, input);
            return Request.CreateResponse(status.StatusCode, status.Message);
        }

        /// <summary>
        /// The DELETE reads its DTO from the query string because of FromUri. Audit is given
        /// suffixId as the identifying parameter name.
        /// </summary>
        [ValidateModel]
        [Route("{organizationId:int:min(1)}/suffixes")]
        [HttpDelete]
        [Audit("Organizations", "DeleteOrganizationSuffix", "suffixId", "")]
        public HttpResponseMessage DeleteOrganizationSuffix(int organizationId, [FromUri] OrganizationSuffixSearchDto input)
        {
            var apiUserId = ConditionalAccessAttribute.GetApiUserIdFromHeader(Request);
            var success = _orgnizationTransaction.DeleteOrganizationDomainSuffix(apiUserId, organizationId, input);
            return Request.CreateResponse(HttpStatusCode.OK, success);
        }
        #endregion
        
        /// <summary>
        /// This action builds the dashboard here rather than in one service call. It loads server
        /// resources for the organization, groups them under a single default role, attaches
        /// mailbox servers to each VM, totals certificate data into an encrypted string, and adds
        /// permissions for non-production conditional users. The response is always 200.
        /// </summary>
        [Route("{organizationId:int:min(1)}/stats", Name = "GetOrganizationStats")]
        [HttpGet]
        public HttpResponseMessage GetOrganizationStats(int organizationId)
        {
            var apiUserId = ConditionalAccessAttribute.GetApiUserIdFromHeader(Request);

            // Resources are fetched for five role and machine types, with the ids taken from each
            // enum member through GetHashCode. They are limited by the organization filter
            // constant to this one organization id. Exchange starts as an empty dashboard DTO so
            // that Certificates and Sslcerts can be set below.
            var stats = new ServerResourcesListDto
            {

                ServerResources = _serverResourceTransaction.GetServerResourcesByOrganizationId(new List<int>
                {
                    EnumRolesAndMachineTypes.CAS.GetHashCode(),
                    EnumRolesAndMachineTypes.Multirole.GetHashCode(),
                    EnumRolesAndMachineTypes.CAS_OWA.GetHashCode(),
                    EnumRolesAndMachineTypes.ADFS.GetHashCode(),
                    EnumRolesAndMachineTypes.ADFS_PROXY.GetHashCode()
                }, SqlFilters.Organizationfilter, new List<int> { organizationId }),
                Exchange = new Models.Exchange.ExchangeDashboardDto()
            };
            // Only one role entry is built. Its id comes from the UCCMultiRole member, and its
            // name is fixed by GetDefaultRole.
            var defaultRole = GetDefaultRole(ServerRoleIds.UCCMultiRole.GetHashCode());
            stats.Roles = new List<RolesListDto>
            {
                new RolesListDto { ServerRoleId = defaultRole.ServerRoleId, Name = defaultRole.Name }
            };
            // Each role keeps only the resources whose ServerRoleId equals its own id. Resources
            // carrying any other role id stay in stats.ServerResources but belong to no role.
            foreach (var role in stats.Roles)
            {
                role.ServerResources = stats.ServerResources.Where(r => r.ServerRoleId == role.ServerRoleId).ToArray();
            }

            // This flattens the VMs of every resource. Each VM's mailbox servers are looked up by
            // its ServerId with a null first argument.
            foreach (var vms in stats.ServerResources.SelectMany(r => r.Vms))
            {
                vms.VmExchangeServers = _serversTransaction.GetMailboxServers(null, vms.ServerId);
                // The null and Count checks stop index 0 from being read on a missing or empty
                // list. Only the first mailbox server receives the extra mailbox list.
                if (vms.VmExchangeServers != null && vms.VmExchangeServers.Count > 0)
                {
                    vms.VmExchangeServers[0].MailboxServersMoreData = _serversTransaction.GetExchangeServerMailboxList(vms.VmExchangeServers[0].MailboxServerId);
                }
            }
            // Certificates are requested by four server role ids. This call receives no
            // organization id.
            stats.Exchange.Certificates = _customerSettingTransaction.GetCertificates(new List<int>
            {
                ServerRoleIds.EDGE.GetHashCode(),
                ServerRoleIds.CAS.GetHashCode(),
                ServerRoleIds.MB.GetHashCode(),
                ServerRoleIds.Multirole.GetHashCode()
            });

            // These three values collect totals over all certificates: VIP count, FQDN count, and
            // a comma-separated list of certificate names.
            var address = 0;
            var fqdns = 0;
            var names = string.Empty;
            // The count is zero when the list is null, so the packed string still has four parts
            // when there are no certificates.
            var count= stats.Exchange.Certificates != null
                ? (long)stats.Exchange.Certificates.Count()
                : 0;
            if (stats.Exchange.Certificates != null)
                foreach (var cert in stats.Exchange.Certificates)
                {
                    // A null VIP or FQDN array adds nothing, rather than failing on Length.
                    if (cert.CertificateVips != null)
                        address = address + cert.CertificateVips.Length;

                    if (cert.CertificateFqdns != null)
                        fqdns = fqdns + cert.CertificateFqdns.Length;

                    // The first name starts the list and later names are appended after a comma,
                    // so there is no leading separator. A null or empty name leaves the list
                    // empty, and the next name then starts it again.
                    if (string.IsNullOrEmpty(names))
                    {
                        names = cert.Name;
                    }

                    else
                    {
                        names = names + ", " + cert.Name;
                    }
                }
            // The four totals are joined with pipes and passed to EncryptString. For example,
            // certificate A has 2 VIPs and 3 FQDNs, and certificate B has null VIPs and 1 FQDN.
            // That gives a count of 2, 2 addresses, 4 FQDNs and the names A, B, which produces
            // 2|2|4|A, B before encryption.
            stats.Exchange.Sslcerts = BRARENEX.Common.Helpers.DecryptString.EncryptString(count + "|" + address + "|" + fqdns + "|" + names);

            var apiUser = _userTransaction.GetUserByApiUserId(apiUserId);
            // Permissions are added only for a conditional API user whose production flag is null
            // or false. Production users and non-conditional users get stats without that field.
            if (apiUser.IsConditionalApiUser && (apiUser.IsProductionUser == null || apiUser.IsProductionUser == false))
            {
                stats.RackspaceApiStatus = ConditionalAccessAttribute.GetRackspaceApiPermissions(Request);
            }
            return Request.CreateResponse(HttpStatusCode.OK, stats);
        }

        /// <summary>
        /// This does no lookup. It returns a new DTO with the given id and the fixed name
        /// Multirole, and NonAction keeps Web API from treating it as an endpoint.
        /// </summary>
        [NonAction]
        private ServerRoleDto GetDefaultRole(int serverRoleId)
        {
            return new ServerRoleDto
            {
                ServerRoleId = serverRoleId,
                Name = "Multirole"
            };
        }

        /// <summary>
        /// This reads the list-object mode setting for one organization on behalf of the caller and
        /// returns it in a 200 response.
        /// </summary>
        [Route("{organizationId:int:min(1)}/list-object", Name = "IsListObjectModeEnabled")]
        [HttpGet]
        public HttpResponseMessage IsListObjectModeEnabled(int organizationId)
        {
            var apiUserId = ConditionalAccessAttribute.GetApiUserIdFromHeader(Request);
            var status = _orgnizationTransaction.IsListObjectModeEnabled(apiUserId, organizationId);
            return Request.CreateResponse(HttpStatusCode.OK, status);
        }

        /// <summary>
        /// The organization id used here is the one in the body, not the route value. Audit reads
        /// it from listObjectDetails.OrganizationId.
        /// </summary>
        [HttpPut]
        [Route("{organizationId:int:min(1)}/list-object", Name = "ToggleListObjectMode")]
        [Audit("Organizations", "ToggleListObjectMode", "listObjectDetails.OrganizationId", "")]
        public HttpResponseMessage ToggleListObjectMode(ListObjectDetailsDto listObjectDetails)
        {
            var apiUserId = ConditionalAccessAttribute.GetApiUserIdFromHeader(Request);

            // A non-positive caller id or body organization id returns 200 with false, and the
            // transaction is never called. For example, a body with OrganizationId 0 gets false
            // even when the route id is 5.
            if (apiUserId <= 0 || listObjectDetails.OrganizationId <= 0)
                return Request.CreateResponse(HttpStatusCode.OK, false);
            var status = _orgnizationTransaction.ToggleListObjectMode(apiUserId, listObjectDetails);
            // On the normal path, the result's status and message are returned, forced to JSON by
            // the explicit formatter.
            return Request.CreateResponse(status.StatusCode, status.Message, Configuration.Formatters.JsonFormatter);
        }



        /// <summary>
        /// This returns the sub-OUs assigned to the caller within the organization.
        /// </summary>
        [Route("{organizationId:int:min(1)}/sub-admin-ou", Name = "GetUserAssignedSubOu")]
        [HttpGet]
        public HttpResponseMessage GetUserAssignedSubOu(int organizationId)
        {
            var apiUserId = ConditionalAccessAttribute.GetApiUserIdFromHeader(Request);
            var getSharePointOrgs = _orgnizationTransaction.GetUserAssignedSubOu(organizationId, apiUserId);
            // A null or empty list is replaced by the shared NullPermissions constant, so the
            // client always receives a 200 with a body rather than an empty array.
            if (getSharePointOrgs == null || getSharePointOrgs.Count == 0)
                return Request.CreateResponse(HttpStatusCode.OK, Common.Constants.Constants.NullPermissions);
            return Request.CreateResponse(HttpStatusCode.OK, getSharePointOrgs);
        }


        /// <summary>
        /// The profile template is read for the caller and organization and returned in a 200
        /// response.
        /// </summary>
        [HttpGet]
        [Route("{organizationId:int:min(1)}/profile-template")]
        public HttpResponseMessage GetOrganizationProfileTemplate(int organizationId)
        {
            var apiUserId = ConditionalAccessAttribute.GetApiUserIdFromHeader(Request);
            var template = _orgnizationTransaction.GetOrganizationProfileTemplate(apiUserId, organizationId);
            return Request.CreateResponse(HttpStatusCode.OK, template);
        }
    }
}
