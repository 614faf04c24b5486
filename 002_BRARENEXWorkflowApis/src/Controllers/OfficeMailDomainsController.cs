using System;
using System.Web.Http;
using System.Linq;
using System.Net.Http;
using BRARENEX.Common.Constants;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using System.Net.Http.Formatting;
using BRARENEX.Common.Helpers;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.Servers;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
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
            return ProcessResponse(() =>
            {
                if (input == null)
                    return BadRequest(Errors.NoInputProvided);

                return _mailDomainTransaction.AddMailDomain(input,false);

            }, "AddOffice365MailDomain", string.Concat("Request from user. OrgId: ", AuthorizedUserId()));
        }

        [Route("mail-domains/{exgMaildomainId:int:min(0)}")]
        [HttpDelete]
        [ValidateModel]
        [Audit("OfficeMailDomains", "DeleteOffice365MailDomain", "exgMaildomainId", "")]
        public HttpResponseMessage DeleteOffice365MailDomain(int exgMaildomainId)
        {
            return ProcessResponse(() =>
            {
                var mailDomain = _mailDomainTransaction.GetByExchangeMaildomainId(exgMaildomainId);

                if (mailDomain == null)
                    return BadRequest(Errors.ObjectNotFound);

				Office365MailDomainDto outputModel =_mailDomainTransaction.RemoveOffice365MailDomain(mailDomain);
				if (outputModel==null)
					return BadRequest("Failed in provision delete office 365 domain.");

				mailDomain = _mailDomainTransaction.DeleteMailDomain(mailDomain);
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
				
				Office365MailDomainDto outputModel = _mailDomainTransaction.VerifyOffice365MailDomain(mailDomain);
				if (!outputModel.Success)
					return BadRequest(outputModel.Message);
				
				if (outputModel !=null)
					mailDomain = _mailDomainTransaction.UpdateMailDomain(outputModel);
				
				
				return Ok(outputModel);

            }, "VerifyOffice365MailDomain", string.Concat("Request from user. OrgId: ", AuthorizedUserId()));
        }
		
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
