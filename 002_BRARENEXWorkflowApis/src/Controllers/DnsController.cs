using System;
using System.Net.Http;
using System.Web.Http;
using AutoMapper;
using Autofac.Integration.WebApi;
using BRARENEX.Common.Logging;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Helpers;
using BRARENEX.Workflow.Apis.Models.Dns;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Controllers {
    /// <summary>
    /// Used to create, read, update, or delete DNS zones and records
    /// </summary>
    [RoutePrefix("dns-zones")]
    [ValidateRights]
    public class DnsController : BaseController {
        private readonly IUserPermissionsTransaction _userPermTransaction;

        private readonly IDnsTransaction _dnsTransaction;

        private readonly IWebsitesTransaction _webSiteTransaction;
        private readonly ICustomerSettingTransaction _customerSettingTransaction;
        private readonly IServersTransaction _serversTransaction;

        /// <summary>
        /// Autofac resolves these dependencies per request. The class-level ValidateRights
        /// attribute applies to every action in this controller in addition to each action's own
        /// attributes.
        /// </summary>
        public DnsController(IDnsTransaction dnsTransaction, IUserPermissionsTransaction userPermTransaction,
            IWebsitesTransaction webSiteTransaction, ICustomerSettingTransaction customerSettingTransaction, IServersTransaction serversTransaction,
            ICResourceTransaction cresTransaction, IProviderTransaction providerTransaction) {
            _dnsTransaction = dnsTransaction;
            _userPermTransaction = userPermTransaction;
            _webSiteTransaction = webSiteTransaction;
            _customerSettingTransaction = customerSettingTransaction;
            _serversTransaction = serversTransaction;
        }

        /// <summary>The zone, or the answer that refuses it: 404 when there is none, 403 when it is another owner's.</summary>
        DnsZoneDto OwnZone(int dnsZoneId, out HttpResponseMessage refusal) {
            var zone = _dnsTransaction.GetDnsZoneDetails(dnsZoneId);
            refusal = zone == null ? SendNotFoundResponse("DNS zone not found") : !IsHost && zone.OwnerId != ApiUserId ? ReplyForbidden() : null;
            return zone;
        }

        /// <summary>
        /// Retrieve a list of DNS zones and DNS records
        /// </summary>
        /// <remarks>
        /// Returns the list of DNS zones and DNS records that match the search criteria ordered by DomainGroup.
        /// If User is Admin, all DNS zones will be returned, if User is Reseller, DNS zones which belongs to its role
        /// and Owner and their customer roles along with their Website Zones will be returned.
        /// 
        /// USER ROLE REQUIRED: Any
        /// </remarks>
        [ValidateModel]
        [HttpGet]
        [Route("")]
        public HttpResponseMessage ListAllDnsZones([FromUri] DnsZoneSearchDto searchDto) {
            // FromUri binds the search fields from the query string rather than the body.
            // ValidateModel then checks the bound DTO.
            searchDto = searchDto ?? new DnsZoneSearchDto();
            if (!IsHost) searchDto.OwnerId = ApiUserId;
            return CreateResponseMessage(_dnsTransaction.ListAllDnsZones(searchDto));
        }

        /// <summary>
        /// Add a new DNS zone
        /// </summary>
        /// <remarks>
        /// USER ROLE REQUIRED: Any
        /// </remarks>
        [Audit(Controller = "DnsZones", Action = "AddDnsZone", Message = "", StringResourceParameters = "input.DnsZoneName")]
        [ValidateModel]
        [HttpPost]
        [Route("")]
        public HttpResponseMessage AddDnsZone(DnsZoneDto input) {
            // The audit entry names the new zone by input.DnsZoneName, because no id exists yet
            // when the request arrives.
            var role = _serversTransaction.GetServerRoleDetails(input.ServerRoleId);
            if (!role.Success) return CreateResponseMessage(role);
            input.ApiUserId = ApiUserId;
            if (!IsHost || input.OwnerId <= 0) input.OwnerId = ApiUserId;
            return CreateResponseMessage(_dnsTransaction.AddDnsZone(input, role, null, null, null, false, !string.IsNullOrEmpty(input.IpAddress)));
        }

        /// <summary>
        /// Get DNS zone and DNS records main details
        /// </summary>
        /// <remarks>
        /// USER ROLE REQUIRED: Any
        /// </remarks>
        [Route("{dnsZoneId:int:min(1)}")]
        [HttpGet]
        public HttpResponseMessage GetDnsZoneDetail(int dnsZoneId) {
            // The min(1) constraint means an id of 0 or less does not match this route, so such a
            // request never reaches the action.
            var zone = OwnZone(dnsZoneId, out var refusal);
            return refusal ?? CreateResponseMessage(zone);
        }

        /// <summary>
        /// Update basic info about DNS zone (to update DNS records - go to the "update DNS records" action)
        /// </summary>
        /// <remarks>
        /// 
        /// USER ROLE REQUIRED: Help Desk,Technician, Admin
        /// </remarks>
        [ValidateModel]
        [Audit(Controller = "DnsZone", Action = "UpdateDnsZone", Message = "input.DnsZoneId", StringResourceParameters = "")]
        [Route("{dnsZoneId:int:min(1)}")]
        [HttpPut]
        public HttpResponseMessage UpdateDnsZone(int dnsZoneId, UpdateDnsZoneDto input) {
            // The zone id comes from the route, but the audit message reads input.DnsZoneId from
            // the body. The audit entry therefore records the body's id, which may differ from the
            // id in the URL.
            var zone = OwnZone(dnsZoneId, out var refusal);
            if (refusal != null) return refusal;
            return CreateResponseMessage(_dnsTransaction.UpdateDnsZone(zone, input, _serversTransaction.GetServerRoleDetails(zone.ServerRoleId)));
        }

        /// <summary>
        /// Delete dns zone and it's records
        /// </summary>
        /// <remarks>
        /// 
        /// USER ROLE REQUIRED: Any
        /// </remarks>
        [Audit(Controller = "DnsZone", Action = "DeleteDnsZone", Message = "dnsZoneId", StringResourceParameters = "")]
        [Route("{dnsZoneId:int:min(1)}")]
        [HttpDelete]
        public HttpResponseMessage DeleteDnsZone(int dnsZoneId) {
            // The audit message names the deleted zone by the route argument dnsZoneId.
            var zone = OwnZone(dnsZoneId, out var refusal);
            if (refusal != null) return refusal;
            return CreateResponseMessage(_dnsTransaction.DeleteDnsZone(ApiUserId, zone, _serversTransaction.GetServerRoleDetails(zone.ServerRoleId), null, null, null));
        }

        /// <summary>
        /// Add an Reseller DNS
        /// </summary>
        /// <remarks>
        /// This is used to the specify DNS settings for the Reseller. This will be used when creating the domain zone.
        /// USER ROLE REQUIRED: Help Desk,Technician, Admin
        /// </remarks>
        [ValidateModel]
        [Audit(Controller = "ResellerDnss", Action = "AddResellerDns", Message = "", StringResourceParameters = "input.PNameServer")]
        [Route("reseller-dns")]
        [HttpPost]
        public HttpResponseMessage AddResellerDns(ResellerDnsDto input) {
            // The audit entry names the reseller settings by input.PNameServer, and the message
            // has no id.
            input.ApiUserId = ApiUserId;
            if (input.OwnerId <= 0) input.OwnerId = ApiUserId;
            if (!IsHost && input.OwnerId != ApiUserId) return ReplyForbidden();
            return CreateResponseMessage(_dnsTransaction.AddResellerNsSettings(input));
        }

        /// <summary>
        /// Get Reseller DNS
        /// </summary>
        /// <remarks>
        /// USER ROLE REQUIRED: Any
        /// </remarks>
        [Route("reseller-dns/{ownerId:int:min(1)}")]
        [HttpGet]
        public HttpResponseMessage GetResellerDnsDetail(int ownerId) {
            if (!IsHost && ownerId != ApiUserId) return ReplyForbidden();
            var settings = _dnsTransaction.GetResellerNsSettings(ownerId);
            return settings == null ? SendNotFoundResponse("reseller DNS settings not found") : CreateResponseMessage(settings);
        }

        /// <summary>
        /// Update Reseller DNS
        /// </summary>
        /// <remarks>
        /// USER ROLE REQUIRED: Help Desk,Technician, Admin
        /// </remarks>
        [ValidateModel]
        [Audit(Controller = "ResellerDns", Action = "UpdateResellerDns", Message = "input.ResellerDnsId", StringResourceParameters = "input.PNameServer")]
        [Route("reseller-dns/{ownerId:int:min(1)}")]
        [HttpPut]
        public HttpResponseMessage UpdateResellerDns(int ownerId, ResellerDnsDto input) {
            // The owner comes from the route, but the audit message reads input.ResellerDnsId from
            // the body. The audit entry therefore records the body's id, not the route's ownerId.
            if (!IsHost && ownerId != ApiUserId) return ReplyForbidden();
            input.OwnerId = ownerId;
            input.ApiUserId = ApiUserId;
            return CreateResponseMessage(_dnsTransaction.UpdateResellerNsSettings(input));
        }

        /// <summary>
        /// Delete Reseller DNS
        /// </summary>
        /// <remarks>
        /// USER ROLE REQUIRED: Help Desk,Technician, Admin
        /// </remarks>
        [Audit(Controller = "ResellerDns", Action = "DeleteResellerDns", Message = "ownerId", StringResourceParameters = "")]
        [Route("reseller-dns/{ownerId:int:min(1)}")]
        [HttpDelete]
        public HttpResponseMessage DeleteResellerDns(int ownerId) {
            // The audit message names what was removed by the route argument ownerId.
            if (!IsHost && ownerId != ApiUserId) return ReplyForbidden();
            var settings = _dnsTransaction.GetResellerNsSettings(ownerId);
            return settings == null ? SendNotFoundResponse("reseller DNS settings not found") : CreateResponseMessage(_dnsTransaction.DeleteResellerNsSettings(ApiUserId, settings.ResellerDnsId));
        }

        /// <summary>
        /// Giving DNS zone structure and main servers of current customer
        /// This method should be called first before inserting or updating a dns zone structure
        /// </summary>
        /// <remarks>
        /// This action will provide the list of dns servers and some default values for the DNS zone structure properties that will be used to adding or updating a DNS zone.
        /// This action will also provide all the items and properities that are required in the structure of a DNS zone.
        /// USER ROLE REQUIRED: Any
        /// </remarks>
        [Route("structure/{dnsZoneId:int:min(1)}")]
        [HttpGet]
        public HttpResponseMessage GetDnsZoneStructure(int dnsZoneId) {
            // This shares its route with UpdateDnsZoneStructure and is told apart from it only by
            // the HTTP verb. Callers fetch this structure first and then send it back through the
            // PUT.
            var zone = OwnZone(dnsZoneId, out var refusal);
            return refusal ?? CreateResponseMessage(_dnsTransaction.GetDnsZoneStructure(zone.ServerId, null, zone.DnsZoneName, null, null, null, null, null));
        }

        /// <summary>
        /// Giving DNS zone structure and main servers of current customer
        /// </summary>
        /// <remarks>
        /// This action will provide the list of dns servers and some default values for the DNS zone structure properties that will be used to adding or updating a DNS zone.
        /// This action will also provide all the items and properities that are required in the structure of a DNS zone.
        /// USER ROLE REQUIRED: Tenchnician, Help Desk, Admin
        /// </remarks>
        [Audit(Controller = "DnsZone", Action = "UpdateDnsZoneStructure", Message = "", StringResourceParameters = "input.DnsZoneName")]
        [Route("structure/{dnsZoneId:int:min(1)}")]
        [ValidateModel]
        [HttpPut]
        public HttpResponseMessage UpdateDnsZoneStructure(int dnsZoneId, DnsAdvEditorDto input) {
            // The audit entry names the zone by input.DnsZoneName from the body, not by the
            // dnsZoneId in the route.
            var zone = OwnZone(dnsZoneId, out var refusal);
            if (refusal != null) return refusal;
            return CreateResponseMessage(_dnsTransaction.UpdateZoneStructure(zone.DnsZoneId, zone.ServerId, zone.WebsiteId, zone.DnsZoneName, input.DnsPath, !input.IpBased,
                zone.IsDNSSECInstalled, input.DnsServerType, null, null, null, input));
        }

        /// <summary>
        /// Provide test connectivity of the SimpleDNS
        /// </summary>
        /// <remarks>
        /// 
        /// USER ROLE REQUIRED: Any
        /// </remarks>
        [Route("~/simpledns/{serverId:int:min(1)}/connectivity")]
        [HttpPut]
        public HttpResponseMessage TestSimpleDnsConnectivity(int serverId, SimpleDnsAuthenticationSettingsDto input) {
            // The route starts with "~", so it skips the dns-zones prefix and the full path is
            // simpledns/{serverId}/connectivity. Unlike most actions that change or sign data
            // here, this one carries no Audit attribute, so connection tests are not audited.
            return CreateResponseMessage(_dnsTransaction.TestConnectivity(serverId, input));
        }

        /// <summary>
        /// Install DNSSEC on the DnsZone
        /// </summary>
        /// <remarks>
        /// USER ROLE REQUIRED: Tenchnician, Help Desk, Admin
        /// </remarks>
        [Route("dnssec/{dnsZoneId:int:min(1)}/sign")]
        [Audit(Controller = "DnsZone", Action = "DnsZoneInstallDnsSec", Message = "", StringResourceParameters = "dnsZoneId")]
        [ValidateModel]
        [HttpPut]
        public HttpResponseMessage DnsZoneInstallDnsSec(int dnsZoneId) {
            // ValidateModel is applied even though the only input is the route id, so it has no
            // body to check. The audit entry names the zone by its dnsZoneId argument.
            var zone = OwnZone(dnsZoneId, out var refusal);
            return refusal ?? CreateResponseMessage(_dnsTransaction.DnsZoneInstallDnsSec(zone, _serversTransaction.GetServerRoleDetails(zone.ServerRoleId)));
        }

        /// <summary>
        /// Get DS Key for the DnsZone
        /// </summary>
        /// <remarks>
        /// USER ROLE REQUIRED: Any
        /// </remarks>
        [Route("dnssec/{dnsZoneId:int:min(1)}/ds-key")]
        [ValidateModel]
        [Audit(Controller = "DnsZone", Action = "DnsZoneGetDnsSecKey", Message = "", StringResourceParameters = "dnsZoneId")]
        [HttpGet]
        public HttpResponseMessage DnsZoneGetDnsSecKey(int dnsZoneId) {
            // The Audit attribute is on a GET, so each read of a DS key is logged, not just
            // changes.
            var zone = OwnZone(dnsZoneId, out var refusal);
            return refusal ?? CreateResponseMessage(_dnsTransaction.DnsZoneGetDnsSecKey(zone, _serversTransaction.GetServerRoleDetails(zone.ServerRoleId)));
        }
    }
}
