/*
 * Exposes a DELETE endpoint under the whmcs route that tears down one customer order across
 * several services. TerminateOrder looks up the named user and checks that it sits under the
 * calling API user. It then deletes, in a fixed order, the matching mailboxes, mail domains and
 * Exchange organization, then sold plans with the given plan name, then virtual machines, then
 * websites. Each service is reached through its injected transaction object, and most deletes
 * carry CurrentApiUserId from the base controller. A failed mailbox, mail domain, organization or
 * machine delete ends the request with that status; otherwise the request object comes back marked
 * as successful.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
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
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.VirtualizationServer;
using BRARENEX.Workflow.Apis.Models.Website;
using BRARENEX.Workflow.Apis.Models.Virtualization;

namespace BRARENEX.Workflow.Apis.Controllers
{
    [ValidateRights]
    [RoutePrefix("whmcs")]
    public class WhmcsController : BaseController
    {
        /// <summary>
        /// One transaction object per service the order can touch; all are set once by the
        /// constructor and only read afterwards.
        /// </summary>
        private readonly ISoldPlanTransaction _soldPlanTransaction;
        private readonly IWebsitesTransaction _websitesTransaction;
        private readonly IVirtualizationServerTransaction _virtualizationServerTransaction;
        private readonly IUserTransaction _userTransaction;
        private readonly IOrganizationTransaction _organizationTransaction;
        private readonly IExchangeMailDomainTransaction _exchangeMailDomainTransaction;
        private readonly IExgMailboxTransaction _exgMailboxTransaction;
        private readonly IUserPermissionsTransaction _userPermTransaction;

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
        /// Takes a DELETE request whose body carries the names to remove; a name left empty skips
        /// that kind of service, except the plan name and mail domain name, which are always
        /// compared.
        /// </summary>
        [Route("terminate-order")]
        [Audit("Whmcs", "TerminateOrder", "", "")]
        [ValidateModel]
        [HttpDelete]
        public HttpResponseMessage TerminateOrder(TerminateOrderDto orderDto)
        {
            // The order's services, of its user only: the mailbox and the mail domain of its
            // organization, the organization, the sold plan of the plan's name, the machine and the website.
            var customer = _userTransaction.GetOwnerByUsername(orderDto.UserName);
            if (IsMockMapping(customer.UserId))
                return SendNotFoundResponse("user not found");
            var userId = customer.UserId;
            var organization = string.IsNullOrEmpty(orderDto.OrganizationName) ? null : _organizationTransaction.GetOrganizationByName(orderDto.OrganizationName);
            // If the organization is missing or owned by someone else, the whole mail and
            // organization step is skipped without error and the other services are still
            // processed.
            if (organization != null && organization.OwnerId == userId)
            {
                // Mailboxes are found by name across all organizations and then narrowed to this
                // organization, so a same-named mailbox elsewhere is left alone.
                var mailboxes = string.IsNullOrEmpty(orderDto.MailBoxName) ? new List<ExgMailboxDto>()
                    : _exgMailboxTransaction.GetMailboxDetailsByName(orderDto.MailBoxName).Mailboxes.Where(m => m.OrganizationId == organization.OrganizationId).ToList();
                var mailDomains = _exchangeMailDomainTransaction.GetAllExchangemailDomains(new ExchangeMailDomainSearchDto { OrganizationId = organization.OrganizationId })
                    .MailDomains.Where(d => d.DomainName == orderDto.MailDomainName).ToList();
                // The chain is lazy, so deletes run one by one and FirstOrDefault stops at the
                // first failure. For example, with two mailboxes and one domain, if the second
                // mailbox fails, the domain and organization are never touched and that failure is
                // returned. The organization is deleted only when every earlier delete succeeded
                // or there was nothing to delete.
                var status = mailboxes.Select(m => _exgMailboxTransaction.DeleteExgMailbox(m.Id, CurrentApiUserId))
                    .Concat(mailDomains.Select(d => _exchangeMailDomainTransaction.DeleteOrganizationMailDomain(d.MailDomainId, CurrentApiUserId)))
                    .FirstOrDefault(deleted => !deleted.Success)
                    ?? _organizationTransaction.DeleteExchangeOrganization(MapToDeleteDto(organization));
                if (!status.Success)
                    return CreateResponseMessage(status);
            }
            // ToList collects the IDs before any delete runs. A plan whose DTO comes back null has
            // a null name, so it only matches a null PlanName. The request goes on whatever
            // DeleteSoldPlan returns.
            foreach (var soldPlanId in _soldPlanTransaction.GetSoldPlanIds(userId).Where(id => _soldPlanTransaction.GetSellPlanDto(id)?.PlanName == orderDto.PlanName).ToList())
                _soldPlanTransaction.DeleteSoldPlan(soldPlanId);
            if (!string.IsNullOrEmpty(orderDto.VMachineName))
                foreach (var machine in _virtualizationServerTransaction.GetAllVirtualMachines(new VirtualMachineSearchDto { OwnerId = userId, DisplayName = orderDto.VMachineName })
                    .VirtualMachines.Where(vm => vm.DisplayName == orderDto.VMachineName).ToList())
                {
                    var status = _virtualizationServerTransaction.DeleteVirtualMachine(null, machine);
                    if (!status.Success)
                        return CreateResponseMessage(status);
                }
            if (!string.IsNullOrEmpty(orderDto.WebsiteName))
            {
                // A website is kept under its account's owner and made by the user.
                var search = new WebsiteSearchDto { Filters = new List<Filter> { new Filter { Name = "OwnerId", Value = customer.OwnerId.ToString() }, new Filter { Name = "conditionalApiUserId", Value = userId.ToString() } } };
                // A website matches if either its display name or its domain name equals
                // WebsiteName; results of DeleteWebsite are not checked.
                foreach (var website in _websitesTransaction.GetAllWebsites(search).Items.Where(w => w.DisplayName == orderDto.WebsiteName || w.DomainName == orderDto.WebsiteName).ToList())
                    _websitesTransaction.DeleteWebsite(website.WebsiteId, CurrentApiUserId);
            }
            // The request DTO is reused as the response body, with Code set to the text "200".
            orderDto.Success = true;
            orderDto.Code = ((int)HttpStatusCode.OK).ToString();
            orderDto.Message = "order terminated";
            return CreateResponseMessage(orderDto);
        }

        /// <summary>
        /// The organization's delete, made by the caller.
        /// </summary>
        private OrganizationDeleteDto MapToDeleteDto(OrganizationDto organization)
        {
            // Copies the organization's fields into the delete DTO through the shared mapper, then
            // stamps the caller's ID.
            var deleteDto = MapperFactory.GetMapper<OrganizationDto, OrganizationDeleteDto>().Map<OrganizationDeleteDto>(organization);
            deleteDto.ApiUserId = CurrentApiUserId;
            return deleteDto;
        }

        /// <summary>
        /// True when the order's user maps to no customer under the caller (no such user, or the
        /// caller's own account): then nothing is terminated, the mock
        /// branch.
        /// </summary>
        private bool IsMockMapping(int conditionalApiUserId)
        {
            // The check short-circuits: for an ID of zero or less, IsUserUnderParent is never
            // called.
            return conditionalApiUserId <= 0 || !_userTransaction.IsUserUnderParent(CurrentApiUserId, conditionalApiUserId);
        }


    }
}
