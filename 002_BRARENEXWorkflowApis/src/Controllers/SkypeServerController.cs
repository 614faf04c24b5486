/*
 * Exposes an HTTP API under the skype-server prefix for managing Skype server data: connectivity
 * checks, registrar pools, application services, line URIs, federated and XMPP domains, per-type
 * policies, policy profiles and meeting configurations. Each action binds route, query or body
 * values, calls one or more injected transaction objects, projects their results into an output
 * DTO and returns it as JSON with HTTP 200. Most add and update actions first run an existence
 * check, and a non-zero code or true flag becomes a BadRequest HttpResponseException before any
 * write happens. The pool, application-service and user-policy assign actions first read the
 * user's current assignments and attach them to the input, so the transaction receives both the
 * old and the requested sets. The controller keeps no state of its own beyond the injected
 * transactions, and most calls pass the current principal's UserId down as the acting user.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;
using BRARENEX.Common.Constants.Messages;
using BRARENEX.Common.Constants.Messages.Exceptions;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models;
using BRARENEX.Workflow.Apis.Models.Base;
using BRARENEX.Workflow.Apis.Models.Base.Enterprise;
using BRARENEX.Workflow.Apis.Models.Meta;
using BRARENEX.Workflow.Apis.Models.Skype;
using BRARENEX.Workflow.Apis.Models.Skype.Ars;
using BRARENEX.Workflow.Apis.Models.Skype.Conferencing;
using BRARENEX.Workflow.Apis.Models.Skype.ExternalAccess;
using BRARENEX.Workflow.Apis.Models.Skype.Location;
using BRARENEX.Workflow.Apis.Models.Skype.Mobility;
using BRARENEX.Workflow.Apis.Models.Skype.Pin;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// ValidateRights on the class applies to every action below. The prefix is prepended to each
    /// Route template, so connect is served at skype-server/connect and line-uris at
    /// skype-server/line-uris.
    /// </summary>
    [ValidateRights]
    [RoutePrefix("skype-server")]
    public class SkypeServerController : BaseController
    {
        /// <summary>
        /// Transaction dependencies, one per area of the API. Each is readonly and assigned only in
        /// the constructor, so nothing in the controller itself changes between requests.
        /// </summary>
        private readonly ISkypeServerTransaction _skypeServerTransaction;
        private readonly IServersTransaction _serversTransaction;
        private readonly ILineUriTransaction _lineUriTransaction;
        private readonly ISkypePolicyProfileTransaction _skypePolicyProfileTransaction;
        private readonly IUserPermissionsTransaction _userPermTransaction;
        private readonly ISkypeFederatedDomainTransaction _federatedDomainTransaction;
        private readonly ISkypePolicyProfiles2UserTransaction _policyProfiles2UserTransaction;
        private readonly IUserTransaction _userTransaction;
        private readonly ISkypeXmppFederatedPartnerTransaction _skypeXmppFederatedPartnerTransaction;
        private readonly ISkypeDialPlanPolicyTransaction _dialPlanPolicyTransaction;
        private readonly ISkypeVoicePolicyTransaction _skypeVoicePolicyTransaction;
        private readonly ISkypePersistanChatPolicyTransaction _persistanChatPolicyTransaction;
        private readonly ISkypeMobilityPolicyTransaction _mobilityPolicyTransaction;
        private readonly ISkypePinPolicyTransaction _pinPolicyTransaction;
        private readonly ISkypeLocationPolicyTransaction _locationPolicyTransaction;
        private readonly ISkypeConferencingPolicyTransaction _conferencingPolicyTransaction;
        private readonly ISkypeArchivingPolicyTransaction _archivingPolicyTransaction;
        private readonly ISkypeExternalAccessPolicyTransaction _externalAccessPolicyTransaction;
        private readonly ISkypeMeetingConfigurationTransaction _meetingConfigurationTransaction;

        /// <summary>
        /// Receives every transaction through constructor injection and chains to the parameterless
        /// base constructor. The parameter order differs from the field order, so the assignments
        /// below pair them by name. Adding a new area means adding a parameter, a readonly field
        /// and an assignment, and the dependency resolver that builds this controller must be able
        /// to supply the new type.
        /// </summary>
        public SkypeServerController(ISkypeServerTransaction skypeServerTransaction, IServersTransaction serversTransaction, ILineUriTransaction lineUriTransaction, IUserPermissionsTransaction userPermTransaction, ISkypeFederatedDomainTransaction federatedDomainTransaction, ISkypePolicyProfileTransaction skypePolicyProfileTransaction, ISkypePolicyProfiles2UserTransaction policyProfiles2UserTransaction, IUserTransaction userTransaction, ISkypeXmppFederatedPartnerTransaction skypeXmppFederatedPartnerTransaction, ISkypeDialPlanPolicyTransaction dialPlanPolicyTransaction, ISkypeVoicePolicyTransaction skypeVoicePolicyTransaction, ISkypePersistanChatPolicyTransaction persistanChatPolicyTransaction, ISkypeMobilityPolicyTransaction mobilityPolicyTransaction, ISkypePinPolicyTransaction pinPolicyTransaction, ISkypeLocationPolicyTransaction locationPolicyTransaction, ISkypeConferencingPolicyTransaction conferencingPolicyTransaction, ISkypeArchivingPolicyTransaction archivingPolicyTransaction, ISkypeExternalAccessPolicyTransaction externalAccessPolicyTransaction, ISkypeMeetingConfigurationTransaction meetingConfigurationTransaction) : base()
        {
            #region Intialize Variables
            // Plain field assignments with no null checks, so a missing dependency shows up only
            // when the first action using it runs.
            _skypeServerTransaction = skypeServerTransaction;
            _serversTransaction = serversTransaction;
            _lineUriTransaction = lineUriTransaction;
            _skypePolicyProfileTransaction = skypePolicyProfileTransaction;
            _userPermTransaction = userPermTransaction;
            _federatedDomainTransaction = federatedDomainTransaction;
            _policyProfiles2UserTransaction = policyProfiles2UserTransaction;
            _userTransaction = userTransaction;
            _skypeXmppFederatedPartnerTransaction = skypeXmppFederatedPartnerTransaction;
            _dialPlanPolicyTransaction = dialPlanPolicyTransaction;
            _skypeVoicePolicyTransaction = skypeVoicePolicyTransaction;
            _persistanChatPolicyTransaction = persistanChatPolicyTransaction;
            _mobilityPolicyTransaction = mobilityPolicyTransaction;
            _pinPolicyTransaction = pinPolicyTransaction;
            _locationPolicyTransaction = locationPolicyTransaction;
            _conferencingPolicyTransaction = conferencingPolicyTransaction;
            _archivingPolicyTransaction = archivingPolicyTransaction;
            _externalAccessPolicyTransaction = externalAccessPolicyTransaction;
            _meetingConfigurationTransaction = meetingConfigurationTransaction;
            #endregion
        }

        /// <summary>
        /// Reports reachability in the body rather than through the status code: the response is
        /// HTTP 200 whether the connection succeeds or not, and callers must read IsConnected to
        /// know the outcome.
        /// </summary>
        [Route("connect", Name = "CheckSkypeServerConnectivity"), HttpPost]
        public HttpResponseMessage CheckSkypeServerConnectivity(SkypeSettingsDto skypeSettings)
        {
            var output = new PostCheckSkypeServerConnectivityOutputDto();
            // The transaction returns a status with Success and Message. Only Success and, on
            // failure, Message are copied to the output.
            var status = _skypeServerTransaction.CheckSkypeConnectivity(skypeSettings);
            output.IsConnected = status.Success;
            // On success Errors stays null rather than an empty list. On failure it holds exactly
            // one entry, the status Message.
            output.Errors = status.Success ? null : new List<string> { status.Message };
            return output.CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        /// <summary>
        /// Takes connection settings in the POST body, unlike the GET variant below, which looks
        /// pools up from a stored server role by id.
        /// </summary>
        [Route("registrar-pools"), HttpPost]
        public HttpResponseMessage GetRegistrarPools(SkypeSettingsDto skypeSettings)
        {
            var output = new GetRegistrarPoolsOutputDto();
            // Each pool becomes a KeyValuePair of RegistrarServerId to Identity. The Select is
            // deferred, so the mapping runs only when the output sequence is first enumerated, not
            // on this line.
            var registrarPools = _skypeServerTransaction.GetRegistrarPools(skypeSettings).Select(i => new KeyValuePair<int, string>(i.RegistrarServerId, i.Identity));
            output.RegistrarPools = registrarPools;
            return output.CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        /// <summary>
        /// The min(1) constraint alone still requires a numeric segment of at least 1, so 0, a
        /// negative value or text does not match this route.
        /// </summary>
        [Route("{serverRoleId:min(1)}/registrar-pools", Name = "GetServerRegistrarPools"), HttpGet]
        public HttpResponseMessage GetServerRegistrarPools(int serverRoleId)
        {
            var output = new GetRegistrarPoolsOutputDto();
            // Produces the same KeyValuePair shape as the POST variant, so clients can handle both
            // responses with the same code.
            output.RegistrarPools = _skypeServerTransaction.GetServerRegistrarPools(serverRoleId).Select(i => new KeyValuePair<int, string>(i.RegistrarServerId, i.Identity));
            return output.CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        /// <summary>
        /// Uses the servers transaction rather than the Skype transaction, because the site is read
        /// from the stored server record for this role.
        /// </summary>
        [Route("{serverRoleId:min(1)}/registrar-pool-site", Name = "GetRegistrarPoolSite"), HttpGet]
        public HttpResponseMessage GetRegistrarPoolSite(int serverRoleId)
        {
            var output = new GetRegistrarPoolSiteOutputDto();
            var site = _serversTransaction.GetServerSite(serverRoleId);
            // When GetServerSite returns null the SiteId is -1 instead of an error response;
            // callers must treat -1 as no site. Otherwise the site's own SiteId is returned.
            output.SiteId = site != null ? site.SiteId : -1;
            return output.CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        /// <summary>
        /// The route needs serverRoleId of at least 1 but accepts userId 0. The search criteria are
        /// bound from the query string and passed unchanged as the list input.
        /// </summary>
        [Route("{serverRoleId:int:min(1)}/registrar-pools/{userId:int:min(0)}"), HttpGet]
        public HttpResponseMessage GetUserAssignedServerPools([FromUri]UserServerPoolSearchDto searchDto, int serverRoleId, int userId = 0)
        {
            var output = new ListUserServerPoolListOutputDto();
            // The transaction returns a list result whose Items are projected below; the list is
            // filtered by both the user and the server role.
            var listOfPools =
                _skypeServerTransaction.ListUserRegistrarPool(userId, serverRoleId, searchDto);
            // Pools are reduced to NameIdDto with Id taken from ServerPoolId and Name kept. No
            // total count is copied, unlike ListUserLineUris.
            output.RegistrarPools = listOfPools.Items.Select(i => new Models.Base.NameIdDto()
            {
                Id = i.ServerPoolId,
                Name = i.Name,
            });
            return output.CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        /// <summary>
        /// ValidateModel runs on the bound input before the body executes. The route needs userId
        /// of at least 1, so user 0, which the read route accepts, cannot be assigned to.
        /// </summary>
        [Route("registrar-pools/{userId:int:min(1)}/assign"), HttpPost, ValidateModel]
        [Audit("SkypeServer", "AssignServerPools2User", "userId", "")]
        public HttpResponseMessage AssignServerPools2User(int userId, AssignSkypeServerPoolListDto input)
        {
            // Reads the user's current pools for the same server role with paging turned off via
            // IsPaged, so the old set is not limited to a single page.
            var oldList = _skypeServerTransaction.ListUserRegistrarPool(userId, input.ServerRoleId, new ListInputDto()
            {
                IsPaged = false
            });
            // Only ServerPoolId is carried into OldList. This read happens before the assign call,
            // so OldList describes the assignment as it stood before this request; the Select is
            // deferred over the already fetched Items.
            input.OldList = oldList.Items.Select(p => new AssignSkypeServerPoolDto
            {
                ServerPoolId = p.ServerPoolId
            });
            // The transaction gets the requested pools and the prior ones together in input, and
            // its result object is returned as the response body.
            var output = _skypeServerTransaction.AssignServerPools2User(userId, input);
            return output.CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        [Route("{serverRoleId:min(1)}/time-zones", Name = "GetServerTimeZones"), HttpGet]
        public HttpResponseMessage GetServerTimeZones(int serverRoleId)
        {
            var output = new GetServerTimeZonesOutputDto();
            // The time-zone result is passed through SkypeServerCommunication.Check before
            // TimeZones is read; only that list reaches the output.
            output.TimeZones = Transactions.SkypeServerCommunication.Check(_skypeServerTransaction.GetTimeZones(serverRoleId)).TimeZones;
            return output.CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        #region Skype Lineuri
        /// <summary>
        /// ValidateModel rejects an invalid body before the plan check runs. The Audit strings name
        /// argument paths as text, so renaming input or LineURI does not update them.
        /// </summary>
        [Route("line-uris"), HttpPost, ValidateModel]
        [Audit("SkypeServer", "AddLineUri", "", "input.LineURI")]
        public HttpResponseMessage AddLineUri(LineUriDto input)
        {
            // The plan check returns an int. The values -3008 and -3009 are turned into BadRequest
            // responses with their matching Skype exception codes; any other value falls through
            // and the add continues.
            var uriValidity = ValidateLineUriAsPerCustomerPlan(input);
            switch (uriValidity)
            {
                case -3008:
                    // The ExceptionCodes value is converted to int and multiplied by -1 before
                    // reaching GetErrorResponse, so the code sent has the opposite sign to the
                    // enum value; a hypothetical value of -5 would be sent as 5.
                    throw new HttpResponseException(GetErrorResponse(HttpStatusCode.BadRequest, (Convert.ToInt32(ExceptionCodes.Skype.LineUriAdditionError) * -1)));
                case -3009:
                    throw new HttpResponseException(GetErrorResponse(HttpStatusCode.BadRequest, (Convert.ToInt32(ExceptionCodes.Skype.IncorrectLineUriAdditionError) * -1)));
            }
            // Reached only when neither rejection case fired; the current principal's UserId is
            // passed as the acting user and the transaction's result becomes the body.
            var output = _lineUriTransaction.AddLineUri(input, CurrentPrincipal.UserId);
            return output.CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        /// <summary>
        /// Search criteria come from the query string; the list is scoped by the current
        /// principal's UserId.
        /// </summary>
        [Route("line-uris"), HttpGet]
        public HttpResponseMessage ListUserLineUris([FromUri]LineUriSearchDto searchDetails)
        {
            var output = new ListLineUrionOutputDto();
            var lineUris = _lineUriTransaction.ListUserLineuris(searchDetails, CurrentPrincipal.UserId);
            // Each item is projected to Id, ExtensionNumber and LineURI; any other fields of the
            // transaction's item are dropped from the response.
            output.ListOfLineUris = lineUris.Items.Select(uri => new ListLineUriableDto()
            {
                Id = uri.Id,
                ExtensionNumber = uri.ExtensionNumber,
                LineURI = uri.LineURI
            });
            // TotalCount comes from TotalItems of the list result rather than from the projected
            // items, so clients can page with it.
            output.TotalCount = lineUris.TotalItems;
            return output.CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);

        }

        [Route("line-uris/{lineUriId:int:min(1)}", Name = "GetLineUriDetails"), HttpGet]
        public HttpResponseMessage GetLineUriDetails(int lineUriId)
        {
            // The details call is scoped by the current principal's UserId. The result is copied
            // field by field into GetLineUriOutputDto, so a new line URI field must be added here
            // as well to reach clients.
            var lineUri = _lineUriTransaction.GetLineUriDetails(lineUriId, CurrentPrincipal.UserId);
            var output = new GetLineUriOutputDto()
            {
                Id = lineUri.Id,
                DialPlanId = lineUri.DialPlanId,
                ExtensionNumber = lineUri.ExtensionNumber,
                LineURI = lineUri.LineURI,
                LocationPolicyId = lineUri.LocationPolicyId,
                SkypeLineServerId = lineUri.SkypeLineServerId,
                VoicePolicyId = lineUri.VoicePolicyId,
                PstnUsageId = lineUri.PstnUsageId
            };
            return output.CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        [Route("line-uris/{lineUriId:int:min(1)}"), HttpDelete]
        public HttpResponseMessage DeleteLineUri(int lineUriId)
        {
            // No result is read from DeleteLineUri; once the call returns, the response is a
            // GenericSuccessDto.
            _lineUriTransaction.DeleteLineUri(lineUriId, CurrentPrincipal.UserId);
            return new GenericSuccessDto().CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        /// <summary>
        /// The route needs userId of at least 1. Audit records the action with userId as the named
        /// argument.
        /// </summary>
        [Route("line-uris/{userId:int:min(1)}/assign"), HttpPost, ValidateModel]
        [Audit("SkypeServer", "AssignLineUri2User", "userId", "")]
        public HttpResponseMessage AssignLineUri2User(int userId, AssignLineUriListDto input)
        {
            // Only an explicit false triggers filtering; true leaves the requested list untouched
            // and passes it on as sent.
            if (input.IsClosureAllowed == false)
            {
                // The filter drops each line URI the transaction reports as already assigned,
                // checked with the current principal's UserId. Where is deferred, so each check
                // runs only when AssignLineUri2User enumerates the list, and runs again on every
                // further enumeration.
                input.LineUrisList = input.LineUrisList.Where(uri =>
                {
                    return _lineUriTransaction.CheckIfLineUriAlreadyExistInAssignedUrisList(uri.LineUriId,
                               CurrentPrincipal.UserId) == false;
                });
            }
            // Gets the target user, the possibly filtered input and the acting user, and returns
            // the transaction's result as the body.
            var output = _lineUriTransaction.AssignLineUri2User(userId, input, CurrentPrincipal.UserId);
            return output.CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }
        #endregion

        #region Skype Federated Domains

        /// <summary>
        /// The route needs serverRoleId of at least 1 and the body passes ValidateModel first.
        /// Audit records serverRoleId and input.DomainName.
        /// </summary>
        [Route("{serverRoleId:min(1)}/federated-domains"), HttpPost, ValidateModel]
        [Audit("SkypeServer", "AddFederatedDomain", "serverRoleId", "input.DomainName")]
        public HttpResponseMessage AddFederatedDomain(int serverRoleId, SkypeFederatedDomainDto input)
        {
            // The existence check receives serverRoleId and the current principal's UserId. Zero
            // means proceed; any other value is itself passed as the error code of the BadRequest
            // response.
            var isRecordExist = _federatedDomainTransaction.IsDomainExists(serverRoleId, CurrentPrincipal.UserId);
            if (isRecordExist != 0)
                throw new HttpResponseException(GetErrorResponse(HttpStatusCode.BadRequest, isRecordExist));
            // Written only after the check returned zero; the domain is added for the server role
            // given in the route.
            _federatedDomainTransaction.AddFederatedDomain(serverRoleId, input);
            return new GenericSuccessDto().CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }


        /// <summary>
        /// domainName is the last path segment with no constraint, so any text without a slash
        /// matches. ValidateModel checks the input bound from the query string before the delete
        /// runs.
        /// </summary>
        [Route("{serverRoleId:min(1)}/federated-domains/{domainName}"), HttpDelete, ValidateModel]
        [Audit("SkypeServer", "DeleteFederatedDomain", "", "domainName")]
        public HttpResponseMessage DeleteFederatedDomain(int serverRoleId, string domainName, [FromUri]DeleteSkypeFederatedDomainDto input)
        {
            // The delete is keyed by serverRoleId and domainName from the path, and its return
            // value is not read.
            _federatedDomainTransaction.DeleteFederatedDomain(serverRoleId, domainName);
            return new GenericSuccessDto().CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        [Route("{serverRoleId:min(1)}/federated-domains"), HttpGet, ValidateModel]
        [Audit("SkypeServer", "GetFederatedDomains", "", "")]
        public HttpResponseMessage GetFederatedDomains(int serverRoleId)
        {
            var output = new GetListFederatedDomainOutputDto();
            // Domains are listed for the server role with the current principal's UserId.
            var domains = _federatedDomainTransaction.GetListOfDomains(serverRoleId, CurrentPrincipal.UserId);
            // Each domain becomes a ListWithActionType with Id from ServerFedDomainId and its
            // ActionType, the same shape used for XMPP partners and policies.
            output.ListOfDomains = domains.Items.Select(domain => new ListWithActionType()
            {
                Id = domain.ServerFedDomainId,
                ActionType = domain.ActionType
            });
            return output.CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }
        #endregion

        #region List Skype user policies
        /// <summary>
        /// userId may be 0 on this route while serverRoleId needs at least 1; both go to
        /// GetUserPolicies.
        /// </summary>
        [Route("{serverRoleId:int:min(1)}/user-policies/{userId:int:min(0)}"), HttpGet]
        public HttpResponseMessage GetSkypeUserPolicies(int serverRoleId, int userId)
        {
            var output = new GetUserFeatureOutputDto();
            // The transaction returns items tagged with a Type string; the block below turns them
            // into one slot per policy type.
            var policies = _skypeServerTransaction.GetUserPolicies(serverRoleId, userId);
            // Each slot takes the Id of the first item whose Type equals the member name given by
            // Enum.GetName, compared exactly and case-sensitively; an item with Type VoicePolicy
            // fills VPId. A type absent from the list leaves its slot null through ?., and any
            // later items of the same type are ignored.
            output.Policies = new SkypeUserPoliciesListDto()
            {
                ACPId = policies.Items.FirstOrDefault(m=>m.Type == Enum.GetName(typeof(SkypeUserPolicyType), SkypeUserPolicyType.AddressCorrectionPolicy))?.Id,
                APId = policies.Items.FirstOrDefault(m => m.Type == Enum.GetName(typeof(SkypeUserPolicyType), SkypeUserPolicyType.ArchivingPolicy))?.Id,
                CPId = policies.Items.FirstOrDefault(m => m.Type == Enum.GetName(typeof(SkypeUserPolicyType), SkypeUserPolicyType.CallingPolicy))?.Id,
                CFPId = policies.Items.FirstOrDefault(m => m.Type == Enum.GetName(typeof(SkypeUserPolicyType), SkypeUserPolicyType.ConferencingPolicy))?.Id,
                DPPId = policies.Items.FirstOrDefault(m => m.Type == Enum.GetName(typeof(SkypeUserPolicyType), SkypeUserPolicyType.DialPlanPolicy))?.Id,
                EPId = policies.Items.FirstOrDefault(m => m.Type == Enum.GetName(typeof(SkypeUserPolicyType), SkypeUserPolicyType.ExperiencePolicy))?.Id,
                LPId = policies.Items.FirstOrDefault(m => m.Type == Enum.GetName(typeof(SkypeUserPolicyType), SkypeUserPolicyType.LocationPolicy))?.Id,
                MPId = policies.Items.FirstOrDefault(m => m.Type == Enum.GetName(typeof(SkypeUserPolicyType), SkypeUserPolicyType.MobilityPolicy))?.Id,
                PCSPId = policies.Items.FirstOrDefault(m => m.Type == Enum.GetName(typeof(SkypeUserPolicyType), SkypeUserPolicyType.PersistentChatPolicy))?.Id,
                PPId = policies.Items.FirstOrDefault(m => m.Type == Enum.GetName(typeof(SkypeUserPolicyType), SkypeUserPolicyType.PinPolicy))?.Id,
                VPId = policies.Items.FirstOrDefault(m => m.Type == Enum.GetName(typeof(SkypeUserPolicyType), SkypeUserPolicyType.VoicePolicy))?.Id
            };
            return output.CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        #endregion
        /// <summary>
        /// The route needs userId of at least 1; the server role comes from input.ServerRoleId in
        /// the body, not from the path.
        /// </summary>
        [Route("user-policies/{userId:int:min(1)}/assign"), HttpPost, ValidateModel]
        [Audit("SkypeServer", "AssignSkypeUserPolicies2User", "userId", "")]
        public HttpResponseMessage AssignSkypeUserPolicies2User(int userId, AssignSkypeUserPolicyListDto input)
        {
            // Current policies are read before the assignment, so PrevList captures the state
            // before this request changes it.
            var prevList = _skypeServerTransaction.GetUserPolicies(input.ServerRoleId, userId);
            // Built with the same first-match-by-enum-name rule as GetSkypeUserPolicies. Both
            // blocks must stay in step if a member is added to SkypeUserPolicyType, or that type
            // will be missing from one of them.
            input.PrevList = new SkypeUserPoliciesListDto()
            {
                ACPId = prevList.Items.FirstOrDefault(m => m.Type == Enum.GetName(typeof(SkypeUserPolicyType), SkypeUserPolicyType.AddressCorrectionPolicy))?.Id,
                APId = prevList.Items.FirstOrDefault(m => m.Type == Enum.GetName(typeof(SkypeUserPolicyType), SkypeUserPolicyType.ArchivingPolicy))?.Id,
                CPId = prevList.Items.FirstOrDefault(m => m.Type == Enum.GetName(typeof(SkypeUserPolicyType), SkypeUserPolicyType.CallingPolicy))?.Id,
                CFPId = prevList.Items.FirstOrDefault(m => m.Type == Enum.GetName(typeof(SkypeUserPolicyType), SkypeUserPolicyType.ConferencingPolicy))?.Id,
                DPPId = prevList.Items.FirstOrDefault(m => m.Type == Enum.GetName(typeof(SkypeUserPolicyType), SkypeUserPolicyType.DialPlanPolicy))?.Id,
                EPId = prevList.Items.FirstOrDefault(m => m.Type == Enum.GetName(typeof(SkypeUserPolicyType), SkypeUserPolicyType.ExperiencePolicy))?.Id,
                LPId = prevList.Items.FirstOrDefault(m => m.Type == Enum.GetName(typeof(SkypeUserPolicyType), SkypeUserPolicyType.LocationPolicy))?.Id,
                MPId = prevList.Items.FirstOrDefault(m => m.Type == Enum.GetName(typeof(SkypeUserPolicyType), SkypeUserPolicyType.MobilityPolicy))?.Id,
                PCSPId = prevList.Items.FirstOrDefault(m => m.Type == Enum.GetName(typeof(SkypeUserPolicyType), SkypeUserPolicyType.PersistentChatPolicy))?.Id,
                PPId = prevList.Items.FirstOrDefault(m => m.Type == Enum.GetName(typeof(SkypeUserPolicyType), SkypeUserPolicyType.PinPolicy))?.Id,
                VPId = prevList.Items.FirstOrDefault(m => m.Type == Enum.GetName(typeof(SkypeUserPolicyType), SkypeUserPolicyType.VoicePolicy))?.Id
            };
            // The transaction gets the requested policies and PrevList together in input; its
            // result is returned as the body.
            var output = _skypeServerTransaction.AssignUserSkypePolicies(userId, input);
            return output.CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }
        #region Ars
        [Route("user-policy-profiles/assign/{skypePolicyProfileId:int:min(1)}", Name = "GetSkypePolicyProfile2UsersList"), HttpGet]
        public HttpResponseMessage GetSkypePolicyProfile2UsersList(int skypePolicyProfileId)
        {
            var output = new ListSkypePolicyProfile2UserOutputDto();
            // The literal 1 is passed as the second argument together with the profile id and the
            // current principal's UserId.
            var users = _policyProfiles2UserTransaction.ListPolicyProfiles2Users(skypePolicyProfileId, 1, CurrentPrincipal.UserId);
            // The projection keeps SkypePolicyProfileUserId, SkypePolicyProfileId, UserId and Name
            // for each attached user.
            output.ListOfProfileUsersList = users.Items.Select(user => new ListSkypePolicyProfile2UserDto()
            {
                SkypePolicyProfileUserId = user.SkypePolicyProfileUserId,
                SkypePolicyProfileId = user.SkypePolicyProfileId,
                UserId = user.UserId,
                Name = user.Name
            });
            return output.CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        [Route("user-policy-profiles/assign"), HttpPost, ValidateModel]
        [Audit("SkypeServer", "AddSkypePolicyProfile", "", "")]
        public HttpResponseMessage AddSkypePolicyProfile2User(SkypePolicyProfile2UsersDto profile2UsersDto)
        {
            // IsClosureAllowed is a plain bool here. When it is false, users already attached to
            // this profile are filtered out so the add only sees new ones.
            if (!profile2UsersDto.IsClosureAllowed)
            {
                // Each user is checked with PolicyProfile2UserExist using the profile id and the
                // item's SkypePolicyProfileUserId. The Where is deferred, so the checks run when
                // AddPolicyProfiles2User enumerates AssignedUsers.
                profile2UsersDto.AssignedUsers = profile2UsersDto.AssignedUsers.Where(x =>
                {
                    return !_policyProfiles2UserTransaction.PolicyProfile2UserExist(
                               profile2UsersDto.SkypePolicyProfileId, x.SkypePolicyProfileUserId);
                });
            }
            // The add returns nothing that is read here; the response is a GenericSuccessDto.
            _policyProfiles2UserTransaction.AddPolicyProfiles2User(profile2UsersDto, CurrentPrincipal.UserId);
            return new GenericSuccessDto().CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        [Route("user-policy-profiles/assign"), HttpGet]
        public HttpResponseMessage ListAllSkypePolicyProfiles2Users([FromUri]SkypePolicyProfile2UsersSearchDto searchDetails)
        {
            var output = new ListSkypePolicyProfiles2UsersOutputDto();
            // Search criteria come from the query string and the list is scoped by the current
            // principal's UserId.
            var profile2Users = _policyProfiles2UserTransaction.ListAllPolicyProfiles2Users(searchDetails, CurrentPrincipal.UserId);
            // Only the profile id and Name are returned per entry, and no TotalCount is set,
            // unlike ListAllSkypePolicyProfiles.
            output.Profiles2UsersList = profile2Users.Items.Select(pu => new SkypePolicyProfileDto2UsersListDto()
            {
                Id = pu.SkypePolicyProfileId,
                Name = pu.Name
            });
            return output.CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }
        [Route("user-policy-profiles/assign/{policyProfileId:int:min(1)}/{userId:int:min(1)}"), HttpDelete]
        [Audit("SkypeServer", "DeleteSkypePolicyProfile2User", "", "")]
        public HttpResponseMessage DeleteSkypePolicyProfile2User(int policyProfileId, int userId)
        {
            // The link is identified by both policyProfileId and userId from the path, with the
            // current principal as the acting user.
            _policyProfiles2UserTransaction.DeletePolicyProfile2User(policyProfileId, userId, CurrentPrincipal.UserId);
            return new GenericSuccessDto().CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        [Route("user-policy-profiles/{skypePolicyProfileId:int:min(1)}", Name = "GetSkypePolicyProfileDetails"), HttpGet]
        public HttpResponseMessage GetSkypePolicyProfileDetails(int skypePolicyProfileId)
        {
            var output = new GetSkypePolicyProfileOutputDto();
            // The profile object from GetPolicyProfile is placed on the output as it is, with no
            // projection.
            var policyProfile = _skypePolicyProfileTransaction.GetPolicyProfile(skypePolicyProfileId, CurrentPrincipal.UserId);
            output.Profile = policyProfile;
            return output.CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        [Route("user-policy-profiles"), HttpPost, ValidateModel]
        [Audit("SkypeServer", "AddSkypePolicyProfile", "", "profileDto.ProfileName")]
        public HttpResponseMessage AddSkypePolicyProfile(SkypePolicyProfileDto profileDto)
        {
            var output = new AddSkypePolicyProfileOutputDto();
            // IsRecordExist returns a pair: Item1 says whether the name is already taken, and
            // Item2 is handed to GetNameAlreadyExistErrorResponse to build the rejection.
            var isRecordExist = _skypePolicyProfileTransaction.IsRecordExist(profileDto.ProfileName, CurrentPrincipal.UserId);
            if (isRecordExist.Item1)
                throw new HttpResponseException(GetNameAlreadyExistErrorResponse(isRecordExist.Item2));

            // The id returned by AddPolicyProfiles is sent back in the output, which
            // GetSkypePolicyProfileDetails takes as its route parameter.
            var id = _skypePolicyProfileTransaction.AddPolicyProfiles(profileDto, CurrentPrincipal.UserId);
            output.Id = id;
            return output.CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        [Route("user-policy-profiles"), HttpGet]
        public HttpResponseMessage ListAllSkypePolicyProfiles([FromUri]SkypePolicyProfileSearchDto searchDetails)
        {
            var output = new ListSkypePolicyProfilesOutputDto();
            var skypeProfiles = _skypePolicyProfileTransaction.ListSkypePolicyProfiles(searchDetails, CurrentPrincipal.UserId);
            // Each profile becomes Id from SkypePolicyProfileId and Name from ProfileName.
            output.ListOfSkypePolicyProfiles = skypeProfiles.Items.Select(profile => new SkypePolicyProfileListDto()
            {
                Id = profile.SkypePolicyProfileId,
                Name = profile.ProfileName
            });
            // TotalCount is taken from TotalItems of the list result, not from the projected
            // items.
            output.TotalCount = skypeProfiles.TotalItems;
            return output.CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        [Route("user-policy-profiles/{policyProfileId:int:min(1)}"), HttpDelete]
        [Audit("SkypeServer", "DeleteSkypePolicyProfile", "", "")]
        public HttpResponseMessage DeleteSkypePolicyProfile(int policyProfileId)
        {
            // The delete is keyed by the path id and the current principal, and its return value
            // is not read.
            _skypePolicyProfileTransaction.DeleteSkypePolicyProfile(policyProfileId, CurrentPrincipal.UserId);
            return new GenericSuccessDto().CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }
        #endregion

        #region Application Services

        /// <summary>
        /// Takes connection settings in the POST body, matching GetRegistrarPools but for
        /// application services.
        /// </summary>
        [Route("application-services"), HttpPost]
        public HttpResponseMessage GetApplicationServices(SkypeSettingsDto skypeSettings)
        {
            var output = new GetApplicationServicesOutputDto();
            // Each service becomes a KeyValuePair of ApplicationServerServerId to Identity; the
            // Select is deferred until the output is enumerated.
            var applicationServices = _skypeServerTransaction.GetApplicationServices(skypeSettings).Select(i => new KeyValuePair<int, string>(i.ApplicationServerServerId, i.Identity));
            output.ApplicationServices = applicationServices;
            return output.CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        [Route("{serverRoleId:min(1)}/application-services", Name = "GetServerApplicationServices"), HttpGet]
        public HttpResponseMessage GetServerApplicationServices(int serverRoleId)
        {
            var output = new GetApplicationServicesOutputDto();
            // Looks the services up from the stored server role instead of posted settings and
            // returns the same KeyValuePair shape.
            output.ApplicationServices = _skypeServerTransaction.GetServerApplicationServices(serverRoleId).Select(i => new KeyValuePair<int, string>(i.ApplicationServerServerId, i.Identity));
            return output.CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        /// <summary>
        /// userId may be 0 while serverRoleId needs at least 1; the search criteria come from the
        /// query string.
        /// </summary>
        [Route("{serverRoleId:int:min(1)}/application-services/{userId:int:min(0)}"), HttpGet]
        public HttpResponseMessage GetUserAssignedApplicationServices([FromUri]UserServerApplicationServiceSearchDto searchDto, int serverRoleId, int userId = 0)
        {
            var output = new ListUserServerApplicationServiceListOutputDto();
            // Each item's ServerPoolId becomes the Id and Name is kept, the same NameIdDto shape
            // as GetUserAssignedServerPools.
            var listOfPools = _skypeServerTransaction.ListUserApplicationServices(userId, serverRoleId, searchDto);
            output.ApplicationServices = listOfPools.Items.Select(i => new Models.Base.NameIdDto()
            {
                Id = i.ServerPoolId,
                Name = i.Name,
            });
            return output.CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        [Route("application-services/{userId:int:min(1)}/assign"), HttpPost, ValidateModel]
        [Audit("SkypeServer", "AssignApplicationServices2User", "userId", "")]
        public HttpResponseMessage AssignApplicationServices2User(int userId, AssignSkypeApplicationServiceListDto input)
        {
            // Reads the user's current application services for input.ServerRoleId with IsPaged
            // false before the change, as AssignServerPools2User does for pools.
            var oldList = _skypeServerTransaction.ListUserApplicationServices(userId, input.ServerRoleId, new ListInputDto()
            {
                IsPaged = false
            });
            // Here the old entries are keyed by Id rather than ServerPoolId, although the value
            // still comes from each item's ServerPoolId.
            input.OldList = oldList.Items.Select(p => new AssignSkypeApplicationServiceDto
            {
                Id = p.ServerPoolId
            });

            // The transaction gets the requested services and OldList together in input; its
            // result becomes the body.
            var output = _skypeServerTransaction.AssignApplicationServices2User(userId, input);
            return output.CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        #endregion

        #region Skype XMPP Federated Domains
        [Route("xmpp/{serverRoleId:int:min(1)}"), HttpGet]
        public HttpResponseMessage ListSkypeXmppFederatedPartners(int serverRoleId)
        {
            var output = new GetListSkypeXmppFederatedPartnerOutputDto();
            // Partners are listed for the server role with the current principal's UserId.
            var partners = _skypeXmppFederatedPartnerTransaction.ListSkypeXmppFederatedPartners(serverRoleId, CurrentPrincipal.UserId);
            // Each partner becomes a ListWithActionType with Id from ServerFedPartnerId, the same
            // shape used for federated domains.
            output.Partners = partners.Items.Select(part => new ListWithActionType()
            {
                Id = part.ServerFedPartnerId,
                ActionType = part.ActionType
            });
            return output.CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        [Route("xmpp"), HttpPost]
        [Audit("SkypeServer", "AddSkypeXmppFederatedPartners", "", "dto.DomainName")]
        public HttpResponseMessage AddSkypeXmppFederatedPartners(SkypeXmppFederatedPartnerDto dto)
        {
            // The add checks the whole dto; a non-zero code aborts with BadRequest before anything
            // is written.
            var isRecordExist = _skypeXmppFederatedPartnerTransaction.IsSkypeXmppFederatedPartnerExist(dto, CurrentPrincipal.UserId);
            if (isRecordExist != 0)
                throw new HttpResponseException(GetErrorResponse(HttpStatusCode.BadRequest, isRecordExist));
            _skypeXmppFederatedPartnerTransaction.AddSkypeXmppFederatedPartner(dto, CurrentPrincipal.UserId);
            return new GenericSuccessDto().CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        [Route("xmpp"), HttpPut]
        [Audit("SkypeServer", "UpdateSkypeXmppFederatedPartners", "", "dto.DomainName")]
        public HttpResponseMessage UpdateSkypeXmppFederatedPartners(SkypeXmppFederatedPartnerDto dto)
        {
            // The request must carry at least one partner whose Action is Edit in any letter case;
            // the first such entry's Id, with dto.ServerId, is what the existence check receives.
            var isRecordExist = _skypeXmppFederatedPartnerTransaction.IsSkypeXmppFederatedPartnerExist(dto.ServerId, dto.Partners.FirstOrDefault(x=>x.Action.Equals("Edit", StringComparison.OrdinalIgnoreCase)).Id, CurrentPrincipal.UserId);
            if (isRecordExist != 0)
                throw new HttpResponseException(GetErrorResponse(HttpStatusCode.BadRequest, isRecordExist));
            // Action on the dto is set to Edit after the check, so the update call sees Edit
            // whatever the client sent at the top level.
            dto.Action = "Edit";
            _skypeXmppFederatedPartnerTransaction.UpdateSkypeXmppFederatedPartner(dto, CurrentPrincipal.UserId);
            return new GenericSuccessDto().CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        [Route("xmpp/{serverRoleId:int:min(1)}/{domainName}"), HttpDelete]
        [Audit("SkypeServer", "DeleteSkypeXmppFederatedPartner", "serverRoleId", "domainName")]
        public HttpResponseMessage DeleteSkypeXmppFederatedPartner(int serverRoleId, string domainName)
        {
            // Lists the server's partners and takes the first whose DomainName matches the path
            // value, compared without regard to case.
            var partner = _skypeXmppFederatedPartnerTransaction.ListSkypeXmppFederatedPartners(serverRoleId, CurrentPrincipal.UserId).Items.FirstOrDefault(x=>x.DomainName.Equals(domainName, StringComparison.OrdinalIgnoreCase));

            // The delete is keyed by serverRoleId and the domainName path segment, with the
            // current principal as the acting user.
            _skypeXmppFederatedPartnerTransaction.DeleteSkypeXmppFederatedPartner(serverRoleId, domainName, CurrentPrincipal.UserId);
            return new GenericSuccessDto().CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        #endregion

        #region DialPlanPolicy
        [Route("dial-plan-policy/{serverRoleId:int:min(1)}"), HttpGet]
        public HttpResponseMessage ListSkypeDialPlanPolicies(int serverRoleId)
        {
            var output = new GetListSkypeDialPlanPolicyOutputDto();
            // Dial plan policies are listed for the server role with the current principal's
            // UserId.
            var policies = _dialPlanPolicyTransaction.ListSkypeDialPlanPolicies(serverRoleId, CurrentPrincipal.UserId);
            // Id is the policy's Type converted with Convert.ToInt32, so each Type must be
            // convertible to an int; a value that is not makes the conversion throw when the
            // sequence is enumerated.
            output.Policies = policies.Items.Select(pol => new ListWithActionType()
            {
                Id = Convert.ToInt32(pol.Type),
                ActionType = pol.ActionType
            });
            return output.CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        [Route("dial-plan-policy"), HttpPost]
        [Audit("SkypeServer", "AddSkypeDialPlanPolicy", "", "dto.Name")]
        public HttpResponseMessage AddSkypeDialPlanPolicy(SkypeDialPlanPolicyDto dto)
        {
            // The add checks the name alone, while the update below also passes ServerId. In both,
            // zero means proceed and any other value is used as the error code.
            var isRecordExist = _dialPlanPolicyTransaction.IsSkypeDialPlanPolicyExist(dto.Name, CurrentPrincipal.UserId);
            if (isRecordExist != 0)
                throw new HttpResponseException(GetErrorResponse(HttpStatusCode.BadRequest, isRecordExist));
            _dialPlanPolicyTransaction.AddSkypeDialPlanPolicy(dto, CurrentPrincipal.UserId);
            return new GenericSuccessDto().CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        [Route("dial-plan-policy"), HttpPut]
        [Audit("SkypeServer", "UpdateSkypeDialPlanPolicy", "", "dto.Name")]
        public HttpResponseMessage UpdateSkypeDialPlanPolicy(SkypeDialPlanPolicyDto dto)
        {
            // The update check receives ServerId and Name; the update runs only when it returns
            // zero.
            var isRecordExist = _dialPlanPolicyTransaction.IsSkypeDialPlanPolicyExist(dto.ServerId, dto.Name, CurrentPrincipal.UserId);
            if (isRecordExist != 0)
                throw new HttpResponseException(GetErrorResponse(HttpStatusCode.BadRequest, isRecordExist));
            _dialPlanPolicyTransaction.UpdateSkypeDialPlanPolicy(dto, CurrentPrincipal.UserId);
            return new GenericSuccessDto().CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        [Route("dial-plan-policy/{serverRoleId:int:min(1)}/{policyName}"), HttpDelete]
        [Audit("SkypeServer", "DeleteSkypeDialPlanPolicy", "serverRoleId", "policyName")]
        public HttpResponseMessage DeleteSkypeDialPlanPolicy(int serverRoleId, string policyName)
        {
            // policyName is the raw last path segment with no constraint; the delete's return
            // value is not read.
            _dialPlanPolicyTransaction.DeleteSkypeDialPlanPolicy(serverRoleId, policyName, CurrentPrincipal.UserId);
            return new GenericSuccessDto().CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }
        #endregion

        #region VoicePolicy
        [Route("voice-policy/{serverRoleId:int:min(1)}"), HttpGet]
        public HttpResponseMessage ListSkypeVoicePolicies(int serverRoleId)
        {
            var output = new GetListSkypeVoicePolicyOutputDto();
            // Voice policies follow the dial-plan pattern: listed by server role, added after a
            // name check, updated after a ServerId and name check, deleted by name in the path.
            var policies = _skypeVoicePolicyTransaction.ListSkypeVoicePolicies(serverRoleId, CurrentPrincipal.UserId);
            output.Policies = policies.Items.Select(pol => new ListWithActionType()
            {
                Id = Convert.ToInt32(pol.Type),
                ActionType = pol.ActionType
            });
            return output.CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        [Route("voice-policy"), HttpPost]
        [Audit("SkypeServer", "AddSkypeVoicePolicy", "", "dto.Name")]
        public HttpResponseMessage AddSkypeVoicePolicy(VoicePolicyDto dto)
        {
            // A non-zero result from the name check rejects the add with that value as the error
            // code.
            var isRecordExist = _skypeVoicePolicyTransaction.IsSkypeVoicePolicyExist(dto.Name, CurrentPrincipal.UserId);
            if (isRecordExist != 0)
                throw new HttpResponseException(GetErrorResponse(HttpStatusCode.BadRequest, isRecordExist));
            _skypeVoicePolicyTransaction.AddSkypeVoicePolicy(dto, CurrentPrincipal.UserId);
            return new GenericSuccessDto().CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        [Route("voice-policy"), HttpPut]
        [Audit("SkypeServer", "UpdateSkypeVoicePolicy", "", "dto.Name")]
        public HttpResponseMessage UpdateSkypeVoicePolicy(VoicePolicyDto dto)
        {
            // The three-argument form of IsSkypeVoicePolicyExist is used for updates and includes
            // dto.ServerId.
            var isRecordExist = _skypeVoicePolicyTransaction.IsSkypeVoicePolicyExist(dto.ServerId, dto.Name, CurrentPrincipal.UserId);
            if (isRecordExist != 0)
                throw new HttpResponseException(GetErrorResponse(HttpStatusCode.BadRequest, isRecordExist));
            _skypeVoicePolicyTransaction.UpdateSkypeVoicePolicy(dto, CurrentPrincipal.UserId);
            return new GenericSuccessDto().CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        /// <summary>
        /// Audit records policyName only; the serverRoleId argument slot is left empty, unlike the
        /// dial-plan delete.
        /// </summary>
        [Route("voice-policy/{serverRoleId:int:min(1)}/{policyName}"), HttpDelete]
        [Audit("SkypeServer", "DeleteSkypeVoicePolicy", "", "policyName")]
        public HttpResponseMessage DeleteSkypeVoicePolicy(int serverRoleId, string policyName)
        {
            _skypeVoicePolicyTransaction.DeleteSkypeVoicePolicy(serverRoleId, policyName, CurrentPrincipal.UserId);
            return new GenericSuccessDto().CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }
        #endregion

        #region PersistantChatPolicy
        [Route("persistant-chat-policy/{serverRoleId:int:min(1)}"), HttpGet]
        public HttpResponseMessage ListSkypePersistantChatPolicies(int serverRoleId)
        {
            var output = new GetListSkypePersistentChatPolicyOutputDto();
            // Every route in this group uses the persistant-chat-policy segment, while the
            // transaction calls are spelled PersistentChat.
            var policies = _persistanChatPolicyTransaction.ListSkypePersistentChatPolicies(serverRoleId, CurrentPrincipal.UserId);
            output.Policies = policies.Items.Select(pol => new ListWithActionType()
            {
                Id = Convert.ToInt32(pol.Type),
                ActionType = pol.ActionType
            });
            return output.CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        [Route("persistant-chat-policy"), HttpPost]
        [Audit("SkypeServer", "AddSkypePersistantChat", "", "dto.Name")]
        public HttpResponseMessage AddSkypePersistantChat(PersistentChatPolicyDto dto)
        {
            // The two-argument existence check is used for the add; zero lets the add proceed.
            var isRecordExist = _persistanChatPolicyTransaction.IsSkypePersistentChatPolicyExist(dto.Name, CurrentPrincipal.UserId);
            if (isRecordExist != 0)
                throw new HttpResponseException(GetErrorResponse(HttpStatusCode.BadRequest, isRecordExist));
            _persistanChatPolicyTransaction.AddSkypePersistentChatPolicy(dto, CurrentPrincipal.UserId);
            return new GenericSuccessDto().CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        [Route("persistant-chat-policy"), HttpPut]
        [Audit("SkypeServer", "UpdateSkypePersistantChat", "", "dto.Name")]
        public HttpResponseMessage UpdateSkypePersistantChat(PersistentChatPolicyDto dto)
        {
            // The update check passes ServerId as well as Name and rejects on any non-zero result.
            var isRecordExist = _persistanChatPolicyTransaction.IsSkypePersistentChatPolicyExist(dto.ServerId, dto.Name, CurrentPrincipal.UserId);
            if (isRecordExist != 0)
                throw new HttpResponseException(GetErrorResponse(HttpStatusCode.BadRequest, isRecordExist));
            _persistanChatPolicyTransaction.UpdateSkypePersistentChatPolicy(dto, CurrentPrincipal.UserId);
            return new GenericSuccessDto().CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        [Route("persistant-chat-policy/{serverRoleId:int:min(1)}/{policyName}"), HttpDelete]
        [Audit("SkypeServer", "DeleteSkypePersistantChat", "", "policyName")]
        public HttpResponseMessage DeleteSkypePersistantChat(int serverRoleId, string policyName)
        {
            // Deletes by serverRoleId and policyName from the path with the current principal as
            // the acting user.
            _persistanChatPolicyTransaction.DeleteSkypePersistentChatPolicy(serverRoleId, policyName, CurrentPrincipal.UserId);
            return new GenericSuccessDto().CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }
        #endregion

        #region MobilityPolicy
        [Route("mobility-policy/{serverRoleId:int:min(1)}"), HttpGet]
        public HttpResponseMessage ListSkypeMobilityPolicies(int serverRoleId)
        {
            var output = new GetListSkypeMobilityOutputDto();
            // Mobility policies are projected with the same Type-to-Id conversion, which throws
            // when a Type cannot be converted.
            var policies = _mobilityPolicyTransaction.ListSkypeMobilityPolicies(serverRoleId, CurrentPrincipal.UserId);
            output.Policies = policies.Items.Select(pol => new ListWithActionType()
            {
                Id = Convert.ToInt32(pol.Type),
                ActionType = pol.ActionType
            });
            return output.CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        [Route("mobility-policy"), HttpPost]
        [Audit("SkypeServer", "AddSkypeMobility", "", "dto.Name")]
        public HttpResponseMessage AddSkypeMobility(MobilityPolicyDto dto)
        {
            // The mobility existence check takes two arguments for the add and three, with
            // ServerId, for the update below.
            var isRecordExist = _mobilityPolicyTransaction.IsMobilityPolicyExist(dto.Name, CurrentPrincipal.UserId);
            if (isRecordExist != 0)
                throw new HttpResponseException(GetErrorResponse(HttpStatusCode.BadRequest, isRecordExist));
            _mobilityPolicyTransaction.AddSkypeMobilityPolicy(dto, CurrentPrincipal.UserId);
            return new GenericSuccessDto().CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        [Route("mobility-policy"), HttpPut]
        [Audit("SkypeServer", "UpdateSkypeMobility", "", "dto.Name")]
        public HttpResponseMessage UpdateSkypeMobility(MobilityPolicyDto dto)
        {
            var isRecordExist = _mobilityPolicyTransaction.IsMobilityPolicyExist(dto.ServerId, dto.Name, CurrentPrincipal.UserId);
            if (isRecordExist != 0)
                throw new HttpResponseException(GetErrorResponse(HttpStatusCode.BadRequest, isRecordExist));
            // Runs only after the ServerId and name check returned zero.
            _mobilityPolicyTransaction.UpdateSkypeMobilityPolicy(dto, CurrentPrincipal.UserId);
            return new GenericSuccessDto().CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        [Route("mobility-policy/{serverRoleId:int:min(1)}/{policyName}"), HttpDelete]
        [Audit("SkypeServer", "DeleteSkypeMobility", "", "policyName")]
        public HttpResponseMessage DeleteSkypeMobility(int serverRoleId, string policyName)
        {
            _mobilityPolicyTransaction.DeleteSkypeMobilityPolicy(serverRoleId, policyName, CurrentPrincipal.UserId);
            return new GenericSuccessDto().CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }
        #endregion

        #region PinPolicy
        [Route("pin-policy/{serverRoleId:int:min(1)}"), HttpGet]
        public HttpResponseMessage ListSkypePinPolicies(int serverRoleId)
        {
            var output = new GetListSkypePinPolicyOutputDto();
            // Pin policies are listed for the server role and projected to Id and ActionType like
            // the other policy groups.
            var policies = _pinPolicyTransaction.ListSkypePinPolicies(serverRoleId, CurrentPrincipal.UserId);
            output.Policies = policies.Items.Select(pol => new ListWithActionType()
            {
                Id = Convert.ToInt32(pol.Type),
                ActionType = pol.ActionType
            });
            return output.CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        [Route("pin-policy"), HttpPost]
        [Audit("SkypeServer", "AddSkypePin", "", "dto.Name")]
        public HttpResponseMessage AddSkypePin(PinPolicyDto dto)
        {
            // A non-zero result from IsPinPolicyExist becomes the BadRequest error code; zero lets
            // the add continue.
            var isRecordExist = _pinPolicyTransaction.IsPinPolicyExist(dto.Name, CurrentPrincipal.UserId);
            if (isRecordExist != 0)
                throw new HttpResponseException(GetErrorResponse(HttpStatusCode.BadRequest, isRecordExist));
            _pinPolicyTransaction.AddSkypePinPolicy(dto, CurrentPrincipal.UserId);
            return new GenericSuccessDto().CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        [Route("pin-policy"), HttpPut]
        [Audit("SkypeServer", "UpdateSkypePin", "", "dto.Name")]
        public HttpResponseMessage UpdateSkypePin(PinPolicyDto dto)
        {
            var isRecordExist = _pinPolicyTransaction.IsPinPolicyExist(dto.ServerId, dto.Name, CurrentPrincipal.UserId);
            if (isRecordExist != 0)
                throw new HttpResponseException(GetErrorResponse(HttpStatusCode.BadRequest, isRecordExist));
            _pinPolicyTransaction.UpdateSkypePinPolicy(dto, CurrentPrincipal.UserId);
            return new GenericSuccessDto().CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        [Route("pin-policy/{serverRoleId:int:min(1)}/{policyName}"), HttpDelete]
        [Audit("SkypeServer", "DeleteSkypePin", "", "policyName")]
        public HttpResponseMessage DeleteSkypePin(int serverRoleId, string policyName)
        {
            // Deletes by serverRoleId and policyName from the path; the return value is not read.
            _pinPolicyTransaction.DeleteSkypePinPolicy(serverRoleId, policyName, CurrentPrincipal.UserId);
            return new GenericSuccessDto().CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }
        #endregion

        #region LocationPolicy
        [Route("location-policy/{serverRoleId:int:min(1)}"), HttpGet]
        public HttpResponseMessage ListSkypeLocationPolicies(int serverRoleId)
        {
            var output = new GetListSkypeLocationOutputDto();
            // Location policies are listed for the server role with the current principal's UserId
            // and converted Type values as ids.
            var policies = _locationPolicyTransaction.ListSkypeLocationPolicies(serverRoleId, CurrentPrincipal.UserId);
            output.Policies = policies.Items.Select(pol => new ListWithActionType()
            {
                Id = Convert.ToInt32(pol.Type),
                ActionType = pol.ActionType
            });
            return output.CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        [Route("location-policy"), HttpPost]
        [Audit("SkypeServer", "AddSkypeLocation", "", "dto.Name")]
        public HttpResponseMessage AddSkypeLocation(LocationPolicyDto dto)
        {
            // Two checks run in order, the policy name first and then the subnets in
            // LocationInformation. The first non-zero code stops the request, so a name clash is
            // reported even when the subnets clash too.
            var isRecordExist = _locationPolicyTransaction.IsSkypeLocationPolicyExist(dto.Name, CurrentPrincipal.UserId);
            if (isRecordExist != 0)
                throw new HttpResponseException(GetErrorResponse(HttpStatusCode.BadRequest, isRecordExist));

            // The subnet check receives dto.LocationInformation and the current principal; its
            // non-zero result is used as the error code.
            var isSubnetExist = _locationPolicyTransaction.IsSubnetExists(dto.LocationInformation, CurrentPrincipal.UserId);
            if (isSubnetExist != 0)
                throw new HttpResponseException(GetErrorResponse(HttpStatusCode.BadRequest, isSubnetExist));

            _locationPolicyTransaction.AddSkypeLocationPolicy(dto, CurrentPrincipal.UserId);
            return new GenericSuccessDto().CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        [Route("location-policy"), HttpPut]
        [Audit("SkypeServer", "UpdateSkypeLocation", "", "dto.Name")]
        public HttpResponseMessage UpdateSkypeLocation(LocationPolicyDto dto)
        {
            // The update path runs only the ServerId and name check; IsSubnetExists is not called
            // here.
            var isRecordExist = _locationPolicyTransaction.IsSkypeLocationPolicyExist(dto.ServerId, dto.Name, CurrentPrincipal.UserId);
            if (isRecordExist != 0)
                throw new HttpResponseException(GetErrorResponse(HttpStatusCode.BadRequest, isRecordExist));
            _locationPolicyTransaction.UpdateSkypeLocationPolicy(dto, CurrentPrincipal.UserId);
            return new GenericSuccessDto().CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        [Route("location-policy/{serverRoleId:int:min(1)}/{policyName}"), HttpDelete]
        [Audit("SkypeServer", "DeleteSkypeLocation", "", "policyName")]
        public HttpResponseMessage DeleteSkypeLocation(int serverRoleId, string policyName)
        {
            // Deletes by serverRoleId and policyName from the path with the current principal as
            // the acting user.
            _locationPolicyTransaction.DeleteSkypeLocationPolicy(serverRoleId, policyName, CurrentPrincipal.UserId);
            return new GenericSuccessDto().CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }


        #endregion

        #region ExternalAccessPolicy
        [Route("external-access-policy/{serverRoleId:int:min(1)}"), HttpGet]
        public HttpResponseMessage ListSkypeExternalAccessPolicies(int serverRoleId)
        {
            var output = new GetListSkypeExternalAccessOutputDto();
            // External access policies are listed for the server role and projected to Id and
            // ActionType.
            var policies = _externalAccessPolicyTransaction.ListSkypeExternalAccessPolicies(serverRoleId, CurrentPrincipal.UserId);
            output.Policies = policies.Items.Select(pol => new ListWithActionType()
            {
                Id = Convert.ToInt32(pol.Type),
                ActionType = pol.ActionType
            });
            return output.CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        [Route("external-access-policy"), HttpPost]
        [Audit("SkypeServer", "AddSkypeExternalAccess", "", "dto.Name")]
        public HttpResponseMessage AddSkypeExternalAccess(ExternalAccessPolicyDto dto)
        {
            // A non-zero result from IsExternalAccessPolicyExist rejects the add with that value
            // as the error code.
            var isRecordExist = _externalAccessPolicyTransaction.IsExternalAccessPolicyExist(dto.Name, CurrentPrincipal.UserId);
            if (isRecordExist != 0)
                throw new HttpResponseException(GetErrorResponse(HttpStatusCode.BadRequest, isRecordExist));
            _externalAccessPolicyTransaction.AddSkypeExternalAccessPolicy(dto, CurrentPrincipal.UserId);
            return new GenericSuccessDto().CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        [Route("external-access-policy"), HttpPut]
        [Audit("SkypeServer", "UpdateSkypeExternalAccess", "", "dto.Name")]
        public HttpResponseMessage UpdateSkypeExternalAccess(ExternalAccessPolicyDto dto)
        {
            // The update check passes ServerId and Name and rejects on any non-zero result.
            var isRecordExist = _externalAccessPolicyTransaction.IsExternalAccessPolicyExist(dto.ServerId, dto.Name, CurrentPrincipal.UserId);
            if (isRecordExist != 0)
                throw new HttpResponseException(GetErrorResponse(HttpStatusCode.BadRequest, isRecordExist));
            _externalAccessPolicyTransaction.UpdateSkypeExternalAccessPolicy(dto, CurrentPrincipal.UserId);
            return new GenericSuccessDto().CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        [Route("external-access-policy/{serverRoleId:int:min(1)}/{policyName}"), HttpDelete]
        [Audit("SkypeServer", "DeleteSkypeExternalAccess", "", "policyName")]
        public HttpResponseMessage DeleteSkypeExternalAccess(int serverRoleId, string policyName)
        {
            _externalAccessPolicyTransaction.DeleteSkypeExternalAccessPolicy(serverRoleId, policyName, CurrentPrincipal.UserId);
            return new GenericSuccessDto().CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }
        #endregion

        #region ArchivingPolicy
        [Route("archiving-policy/{serverRoleId:int:min(1)}"), HttpGet]
        public HttpResponseMessage ListSkypeArchivingPolicies(int serverRoleId)
        {
            var output = new GetListSkypeArchivingOutputDto();
            // Archiving policies use the same projection, so a Type that cannot be converted to an
            // int makes enumeration throw.
            var policies = _archivingPolicyTransaction.ListSkypeArchivingPolicies(serverRoleId, CurrentPrincipal.UserId);
            output.Policies = policies.Items.Select(pol => new ListWithActionType()
            {
                Id = Convert.ToInt32(pol.Type),
                ActionType = pol.ActionType
            });
            return output.CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        [Route("archiving-policy"), HttpPost]
        [Audit("SkypeServer", "AddSkypeArchiving", "", "dto.Name")]
        public HttpResponseMessage AddSkypeArchiving(ArchivingPolicyDto dto)
        {
            // The two-argument existence check guards the add; zero means proceed.
            var isRecordExist = _archivingPolicyTransaction.IsArchivingPolicyExist(dto.Name, CurrentPrincipal.UserId);
            if (isRecordExist != 0)
                throw new HttpResponseException(GetErrorResponse(HttpStatusCode.BadRequest, isRecordExist));
            _archivingPolicyTransaction.AddSkypeArchivingPolicy(dto, CurrentPrincipal.UserId);
            return new GenericSuccessDto().CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        [Route("archiving-policy"), HttpPut]
        [Audit("SkypeServer", "UpdateSkypeArchiving", "", "dto.Name")]
        public HttpResponseMessage UpdateSkypeArchiving(ArchivingPolicyDto dto)
        {
            // The three-argument check with ServerId guards the update.
            var isRecordExist = _archivingPolicyTransaction.IsArchivingPolicyExist(dto.ServerId, dto.Name, CurrentPrincipal.UserId);
            if (isRecordExist != 0)
                throw new HttpResponseException(GetErrorResponse(HttpStatusCode.BadRequest, isRecordExist));
            _archivingPolicyTransaction.UpdateSkypeArchivingPolicy(dto, CurrentPrincipal.UserId);
            return new GenericSuccessDto().CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        [Route("archiving-policy/{serverRoleId:int:min(1)}/{policyName}"), HttpDelete]
        [Audit("SkypeServer", "DeleteSkypeArchiving", "", "policyName")]
        public HttpResponseMessage DeleteSkypeArchiving(int serverRoleId, string policyName)
        {
            _archivingPolicyTransaction.DeleteSkypeArchivingPolicy(serverRoleId, policyName, CurrentPrincipal.UserId);
            return new GenericSuccessDto().CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }
        #endregion

        #region ConferencingPolicy
        [Route("conferencing-policy/{serverRoleId:int:min(1)}"), HttpGet]
        public HttpResponseMessage ListSkypeConferencingPolicies(int serverRoleId)
        {
            var output = new GetListSkypeConferencingPolicyOutputDto();
            // Conferencing policies are listed for the server role and projected to Id and
            // ActionType.
            var policies = _conferencingPolicyTransaction.ListSkypeConferencingPolicies(serverRoleId, CurrentPrincipal.UserId);
            output.Policies = policies.Items.Select(pol => new ListWithActionType()
            {
                Id = Convert.ToInt32(pol.Type),
                ActionType = pol.ActionType
            });
            return output.CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        [Route("conferencing-policy"), HttpPost]
        [Audit("SkypeServer", "AddSkypeConferencing", "", "dto.Name")]
        public HttpResponseMessage AddSkypeConferencing(ConferencingPolicyDto dto)
        {
            // A non-zero result from IsConferencingPolicyExist rejects the add with that value as
            // the error code.
            var isRecordExist = _conferencingPolicyTransaction.IsConferencingPolicyExist(dto.Name, CurrentPrincipal.UserId);
            if (isRecordExist != 0)
                throw new HttpResponseException(GetErrorResponse(HttpStatusCode.BadRequest, isRecordExist));
            _conferencingPolicyTransaction.AddSkypeConferencingPolicy(dto, CurrentPrincipal.UserId);
            return new GenericSuccessDto().CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        [Route("conferencing-policy"), HttpPut]
        [Audit("SkypeServer", "UpdateSkypeConferencing", "", "dto.Name")]
        public HttpResponseMessage UpdateSkypeConferencing(ConferencingPolicyDto dto)
        {
            // The update check passes ServerId and Name before the update runs.
            var isRecordExist = _conferencingPolicyTransaction.IsConferencingPolicyExist(dto.ServerId, dto.Name, CurrentPrincipal.UserId);
            if (isRecordExist != 0)
                throw new HttpResponseException(GetErrorResponse(HttpStatusCode.BadRequest, isRecordExist));
            _conferencingPolicyTransaction.UpdateSkypeConferencingPolicy(dto, CurrentPrincipal.UserId);
            return new GenericSuccessDto().CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        [Route("conferencing-policy/{serverRoleId:int:min(1)}/{policyName}"), HttpDelete]
        [Audit("SkypeServer", "DeleteSkypeConferencing", "", "policyName")]
        public HttpResponseMessage DeleteSkypeConferencing(int serverRoleId, string policyName)
        {
            _conferencingPolicyTransaction.DeleteSkypeConferencingPolicy(serverRoleId, policyName, CurrentPrincipal.UserId);
            return new GenericSuccessDto().CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }
        #endregion

        #region List Pstn Usage
        [Route("pstn-usage/{serverRoleId:int:min(1)}"), HttpGet]
        public HttpResponseMessage ListPstnUsage(int serverRoleId)
        {
            var output = new GetPstnUsageOutputDto();
            // PSTN usages are read through the dial-plan transaction rather than a dedicated one,
            // and reuse the Type-to-Id conversion of the policy lists.
            var pstnUsages = _dialPlanPolicyTransaction.ListPstnUsage(serverRoleId, CurrentPrincipal.UserId);
            output.PstnUsageList = pstnUsages.Items.Select(pol => new ListWithActionType()
            {
                Id = Convert.ToInt32(pol.Type),
                ActionType = pol.ActionType
            }
            );
            return output.CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }
        #endregion

        #region Meeting-configuration
        [Route("meeting-configuration/{serverRoleId:int:min(1)}"), HttpGet]
        public HttpResponseMessage ListSkypeMeetingConfiguration(int serverRoleId)
        {
            var output = new GetSkypeMeetingConfigurationOutputDto();
            // Meeting configurations are listed with the current principal's UserId, unlike add
            // and update below.
            var serverConfig = _meetingConfigurationTransaction.ListSkypeMeetingConfiguration(serverRoleId, CurrentPrincipal.UserId);
            // Each configuration becomes a ListWithActionType with its Type converted to the int
            // Id.
            output.Configuration = serverConfig.Items.Select(mconfig => new ListWithActionType()
            {
                Id = Convert.ToInt32(mconfig.Type),
                ActionType = mconfig.ActionType
            });
            return output.CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        [Route("meeting-configuration"), HttpPost]
        [Audit("SkypeServer", "AddSkypeMeetingConfiguration", "", "dto.Name")]
        public HttpResponseMessage AddSkypeMeetingConfiguration(MeetingConfigurationDto dto)
        {
            // Add and update act as the API user from the ApiUser.Skype.UserId app setting, not as
            // the caller. A missing key gives null, which Convert.ToInt32 turns into 0; a
            // non-numeric value throws FormatException.
            var apiUserId = Convert.ToInt32(ConfigurationManager.AppSettings["ApiUser.Skype.UserId"]);
            // The existence check and the add both receive the configured API user id; a non-zero
            // check result rejects the add.
            var isRecordExist = _meetingConfigurationTransaction.IsSkypeMeetingConfigurationExist(dto.Name, apiUserId);
            if (isRecordExist != 0)
                throw new HttpResponseException(GetErrorResponse(HttpStatusCode.BadRequest, isRecordExist));
            _meetingConfigurationTransaction.AddSkypeMeetingConfiguration(dto, apiUserId);
            return new GenericSuccessDto().CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        [Route("meeting-configuration"), HttpPut]
        [Audit("SkypeServer", "UpdateSkypeMeetingConfiguration", "", "dto.Name")]
        public HttpResponseMessage UpdateSkypeMeetingConfiguration(MeetingConfigurationDto dto)
        {
            // Read again on each call, so a change to the app setting applies to the next update.
            var apiUserId = Convert.ToInt32(ConfigurationManager.AppSettings["ApiUser.Skype.UserId"]);
            // The update check passes ServerId and Name with the configured API user; the update
            // runs only when it returns zero.
            var isRecordExist = _meetingConfigurationTransaction.IsSkypeMeetingConfigurationExist(dto.ServerId, dto.Name, apiUserId);
            if (isRecordExist != 0)
                throw new HttpResponseException(GetErrorResponse(HttpStatusCode.BadRequest, isRecordExist));
            _meetingConfigurationTransaction.UpdateSkypeMeetingConfiguration(dto, apiUserId);
            return new GenericSuccessDto().CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }

        /// <summary>
        /// The {Name} route segment binds to the name parameter because route values are matched to
        /// parameters without regard to case.
        /// </summary>
        [Route("meeting-configuration/{serverRoleId:int:min(1)}/{Name}"), HttpDelete]
        [Audit("SkypeServer", "DeleteSkypeMeetingConfiguration", "", "name")]
        public HttpResponseMessage DeleteSkypeMeetingConfiguration(int serverRoleId, string name)
        {
            // Deletes with the current principal's UserId, not the configured API user, and calls
            // DeleteSkypeConferencingPolicy on the meeting configuration transaction.
            _meetingConfigurationTransaction.DeleteSkypeConferencingPolicy(serverRoleId, name, CurrentPrincipal.UserId);
            return new GenericSuccessDto().CreateHttpResponse(new UTF8JsonMediaTypeFormatter(), HttpStatusCode.OK);
        }
        #endregion
    }
}
