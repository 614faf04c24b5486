using System.Net.Http;
using System.Web.Http;
using BRARENEX.Common.Constants;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.EOResources;
using BRARENEX.Workflow.Apis.Models.MailDomain;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Apis.Utils;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// The rights check is declared once on the class, so it runs before every action below,
    /// including those reached through the "~/" routes that bypass the mail-domains prefix.
    /// </summary>
    [ValidateRights]
    [RoutePrefix("mail-domains")]
    public class MailDomainsController : BaseController
    {
        /// <summary>
        /// These fields are assigned once in the constructor and never reassigned, so all actions
        /// share the instances the container resolved for this request.
        /// </summary>
        private readonly IUserPermissionsTransaction _userPermTrans;
        private readonly IMailDomainTransaction _mailDomainTrans;
        private readonly IServersTransaction _serversTrans;
        private readonly IWebsitesTransaction _websitesTrans;
        private readonly IDnsTransaction _dnsTrans;
        private readonly ICustomerSettingTransaction _customerSettingTrans;
        private readonly IApplicationsTransaction _appTrans;

        /// <summary>
        /// The container supplies every argument. Adding or removing a parameter changes the
        /// registrations it must be able to resolve, or building the controller fails for every
        /// route here.
        /// </summary>
        public MailDomainsController(IMailDomainTransaction mailDomainTransaction, IUserPermissionsTransaction userPermTransaction,
            IServersTransaction serversTransaction, IApplicationsTransaction applicationsTransaction, IWebsitesTransaction websitesTransaction,
            IDnsTransaction dnsTransaction, ICustomerSettingTransaction customerSettingTransaction, ICResourceTransaction cresTransaction, IProviderTransaction providerTransaction)
        {
            this._mailDomainTrans = mailDomainTransaction;
            this._userPermTrans = userPermTransaction;
            this._serversTrans = serversTransaction;
            this._appTrans = applicationsTransaction;
            this._websitesTrans = websitesTransaction;
            this._dnsTrans = dnsTransaction;
            this._customerSettingTrans = customerSettingTransaction;
        }

        /// <summary>The mail domain, or the answer that refuses it: 404 when there is none, 403 when it is another owner's.</summary>
        MailDomainDto OwnDomain(int mailDomainId, out HttpResponseMessage refusal)
        {
            var domain = this._mailDomainTrans.GetMailDomainDetails(mailDomainId);
            refusal = domain == null ? SendNotFoundResponse("mail domain not found") : !IsHost && domain.OwnerId != ApiUserId ? ReplyForbidden() : null;
            return domain;
        }

        /// <summary>The mailbox of the mail domain, or the answer that refuses it (as OwnDomain, and 404 for a mailbox of another domain).</summary>
        MailBoxDto OwnMailBox(int mailDomainId, int mailBoxId, out MailDomainDto domain, out HttpResponseMessage refusal)
        {
            domain = OwnDomain(mailDomainId, out refusal);
            if (refusal != null) return null;
            var mailBox = this._mailDomainTrans.GetMailBoxDetails(mailBoxId);
            if (mailBox == null || mailBox.MailDomainId != mailDomainId) refusal = SendNotFoundResponse("mailbox not found");
            return mailBox;
        }

        #region Mail Domain APIs


        /// <summary>
        /// API to fetch mail domains list
        /// </summary>
        /// <param name="searchDto">search request</param>
        /// <returns>mail domains details</returns>
        [Route("")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage ListAllMailDomains([FromUri] MailDomainSearchDto searchDto)
        {
            // Filters and paging come from the query string because the search object is bound
            // with FromUri. ValidateModel rejects the request before this body if that object
            // fails validation.
            searchDto = searchDto ?? new MailDomainSearchDto();
            if (!IsHost) searchDto.OwnerId = ApiUserId;
            return CreateResponseMessage(_mailDomainTrans.ListAllMailDomains(searchDto));
        }

        /// <summary>
        /// API to add mail domain
        /// </summary>
        /// <param name="input">domain info</param>
        /// <returns>added mail domain id</returns>
        [Route("")]
        [HttpPost]
        [Audit("MailDomains", "AddMailDomain", "", "input.MailDomainName")]
        [ValidateModel]
        public HttpResponseMessage AddMailDomain(MailDomainDto input)
        {
            // The audit entry is keyed on "input.MailDomainName". Renaming the parameter "input"
            // or that property would leave the audit string naming a value that no longer exists.
            var mailRole = _serversTrans.GetServerRoleDetails(input.ServerRoleId);
            if (!mailRole.Success) return CreateResponseMessage(mailRole);
            ServerRoleDto dnsRole = null;
            if (input.AddDns)
            {
                dnsRole = _serversTrans.GetServerRoleDetails(input.DnsServerRoleId);
                if (!dnsRole.Success) return CreateResponseMessage(dnsRole);
            }
            input.ApiUserId = ApiUserId;
            if (!IsHost || input.OwnerId <= 0) input.OwnerId = ApiUserId;
            return CreateResponseMessage(_mailDomainTrans.AddMailDomain(input, mailRole, dnsRole));
        }

        /// <summary>
        /// API to get mail domain details
        /// </summary>
        /// <param name="mailDomainId">mail domain id</param>
        /// <returns>mail domain details</returns>
        [Route("{mailDomainId:int:min(1)}")]
        [HttpGet]
        public HttpResponseMessage GetMailDomainDetail(int mailDomainId)
        {
            // Because of the "min(1)" constraint, a request with id 0 or a negative id does not
            // match this route, so such ids never reach the action.
            var domain = OwnDomain(mailDomainId, out var refusal);
            return refusal ?? CreateResponseMessage(domain);
        }


        /// <summary>
        /// Api to delete Mail Domain.
        /// </summary>
        /// <param name="mailDomainId">id of  Mail Domain</param>
        /// <returns>true/false</returns>
        [Route("{mailDomainId:int:min(1)}")]
        [HttpDelete]
        [Audit("MailDomain", "DeleteMailDomain", "mailDomainId", "")]
        public HttpResponseMessage DeleteMailDomain(int mailDomainId)
        {
            // The audit key here is the route parameter "mailDomainId", so its name must stay the
            // same as the string in the attribute.
            var domain = OwnDomain(mailDomainId, out var refusal);
            return refusal ?? CreateResponseMessage(_mailDomainTrans.DeleteMailDomain(domain, _serversTrans.GetServerRoleDetails(domain.ServerRoleId)));
        }

        /// <summary>
        /// API to import mail domain
        /// </summary>
        /// <param name="input">import mail domain input</param>
        /// <returns>added mail domain id</returns>
        [Route("import")]
        [HttpPost]
        [Audit("MailDomain", "ImportMailDomain", "", "")]
        [ValidateModel]
        public HttpResponseMessage ImportMailDomain(ImportMailDomainDto input)
        {
            // No key is given to the audit attribute, so the entry for an import names the action
            // only.
            var mailRole = _serversTrans.GetServerRoleDetails(input.ServerRoleId);
            if (!mailRole.Success) return CreateResponseMessage(mailRole);
            input.ApiUserId = ApiUserId;
            if (!IsHost || input.OwnerId <= 0) input.OwnerId = ApiUserId;
            return CreateResponseMessage(_mailDomainTrans.ImportMailDomain(input, null, 0, 0, mailRole));
        }


        /// <summary>
        /// API to fetch mail domains list by server
        /// </summary>
        /// <returns>mail domains details</returns>
        [Route("~/mail-server/{serverId:int:min(1)}/mail-domains", Name = "SystemMailDomainsList")]
        [HttpGet]
        public HttpResponseMessage SystemMailDomainsList(int serverId)
        {
            // The leading "~" makes this URL absolute, outside the mail-domains prefix. The route
            // name lets other code build links by name, so renaming it breaks those links.
            return CreateResponseMessage(_mailDomainTrans.ListSystemMailDomains(serverId, null, null));
        }

        /// <summary>
        /// API to transfer mail domain
        /// </summary>
        /// <param name="mailDomainId">mail domain id</param>
        /// <param name="input">mail server id</param>
        /// <returns>true/false</returns>
        [HttpPut]
        [ValidateModel]
        [Route("{mailDomainId:int:min(1)}/transfer")]
        [Audit("MailDomain", "TransferMailDomain", "mailDomainId", "")]
        public HttpResponseMessage TransferMailDomain(int mailDomainId, TransferMailDomainDto input)
        {
            // The domain comes from the URL and the target server from the body. Both must be
            // present for model validation to pass.
            var domain = OwnDomain(mailDomainId, out var refusal);
            return refusal ?? CreateResponseMessage(_mailDomainTrans.TransferMailDomain(input.NewOwnerId, domain));
        }

        #endregion

        #region Mail Boxes

        /// <summary>
        /// API to fetch mail box list
        /// </summary>
        /// <param name="mailDomainId">mail domain id</param>
        /// <param name="searchDto">search request</param>
        /// <returns>mail boxes details</returns>
        [ValidateModel]
        [Route("{mailDomainId:int:min(1)}/mailboxes")]
        [HttpGet]
        public HttpResponseMessage ListAllMailBoxes(int mailDomainId, [FromUri] MailBoxSearchDto searchDto)
        {
            // The mailbox list is scoped by the domain id in the path, and the search terms come
            // from the query string.
            var domain = OwnDomain(mailDomainId, out var refusal);
            if (refusal != null) return refusal;
            searchDto = searchDto ?? new MailBoxSearchDto();
            searchDto.MailDomainId = mailDomainId;
            return CreateResponseMessage(_mailDomainTrans.ListAllMailBoxes(searchDto));
        }

        /// <summary>
        /// API to add mailbox
        /// </summary>
        /// <param name="mailDomainId">mail domain id</param>
        /// <param name="input">mailbox input</param>
        /// <returns>true/false</returns>
        [Route("{mailDomainId:int:min(1)}/mailboxes")]
        [HttpPost]
        [Audit("MailBoxes", "AddMailBox", "", "input.MailBoxName")]
        [ValidateModel]
        public HttpResponseMessage AddMailBox(int mailDomainId, MailBoxDto input)
        {
            // The audit key is "input.MailBoxName" from the body, not the domain id from the path.
            var domain = OwnDomain(mailDomainId, out var refusal);
            if (refusal != null) return refusal;
            input.MailDomainId = mailDomainId;
            input.ApiUserId = ApiUserId;
            return CreateResponseMessage(_mailDomainTrans.AddMailBox(domain.MailServerType, input, domain, _serversTrans.GetServerRoleDetails(domain.ServerRoleId)));
        }

        /// <summary>
        /// API to fetch mailbox details
        /// </summary>
        /// <param name="mailDomainId">mail domain id</param>
        /// <param name="mailBoxId">mailbox id</param>
        /// <returns>mailbox details</returns>
        [Route("{mailDomainId:int:min(1)}/mailboxes/{mailBoxId:int:min(1)}")]
        [HttpGet]
        public HttpResponseMessage GetMailBoxDetail(int mailDomainId, int mailBoxId)
        {
            var mailBox = OwnMailBox(mailDomainId, mailBoxId, out _, out var refusal);
            return refusal ?? CreateResponseMessage(mailBox);
        }


        /// <summary>
        /// API to update mailbox detail
        /// </summary>
        /// <param name="mailDomainId">mail domain id</param>
        /// <param name="mailBoxId">mailbox id</param>
        /// <param name="input">mail box update input </param>
        /// <returns>true/false</returns>
        [Audit("MailBox", "UpdateMailBox", "input.MailBoxId", "")]
        [ValidateModel]
        [Route("{mailDomainId:int:min(1)}/mailboxes/{mailBoxId:int:min(1)}")]
        [HttpPut]
        public HttpResponseMessage UpdateMailBox(int mailDomainId, int mailBoxId, UpdateMailBoxDto input)
        {
            // The mailbox id appears both in the path and in the audited "input.MailBoxId". The
            // audit records the body value.
            var mailBox = OwnMailBox(mailDomainId, mailBoxId, out var domain, out var refusal);
            if (refusal != null) return refusal;
            input.MailBoxId = mailBoxId;
            input.MailDomainId = mailDomainId;
            return CreateResponseMessage(_mailDomainTrans.UpdateMailBox(domain.MailServerType, input, _serversTrans.GetServerRoleDetails(domain.ServerRoleId)));
        }

        /// <summary>
        /// API to delete mail box
        /// </summary>
        /// <param name="mailDomainId">mail domain id</param>
        /// <param name="mailBoxId">mailbox id</param>
        /// <returns>true/false</returns>
        [Audit("MailBox", "DeleteMailBox", "mailBoxId", "")]
        [Route("{mailDomainId:int:min(1)}/mailboxes/{mailBoxId:int:min(1)}")]
        [HttpDelete]
        public HttpResponseMessage DeleteMailBox(int mailDomainId, int mailBoxId)
        {
            // Both ids must be 1 or greater for the route to match. The audit records only
            // "mailBoxId".
            var mailBox = OwnMailBox(mailDomainId, mailBoxId, out var domain, out var refusal);
            return refusal ?? CreateResponseMessage(_mailDomainTrans.DeleteMailBox(ApiUserId, mailBoxId, domain.MailServerId, mailBox.MailBoxName, domain.MailDomainName, domain.MailServerType, _serversTrans.GetServerRoleDetails(domain.ServerRoleId)));
        }

        #endregion

        #region Mailbox Aliases

        /// <summary>
        /// API to fetch mail box aliases list
        /// </summary>
        /// <param name="mailDomainId">mail domain id</param>
        /// <param name="mailBoxId">mail box id</param>
        /// <param name="searchDto">search request</param>
        /// <returns>mail box aliases details</returns>
        [ValidateModel]
        [Route("{mailDomainId:int:min(1)}/mailboxes/{mailBoxId:int:min(1)}/email-aliases")]
        [HttpGet]
        public HttpResponseMessage ListAllEmailAddresses(int mailDomainId, int mailBoxId, [FromUri] MailboxAliasSearchDto searchDto)
        {
            // The alias list sits two levels deep, so both the domain id and the mailbox id
            // constrain the route.
            var mailBox = OwnMailBox(mailDomainId, mailBoxId, out var domain, out var refusal);
            return refusal ?? CreateResponseMessage(_mailDomainTrans.ListMailboxEmailAddress(domain.MailServerType, mailBox, _serversTrans.GetServerRoleDetails(domain.ServerRoleId)));
        }

        /// <summary>
        /// API to add mail box alias
        /// </summary>
        /// <param name="mailDomainId">mail domain id</param>
        /// <param name="mailBoxId">mail box id</param>
        /// <param name="input">mail box alias input</param>
        /// <returns>true/false</returns>
        [Route("{mailDomainId:int:min(1)}/mailboxes/{mailBoxId:int:min(1)}/email-aliases")]
        [HttpPost]
        [Audit("MailBoxes", "AddMailBox", "", "")]
        [ValidateModel]
        public HttpResponseMessage AddEmailAddress(int mailDomainId, int mailBoxId,  MailboxAliasDto input)
        {
            // This action reuses the "MailBoxes"/"AddMailBox" audit labels, so in the audit trail
            // alias additions are indistinguishable from mailbox additions.
            var mailBox = OwnMailBox(mailDomainId, mailBoxId, out var domain, out var refusal);
            if (refusal != null) return refusal;
            if (!MailAddressUtil.IsInDomain(input.EmailAddress, domain.MailDomainName)) return SendBadRequestResponse("the address must be in the mail domain " + domain.MailDomainName);
            mailBox.EmailAlias = input.EmailAddress;
            return CreateResponseMessage(_mailDomainTrans.AddMailboxEmailAddress(domain.MailServerType, mailBox, _serversTrans.GetServerRoleDetails(domain.ServerRoleId)));
        }

        /// <summary>
        /// API to delete mail box alias
        /// </summary>
        /// <param name="mailDomainId">mail domain id</param>
        /// <param name="mailBoxId">mailbox id</param>
        /// <param name="emailAddress">mail box alias value</param>
        /// <returns>true/false</returns>
        [Audit("MailBox", "DeleteMailBox", "mailBoxId", "")]
        [Route("{mailDomainId:int:min(1)}/mailboxes/{mailBoxId:int:min(1)}/email-aliases/{emailAddress}")]
        [HttpDelete]
        public HttpResponseMessage DeleteEmailAddress(int mailDomainId, int mailBoxId, string emailAddress)
        {
            // The alias is taken as an unconstrained string path segment, so any value that fits
            // in one segment matches. The audit records the mailbox id, not the alias.
            var mailBox = OwnMailBox(mailDomainId, mailBoxId, out var domain, out var refusal);
            if (refusal != null) return refusal;
            if (!MailAddressUtil.IsInDomain(emailAddress, domain.MailDomainName)) return SendBadRequestResponse("the address must be in the mail domain " + domain.MailDomainName);
            mailBox.EmailAlias = emailAddress;
            return CreateResponseMessage(_mailDomainTrans.DeleteMailboxEmailAddress(domain.MailServerType, mailBox, _serversTrans.GetServerRoleDetails(domain.ServerRoleId)));
        }

        #endregion

        #region Distribution List


        /// <summary>
        /// API to fetch distribution lists
        /// </summary>
        /// <param name="mailDomainId">mail domain id</param>
        /// <returns>distribution list details</returns>
        [ValidateModel]
        [Route("{mailDomainId:int:min(1)}/distribution-lists")]
        [HttpGet]
        public HttpResponseMessage ListAllDistributionList(int mailDomainId)
        {
            // ValidateModel is applied here, although the only input is the route id, which the
            // route constraint already limits.
            var domain = OwnDomain(mailDomainId, out var refusal);
            return refusal ?? CreateResponseMessage(_mailDomainTrans.ListAllDistributionList(domain.MailServerId, domain.MailDomainName, domain.MailServerType, _serversTrans.GetServerRoleDetails(domain.ServerRoleId)));
        }

        /// <summary>
        /// API to add distribution list
        /// </summary>
        /// <param name="mailDomainId">mail domain id</param>
        /// <param name="input">distribution list input</param>
        /// <returns>true/false</returns>
        [Route("{mailDomainId:int:min(1)}/distribution-lists")]
        [HttpPost]
        [Audit("DistributionList", "AddDistributionList", "", "input.DistributionListName")]
        [ValidateModel]
        public HttpResponseMessage AddDistributionList(int mailDomainId, DistributionListDto input)
        {
            // The list name for the audit comes from "input.DistributionListName" in the body.
            var domain = OwnDomain(mailDomainId, out var refusal);
            if (refusal != null) return refusal;
            input.MailDomainName = domain.MailDomainName;
            return CreateResponseMessage(_mailDomainTrans.AddDistributionList(domain.MailServerId, null, domain.MailServerType, input, _serversTrans.GetServerRoleDetails(domain.ServerRoleId)));
        }

        /// <summary>
        /// API to fetch distribution list details
        /// </summary>
        /// <param name="mailDomainId">mail domain id</param>
        /// <param name="listName">distribution list name</param>
        /// <returns>distribution list details</returns>
        [Route("{mailDomainId:int:min(1)}/distribution-lists/{listName}")]
        [HttpGet]
        public HttpResponseMessage GetDistributionListDetail(int mailDomainId, string listName)
        {
            // The list is addressed by name rather than by numeric id, so the name must be
            // URL-safe to fit in a single segment.
            var domain = OwnDomain(mailDomainId, out var refusal);
            return refusal ?? CreateResponseMessage(_mailDomainTrans.GetDistributionListDetails(domain.MailServerId, domain.MailDomainName, listName, domain.MailServerType, _serversTrans.GetServerRoleDetails(domain.ServerRoleId)));
        }


        /// <summary>
        /// API to update distribution list
        /// </summary>
        /// <param name="mailDomainId">mail domain id</param>
        /// <param name="listName">distribution list name</param>
        /// <param name="input"> update distribution request</param>
        /// <returns>true/false</returns>
        [Audit("DistributionList", "UpdateDistributionList", "mailDomainId", "listName")]
        [ValidateModel]
        [Route("{mailDomainId:int:min(1)}/distribution-lists/{listName}")]
        [HttpPut]
        public HttpResponseMessage UpdateDistributionList(int mailDomainId, string listName, DistributionListDto input)
        {
            // The audit records both "mailDomainId" and "listName" from the path. A rename inside
            // the body is not part of the audit key.
            var domain = OwnDomain(mailDomainId, out var refusal);
            if (refusal != null) return refusal;
            input.MailDomainName = domain.MailDomainName;
            input.DistributionListName = listName;
            return CreateResponseMessage(_mailDomainTrans.UpdateDistributionList(domain.MailServerId, domain.MailServerType, input, _serversTrans.GetServerRoleDetails(domain.ServerRoleId)));
        }

        /// <summary>
        /// API to delete distribution list
        /// </summary>
        /// <param name="mailDomainId">mail domain id</param>
        /// <param name="listName">distribution list name</param>
        /// <returns>true/false</returns>
        [Audit("DistributionList", "DeleteDistributionList", "mailDomainId", "listName")]
        [Route("{mailDomainId:int:min(1)}/distribution-lists/{listName}")]
        [HttpDelete]
        public HttpResponseMessage DeleteDistributionList(int mailDomainId, string listName)
        {
            // The delete action uses the same two audit keys as the update, taken from the path.
            var domain = OwnDomain(mailDomainId, out var refusal);
            return refusal ?? CreateResponseMessage(_mailDomainTrans.DeleteDistributionList(domain.MailServerId, domain.MailDomainName, listName, domain.MailServerType, _serversTrans.GetServerRoleDetails(domain.ServerRoleId)));
        }

        #endregion


        #region Server Management

                /// <summary>
        /// API to fetch mail server info
        /// </summary>
        /// <param name="serverId">server Id</param>
        /// <param name="inputDto">input request</param>
        /// <returns>mail server info</returns>
        [Route("~/servers/{serverId:int:min(1)}/mail/info", Name = "GetMailServerInfo")]
        public HttpResponseMessage GetMailServerInfo(int serverId, [FromUri] InputMailServerSettingsDto inputDto)
        {
            // No verb attribute is present, so Web API's naming convention maps this
            // "Get"-prefixed action to GET. Renaming the method without that prefix changes which
            // verbs reach it.
            inputDto = inputDto ?? new InputMailServerSettingsDto();
            inputDto.ServerId = serverId;
            return CreateResponseMessage(_mailDomainTrans.GetMailServerInfo(inputDto));
        }

      
        #endregion
    }
}
