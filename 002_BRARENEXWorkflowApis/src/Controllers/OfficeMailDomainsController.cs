/*
 * Exposes HTTP endpoints under office365/mail-domains to add, delete, verify and read an
 * organization's Office 365 mail domains, with ValidateRights applied to every action. Each action
 * hands its body to the base controller's ProcessResponse as a lambda, along with an operation
 * name and a message built from AuthorizedUserId. The mail-domain transaction finds stored domains
 * by exchange mail domain id and runs the provisioning and persistence steps. Deletion also checks
 * the organization's shared essentials servers and may call TaskIncreaseMaxDomains.
 */
using System;
using System.Web.Http;
using System.Linq;
using System.Net.Http;
using BRARENEX.Common.Constants;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.Organizations;
using System.Net.Http.Formatting;
using BRARENEX.Common.Helpers;
using BRARENEX.Workflow.Apis.Models.Common;
using BRARENEX.Workflow.Apis.Transactions.Entities;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.Servers;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Apis.Models.Servers.Inputs;
using BRARENEX.Provisioning.Endpoints;
using BRARENEX.Workflow.Apis.Resources.Logging;

namespace BRARENEX.Workflow.Apis.Controllers
{
    [RoutePrefix("office365")]
    [ValidateRights]
    public class OfficeMailDomainsController : BaseController
    {
        private readonly IExchangeMailDomainTransaction _mailDomainTransaction;
        private readonly IUserPermissionsTransaction _userPermTransaction;
        private readonly IOrganizationTransaction _organizationTransaction;
        private readonly IExgMailboxTransaction _exgmailboxTransaction;
        private readonly IServersTransaction _serversTransaction;
        private readonly ICustomerSettingTransaction _customerSettingTransaction;
        private readonly IServerResourcesReportTransaction _serverResourceTransaction;

        /// <summary>
        /// userTransaction is only passed to the base constructor; the other dependencies are kept
        /// in readonly fields.
        /// </summary>
        public OfficeMailDomainsController(IExchangeMailDomainTransaction mailDomainTransaction, IOrganizationTransaction organizationTransaction, IUserPermissionsTransaction userPermTransaction, IUserTransaction userTransaction , IExgMailboxTransaction exgmailboxTransaction, IServersTransaction serversTransaction, ICustomerSettingTransaction customerSettingTransaction, IServerResourcesReportTransaction serverResourceTransaction) : base(userTransaction)
        {
            _mailDomainTransaction = mailDomainTransaction;
            _organizationTransaction = organizationTransaction;
            _userPermTransaction = userPermTransaction;
            _exgmailboxTransaction = exgmailboxTransaction;
            _serversTransaction = serversTransaction;
            _customerSettingTransaction = customerSettingTransaction;
            _serverResourceTransaction = serverResourceTransaction;
        }


        [Route("mail-domains")]
        [HttpPost]
        [ValidateModel]
        [Audit("OfficeMailDomains", "AddOffice365MailDomain", "", "input.MailDomain")]
        public HttpResponseMessage AddOffice365MailDomain(Office365MailDomainDto input)
        {
            // The Audit attribute above takes the audited value from input.MailDomain.
            return ProcessResponse(() =>
            {
                // Whatever AddMailDomain returns, called with false as its second argument,
                // becomes the response as is.
                if (input == null)
                    return BadRequest(Errors.NoInputProvided);

                return _mailDomainTransaction.AddMailDomain(input,false);

            }, "AddOffice365MailDomain", string.Concat("Request from user. OrgId: ", AuthorizedUserId()));
        }

        /// <summary>
        /// The min(0) route constraint keeps negative ids from reaching the action.
        /// </summary>
        [Route("mail-domains/{exgMaildomainId:int:min(0)}")]
        [HttpDelete]
        [ValidateModel]
        [Audit("OfficeMailDomains", "DeleteOffice365MailDomain", "exgMaildomainId", "")]
        public HttpResponseMessage DeleteOffice365MailDomain(int exgMaildomainId)
        {
            return ProcessResponse(() =>
            {
                // Looking up the stored record first means an unknown id returns ObjectNotFound
                // before any provisioning call is made.
                var mailDomain = _mailDomainTransaction.GetByExchangeMaildomainId(exgMaildomainId);

                if (mailDomain == null)
                    return BadRequest(Errors.ObjectNotFound);

				// Provisioning removal runs before the stored record is deleted, so a null result
				// returns early and leaves the record in place.
				Office365MailDomainDto outputModel =_mailDomainTransaction.RemoveOffice365MailDomain(exgMaildomainId);
				if (outputModel==null)
					return BadRequest("Failed in provision delete office 365 domain.");

				// The organization id is read here because DeleteMailDomain reassigns mailDomain,
				// which may be null afterwards.
				var organizationId = mailDomain.OrganizationId;
				mailDomain = _mailDomainTransaction.DeleteMailDomain(mailDomain);
				// A record returned by DeleteMailDomain is set to PendingDeletion and saved; if
				// none is returned, the response body is null.
				if (mailDomain!=null)
				{
					mailDomain.DomainStatus = (int)MailDomainStatus.PendingDeletion;
					mailDomain = _mailDomainTransaction.UpdateMailDomain(mailDomain);
				}
                var serverType = ServerType.Shared;
              
                // Queries the Shared servers assigned to this organization at the
                // OrganizationGlobal level.
                EssentialsInput essentialsInput = new EssentialsInput();
                essentialsInput.ServerType = serverType;
                essentialsInput.ServersBy = MailServerSource.OrganizationGlobal;
                essentialsInput.OrganizationId = organizationId;
				
				var useMaxofDomain=false;
                var assignedSyncServers = _serversTransaction.GetEssentialsServers(essentialsInput);
                if (assignedSyncServers != null && assignedSyncServers.Items.Any())
                {

					// Only the first server of type Cas, Mailboxes or Mixed decides the flag. If
					// that server is Cas, the flag is true; if it is Mailboxes with "Edge" in its
					// role name, the flag is true. A Mixed server, or a Mailboxes server without
					// Edge, leaves it false even if later servers would match.
					var syncServer = assignedSyncServers.Items.FirstOrDefault(x => x.ServerType == (int)ServerType.Cas || x.ServerType == (int)ServerType.Mailboxes || x.ServerType == (int)ServerType.Mixed);
                    if (syncServer != null)
                    {
						if (syncServer.ServerType == (int)ServerType.Cas)
						    useMaxofDomain=true;
						if (syncServer.ServerType == (int)ServerType.Mailboxes && syncServer.ServerRoleName.Contains("Edge"))
						    useMaxofDomain=true;
					}
				}
				
				// The max-domain increase runs only for the cases set above and never when no
				// essentials servers come back.
				if (useMaxofDomain)
					_exgmailboxTransaction.TaskIncreaseMaxDomains(organizationId);

                return Ok(mailDomain);

            }, "DeleteOffice365MailDomain", string.Concat("Request from user. OrgId: ", AuthorizedUserId()));
        }

        [Route("mail-domains/{exgMaildomainId:int:min(0)}")]
        [HttpPut]
        [ValidateModel]
        [Audit("OfficeMailDomains", "VerifyeOffice365MailDomain", "exgMaildomainId", "")]
        public HttpResponseMessage VerifyOffice365MailDomain(int exgMaildomainId)
        {
            return ProcessResponse(() =>
            {
                var mailDomain = _mailDomainTransaction.GetByExchangeMaildomainId(exgMaildomainId);

                if (mailDomain == null)
                    return BadRequest(Errors.ObjectNotFound);
				
				// The domain is verified through PowerShell by its name, and its state is then
				// read back from GetOffice365MailDomainState.
				var exchangeHelper = new ProvisionPowerShellHelper();
				var powerShellResults = exchangeHelper.VerifyOffice365MailDomain(mailDomain.DomainName);
				
				Office365MailDomainDto outputModel = new Office365MailDomainDto();
				outputModel=_mailDomainTransaction.GetOffice365MailDomainState(exgMaildomainId);
				
				// The stored record is updated only when a state is returned with Success set;
				// outputModel is returned in either case, even when it is null.
				if (outputModel !=null && outputModel.Success)
					mailDomain = _mailDomainTransaction.UpdateMailDomain(outputModel.MapToExchangeMailDomain());
				
				
				return Ok(outputModel);

            }, "VerifyOffice365MailDomain", string.Concat("Request from user. OrgId: ", AuthorizedUserId()));
        }
		
        /// <summary>
        /// Returns the stored record unchanged without contacting provisioning; the Audit and
        /// ValidateModel attributes used on the other actions are not applied here.
        /// </summary>
        [HttpGet]
        [Route("mail-domains/{exgMaildomainId:int:min(0)}/dnsrecord")]
        public HttpResponseMessage GetOffice365MailDomainDnsRecord(int exgMaildomainId)
        {
            return ProcessResponse(() =>
            {
                var mailDomain = _mailDomainTransaction.GetByExchangeMaildomainId(exgMaildomainId);

                if (mailDomain == null)
                    return BadRequest(Errors.ObjectNotFound);
				
				return Ok(mailDomain);

            }, "VerifyOffice365MailDomain", string.Concat("Request from user. OrgId: ", AuthorizedUserId()));
        }
    }
}
