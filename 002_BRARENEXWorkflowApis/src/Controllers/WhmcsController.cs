using System.Net.Http;
using System.Web.Http;
using AutoMapper;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Helper.MapperFactory;
using BRARENEX.Workflow.Apis.Models.Organization;
using BRARENEX.Workflow.Apis.Models.Plan;
using BRARENEX.Workflow.Apis.Models.Whmcs;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Amazon;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Provisioning.Endpoints;
using BRARENEX.Common.Constants;
using BRARENEX.Workflow.Apis.Models;
using BRARENEX.Workflow.Apis.Models.ExchangeMailDomain;
using BRARENEX.Workflow.Apis.Models.VirtualizationServer;
using BRARENEX.Workflow.Apis.Models.Websites;
using BRARENEX.Workflow.Apis.Models.ExchangeMailBox;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// Every action in this controller goes through the rights check, so callers need rights before
    /// any order work runs. The routes sit under the "whmcs" prefix.
    /// </summary>
    [ValidateRights]
    [RoutePrefix("whmcs")]
    public class WhmcsController : BaseController
    {
        private readonly ISoldPlanTransaction _soldPlanTransaction;
        private readonly IWebsitesTransaction _websitesTransaction;
        private readonly IVirtualizationServerTransaction _virtualizationServerTransaction;
        private readonly IUserTransaction _userTransaction;
        private readonly IOrganizationTransaction _organizationTransaction;
        private readonly IExchangeMailDomainTransaction _exchangeMailDomainTransaction;
        private readonly IExgMailboxTransaction _exgMailboxTransaction;
        private readonly IUserPermissionsTransaction _userPermTransaction;

        /// <summary>
        /// The container supplies all eight transaction services. Each is kept read-only for the
        /// life of the controller.
        /// </summary>
        public WhmcsController(IUserPermissionsTransaction userPermTransaction, IExgMailboxTransaction exgMailboxTransaction, IExchangeMailDomainTransaction exchangeMailDomainTransaction, IOrganizationTransaction organizationTransaction, IUserTransaction userTransaction, ISoldPlanTransaction soldPlanTransaction, IVirtualizationServerTransaction virtualizationServerTransaction, IWebsitesTransaction websitesTransaction)
        {
            _userPermTransaction = userPermTransaction;
            _exgMailboxTransaction = exgMailboxTransaction;
            _exchangeMailDomainTransaction = exchangeMailDomainTransaction;
            _organizationTransaction = organizationTransaction;
            _userTransaction = userTransaction;
            _soldPlanTransaction = soldPlanTransaction;
            _virtualizationServerTransaction = virtualizationServerTransaction;
            _websitesTransaction = websitesTransaction;
        }

        /// <summary>
        /// The full route is DELETE whmcs/terminate-order. The body is validated by ValidateModel,
        /// and the call is recorded under the "Whmcs"/"TerminateOrder" audit entry.
        /// </summary>
        [Route("terminate-order")]
        [Audit("Whmcs", "TerminateOrder", "", "")]
        [ValidateModel]
        [HttpDelete]
        public HttpResponseMessage TerminateOrder(TerminateOrderDto orderDto)
        {
            return null;
        }

        /// <summary>
        /// This always returns null, whatever organization is passed in.
        /// </summary>
        private OrganizationDeleteDto MapToDeleteDto(OrganizationDto organization)
        {
            return null;
        }

        /// <summary>
        /// This returns true for every id, so any caller that branches on it always takes the mock
        /// branch.
        /// </summary>
        private bool IsMockMapping(int conditionalApiUserId)
        {
            return true;
        }


    }
}
