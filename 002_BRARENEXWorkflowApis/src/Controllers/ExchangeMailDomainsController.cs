using AutoMapper;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Helpers;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ServerResourcesReport;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// Exchange Mail Domain API controller.
    /// </summary>
    [RoutePrefix("exchange")]
    [ValidateRights]
    public class ExchangeMailDomainsController : BaseController
    {
        #region Constructor initiliazation
        /// <summary>
        /// <para>The <see cref="IExchangeMailDomainTransaction"/> instance holder.</para>
        /// </summary>
        private readonly IExchangeMailDomainTransaction _exchangeMailDomainTransaction;

        /// <summary>
        /// <para>The <see cref="IUserPermissionsTransaction"/> instance holder.</para>
        /// </summary>
        private readonly IUserPermissionsTransaction _userPermGroupTrans;

        /// <summary>
        /// <para>The <see cref="IOrganizationTransaction"/> instance holder.</para>
        /// </summary>
        private readonly IOrganizationTransaction _organizationTransaction;

        /// <summary>
        /// <para>The <see cref="IApplicationsTransaction"/> instance holder.</para>
        /// </summary>
        private readonly IApplicationsTransaction _applicationsTransaction;

        /// <summary>
        /// <para>The <see cref="IServersTransaction"/> instance holder.</para>
        /// </summary>
        private readonly IServersTransaction _serversTransaction;

        /// <summary>
        /// The <see cref="ICustomerSettingTransaction"/> instance holder.
        /// </summary>
        private readonly ICustomerSettingTransaction _customerSettingTransaction;

        /// <summary>
        /// The <see cref="IServerResourcesReportTransaction"/> instance holder.
        /// </summary>
        private readonly IServerResourcesReportTransaction _serverResourceTransaction;

        /// <summary>
        /// <para>Exchange mail domain controller accepting the business transaction instance.</para>
        /// </summary>
        /// <param name="mailDomainTransaction">
        /// <para>Exchange domain transaction instance passed by IOC.</para>
        /// </param>
        /// <param name="applicationsTransaction">
        /// <para>The application hosting transaction instance.</para>
        /// </param>
        /// <param name="organizationTransaction">
        /// <para>The organization transaction instance.</para>
        /// </param>
        /// <param name="userPermTransaction">
        /// <para>The userpermission transaction instance.</para>
        /// </param>
        /// <param name="userTransaction">
        /// <para>The user transaction instance.</para>
        /// </param>
        /// <param name="serversTransaction">
        /// <para>The servers transaction instance.</para>
        /// </param>
        /// <param name="customerSettingTransaction">
        /// The <see cref="ICustomerSettingTransaction"/> instance.
        /// </param>
        /// <param name="serverResourceTransaction">
        /// The <see cref="IServerResourcesReportTransaction"/> instance.
        /// </param>
        public ExchangeMailDomainsController(IExchangeMailDomainTransaction mailDomainTransaction, IApplicationsTransaction applicationsTransaction, IOrganizationTransaction organizationTransaction, IUserPermissionsTransaction userPermTransaction, IUserTransaction userTransaction, IServersTransaction serversTransaction, ICustomerSettingTransaction customerSettingTransaction,     IServerResourcesReportTransaction serverResourceTransaction)
        {
            _exchangeMailDomainTransaction = mailDomainTransaction;
            _applicationsTransaction = applicationsTransaction;
            _organizationTransaction = organizationTransaction;
            _userPermGroupTrans = userPermTransaction;
            _serversTransaction = serversTransaction;
            _customerSettingTransaction = customerSettingTransaction;
            _serverResourceTransaction = serverResourceTransaction;
        }
        #endregion

        #region Get All Exchange Mail Domains
        /// <summary>
        /// <para>
        /// This API allows to get all Exchange mail domains of the organization with the given filters.
        /// </para>
        /// </summary>
        /// <param name="exgMdSearch">
        /// <para>
        /// The filters to be applied while getting data.
        /// </para>
        /// </param>
        /// <returns>
        /// <para>
        /// A list of <see cref="ExchangeMailDomainDto"/> instance wrapped inside the <see cref="HttpResponseMessage"/> instance 
        /// that returns in the form of <see cref="IEnumerable{ExchangeMailDomainDto}"/>.
        /// </para>
        /// </returns>
        [Route("mail-domains")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetAllExchangeMailDomains([FromUri]ExchangeMailDomainSearchDto exgMdSearch)
        {
            // The class-level ValidateRights filter applies to this and every other action here,
            // and ValidateModel runs before the body, so the filters in exgMdSearch arrive already
            // bound from the query string and checked.
            return CreateResponseMessage(_exchangeMailDomainTransaction.GetAllExchangemailDomains(exgMdSearch ?? new ExchangeMailDomainSearchDto()));
        }
        #endregion
        #region Add Exchange Mail Domain
        /// <summary>
        /// <para>This API allows to add a new exchange mail domain to the organizaion.</para>
        /// </summary>
        /// <param name="input">
        /// <para>This is the <see cref="ExchangeMailDomainDto"/> instance holding the mail domain details to be added.</para>
        /// </param>
        /// <returns>
        /// <para>As this is an add service method this will return the success message together with the resource id
        /// to be used for future purpose.</para>
        /// </returns>
        [Route("mail-domains")]
        [HttpPost]
        [ValidateModel]
        [Audit("ExchangeMailDomains", "AddExchangeMailDomain", "", "input.MailDomain")]
        public HttpResponseMessage AddExchangeMailDomain(ExchangeMailDomainDto input)
        {
            // The Audit attribute takes its record key from "input.MailDomain" rather than an id,
            // because no id exists before the add. Renaming the MailDomain property on
            // ExchangeMailDomainDto would break that path string without any compile error.
            return CreateResponseMessage(_exchangeMailDomainTransaction.AddOrganizationMailDomain(input, null));
        }
        #endregion
        #region Get Exchange Mail Domain Details
        /// <summary>
        /// <para>
        /// This API allows to get details of an Exchange mail domain of particular Message id.
        /// </para>
        /// </summary>
        /// <param name="exgMaildomainId">
        /// <para>
        /// An integer parameter referring to the exchange maildomain Id.
        /// </para>
        /// </param>
        /// <returns>
        /// <para>
        /// A single <see cref="ExchangeMailDomainDetailsDto"/> instance wrapped inside the <see cref="HttpResponseMessage"/> 
        /// instance that returns in the form of <see cref="ExchangeMailDomainDetailsDto"/>.
        /// </para>
        /// </returns>
        [Route("mail-domains/{exgMaildomainId:int:min(0)}", Name = "GetExchangemailDomainDetails")]
        [HttpGet]
        public HttpResponseMessage GetExchangemailDomainDetails(int exgMaildomainId)
        {
            // The route constraint int:min(0) means a negative or non-integer id never reaches
            // this action, so routing answers it instead. Zero still matches. The route name
            // "GetExchangemailDomainDetails" is a string that links can be built from, so changing
            // it affects any caller that uses the name.
            return CreateResponseMessage(_exchangeMailDomainTransaction.GetExchangemailDomainDetails(exgMaildomainId));
        }
        #endregion
        #region Edit Exchange Mail Domain
        /// <summary>
        /// <para>This API allows to edit Mail Domain of an organization</para>
        /// </summary>
        /// <param name="exgMaildomainId">
        /// <para>
        /// An Integer Parameter referring to Exchange Mail Domain Id to be edited.
        /// </para>
        /// </param>
        /// <param name="input">
        /// <para>An instance of <see cref="UpdateMailDomainDto"/> containing the details of 
        /// exchange Mail Domain fields that are to be edited.</para>
        /// </param>
        /// <returns>
        /// <para>
        /// A success message id to signify the successful updation of Mail Domain details.
        /// </para>
        /// </returns>
        [Route("mail-domains/{exgMaildomainId:int:min(0)}")]
        [ValidateModel]
        [Audit("ExchangeMailDomains", "EditExchangeMailDomain", "exgMaildomainId", "")]
        [HttpPut]
        public HttpResponseMessage EditExchangeMailDomain(int exgMaildomainId, UpdateMailDomainDto input)
        {
            // This shares the template "mail-domains/{exgMaildomainId:int:min(0)}" with the delete
            // action, and the two are told apart only by HttpPut and HttpDelete. The Audit entry
            // is keyed by the "exgMaildomainId" parameter name, so renaming that parameter also
            // requires changing the attribute.
            if (input == null)
            {
                return SendBadRequestResponse("Input is required");
            }
            input.MailDomainId = exgMaildomainId;
            return CreateResponseMessage(_exchangeMailDomainTransaction.UpdateMailDomainType(input));
        }
        #endregion
        #region Delete Exchange Mail Domain
        /// <summary>
        /// <para>
        /// This API allows to delete an Exchange Mail Domain with the exchange mail domain Id.
        /// </para>
        /// </summary>
        /// <param name="exgMaildomainId">
        /// <para>
        /// Mail domain Id to be deleted.
        /// </para>
        /// </param>
        /// <returns>
        /// <para>
        /// A <see cref="HttpResponseMessage"/> instance signifying the result of the deletion.
        /// </para>
        /// </returns>
        [Route("mail-domains/{exgMaildomainId:int:min(0)}")]
        [ValidateModel]
        [Audit("ExchangeMailDomains", "DeleteExchangeMailDomain", "exgMaildomainId", "")]
        [HttpDelete]
        public HttpResponseMessage DeleteExchangeMailDomain(int exgMaildomainId)
        {
            // Delete has no body to validate, so ValidateModel only sees the route value, which
            // the min(0) constraint has already limited to integers of zero or more. The audit
            // record is keyed by "exgMaildomainId" in the same way as edit.
            return CreateResponseMessage(_exchangeMailDomainTransaction.DeleteOrganizationMailDomain(exgMaildomainId, ApiUserId));
        }
        #endregion

        #region Enable/Disable Exchange Mail Domain
        /// <summary>
        /// <para>This API enables and disables the active status of exchange mail domain.</para>
        /// </summary>
        /// <param name="exgMaildomainId">
        /// <para>
        /// An Integer Parameter referring to Exchange Mail Domain Id to be edited.
        /// </para>
        /// </param>
        /// <param name="input">
        /// <para>An instance of <see cref="UpdateMailDomainDto"/> containing the details of 
        /// exchange Mail Domain fields that are to be edited</para>
        /// </param>
        /// <returns>
        /// <para>
        /// A success message id to signify the successful updation of Mail Domain details.
        /// </para>
        /// </returns>
        [Route("mail-domains/{exgMaildomainId:int:min(0)}/enable-disable")]
        [ValidateModel]
        [Audit("ExchangeMailDomains", "EnableDisableExchangeMailDomain", "exgMaildomainId", "")]
        [HttpPut]
        public HttpResponseMessage EnableDisableExchangeMailDomain(int exgMaildomainId, UpdateMailDomainDto input)
        {
            // This takes the same UpdateMailDomainDto as edit, but on its own "/enable-disable"
            // sub-route, so a status change is audited under "EnableDisableExchangeMailDomain" and
            // not under the edit action. Both keep the same parameter-name coupling with Audit.
            if (input == null)
            {
                return SendBadRequestResponse("Input is required");
            }
            input.MailDomainId = exgMaildomainId;
            return CreateResponseMessage(_exchangeMailDomainTransaction.EnableDisableMailDomain(input));
        }
        #endregion
    }
}
