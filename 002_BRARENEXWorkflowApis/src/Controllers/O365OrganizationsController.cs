/*
 * Exposes Office 365 management over HTTP under the "office365" route prefix. It covers
 * organizations, their users and licences, Skype organization and user settings, subscriptions and
 * add-ons, stored offers and billing cycles, customers, notification settings and reseller
 * provisioning. Nearly every action follows one path: copy route ids into the request DTO, run the
 * base-class access checks, call one of the injected transaction services, and often read the
 * record back so the response shows stored state rather than the request. The only state the
 * actions share is the readonly transaction services plus request context from the base controller
 * such as ApiUserId, OwnerId, AccessMode and PanelUserId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using AutoMapper;
using BRARENEX.Common.Constants;
using BRARENEX.Workflow.Amazon.OffersService.Models;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Internals;
using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.Models.Office365Skype;
using BRARENEX.Workflow.Apis.Models.Organization;
using BRARENEX.Workflow.Apis.Models.Resource;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.User;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// ValidateRights on the class applies to every action below. Because of RoutePrefix, each
    /// Route template is relative to "office365". Most templates continue with "organizations/...",
    /// but several, such as "{organizationId}/users/..." and "subscriptions/...", sit directly
    /// under the prefix with no "organizations" segment.
    /// </summary>
    [ValidateRights]
    [RoutePrefix("office365")]
    public class O365OrganizationsController : BaseController
    {
        /// <summary>
        /// These fourteen readonly transaction services are the controller's only fields. Each is
        /// assigned once in the constructor and carries no per-request data, so anything specific
        /// to the caller comes from the base controller rather than from here.
        /// </summary>
        private readonly IOrganizationTransaction _organizationTransaction;
        private readonly IUserPermissionsTransaction _userTransaction;
        private readonly IO365SubscriptionTransaction _subscriptionsTransaction;
        private readonly IServersTransaction _serversTransaction;
        private readonly ICustomerSettingTransaction _customerSettingTransaction;
        private readonly IO365UserTransaction _o365UserTransaction;
        private readonly IOffice365SharePointSiteTransaction _o365SharepointSiteTransaction;
        private readonly IUserTransaction _panelUserTransaction;
        private readonly IServerResourcesReportTransaction _serverResourceTransaction;
        private readonly IOffice365SkypeOrganizationTransaction _skypeOrganizationTransaction;
        private readonly IOffice365SkypeUserTransaction _skypeUserTransaction;
        private readonly IMicrosoftAzureTransaction _azureTransaction;
        private readonly IResourceTransaction _resourceTransaction;
        private readonly IOffice365ServicesTransaction _o365ServicesTransaction;

        /// <summary>
        /// The services arrive through constructor injection. Parameter order differs from field
        /// order, and the assignments below are matched by name, so adding a service means adding
        /// both a parameter and an assignment or the field stays null.
        /// </summary>
        public O365OrganizationsController(
           IOrganizationTransaction organizationTransaction,
           IUserPermissionsTransaction userTransaction,
           IO365SubscriptionTransaction subscriptionsTransaction,
           IServersTransaction serversTransaction,
           ICustomerSettingTransaction customerSettingTransaction,
           IO365UserTransaction o365UserTransaction,
           IMicrosoftAzureTransaction azureTransaction,
           IOffice365SharePointSiteTransaction o365SharepointSiteTransaction,
           IUserTransaction panelUserTransaction,
           IServerResourcesReportTransaction serverResourceTransaction,
           IResourceTransaction resourceTransaction,
           IOffice365SkypeOrganizationTransaction skypeOrganizationTransaction,
           IOffice365SkypeUserTransaction skypeUserTransaction,
           IOffice365ServicesTransaction o365ServicesTransaction
            )
        {
            _organizationTransaction = organizationTransaction;
            _subscriptionsTransaction = subscriptionsTransaction;
            _userTransaction = userTransaction;
            _customerSettingTransaction = customerSettingTransaction;
            _serversTransaction = serversTransaction;
            _o365UserTransaction = o365UserTransaction;
            _azureTransaction = azureTransaction;
            _o365SharepointSiteTransaction = o365SharepointSiteTransaction;
            _panelUserTransaction = panelUserTransaction;
            _serverResourceTransaction = serverResourceTransaction;
            _resourceTransaction = resourceTransaction;
            _skypeOrganizationTransaction = skypeOrganizationTransaction;
            _skypeUserTransaction = skypeUserTransaction;
            _o365ServicesTransaction = o365ServicesTransaction;
        }

        /// <summary>
        /// Get All Office365 organizations based on the apiuser
        /// </summary>
        /// <param name="orgSearch"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("organizations")]
        [ValidateModel]
        public HttpResponseMessage GetAllO365Organizations([FromUri]O365OrganizationSearchDto orgSearch)
        {
            // GetApiUserIdForSearchCriteria reduces the search DTO to an optional api user id, and
            // a null result is passed through unchanged. The transaction receives both that id and
            // the full search object, so any filtering by caller or by criteria is decided there,
            // not in this action.
            int? conditionalApiUserId = GetApiUserIdForSearchCriteria(orgSearch);

            var organizations = _organizationTransaction.GetAllOrganizationsForO365(conditionalApiUserId, orgSearch);

            return Request.CreateResponse(HttpStatusCode.OK, organizations);
        }

        /// <summary>
        /// Add an O365 Organization
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        [HttpPost]
        [ValidateModel]
        [Audit("O365Organizations", "AddO365Organizations", "", "input.SystemName")]
        [Route("organizations")]
        public HttpResponseMessage AddO365Organizations(O365OrganizationDto input)

        {
            // AutoMapper turns the request into the OrganizationSettingsDto shape the transaction
            // stores. OwnerId is then copied by hand, which sets the owner from the request even
            // if the mapping profile leaves that property out.
            var organizationDto = Mapper.Map<OrganizationSettingsDto>(input);

            organizationDto.OwnerId = input.OwnerId;

            // The add returns the new organization id, and every later step keys on it. The record
            // is then read back with OrganizationSearchType.All and mapped to O365OrganizationDto,
            // so the response is built from what was stored rather than from the posted body.
            var organizationId = _organizationTransaction.AddOrganizationSetting(organizationDto);

            var organization =
                _organizationTransaction.GetOrganizationSettingByOrganizationId(organizationId,
                    OrganizationSearchType.All);

            var orgDto = Mapper.Map<O365OrganizationDto>(organization);

            var user = _panelUserTransaction.GetUserByPanelUserId((int) GetPanelUserId());

            // The SharePoint integration details of the newly added organization supply the
            // ExternalOrganizationId that the site-collection call below needs. This lookup
            // therefore has to come after AddOrganizationSetting has produced the organization id.
            var data = this.GetIntegrationDetailsForOrgId(organizationId, IntegrationIdentifier.O365SharePoint);

            // Creates a site collection for the new organization from input.SystemName,
            // ApplicationConstants.SharePointSiteUrlTemplate and the O365Notifications constant,
            // with GeneralStatus.Active as its status. Whatever the call returns is stored in the
            // response DTO's Notifications property before the 200 is sent.
            orgDto.Notifications = _o365SharepointSiteTransaction.AddSharePointSiteCollection(organizationId,
                input.SystemName, ApplicationConstants.SharePointSiteUrlTemplate, ApplicationConstants.O365Notifications,
                ApplicationConstants.O365Notifications, data.ExternalOrganizationId, (int)GeneralStatus.Active);

            return Request.CreateResponse(HttpStatusCode.OK, orgDto);
        }

        
        [HttpDelete]
        [Route("organizations/{organizationId:int:min(0)}")]
        [ValidateModel]
        [Audit("O365Organizations", "DeleteO365Organization", "organizationId", "")]

        public HttpResponseMessage DeleteO365Organization(int organizationId)
        {
            // The access check comes before the delete, so a caller without rights to this
            // organization stops here and nothing is removed. Most organization-scoped actions
            // below keep this check-first order.
            CanAccessO365Organization(organizationId);

            _organizationTransaction.DeleteOrganization(organizationId);

            return Request.CreateResponse(HttpStatusCode.OK);
        }


        /// <summary>
        /// Get Details about specific Office365 organization
        /// </summary>
        /// <param name="organizationId"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("organizations/{organizationId:int:min(0)}", Name = "GetO365OrganizationDetails")]
        public HttpResponseMessage GetO365OrganizationDetails(int organizationId)
        {
            CanAccessO365Organization(organizationId);

            // This returns the settings record exactly as read with OrganizationSearchType.All.
            // AddO365Organizations reads the same shape but maps it to O365OrganizationDto first;
            // this action returns it without mapping.
            var orgDto = _organizationTransaction.GetOrganizationSettingByOrganizationId(organizationId,
                OrganizationSearchType.All);

            return Request.CreateResponse(HttpStatusCode.OK, orgDto);
        }


        [HttpPut]
        [Route("organizations/{organizationId:int:min(0)}/transfer")]
        [Audit("O365Organizations", "TransferO365Organization", "organizationId", "")]
        [ValidateModel]
        public HttpResponseMessage TransferO365Organization(int organizationId, TransferO365Organization input)
        {
            CanAccessO365Organization(organizationId);

            // The route id overwrites any OrganizationId in the body. The transfer therefore acts
            // on the same organization that just passed the access check, whatever the client
            // sent.
            input.OrganizationId = organizationId;

            // When the caller has no conditional api user id, the body's OldOwnerId is replaced
            // with ApplicationConstants.BillMeLaterOwner. When an id is present, OldOwnerId is
            // used as sent. For example, a caller without an api user id who sends OldOwnerId 7
            // transfers from BillMeLaterOwner, not from 7.
            if (!ConditionalApiUserId.HasValue)
                input.OldOwnerId = (int) ApplicationConstants.BillMeLaterOwner;

            // The transfer receives the old owner, the new user id and both the current and the
            // new organization codes. The settings are read again afterwards, so the response
            // shows the organization after the transfer and not the input.
            _organizationTransaction.TransferO365Organization(input.OrganizationId, input.OldOwnerId, input.UserId,
                input.OrganizationCode, input.NewOrganizationCode);


            var orgDto = _organizationTransaction.GetOrganizationSettingByOrganizationId(organizationId,
                OrganizationSearchType.All);

            return Request.CreateResponse(HttpStatusCode.OK, orgDto);
        }


        [HttpGet]
        [Route("organizations/{organizationId:int:min(1)}/skype", Name = "GetOffice365SkypeOrganizationDetails")]
        public HttpResponseMessage GetOffice365SkypeOrganizationDetails(int organizationId)
        {
            // Skype endpoints run two checks in sequence: general access to the organization
            // first, then CanAccessO365Skype for its Skype part. Both come before any Skype
            // transaction call, so a caller lacking either one reaches neither a read nor a write.
            CanAccessO365Organization(organizationId);
            CanAccessO365Skype(organizationId);

            // All three flags are true here. The narrower GET endpoints below each pass false in a
            // single position, so this is the widest of the three-flag reads.
            var skypeOrgDto =
                _skypeOrganizationTransaction.GetOffice365SkypeOrganizationDetails(organizationId, true, true, true);

            return Request.CreateResponse(HttpStatusCode.OK, skypeOrgDto);

        }


        [HttpPut]
        [Route("organizations/{organizationId:int:min(1)}/skype-privacy")]
        [Audit("O365Organizations", "UpdateOffice365OrganizationPrivacySettings", "organizationId", "")]
        [ValidateModel]
        public HttpResponseMessage UpdateOffice365OrganizationPrivacySettings(int organizationId,
            SkypeOnlinePrivacyConfigDto input)
        {
            // The route id is copied into the DTO before the update, so the transaction writes to
            // the organization named in the URL even if the body carries a different
            // OrganizationId.
            input.OrganizationId = organizationId;

            CanAccessO365Organization(organizationId);
            CanAccessO365Skype(organizationId);

            // Each update is followed by a fresh read of the Skype organization details with all
            // three flags set. The client therefore receives the stored configuration, not an echo
            // of its own input.
            _skypeOrganizationTransaction.UpdateOffice365OrganizationPrivacySettings(input);

            var skypeOrgDto =
                _skypeOrganizationTransaction.GetOffice365SkypeOrganizationDetails(organizationId, true, true, true);

            return Request.CreateResponse(HttpStatusCode.OK, skypeOrgDto);

        }

        [HttpPut]
        [Route("organizations/{organizationId:int:min(1)}/skype-meeting")]
        [Audit("O365Organizations", "UpdateOffice365OrganizationMeetingSettings", "organizationId", "")]
        [ValidateModel]
        public HttpResponseMessage UpdateOffice365OrganizationMeetingSettings(int organizationId,
            SkypeOnlineMeetingConfigDto input)
        {
            input.OrganizationId = organizationId;

            CanAccessO365Organization(organizationId);
            CanAccessO365Skype(organizationId);

            // This follows the same order as the privacy update: route id into the DTO, both
            // access checks, the write, then a full three-flag read for the response. Only the DTO
            // type and the transaction method differ.
            _skypeOrganizationTransaction.UpdateOffice365OrganizationMeetingConfigSettings(input);

            var skypeOrgDto =
                _skypeOrganizationTransaction.GetOffice365SkypeOrganizationDetails(organizationId, true, true, true);

            return Request.CreateResponse(HttpStatusCode.OK, skypeOrgDto);
        }

        [HttpPut]
        [Route("organizations/{organizationId:int:min(1)}/skype-push-notification-config")]
        [Audit("O365Organizations", "UpdateOffice365OrganizationPushNotificationSettings", "organizationId", "")]
        [ValidateModel]
        public HttpResponseMessage UpdateOffice365OrganizationPushNotificationSettings(int organizationId,
            SkypeOnlinePushNotificationConfigDto input)
        {
            // This is the push-notification counterpart of the two updates above. It changes no
            // other settings and returns the same full three-flag details.
            input.OrganizationId = organizationId;

            CanAccessO365Organization(organizationId);
            CanAccessO365Skype(organizationId);

            _skypeOrganizationTransaction.UpdateOffice365OrganizationPushNotificationSettings(input);

            var skypeOrgDto =
                _skypeOrganizationTransaction.GetOffice365SkypeOrganizationDetails(organizationId, true, true, true);

            return Request.CreateResponse(HttpStatusCode.OK, skypeOrgDto);
        }


        [HttpGet]
        [Route("organizations/{organizationId:int:min(1)}/skype-privacy", Name = "GetOffice365SkypeOrganizationPrivacySettings")]
        public HttpResponseMessage GetOffice365SkypeOrganizationPrivacySettings(int organizationId)
        {
            CanAccessO365Organization(organizationId);
            CanAccessO365Skype(organizationId);

            // The privacy read passes false in the first flag position. The meeting and
            // notification reads below pass false in the second and third positions respectively,
            // and otherwise all three calls are identical.
            var skypeOrgDto =
                _skypeOrganizationTransaction.GetOffice365SkypeOrganizationDetails(organizationId, false, true, true);

            return Request.CreateResponse(HttpStatusCode.OK, skypeOrgDto);
        }

        [HttpGet]
        [Route("organizations/{organizationId:int:min(1)}/skype-meeting", Name = "GetOffice365SkypeOrganizationMeetingSettings")]
        public HttpResponseMessage GetOffice365SkypeOrganizationMeetingSettings(int organizationId)
        {
            CanAccessO365Organization(organizationId);
            CanAccessO365Skype(organizationId);

            var skypeOrgDto =
                _skypeOrganizationTransaction.GetOffice365SkypeOrganizationDetails(organizationId, true, false, true);

            return Request.CreateResponse(HttpStatusCode.OK, skypeOrgDto);
        }

        [HttpGet]
        [Route("organizations/{organizationId:int:min(1)}/skype-push-notification-config", Name = "GetOffice365SkypeOrganizationNotificationSettings")]
        public HttpResponseMessage GetOffice365SkypeOrganizationNotificationSettings(int organizationId)
        {
            CanAccessO365Organization(organizationId);
            CanAccessO365Skype(organizationId);

            var skypeOrgDto =
                _skypeOrganizationTransaction.GetOffice365SkypeOrganizationDetails(organizationId, true, true, false);

            return Request.CreateResponse(HttpStatusCode.OK, skypeOrgDto);
        }

        [HttpGet]
        [Route("organizations/{organizationId:int:min(1)}/user-policies", Name = "GetOffice365SUserPolicies")]
        public HttpResponseMessage GetOffice365SUserPolicies(int organizationId, [FromUri]SkypeOnlineUserPolicyDto userPolicy)
        {
            CanAccessO365Organization(organizationId);
            CanAccessO365Skype(organizationId);


            // The user-policy query DTO is bound from the query string and handed unchanged to the
            // organization transaction together with the route id. The per-user policy assignments
            // further down return their results through this same method.
            var skypeOrgDto = _skypeOrganizationTransaction.GetOffice365SkypeUserPolicies(organizationId, userPolicy);

            return Request.CreateResponse(HttpStatusCode.OK, skypeOrgDto);
        }



        [HttpPut]
        [Route("organizations/{organizationId:int:min(1)}/skype-federation/allowed-domains")]
        [Audit("O365Organizations", "AddAllowedFederatedDomain", "organizationId", "")]
        [ValidateModel]
        public HttpResponseMessage AddAllowedFederatedDomain(int organizationId, SkypeOnlineFederatedDomainDto input)
        {
            input.OrganizationId = organizationId;

            CanAccessO365Organization(organizationId);
            CanAccessO365Skype(organizationId);

            // Only input.AllowedDomains is read here. The DTO's OrganizationId is set from the
            // route, but the transaction receives the organization id directly as its own
            // argument.
            _skypeOrganizationTransaction.AddAllowedFederatedDomain(organizationId, input.AllowedDomains);


            // The seven-flag overload is called with only the sixth flag true. The blocked-domain
            // endpoints set only the seventh, the federation-settings update sets only the fifth,
            // and the federation-settings read sets only the fourth.
            var skypeOrgDto =
                    _skypeOrganizationTransaction.GetOffice365SkypeOrganizationDetails(organizationId, false, false, false, false, false, true, false);

            return Request.CreateResponse(HttpStatusCode.OK, skypeOrgDto);
        }

        [HttpPut]
        [Route("organizations/{organizationId:int:min(1)}/skype-federation/blocked-domains")]
        [Audit("O365Organizations", "AddBlockedFederatedDomain", "organizationId", "")]
        [ValidateModel]
        public HttpResponseMessage AddBlockedFederatedDomain(int organizationId, SkypeOnlineFederatedDomainDto input)
        {
            input.OrganizationId = organizationId;

            CanAccessO365Organization(organizationId);
            CanAccessO365Skype(organizationId);

            // This mirrors the allowed-domain add. It reads input.BlockedDomains instead, and
            // builds its response with only the seventh flag set.
            _skypeOrganizationTransaction.AddBlockedFederatedDomain(organizationId, input.BlockedDomains);

            var skypeOrgDto =
                _skypeOrganizationTransaction.GetOffice365SkypeOrganizationDetails(organizationId, false, false, false, false, false, false, true);

            return Request.CreateResponse(HttpStatusCode.OK, skypeOrgDto);
        }

        [HttpPut]
        [Route("organizations/{organizationId:int:min(1)}/skype-federation/allowed-domains")]
        [Audit("O365Organizations", "RemoveAllowedFederatedDomain", "organizationId", "")]
        [ValidateModel]
        public HttpResponseMessage RemoveAllowedFederatedDomain(int organizationId, SkypeOnlineFederatedDomainDto input)
        {
            input.OrganizationId = organizationId;

            CanAccessO365Organization(organizationId);
            CanAccessO365Skype(organizationId);

            // Removal takes the same DTO type as the add, with the domains to drop in
            // AllowedDomains. It returns the same sixth-flag view, so the client sees the allowed
            // list as stored after the removal.
            _skypeOrganizationTransaction.RemoveAllowedFederatedDomain(organizationId, input.AllowedDomains);

            var skypeOrgDto =
                _skypeOrganizationTransaction.GetOffice365SkypeOrganizationDetails(organizationId, false, false, false, false, false, true, false);

            return Request.CreateResponse(HttpStatusCode.OK, skypeOrgDto);
        }

        [HttpPut]
        [Route("organizations/{organizationId:int:min(1)}/skype-federation/blocked-domains")]
        [Audit("O365Organizations", "RemoveBlockedFederatedDomain", "organizationId", "")]
        [ValidateModel]
        public HttpResponseMessage RemoveBlockedFederatedDomain(int organizationId, SkypeOnlineFederatedDomainDto input)
        {
            input.OrganizationId = organizationId;

            CanAccessO365Organization(organizationId);
            CanAccessO365Skype(organizationId);

            // This is the blocked-domain removal. It takes the domains from input.BlockedDomains
            // and, like the blocked-domain add, returns the seventh-flag view.
            _skypeOrganizationTransaction.RemoveBlockedFederatedDomain(organizationId, input.BlockedDomains);

            var skypeOrgDto =
                _skypeOrganizationTransaction.GetOffice365SkypeOrganizationDetails(organizationId, false, false, false, false, false, false, true);

            return Request.CreateResponse(HttpStatusCode.OK, skypeOrgDto);
        }


        [HttpGet]
        [Route("organizations/{organizationId:int:min(1)}/skype-federation/allowed-domains", Name = "GetAllowedFederatedDomains")]
        public HttpResponseMessage GetAllowedFederatedDomains(int organizationId)
        {
            CanAccessO365Organization(organizationId);
            CanAccessO365Skype(organizationId);

            // The flags match the ones used after adding or removing allowed domains, so this read
            // and the responses of those writes have the same shape.
            var skypeOrgDto =
                _skypeOrganizationTransaction.GetOffice365SkypeOrganizationDetails(organizationId, false, false, false, false, false, true, false);

            return Request.CreateResponse(HttpStatusCode.OK, skypeOrgDto);
        }

        [HttpGet]
        [Route("organizations/{organizationId:int:min(1)}/skype-federation/blocked-domains", Name = "GetBlockedFederatedDomains")]
        public HttpResponseMessage GetBlockedFederatedDomains(int organizationId)
        {
            CanAccessO365Organization(organizationId);
            CanAccessO365Skype(organizationId);

            // This uses the seventh-flag view, the same one returned by the blocked-domain add and
            // remove endpoints.
            var skypeOrgDto =
                _skypeOrganizationTransaction.GetOffice365SkypeOrganizationDetails(organizationId, false, false, false, false, false, false, true);

            return Request.CreateResponse(HttpStatusCode.OK, skypeOrgDto);
        }

        [HttpPut]
        [Route("organizations/{organizationId:int:min(1)}/skype-federation")]
        [Audit("O365Organizations", "UpdateFederationSettings", "organizationId", "")]
        [ValidateModel]
        public HttpResponseMessage UpdateFederationSettings(int organizationId, SkypeOnlineFederationSettingsDto input)
        {
            input.OrganizationId = organizationId;

            CanAccessO365Organization(organizationId);
            CanAccessO365Skype(organizationId);

            // The whole federation settings DTO, with its route-set OrganizationId, goes to the
            // transaction in a single call.
            _skypeOrganizationTransaction.UpdateFederationSettingsForOffice365Organization(input);


            // The read uses input.OrganizationId, which equals the route id because of the
            // assignment at the top of this action.
            var skypeOrgDto =
                _skypeOrganizationTransaction.GetOffice365SkypeOrganizationDetails(input.OrganizationId, false, false, false, false, true, false, false);


            return Request.CreateResponse(HttpStatusCode.OK, skypeOrgDto);
        }

        [HttpGet]
        [Route("organizations/{organizationId:int:min(1)}/skype-federation", Name = "GetFederationSettings")]
        public HttpResponseMessage GetFederationSettings(int organizationId)
        {
            CanAccessO365Organization(organizationId);
            CanAccessO365Skype(organizationId);

            // Only the fourth flag is set for this read.
            var skypeOrgDto =
                _skypeOrganizationTransaction.GetOffice365SkypeOrganizationDetails(organizationId, false, false, false, true, false, false, false);

            return Request.CreateResponse(HttpStatusCode.OK, skypeOrgDto);
        }

        /// <summary>
        /// Add Users To Existing Office365 Organization
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        [HttpPost]
        [Route("organizations/{organizationId:int:min(0)}/users")]
        [Audit("O365Organizations", "AddO365Users", "", "input.DisplayName")]
        [ValidateModel]
        public HttpResponseMessage AddO365Users(O365UserDto input)
        {
            // The access check uses input.OrganizationId from the body, and that same id is later
            // passed to the add call, so the check and the write refer to one organization.
            CanAccessO365Organization(input.OrganizationId);

            var organization = _organizationTransaction.GetOrganizationById(input.OrganizationId);

            // GetO365UserLicenses receives the 23 licence counts exactly as sent, nulls included,
            // and builds the licence set passed to the add call below. Arguments are matched by
            // position, so their order must follow the transaction's parameter list exactly.
            var userLicenses = _o365UserTransaction.GetO365UserLicenses(input.ExchangeArchivingLicences,
                input.ExchangeOnlineLicences,
                input.ExchangeOnlineKioskLicences, input.ExchangeOnlinePlan2Licences, input.PowerBiLicences,
                input.PowerBiProLicences, input.Project1ELicences, input.Project3ELicences,
                input.Project5ELicences,
                input.ProjectClientLicences, input.ProjectOnlineWithProjectLicences, input.ProjectOnlineWithSharepointLicences, input.SharepointEnterpriseK1Licences, input.SharepointOnlineServerLicences, input.SharepointOnlineStandardLicences, input.SkypeOnlineLicences,
                input.SkypeForBusinessPlan1Licences, input.SkypeForBusinessPlan2Licences,
                input.SkypeForBusinessPlan3Licences, input.SkypeForBusinessPlan2ZHubLicences,
                input.StreamLicences, input.VisioProPlanTwoLicences, input.ProjectOnlineLicences);

            // Unlike the call above, this one unwraps every count with .Value. All 23 licence
            // fields must therefore be present: one null count throws InvalidOperationException
            // here, before any user is added. The caller's address from
            // HttpContext.Current.Request.UserHostAddress is passed as the last argument.
            var googleAuthCode =
                _o365UserTransaction.GetGoogleAuthCodeForO365User(input.ExchangeArchivingLicences.Value,
                input.ExchangeOnlineLicences.Value,
                input.ExchangeOnlineKioskLicences.Value, input.ExchangeOnlinePlan2Licences.Value, input.PowerBiLicences.Value,
                input.PowerBiProLicences.Value, input.Project1ELicences.Value, input.Project3ELicences.Value, input.Project5ELicences.Value,
                input.ProjectClientLicences.Value, input.ProjectOnlineWithProjectLicences.Value, input.ProjectOnlineWithSharepointLicences.Value, input.SharepointEnterpriseK1Licences.Value, input.SharepointOnlineServerLicences.Value, input.SharepointOnlineStandardLicences.Value, input.SkypeOnlineLicences.Value,
                input.SkypeForBusinessPlan1Licences.Value, input.SkypeForBusinessPlan2Licences.Value,
                input.SkypeForBusinessPlan3Licences.Value, input.SkypeForBusinessPlan2ZHubLicences.Value,
                input.StreamLicences.Value, input.VisioProPlanTwoLicences.Value, input.ProjectOnlineLicences.Value,
                HttpContext.Current.Request.UserHostAddress);

            // The add receives the profile fields, the licence set, the code from
            // GetGoogleAuthCodeForO365User, the SubscriptionId and the ReplaceIfExists flag.
            // Nothing it produces is returned; the client only gets 200 OK.
            _o365UserTransaction.AddO365UserLicensesWithSubscriptionIdForOrganization(input.FirstName,
                input.Surname,
                input.DisplayName, input.UserName,
                input.Password, userLicenses, input.AgentId,
                input.Country, input.UsageLocation,
                input.State, input.City, input.StreetAddress,
                input.PostCode, input.PhoneNumber, input.MobilePhone,
                input.FaxNumber, input.OrganizationId, input.ExchangeStorageGuidId, input.UserPrincipalName,
                input.MicrosoftOnlineServicesId, input.EnablePhoneService, googleAuthCode,
                input.SubscriptionId, input.ReplaceIfExists);

            return Request.CreateResponse(HttpStatusCode.OK);
        }

        /// <summary>
        /// Add Licenses to an existing User
        /// </summary>
        /// <param name="organizationId"></param>
        /// <param name="userId"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        [HttpPut]
        [Audit("O365Organizations", "AddO365UserLicenses", "organizationId", "")]
        [ValidateModel]
        [Route("{organizationId:int:min(0)}/users/{userId:int:min(1)}/licenses")]
        public HttpResponseMessage AddO365UserLicenses(int organizationId, int userId, O365UpdateLicenseDto input)
        {
            // Access is checked against the organization in the route. The licence update that
            // follows identifies the user by the route's userId.
            CanAccessO365Organization(organizationId);

            var userLicenses = _o365UserTransaction.GetO365UserLicenses(input.ExchangeArchivingLicences,
                input.ExchangeOnlineLicences,
                input.ExchangeOnlineKioskLicences, input.ExchangeOnlinePlan2Licences, input.PowerBiLicences,
                input.PowerBiProLicences, input.Project1ELicences, input.Project3ELicences,
                input.Project5ELicences,
                input.ProjectClientLicences, input.ProjectOnlineWithProjectLicences, input.ProjectOnlineWithSharepointLicences, input.SharepointEnterpriseK1Licences, input.SharepointOnlineServerLicences, input.SharepointOnlineStandardLicences, input.SkypeOnlineLicences,
                input.SkypeForBusinessPlan1Licences, input.SkypeForBusinessPlan2Licences,
                input.SkypeForBusinessPlan3Licences, input.SkypeForBusinessPlan2ZHubLicences,
                input.StreamLicences, input.VisioProPlanTwoLicences, input.ProjectOnlineLicences);

            // The same precondition as in AddO365Users applies: every one of the 23 counts must be
            // non-null, or .Value throws before the licences change.
            var googleAuthCode =
                _o365UserTransaction.GetGoogleAuthCodeForO365User(input.ExchangeArchivingLicences.Value,
                input.ExchangeOnlineLicences.Value,
                input.ExchangeOnlineKioskLicences.Value, input.ExchangeOnlinePlan2Licences.Value, input.PowerBiLicences.Value,
                input.PowerBiProLicences.Value, input.Project1ELicences.Value, input.Project3ELicences.Value, input.Project5ELicences.Value,
                input.ProjectClientLicences.Value, input.ProjectOnlineWithProjectLicences.Value, input.ProjectOnlineWithSharepointLicences.Value, input.SharepointEnterpriseK1Licences.Value, input.SharepointOnlineServerLicences.Value, input.SharepointOnlineStandardLicences.Value, input.SkypeOnlineLicences.Value,
                input.SkypeForBusinessPlan1Licences.Value, input.SkypeForBusinessPlan2Licences.Value,
                input.SkypeForBusinessPlan3Licences.Value, input.SkypeForBusinessPlan2ZHubLicences.Value,
                input.StreamLicences.Value, input.VisioProPlanTwoLicences.Value, input.ProjectOnlineLicences.Value,
                HttpContext.Current.Request.UserHostAddress);

            // This works on an existing user, identified by the route's userId as the first
            // argument. The other arguments follow the same order as the new-user add.
            _o365UserTransaction.AddO365ExistingUserLicensesWithSubscriptionIdForOrganization(userId,
                input.FirstName, input.Surname,
                input.DisplayName, input.UserName,
                input.Password, userLicenses, input.AgentId,
                input.Country, input.UsageLocation,
                input.State, input.City, input.StreetAddress,
                input.PostCode, input.PhoneNumber, input.MobilePhone,
                input.FaxNumber, input.OrganizationId, input.ExchangeStorageGuidId, input.UserPrincipalName,
                input.MicrosoftOnlineServicesId, input.EnablePhoneService, googleAuthCode,
                input.SubscriptionId, input.ReplaceIfExists);


            return Request.CreateResponse(HttpStatusCode.OK);
        }

        /// <summary>
        /// Remove Licenses to an existing User
        /// </summary>
        /// <param name="organizationId"></param>
        /// <param name="userId"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        [HttpDelete]
        [Audit("O365Organizations", "RemoveO365UserLicenses", "organizationId", "")]
        [ValidateModel]
        [Route("{organizationId:int:min(0)}/users/{userId:int:min(1)}/licenses")]
        public HttpResponseMessage RemoveO365UserLicenses(int organizationId, int userId, [FromBody]O365UpdateLicenseDto input)
        {
            // The licence DTO is read from the request body even on this DELETE, so clients must
            // send a body containing every count. The flow then mirrors AddO365UserLicenses but
            // ends in the remove call.
            CanAccessO365Organization(organizationId);

            var userLicenses = _o365UserTransaction.GetO365UserLicenses(input.ExchangeArchivingLicences,
                input.ExchangeOnlineLicences,
                input.ExchangeOnlineKioskLicences, input.ExchangeOnlinePlan2Licences, input.PowerBiLicences,
                input.PowerBiProLicences, input.Project1ELicences, input.Project3ELicences,
                input.Project5ELicences,
                input.ProjectClientLicences, input.ProjectOnlineWithProjectLicences, input.ProjectOnlineWithSharepointLicences, input.SharepointEnterpriseK1Licences, input.SharepointOnlineServerLicences, input.SharepointOnlineStandardLicences, input.SkypeOnlineLicences,
                input.SkypeForBusinessPlan1Licences, input.SkypeForBusinessPlan2Licences,
                input.SkypeForBusinessPlan3Licences, input.SkypeForBusinessPlan2ZHubLicences,
                input.StreamLicences, input.VisioProPlanTwoLicences, input.ProjectOnlineLicences);

            var googleAuthCode =
                _o365UserTransaction.GetGoogleAuthCodeForO365User(input.ExchangeArchivingLicences.Value,
                input.ExchangeOnlineLicences.Value,
                input.ExchangeOnlineKioskLicences.Value, input.ExchangeOnlinePlan2Licences.Value, input.PowerBiLicences.Value,
                input.PowerBiProLicences.Value, input.Project1ELicences.Value, input.Project3ELicences.Value, input.Project5ELicences.Value,
                input.ProjectClientLicences.Value, input.ProjectOnlineWithProjectLicences.Value, input.ProjectOnlineWithSharepointLicences.Value, input.SharepointEnterpriseK1Licences.Value, input.SharepointOnlineServerLicences.Value, input.SharepointOnlineStandardLicences.Value, input.SkypeOnlineLicences.Value,
                input.SkypeForBusinessPlan1Licences.Value, input.SkypeForBusinessPlan2Licences.Value,
                input.SkypeForBusinessPlan3Licences.Value, input.SkypeForBusinessPlan2ZHubLicences.Value,
                input.StreamLicences.Value, input.VisioProPlanTwoLicences.Value, input.ProjectOnlineLicences.Value,
                HttpContext.Current.Request.UserHostAddress);

            // The same arguments as the existing-user add are passed here to the remove method, so
            // the licence set built above names the licences to take away.
            _o365UserTransaction.RemoveO365ExistingUserLicensesWithSubscriptionIdForOrganization(userId,
                input.FirstName,
                input.Surname,
                input.DisplayName, input.UserName,
                input.Password, userLicenses, input.AgentId,
                input.Country, input.UsageLocation,
                input.State, input.City, input.StreetAddress,
                input.PostCode, input.PhoneNumber, input.MobilePhone,
                input.FaxNumber, input.OrganizationId, input.ExchangeStorageGuidId, input.UserPrincipalName,
                input.MicrosoftOnlineServicesId, input.EnablePhoneService, googleAuthCode,
                input.SubscriptionId, input.ReplaceIfExists);


            return Request.CreateResponse(HttpStatusCode.OK);
        }

        [HttpDelete]
        [ValidateModel]
        [Route("users/{userId:int:min(1)}")]
        [Audit("O365Organizations", "DeleteO365Users", "organizationId", "")]
        public HttpResponseMessage DeleteO365Users(int userId)
        {
            // The route for this action carries only a user id, so access is checked per user
            // through CanAccessO365UserWithRoleConstrainsOnly rather than per organization. The
            // delete runs only after that check returns.
            CanAccessO365UserWithRoleConstrainsOnly(userId);

            _o365UserTransaction.DeleteO365User(userId);

            return Request.CreateResponse(HttpStatusCode.OK);
        }


        /// <summary>
        ///  Get All o365 Users for an Organization
        /// </summary>
        /// <param name="organizationId"></param>
        /// <param name="searchDto"></param>
        /// <returns></returns>
        [HttpGet]
        [ValidateModel]
        [Route("organizations/{organizationId:int:min(1)}/users")]
        public HttpResponseMessage GetAllO365Users(int organizationId,[FromUri]O365UserSearchDto searchDto)
        {
            CanAccessO365Organization(organizationId);

            // Paging and filtering come from the query-string DTO: the external organization id,
            // current page, page size, free-text search and licence SKU are passed in that order
            // alongside the route organization id.
            var orgDto = _o365UserTransaction.GetO365Users(organizationId,searchDto.ExternalOrganizationId,searchDto.CurrentPage,
                searchDto.PageSize,searchDto.Search,searchDto.LicenceSku);

            return Request.CreateResponse(HttpStatusCode.OK, orgDto);
        }

        /// <summary>
        /// Get Specific Office 365 User Details
        /// </summary>
        /// <param name="o365UserId"></param>
        /// <param name="getSubscriptions"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("users/{o365UserId:int:min(1)}/{getSubscriptions:int:min(0)}")]
        [ValidateModel]
        public HttpResponseMessage GetO365UserDetails(int o365UserId, int getSubscriptions)
        {
            CanAccessO365UserWithRoleConstrainsOnly(o365UserId);

            // The user is loaded by its own id after the per-user access check. No organization id
            // is involved in this lookup.
            var user = _o365UserTransaction.O365UsersByO365UserId(o365UserId);

            return Request.CreateResponse(HttpStatusCode.OK, user);
        }


        /// <summary>
        /// GetSkypeUserDetails
        /// </summary>
        /// <param name="organizationId"></param>
        /// <param name="o365UserId"></param>
        /// <returns></returns>
        [HttpGet]
        [ValidateModel]
        [Route("{organizationId:int:min(1)}/users/{o365UserId:int:min(1)}/skype")]
        public HttpResponseMessage GetO365UserSkypeDetails(int organizationId, int o365UserId)
        {
            CanAccessO365Organization(organizationId);

            // The Skype details are requested with both the organization id and the user id from
            // the route. Only the organization-level access check runs first.
            var detailsDto = _skypeUserTransaction.GetOffice365SkypeUserDetails(organizationId, o365UserId);

            return Request.CreateResponse(HttpStatusCode.OK, detailsDto);
        }

        /// <summary>
        /// Change Password of O365 User
        /// </summary>
        /// <param name="o365UserId"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        [HttpPut]
        [Route("users/{o365UserId:int:min(1)}/password")]
        [Audit("O365Organizations", "ChangeO365UserPassword", "organizationId", "")]
        [ValidateModel]
        public HttpResponseMessage ChangeO365UserPassword(int o365UserId, Office365UserPasswordDto input)
        {
            CanAccessO365UserWithRoleConstrainsOnly(o365UserId);

            _o365UserTransaction.ChangeO365UserPassword(o365UserId, input.Password);

            return Request.CreateResponse(HttpStatusCode.OK);
        }


        [HttpGet]
        [Route("{organizationId:int:min(1)}/users/{o365UserId:int:min(1)}/audio-video-status")]
        [ValidateModel]

        public HttpResponseMessage GetUserAudioVideoStatus(int organizationId, int o365UserId, SkypeOnlineUserAudioVideoSettingsDto userAudioVideoSettingsDto)
        {
            // Both route ids overwrite the matching DTO properties before the checks. The
            // transaction therefore sees the organization and user from the URL, not any values
            // that came in the body.
            userAudioVideoSettingsDto.OrganizationId = organizationId;
            userAudioVideoSettingsDto.ExchangeUserId = o365UserId;

            CanAccessO365Organization(organizationId);
            CanAccessO365Skype(organizationId);

            _skypeUserTransaction.GetSkypeUserAudioVideoStatus(userAudioVideoSettingsDto);

            return Request.CreateResponse(HttpStatusCode.OK);
        }

        [HttpPut]
        [Route("{organizationId:int:min(1)}/users/{o365UserId:int:min(1)}/audio-video-status")]
        [ValidateModel]
        [Audit("O365Organizations", "UpdateUserAudioVideoStatus", "organizationId", "")]
        public HttpResponseMessage UpdateUserAudioVideoStatus(int organizationId, int o365UserId, SkypeOnlineUserAudioVideoSettingsDto userAudioVideoSettingsDto)
        {
            // This applies the same route-id overwrite to the update DTO before the two access
            // checks and the audio/video settings write.
            userAudioVideoSettingsDto.OrganizationId = organizationId;
            userAudioVideoSettingsDto.ExchangeUserId = o365UserId;

            CanAccessO365Organization(organizationId);
            CanAccessO365Skype(organizationId);

            _skypeUserTransaction.UpdateSkypeUserAudioVideoSettings(userAudioVideoSettingsDto);
           
            return Request.CreateResponse(HttpStatusCode.OK);
        }


        [HttpPut]
        [Route("{organizationId:int:min(1)}/users/{o365UserId:int:min(1)}/voice-policy")]
        [ValidateModel]
        [Audit("O365Organizations", "AssignVoicePolicyToUser", "organizationId", "")]
        public HttpResponseMessage AssignVoicePolicyToUser(int organizationId, int o365UserId, SkypeOnlineUserPolicyDto userPolicyDto)
        {
            // This is the pattern for every policy assignment below: route ids go into the DTO,
            // both access checks run, then the assignment. The response comes from
            // GetOffice365SkypeUserPolicies called with that same DTO.
            userPolicyDto.OrganizationId = organizationId;
            userPolicyDto.ExchangeUserId = o365UserId;

            CanAccessO365Organization(organizationId);
            CanAccessO365Skype(organizationId);

            // Only the voice policy is assigned here. The response then lists the user policies
            // produced by the organization transaction.
            _skypeUserTransaction.AssignVoicePolicyToUser(userPolicyDto);

            var skypeOrgDto = _skypeOrganizationTransaction.GetOffice365SkypeUserPolicies(organizationId, userPolicyDto);

            return Request.CreateResponse(HttpStatusCode.OK, skypeOrgDto);
        }

        [HttpPut]
        [Route("{organizationId:int:min(1)}/users/{o365UserId:int:min(1)}/dialplan-policy")]
        [ValidateModel]
        [Audit("O365Organizations", "AssignDialPlanPolicyToUser", "organizationId", "")]
        public HttpResponseMessage AssignDialPlanPolicyToUser(int organizationId, int o365UserId, SkypeOnlineUserPolicyDto userPolicyDto)
        {
            userPolicyDto.OrganizationId = organizationId;
            userPolicyDto.ExchangeUserId = o365UserId;

            CanAccessO365Organization(organizationId);
            CanAccessO365Skype(organizationId);

            // This assigns the dial-plan policy using the DTO prepared from the route ids, then
            // returns the user policies through the same organization-level query as the other
            // assignments.
            _skypeUserTransaction.AssignDialPlanPolicyToUser(userPolicyDto);

            var skypeOrgDto = _skypeOrganizationTransaction.GetOffice365SkypeUserPolicies(organizationId, userPolicyDto);

            return Request.CreateResponse(HttpStatusCode.OK, skypeOrgDto);
        }

        [HttpPut]
        [Route("{organizationId:int:min(1)}/users/{o365UserId:int:min(1)}/conferencing-policy")]
        [ValidateModel]
        [Audit("O365Organizations", "AssignConferencingPolicyToUser", "", "")]
        public HttpResponseMessage AssignConferencingPolicyToUser(int organizationId, int o365UserId, SkypeOnlineUserPolicyDto userPolicyDto)
        {
            userPolicyDto.OrganizationId = organizationId;
            userPolicyDto.ExchangeUserId = o365UserId;

            CanAccessO365Organization(organizationId);
            CanAccessO365Skype(organizationId);

            // This assigns the conferencing policy. The surrounding steps, the access checks
            // before it and the policy query after it, are identical to the voice-policy endpoint.
            _skypeUserTransaction.AssignConferencingPolicyToUser(userPolicyDto);

          
            var skypeOrgDto = _skypeOrganizationTransaction.GetOffice365SkypeUserPolicies(organizationId, userPolicyDto);

            return Request.CreateResponse(HttpStatusCode.OK, skypeOrgDto);
        }

        [HttpPut]
        [Route("{organizationId:int:min(1)}/users/{o365UserId:int:min(1)}/external-access-policy")]
        [ValidateModel]
        [Audit("O365Organizations", "AssignExternalAccessPolicyToUser", "organizationId", "")]
        public HttpResponseMessage AssignExternalAccessPolicyToUser(int organizationId, int o365UserId, SkypeOnlineUserPolicyDto userPolicyDto)
        {
            userPolicyDto.OrganizationId = organizationId;
            userPolicyDto.ExchangeUserId = o365UserId;

            CanAccessO365Organization(organizationId);
            CanAccessO365Skype(organizationId);

            // This assigns the external-access policy for the user named in the route and answers
            // with the refreshed policy query.
            _skypeUserTransaction.AssignExternalAccessPolicyToUser(userPolicyDto);

            var skypeOrgDto = _skypeOrganizationTransaction.GetOffice365SkypeUserPolicies(organizationId, userPolicyDto);

            return Request.CreateResponse(HttpStatusCode.OK, skypeOrgDto);
        }

        [HttpPut]
        [Route("{organizationId:int:min(1)}/users/{o365UserId:int:min(1)}/archiving-policy")]
        [ValidateModel]
        [Audit("O365Organizations", "AssignArchivingPolicyToUser", "organizationId", "")]
        public HttpResponseMessage AssignArchivingPolicyToUser(int organizationId, int o365UserId, SkypeOnlineUserPolicyDto userPolicyDto)
        {
            userPolicyDto.OrganizationId = organizationId;
            userPolicyDto.ExchangeUserId = o365UserId;

            CanAccessO365Organization(organizationId);
            CanAccessO365Skype(organizationId);

            // This assigns the archiving policy. The DTO's OrganizationId and ExchangeUserId were
            // set from the route above.
            _skypeUserTransaction.AssignArchivingPolicyToUser(userPolicyDto);

            var skypeOrgDto = _skypeOrganizationTransaction.GetOffice365SkypeUserPolicies(organizationId, userPolicyDto);

            return Request.CreateResponse(HttpStatusCode.OK, skypeOrgDto);
        }

        [HttpPut]
        [Route("{organizationId:int:min(1)}/users/{o365UserId:int:min(1)}/location-policy")]
        [ValidateModel]
        [Audit("O365Organizations", "AssignLocationPolicyToUser", "organizationId", "")]
        public HttpResponseMessage AssignLocationPolicyToUser(int organizationId, int o365UserId, SkypeOnlineUserPolicyDto userPolicyDto)
        {
            userPolicyDto.OrganizationId = organizationId;
            userPolicyDto.ExchangeUserId = o365UserId;

            CanAccessO365Organization(organizationId);
            CanAccessO365Skype(organizationId);

            // This assigns the location policy and then returns GetOffice365SkypeUserPolicies for
            // the organization.
            _skypeUserTransaction.AssignLocationPolicyToUser(userPolicyDto);


            var skypeOrgDto = _skypeOrganizationTransaction.GetOffice365SkypeUserPolicies(organizationId, userPolicyDto);

            return Request.CreateResponse(HttpStatusCode.OK, skypeOrgDto);
        }

        [HttpPut]
        [Route("{organizationId:int:min(1)}/users/{o365UserId:int:min(1)}/client-policy")]
        [ValidateModel]
        [Audit("O365Organizations", "AssignClientPolicyToUser", "organizationId", "")]
        public HttpResponseMessage AssignClientPolicyToUser(int organizationId, int o365UserId, SkypeOnlineUserPolicyDto userPolicyDto)
        {
            userPolicyDto.OrganizationId = organizationId;
            userPolicyDto.ExchangeUserId = o365UserId;

            CanAccessO365Organization(organizationId);
            CanAccessO365Skype(organizationId);

            // This assigns the client policy, in the same order of steps as the other policy
            // endpoints.
            _skypeUserTransaction.AssignClientPolicyToUser(userPolicyDto);

            var skypeOrgDto = _skypeOrganizationTransaction.GetOffice365SkypeUserPolicies(organizationId, userPolicyDto);

            return Request.CreateResponse(HttpStatusCode.OK, skypeOrgDto);
        }

        [HttpPut]
        [Route("{organizationId:int:min(1)}/users/{o365UserId:int:min(1)}/mobility-policy")]
        [ValidateModel]
        [Audit("O365Organizations", "AssignMobilityPolicyToUser", "organizationId", "")]
        public HttpResponseMessage AssignMobilityPolicyToUser(int organizationId, int o365UserId, SkypeOnlineUserPolicyDto userPolicyDto)
        {
            userPolicyDto.OrganizationId = organizationId;
            userPolicyDto.ExchangeUserId = o365UserId;

            CanAccessO365Organization(organizationId);
            CanAccessO365Skype(organizationId);

            // This assigns the mobility policy, the last of the per-user policy endpoints. It also
            // replies with the organization's user-policy query.
            _skypeUserTransaction.AssignMobilityPolicyToUser(userPolicyDto);

            var skypeOrgDto = _skypeOrganizationTransaction.GetOffice365SkypeUserPolicies(organizationId, userPolicyDto);

            return Request.CreateResponse(HttpStatusCode.OK, skypeOrgDto);
        }


        /// <summary>
        /// Get All Subscriptions For An Organization
        /// </summary>
        /// <param name="organizationId"></param>
        /// <param name="subSearchDto"></param>
        /// <returns></returns>
        [HttpGet]
        [ValidateModel]
        [Route("{organizationId:int:min(0)}/subscriptions")]
        public HttpResponseMessage GetAllSubscriptions(int organizationId, [FromUri]SubscriptionSearchDto subSearchDto)
        {
            CanAccessO365Organization(organizationId);

            var subDet = _subscriptionsTransaction.GetO365SubscriptionsForOrganization(organizationId, subSearchDto);

            // A null list from the transaction leads to ThrowEntityNotFoundException with the
            // organization id and the search criteria. An empty list is not null, so it passes
            // through and returns 200 with an empty array.
            if (subDet == null)
                ThrowEntityNotFoundException(typeof(O365Subscription), new { organizationId, subSearchDto });

            // Each subscription DTO is updated in place with offer names and active flags from the
            // stored customer offers. GetO365Offers is called again for every subscription inside
            // this loop.
            subDet.ForEach(delegate(SubscriptionDto sub)
            {
                var orderDetails = _customerSettingTransaction.GetO365Offers();

                Office365CustomerOfferModificationDto retDto;

                // The lookup has two passes. First it looks for an offer matching both ProductId
                // and SkuId == OfferId; failing that, it takes the first offer whose SkuId alone
                // matches. For example, a subscription with product P and offer S takes the offer
                // for P and S if one exists, otherwise the first S offer of any product. Entries
                // with a null SubscriptionDto are skipped in both passes.
                retDto=  orderDetails.FirstOrDefault(
                    x => x.SubscriptionDto != null  && x.SubscriptionDto.ProductId == sub.ProductId && x.SubscriptionDto.SkuId == sub.OfferId);

                if (retDto != null)
                {
                    sub.OfferName = retDto.SubscriptionDto.OfferName;
                    sub.OfferActive = retDto.SubscriptionDto.OfferActive;
                }
                else
                {
                    retDto = orderDetails.FirstOrDefault(
                        x => x.SubscriptionDto != null && x.SubscriptionDto.SkuId == sub.OfferId);

                    if (retDto != null)
                    {
                        sub.OfferName = retDto.SubscriptionDto.OfferName;
                        sub.OfferActive = retDto.SubscriptionDto.OfferActive;
                    }
                }

                // The add-on lookup runs only when AddOnOfferId has a value, and it matches on
                // SkuId alone. If no offer matches, the add-on name and active flag stay as the
                // transaction returned them.
                if (sub.AddOnOfferId.HasValue)
                {
                    retDto = orderDetails.FirstOrDefault(
                        x => x.SubscriptionDto != null && x.SubscriptionDto.SkuId == sub.AddOnOfferId);

                    if (retDto != null)
                    {
                        sub.AddOnOfferName = retDto.SubscriptionDto.OfferName;
                        sub.AddOnOfferActive = retDto.SubscriptionDto.OfferActive;
                    }
                }
            });

             return Request.CreateResponse(HttpStatusCode.OK, subDet);
        }

        [HttpPost]
        [ValidateModel]
        [Route("{organizationId:int:min(0)}/subscriptions")]
        [Audit("O365Organizations", "AddO365Subscription", "", "")]
        public HttpResponseMessage AddO365Subscription(int organizationId, SubscriptionListDto input)
        {
            // The route id is stored in the DTO before the access check, so the subscription is
            // added or updated for the organization in the URL.
            input.OrganizationId = organizationId;

            CanAccessO365Organization(organizationId);

            // AddUpdateSubscription is called with false as its second argument. A returned status
            // of 304 becomes a 304 Not Modified response with the body { status = 304 }. Any other
            // status becomes a plain 200 without a body.
            var status =  _subscriptionsTransaction.AddUpdateSubscription(input, false);

            if (status == 304)
                return Request.CreateResponse(HttpStatusCode.NotModified, new {status = status});

            return Request.CreateResponse(HttpStatusCode.OK);
        }

        [HttpPut]
        [Route("subscriptions/{subscriptionId:int:min(1)}")]
        [Audit("O365Organizations", "UpdateO365Subscription", "input.O365SubscriptionId", "")]
        public HttpResponseMessage UpdateO365Subscription(int subscriptionId,SubscriptionDto input)
        {
            // ValidateAndGetOrganizationBySubscription resolves the organization that owns the
            // subscription. That lets the access check below run even though the route carries
            // only a subscription id.
            var organizationId = ValidateAndGetOrganizationBySubscription(subscriptionId);

            CanAccessO365Organization(organizationId);

            // Both ids are forced from the route and the resolved owner, so a body naming another
            // organization or subscription cannot redirect the update.
            input.OrganizationId = organizationId;
            input.SubscriptionId = subscriptionId;

            _subscriptionsTransaction.UpdateSubscriptionDetails(input);

            // After the update, AddUpdateSpecialO365Email receives the same input, with the route
            // ids already set. The subscription is then read again so the response reflects the
            // stored record.
            AddUpdateSpecialO365Email(input);

            SubscriptionDto subDet = _subscriptionsTransaction.GetSubscriptionByOrganizationIdAndSubscriptionId(organizationId,
                subscriptionId);

            return Request.CreateResponse(HttpStatusCode.OK, subDet);

        }

        [HttpGet]
        [Route("subscriptions/{subscriptionId:int:min(0)}")]
        [ValidateModel]
        public HttpResponseMessage GetO365SubscriptionDetails(int subscriptionId)
        {
            // This resolves the owning organization, then applies the organization access check
            // before anything is read.
            int organizationId = ValidateAndGetOrganizationBySubscription(subscriptionId);

            CanAccessO365Organization(organizationId);

            var subDet = _subscriptionsTransaction.GetSubscriptionByOrganizationIdAndSubscriptionId(organizationId, subscriptionId);


            var orderDetails = _customerSettingTransaction.GetO365Offers();

           // Enrichment runs only when at least one offer is stored, the subscription was found,
           // and it has an OfferId. Otherwise subDet is returned exactly as read, which may be
           // null.
           if(orderDetails.Count > 0 && subDet !=null && subDet.OfferId !=null)
           {
               Office365CustomerOfferModificationDto retDto;

               // This is the same two-pass match as in GetAllSubscriptions: product plus SKU
               // first, then SKU alone, followed by the add-on lookup on AddOnOfferId.
               retDto = orderDetails.FirstOrDefault(
                    x => x.SubscriptionDto != null  && x.SubscriptionDto.ProductId == subDet.ProductId && x.SubscriptionDto.SkuId == subDet.OfferId);

               if (retDto != null)
               {
                   subDet.OfferName = retDto.SubscriptionDto.OfferName;
                   subDet.OfferActive = retDto.SubscriptionDto.OfferActive;
               }
               else
               {
                   retDto = orderDetails.FirstOrDefault(
                        x => x.SubscriptionDto != null && x.SubscriptionDto.SkuId == subDet.OfferId);

                   if (retDto != null)
                   {
                       subDet.OfferName = retDto.SubscriptionDto.OfferName;
                       subDet.OfferActive = retDto.SubscriptionDto.OfferActive;
                   }
               }

               if (subDet.AddOnOfferId.HasValue)
               {
                   retDto = orderDetails.FirstOrDefault(
                       x => x.SubscriptionDto != null && x.SubscriptionDto.SkuId == subDet.AddOnOfferId);

                   if (retDto != null)
                   {
                       subDet.AddOnOfferName = retDto.SubscriptionDto.OfferName;
                       subDet.AddOnOfferActive = retDto.SubscriptionDto.OfferActive;
                   }
               }
           }

            return Request.CreateResponse(HttpStatusCode.OK, subDet);
        }

        [HttpPut]
        [Route("subscriptions/{subscriptionId:int:min(1)}/resume")]
        [Audit("O365Organizations", "ResumeO365SubscriptionActivationStatus", "input.O365SubscriptionId", "")]
        [ValidateModel]
        public HttpResponseMessage ResumeO365SubscriptionActivationStatus(int subscriptionId)
        {
            int organizationId = ValidateAndGetOrganizationBySubscription(subscriptionId);

            CanAccessO365Organization(organizationId);

            // True resumes the subscription; the suspend endpoint below calls the same method with
            // false. Both run only after the owning organization passes the access check.
            _subscriptionsTransaction.UpdateSubscriptionActivationStatus(subscriptionId, true);

            return Request.CreateResponse(HttpStatusCode.OK);
        }

        [HttpPut]
        [Route("subscriptions/{subscriptionId:int:min(1)}/suspend")]
        [Audit("O365Organizations", "SuspendO365SubscriptionActivationStatus", "input.O365SubscriptionId", "")]
        [ValidateModel]
        public HttpResponseMessage SuspendO365SubscriptionActivationStatus(int subscriptionId)
        {
            int organizationId = ValidateAndGetOrganizationBySubscription(subscriptionId);

            CanAccessO365Organization(organizationId);

            _subscriptionsTransaction.UpdateSubscriptionActivationStatus(subscriptionId,false);

            return Request.CreateResponse(HttpStatusCode.OK);
        }


        [HttpGet]
        [Route("subscriptions/{subscriptionId:int:min(1)}/addons")]
        public HttpResponseMessage GetSubscribedAddOns(int subscriptionId)
        {
            int organizationId = ValidateAndGetOrganizationBySubscription(subscriptionId);

            CanAccessO365Organization(organizationId);

            // This returns the add-on orders already placed against this subscription.
            // GetAllAddOns below lists the add-ons that are available instead.
            var addOnOrders = _subscriptionsTransaction.GetSubscribedAddOnsOrder(subscriptionId);

            return Request.CreateResponse(HttpStatusCode.OK, addOnOrders);
        }

        [HttpGet]
        [Route("subscriptions/{subscriptionId:int:min(1)}/addons/all")]
        public HttpResponseMessage GetAllAddOns(int subscriptionId)
        {
            int organizationId = ValidateAndGetOrganizationBySubscription(subscriptionId);

            CanAccessO365Organization(organizationId);

            // The subscription is read here only for its AddOnOfferId, which marks the current
            // add-on in the list built below.
            var subDet = _subscriptionsTransaction.GetSubscriptionByOrganizationIdAndSubscriptionId(organizationId, subscriptionId);

            // A null AddOnOfferId becomes 0, and the later check skips 0, so no offer is marked
            // current. With AddOnOfferId 42, only the offer whose OfferId is 42 gets CurrentOffer
            // = true.
            int addOnOfferId = subDet.AddOnOfferId ?? 0;
            
            // ToList materialises the offers so the List<T>.ForEach below can be used over them.
            var customerOffers = _o365ServicesTransaction.GetOffice365Offers().ToList();

            var addOnList = new List<AddOnsDto>();

            var addOnDto = new AddOnsDto();

            customerOffers.ForEach(delegate (CustomerOfferDto customerOffer)
            {
                // An entry is produced only for add-on offers whose Products and Offers are both
                // non-null. Other offer types are passed over, so the result may be an empty list.
                if (customerOffer.Products != null && customerOffer.Offers != null && customerOffer.OffersType == OfferType.AddOn)
                {

                    addOnDto = new AddOnsDto();
                    addOnDto.AddOnOffers = new List<AddOnOffersDto>();
                    addOnDto.AddOnProduct = new ProductDto();

                    addOnDto.AddOnProduct.ProductId = customerOffer.Products.ProductId;
                    addOnDto.AddOnProduct.ProductKey = customerOffer.Products.ProductKey;
                    addOnDto.AddOnProduct.ProductName = customerOffer.Products.ProductName;

                    // The subscription query is filtered on "pi.deleted" = false. It runs once for
                    // each add-on customer offer, not once per request.
                    var params1 = new List<Param> {new Param {Name = "pi.deleted", Value = false}};

                    //Get all the offerIds from the subscription table
                    var excludeOfferIds = _subscriptionsTransaction.GetSubscriptionsDetails(params1, null);

                    var addOnOffersDtos = new List<AddOnOffersDto>();

                    AddOnOffersDto addOnOffersDto;

                    customerOffer.Offers.ForEach(delegate(CustomerOfferDetailDto offer)
                    {
                        addOnOffersDto = new AddOnOffersDto();

                        // Exist is true when any subscription returned by that query carries the
                        // offer's id. For example, offer 42 is marked Exist if some subscription
                        // row has OfferId 42.
                        if (excludeOfferIds.FirstOrDefault(x => x.OfferId == offer.OfferId) != null)
                            addOnOffersDto.Exist = true;
                        else
                            addOnOffersDto.Exist = false;

                        // CurrentOffer is only ever set to true here. A non-matching offer keeps
                        // the DTO's initial value.
                        if (addOnOfferId != 0 && addOnOfferId == offer.OfferId)
                            addOnOffersDto.CurrentOffer = true;

                        addOnOffersDto.OfferId = offer.OfferId;
                        addOnOffersDto.OfferName = offer.Name;
                        addOnOffersDto.SkuId = offer.SkuId;
                        addOnOffersDto.Name = offer.Name;
                        addOnOffersDto.InTrial = offer.InTrial;
                        addOnOffersDto.IsFree = offer.IsFree;
                        addOnOffersDto.AvailableSubscriptions = offer.AvailableSubscriptions;
                        // OfferType is stored as the int value of OfferType.AddOn on every entry.
                        // Only add-on customer offers reach this point.
                        addOnOffersDto.OfferType = (int)OfferType.AddOn;

                        // IsRecommended, the setup fee and all pricing fields are copied only when
                        // Prices is non-null. An offer with null Prices keeps just its id, name,
                        // SKU, trial, free and availability fields.
                        if (offer.Prices != null)
                        {
                            addOnOffersDto.IsRecommended = offer.IsRecommended;

                            if (offer.SetupFee != null)
                                addOnOffersDto.SetupFee = offer.SetupFee.Price;

                            // CommitmentInterval is first taken from the offer's BillingFrequency
                            // period. It is then overwritten by the first price's
                            // CommitmentInterval period when that price has one.
                            if (offer.BillingFrequency != null)
                                addOnOffersDto.CommitmentInterval = offer.BillingFrequency.Period;

                            foreach (var price in offer.Prices)
                            {
                                addOnOffersDto.Price = price.Amount;
                                addOnOffersDto.DisplayPrice = price.DisplayPrice;
                                addOnOffersDto.CurrencySymbol = price.CurrencySymbol;
                                addOnOffersDto.CurrencyCode = price.CurrencyCode;

                                if (price.CommitmentInterval != null)
                                {
                                    // The unit is set to months whenever the price has a
                                    // commitment interval, whatever its period value. The
                                    // billing-frequency unit below is set the same way.
                                    addOnOffersDto.CommitmentInterval = price.CommitmentInterval.Period;
                                    addOnOffersDto.CommitmentUnit = (int)TypeBillingUnit.Month;
                                }

                                if (price.BillingFrequency != null)
                                {
                                    addOnOffersDto.BillingFrequencyPeriod = price.BillingFrequency.Period;
                                    addOnOffersDto.BillingFrequencyUnit = (int)TypeBillingUnit.Month;
                                }
                                // The break ends the loop after its first pass, so only the first
                                // price is used. With prices 5.00 and 7.00, Price becomes 5.00.
                                break;
                            }
                        }

                        addOnOffersDtos.Add(addOnOffersDto);

                    });

                    addOnDto.AddOnOffers = addOnOffersDtos;

                    addOnList.Add(addOnDto);

                }
                // This return leaves only the delegate for the current customer offer; ForEach
                // continues with the next one.
                return;
            });

            return Request.CreateResponse(HttpStatusCode.OK, addOnList);
        }

        [HttpPost]
        [Route("subscriptions/{subscriptionId:int:min(1)}/addons/purchase")]
        [Audit("O365Organizations", "PurchaseAddOns", "", "")]
        [ValidateModel]
        public HttpResponseMessage PurchaseAddOns(int subscriptionId, Office365AddOnOfferOrdersDto input)
        {
            // The route subscription id is stored in the order DTO before the organization lookup
            // and access check, so the orders are recorded against the subscription in the URL.
            input.SubscriptionId = subscriptionId;
            var organizationId = ValidateAndGetOrganizationBySubscription(subscriptionId);
            CanAccessO365Organization(organizationId);

            _subscriptionsTransaction.AddUpdateCustomerOfferOrders(input);

            return Request.CreateResponse(HttpStatusCode.OK);


        }

        [HttpGet]
        [Route("subscriptions/{subscriptionId:int:min(1)}/upgrade")]
        public HttpResponseMessage GetSubscriptionAvailableUpgrades(int subscriptionId)
        {
            var organizationId = ValidateAndGetOrganizationBySubscription(subscriptionId);

            CanAccessO365Organization(organizationId);

            var subDet = _subscriptionsTransaction.GetSubscriptionByOrganizationIdAndSubscriptionId(organizationId, subscriptionId);

            var custOffs = _customerSettingTransaction.GetO365Offers();

            var upgOffer = new List<Office365CustomerOfferModificationDto>();

            // Upgrade options are gathered from every stored customer offer whose SkuId equals the
            // subscription's OfferId. If two stored offers share that SKU, the upgrade lists of
            // both are included.
            custOffs.ForEach(delegate (Office365CustomerOfferModificationDto offs)
            {
                // Offers without a SubscriptionDto or without UpgradeOffers are skipped before the
                // SKU comparison.
                if (offs.SubscriptionDto != null && offs.SubscriptionDto.UpgradeOffers != null &&
                    offs.SubscriptionDto.SkuId == subDet.OfferId)
                {
                    offs.SubscriptionDto.UpgradeOffers.ForEach(delegate (Office365SubscriptionUpgradeOfferDto upgEles)
                    {
                        // Each upgrade option is wrapped in a new modification DTO that carries
                        // the parent offer's MicrosoftCustomerAgreementId and OrderId. The client
                        // can thus see which agreement and order it belongs to.
                        upgOffer.Add( new Office365CustomerOfferModificationDto
                        {
                           SubscriptionDto = upgEles,
                           MicrosoftCustomerAgreementId = offs.MicrosoftCustomerAgreementId,
                           OrderId = offs.OrderId

                        });
                    });
                }
            });

            return Request.CreateResponse(HttpStatusCode.OK, upgOffer);
        }

        [HttpPut]
        [ValidateModel]
        [Route("subscriptions/{subscriptionId:int:min(1)}/upgrade")]
        public HttpResponseMessage UpgradeSubscription(int subscriptionId, Office365SubscriptionUpgradesOpsDto inputDto)
        {
            var organizationId = ValidateAndGetOrganizationBySubscription(subscriptionId);

            CanAccessO365Organization(organizationId);

            inputDto.SubscriptionId = subscriptionId;

            // UpgradeType is set here after binding, so whatever type the body sent is replaced
            // with O365Upgrade before the transaction runs.
            inputDto.UpgradeType = Office365SubscriptionUpgradeType.O365Upgrade;

            _subscriptionsTransaction.UpgradeSubscription(inputDto);

            return Request.CreateResponse(HttpStatusCode.OK);

        }

        #region ExchangeOnlineArchivingForExchangeServer

        [HttpGet]
        [Route("organizations/{organizationId:int:min(1)}/public-folder-mailboxes")]
        public HttpResponseMessage GetAllExgPfMailBoxes(int organizationId)
        {
            CanAccessO365Organization(organizationId);

            // The list comes from GetAllExchangeOnlineArchivingMailBoxes for the organization,
            // after the organization access check.
            var exgpfmbs = _o365SharepointSiteTransaction.GetAllExchangeOnlineArchivingMailBoxes(organizationId);

            return Request.CreateResponse(HttpStatusCode.OK, exgpfmbs);
        }

        #endregion


        [HttpGet]
        [Route("organizations/{organizationId:int:min(0)}/activesync-policies", Name = "GetO365OrganizationActiveSyncPolicies")]
        public HttpResponseMessage GetO365OrganizationActiveSyncPolicies(int organizationId)
        {
            ValidateHelper.ThrowNotImplementedException();
            
            CanAccessO365Organization(organizationId);

            if (AccessMode == AccessMode.User)
                ApiUserId = OwnerId;

            var organization = _organizationTransaction.GetOrganizationById(organizationId);

            var isViaEntConfig = _serversTransaction.GetO365EnterpriseConfigAccessibleForApiUser(organization.Identity,
                organization.OrganizationCode, GetOrganizationIntegrationUrlRequiredFor.O365PowerShell,
                ServerRoleType.O365);
            var psExec = _o365SharepointSiteTransaction.GetSpecificActiveSyncPolicies(isViaEntConfig.InstanceUrl,
               organization.MicrosoftOnlineServicesId
                , ApiUserId, organization.OrganizationId);

            return Request.CreateResponse(HttpStatusCode.OK, psExec);
        }


        #region O365User methods

        #endregion

        #region O365Office365Offers methods
        [HttpGet]
        [ValidateModel]
        [Route("offers")]
        public HttpResponseMessage GetOffice365Offers()
        {
            // No organization access check runs here. The offers are returned as the services
            // transaction provides them.
            var offers = _o365ServicesTransaction.GetOffice365Offers();

            return Request.CreateResponse(HttpStatusCode.OK, offers);
        }

        [HttpPost]
        [ValidateModel]
        [Route("offers")]
        [Audit("O365Organizations", "AddUpdateOffice365Offers", "", "input.Region")]
        public HttpResponseMessage AddUpdateOffice365Offers(Office365OffersDto input)
        {
            // The posted offers are stored through AddUpdateO365Offers exactly as received.
            // UpdateOffersBillingCycle below saves through the same method.
            _customerSettingTransaction.AddUpdateO365Offers(input);

            return Request.CreateResponse(HttpStatusCode.OK);
        }

        [HttpPut]
        [Audit("O365Organizations", "SetCustomerAgreement", "", "")]
        [Route("organizations/{organizationId:int:min(1)}/customer-agreement")]
        [ValidateModel]
        public HttpResponseMessage SetCustomerAgreement(int organizationId, CustomerAgreementDto input)
        {
            CanAccessO365Organization(organizationId);

            // The agreement is stored for the route organization only after the access check
            // passes.
            _organizationTransaction.AddUpdateCustomerAgreement(organizationId, input);

            return Request.CreateResponse(HttpStatusCode.OK);
        }


        [HttpGet]
        [Route("organizations/{organizationId:int:min(1)}/customer-agreement")]
        public HttpResponseMessage GetCustomerAgreement(int organizationId)
        {
            CanAccessO365Organization(organizationId);

            // The stored customer agreement for the organization is returned after the same access
            // check as the setter.
            var cust = _organizationTransaction.GetCustomerAgreementByOrganizationId(organizationId);

            return Request.CreateResponse(HttpStatusCode.OK, cust);
        }


        [HttpPut]
        [Audit("O365Organizations", "UpdateOffersBillingCycle", "", "")]
        [ValidateModel]
        [Route("offers/update-billing-cycle")]
        public HttpResponseMessage UpdateOffersBillingCycle()
        {
            // The offer set is rebuilt under the "o365" area with each offer detail's
            // IsMonthlyBilling recalculated, then the whole set is saved in one
            // AddUpdateO365Offers call.
            var offers = _o365ServicesTransaction.GetOffice365Offers();

            var offersDto = new Office365OffersDto
            {
                OfferArea = "o365"
            };

            var customerOfferDtos = new List<CustomerOfferDto>();

            // When no offers are returned, the action answers 200 and saves nothing.
            if (offers.Count <= 0)
                return Request.CreateResponse(HttpStatusCode.OK);

                
            foreach (var offer in offers)
            {
                var customerOffer = new CustomerOfferDto();
                // Each rebuilt offer gets a new empty ProductDto and the source region. The source
                // offer's product details are not copied into it.
                customerOffer.Products = new ProductDto();
                // The source Offers list is reused as a reference, so the flags set below land on
                // the detail objects of the fetched offers. A null list is replaced with an empty
                // one so the ForEach has a list to run over.
                customerOffer.Offers = offer.Offers ?? new List<CustomerOfferDetailDto>();

                customerOffer.Region = offer.Region;
                customerOffer.Offers.ForEach(delegate (CustomerOfferDetailDto offerDetail)
                {
                    //Get each of the entries in the offer
                    var offerDetails = _customerSettingTransaction.GetO365CustomerOfferDetails(null,
                        offer.Region, offerDetail.OfferId);

                    // Only the first stored detail record for this region and offer id is used.
                    // When none exists, IsMonthlyBilling keeps the value it arrived with.
                    var offerRecord = offerDetails.FirstOrDefault();

                    if (offerRecord != null)
                    {
                        DateTime nextBillingDate;
                        // For monthly billing the cutoff is NextBillingDate minus one day plus ten
                        // minutes. Example: billing due in 48 hours gives a cutoff about 24 hours
                        // 10 minutes ahead, so the flag is true. Billing due in 12 hours gives a
                        // cutoff about 11 hours 50 minutes ago, so the flag is false.
                        if (offerRecord.BillingFrequencyPeriod == (int)TypeBillingPeriod.Month)
                        {
                            //for 1 day prior to next billing date , with 10mins extra
                            nextBillingDate = offerRecord.NextBillingDate.AddDays(-1).AddMinutes(10);

                            if (nextBillingDate >= DateTime.Now)
                                offerDetail.IsMonthlyBilling = true;
                            else
                                offerDetail.IsMonthlyBilling = false;
                        }
                        else
                        {
                            if (offerRecord.BillingFrequencyPeriod == (int)TypeBillingPeriod.Year)
                            {
                                // For yearly billing the cutoff is NextBillingDate minus 30 days
                                // plus ten minutes, and the result is reversed. Billing due in 60
                                // days leaves the cutoff in the future, so IsMonthlyBilling is
                                // false. Billing due in 10 days puts it in the past, so
                                // IsMonthlyBilling is true.
                                nextBillingDate = offerRecord.NextBillingDate.AddDays(-30).AddMinutes(10);

                                if (nextBillingDate >= DateTime.Now)
                                    offerDetail.IsMonthlyBilling = false;
                                else
                                    offerDetail.IsMonthlyBilling = true;
                            }
                            else
                            {
                                // Any billing period other than month or year sets
                                // IsMonthlyBilling to null.
                                offerDetail.IsMonthlyBilling = null;
                            }
                        }
                    }
                });

                customerOfferDtos.Add(customerOffer);

            }

            offersDto.Offers = customerOfferDtos;

            _customerSettingTransaction.AddUpdateO365Offers(offersDto);

            return Request.CreateResponse(HttpStatusCode.OK);
        }


        [HttpDelete]
        [Route("offers/{offerId}")]
        [Audit("O365Organizations", "DeleteOffice365Offers", "offerId", "")]
        public HttpResponseMessage DeleteOffice365Offers(string offerId)
        {
            // The offer id is a string taken directly from the route and passed to the delete
            // without an access check.
            _customerSettingTransaction.DeleteO365Offers(offerId);

            return Request.CreateResponse(HttpStatusCode.OK);
        }

        #endregion


        #region Office 365 Customer
        [HttpGet]
        [ValidateModel]
        [Route("customers")]
        public HttpResponseMessage GetOffice365Customers([FromUri] GetO365CustomerDto customerDto)
        {

            // hasApiUser is captured before any of the ApiUserId changes below, so it reflects the
            // caller's conditional api user id as it was on entry.
            var hasApiUser = ConditionalApiUserId.HasValue;

            // For a standard user, ApiUserId is set to the caller's OwnerId.
            if (AccessMode == AccessMode.StandardUser)
                ApiUserId = OwnerId;

            // In user mode, the owner's organization ids are walked in order. In each one the code
            // looks for an O365 user whose O365UserId equals PanelUserId. At the first
            // organization with no match, ApiUserId becomes ApplicationConstants.RootOwnerId and
            // the loop stops. For example, with organizations 10 and 11 and a match only in 10,
            // ApiUserId becomes RootOwnerId at 11. With no organizations, ApiUserId is left
            // unchanged.
            if (AccessMode == AccessMode.User) //exceptions for root users = ApplicationConstants.RootOwnerId
            {
                var orgs =
                    _organizationTransaction.GetAllOrganizations(OwnerId, OwnerId, null).Select(
                        x => x.OrganizationId).ToList();

                foreach (var org in orgs)
                {
                    var user =
                        _o365UserTransaction.GetO365UsersWithRolesAndLicenses(org, OwnerId).FirstOrDefault(
                            x => x.O365UserId == PanelUserId);
                    if (user != null) continue;
                    ApiUserId = ApplicationConstants.RootOwnerId;
                    break;
                }
            }

           

            // The customer search receives hasApiUser together with the company name, paging,
            // free-text search, authorized user, admin name and admin licence values from the
            // query DTO.
            var custs = _customerSettingTransaction.GetO365Customer(hasApiUser, customerDto.CompanyName, customerDto.CurrentPage,
                customerDto.PageSize, customerDto.Search, customerDto.AuthorizedUser, customerDto.AdminName,
                customerDto.AdminLicence);

            return Request.CreateResponse(HttpStatusCode.OK, custs);
        }
        [HttpPut]
        [ValidateModel]
        [Route("customers")]
        [Audit("O365Organizations", "ImportOffice365Customer", "", "input.CompanyName")]
        public HttpResponseMessage ImportOffice365Customer(O365CustomerDto customerDto)
        {

            var hasApiUser = false;

            if (ConditionalApiUserId.HasValue)
                hasApiUser = true;

            if (AccessMode == AccessMode.StandardUser)
                ApiUserId = OwnerId;

            // This repeats the ApiUserId resolution of GetOffice365Customers: standard users get
            // their OwnerId, and user mode falls back to RootOwnerId at the first organization
            // where the panel user is not found.
            if (AccessMode == AccessMode.User) //exceptions for root users = ApplicationConstants.RootOwnerId
            {
                var orgs =
                    _organizationTransaction.GetAllOrganizations(OwnerId, OwnerId, null).Select(
                        x => x.OrganizationId).ToList();

                foreach (var org in orgs)
                {
                    var user =
                        _o365UserTransaction.GetO365UsersWithRolesAndLicenses(org, OwnerId).FirstOrDefault(
                            x => x.O365UserId == PanelUserId);
                    if (user != null) continue;
                    ApiUserId = ApplicationConstants.RootOwnerId;
                    break;
                }
            }

            // The import receives the customer DTO and the caller's OwnerId through the named
            // ownerId argument.
            _customerSettingTransaction.ImportO365Customer(customerDto, ownerId: OwnerId);

            return Request.CreateResponse(HttpStatusCode.OK);
        }
        #endregion

        /// <summary>
        /// Get Office 365 SharePoint WebTemplate
        /// </summary>
        /// <param name="webTemplateDto"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("organizations/{organizationId:int:min(1)}/sharepoint-web-templates")]
        [ValidateModel]
        public HttpResponseMessage GetOffice365WebTemplates([FromUri] O365SharePointGetWebTemplateDto webTemplateDto)
        {
            // The organization id is taken from the bound DTO, and that value is the one checked
            // for access and passed to the template lookup.
            var organizationId = webTemplateDto.OrganizationId;

            CanAccessO365Organization(organizationId);

            // The transaction receives both the organization id and the full DTO, so any further
            // template filters in the DTO are applied there.
            var webTemplateDtos = _o365SharepointSiteTransaction.GetMicrosoftO365SharePointWebTemplate(organizationId, webTemplateDto);

            return Request.CreateResponse(HttpStatusCode.OK, webTemplateDtos);
        }

        #region "Office 365 Customer Notification Settings"

        [HttpGet]
        [Route("o365-noti-settings")]

        public HttpResponseMessage GetO365NotiSettings(bool metadata = true)
        {
            // The transaction is asked about the O365 customer notification settings using two
            // editable-setting keys, AlertLicenseDefaultDuration and O365Notifications. Its result
            // is returned as the response body.
            var isMicrosoftO365CustomerNotificationSettings =
                _o365SharepointSiteTransaction.IsMicrosoftO365CustomerNotificationSettings(O365EditableSettings.AlertLicenseDefaultDuration,
                O365EditableSettings.O365Notifications);

            return Request.CreateResponse(HttpStatusCode.OK, isMicrosoftO365CustomerNotificationSettings);
        }

        [HttpPut]
        [Route("o365-noti-settings")]
        [Audit("O365Organizations", "SaveO365NotiSettings","","")]
        public HttpResponseMessage SaveO365NotiSettings(ConfigurationItemsInputDto settings)
        {
            // Each submitted value is wrapped in a new ConfigurationItemInputDto, and ToList
            // materialises the items before they are saved.
            var items =  settings.Values.Select(i => new ConfigurationItemInputDto(i)).ToList();

            // The items are saved under O365EditableSettings.O365Notifications, the same key used
            // by GetO365NotiSettings.
            _o365SharepointSiteTransaction.SaveMicrosoftO365OrCloudServicesCustomerNotificationSettings(items,
                O365EditableSettings.O365Notifications);

            return Request.CreateResponse(HttpStatusCode.OK);
        }

        #endregion

        #region "Office 365 Relationship URL"

        [HttpGet]
        [Route("reseller-relationship-url")]

        public HttpResponseMessage GetO365RelationshipUrl(int serverRoleId = 0)
        {
            // When the query string omits serverRoleId, it defaults to 0, and that value is used
            // for the server-role lookup.
            var serverRole = _serversTransaction.GetServerRoleById(serverRoleId);

            // The script URL is built from the role's own ServerId and ServerRoleId, so the URL
            // belongs to the server that hosts the role just loaded.
            var instanceUrl = this._serversTransaction.GetMicrosoftOfficeScriptExeUrl(serverRole.ServerId, serverRole.ServerRoleId);

           

            // The azure transaction turns that instance URL into the reseller relationship URL,
            // which is returned as the response body.
            var resellerRelationshipUrl = _azureTransaction.GetMicrosoftO365ResellerRelationshipUrl(instanceUrl);

            return Request.CreateResponse(HttpStatusCode.OK, resellerRelationshipUrl);
        }

        #endregion

        [HttpPut]
        [ValidateModel]
        [Audit("O365Organizations", "EnableProvisioning", "", "")]
        [Route("organizations/{organizationId:int:min(1)}/enable-provisioning")]
        public HttpResponseMessage EnableProvisioning(int organizationId, OrganizationCredentialsDto input)
        {
            CanAccessO365Organization(organizationId);

            //default the organizationCode to the organizationId
            var organizationCode = organizationId.ToString();

            // The organization code starts out as the id in text form and is replaced only when
            // the body supplies one. Organization 42 without an OrganizationCode is provisioned as
            // "42".
            if (input.OrganizationCode.HasValue())
                organizationCode = input.OrganizationCode;

            // The staging flag comes from a configuration item read through bool.Parse. Only
            // "true" or "false", in any letter case, parse; any other value throws FormatException
            // before provisioning starts.
            var isStaging = bool.Parse(_customerSettingTransaction.GetConfigurationItemByCode(ApplicationConstants.EnvironmentStagingKeyName).Value);

            // Reseller setup runs only when a password is supplied. Without one, the action just
            // returns the organization's current credentials settings.
            if (input.Password.HasValue())
            {
                _organizationTransaction.SetupO365ResellerOrganization(isStaging, organizationId,
                   organizationCode,
                   input.TenantName, input.Email, input.Password,
                   input.AdProperties);
            }

            // Whether or not setup ran, the response is read with
            // OrganizationSearchType.WithOnlyCredentialsSettings.
            var organization = _organizationTransaction.GetOrganizationSettingByOrganizationId(organizationId, OrganizationSearchType.WithOnlyCredentialsSettings);


            return Request.CreateResponse(HttpStatusCode.OK, organization);
        }
    }
}
