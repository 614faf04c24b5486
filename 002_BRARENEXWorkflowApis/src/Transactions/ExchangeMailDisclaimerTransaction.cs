/*
 * Reads and changes each organization's mail disclaimer on its Exchange server; nothing is stored
 * in the panel's rows. Every writer goes through OrganizationExchange.Run with the organization's
 * id, and the organization is named to the server by its SystemName, either through ToPDto or
 * through an OrganizationPDto. Listing asks each matching organization's server in turn and
 * flattens the answers. Endpoints has to be set before any method is called.
 */
using System.Linq;
using BRARENEX.Common.Provisioning.Dtos.Exchange;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The mail disclaimer of an Exchange organization (one per organization, keyed by its id), kept
    /// on the organization's Exchange server.
    /// </summary>
    public class ExchangeMailDisclaimerTransaction : TransactionBase, IExchangeMialDisclaimerTransaction
    {
        public IEndpointsTransaction Endpoints { get; set; }

        public ExchangeMailDisclaimerTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>
        /// The organization must not be null, since its SystemName is read directly.
        /// </summary>
        private static ExchangeMailDisclaimerPDto ToPDto(ExchangeMailDisclaimerDto disclaimer, Organization organization) => new ExchangeMailDisclaimerPDto
        {
            OrganizationName = organization.SystemName, DisclaimerName = disclaimer.DisclaimerName, DisclaimerText = disclaimer.DisclaimerText, ApplyIfSentTo = disclaimer.ApplyIfSentTo, Enabled = disclaimer.Enabled
        };

        public ExchangeMailDisclaimerDto AddMailDisclaimer(ExchangeMailDisclaimerDto mailDisclaimerDto)
        {
            // A new disclaimer is always sent enabled, whatever the caller set. The answer is the
            // same DTO, as returned by Run.
            mailDisclaimerDto.Enabled = true;
            return OrganizationExchange.Run(Endpoints, mailDisclaimerDto.OrganizationId, mailDisclaimerDto, (exchange, organization) => exchange.AddOrganizationDisclaimer(ToPDto(mailDisclaimerDto, organization)));
        }

        public ExchangeMailDisclaimersDto GetAllMailDisclaimers(ExchangeMailDisclaimerSearchDto searchDto)
        {
            // An organization whose server gives no answer, or no disclaimer list, adds nothing,
            // so one unreachable server does not fail the whole list. Each disclaimer is tagged
            // with its organization's id and owner.
            var disclaimers = OrganizationExchange.Organizations(searchDto.OrganizationId, searchDto.OwnerId)
                .SelectMany(organization => (OrganizationExchange.Read(Endpoints, organization, exchange => exchange.GetOrganizationDisclaimer(new OrganizationPDto { OrganizationName = organization.SystemName }))?.Disclaimers ?? new System.Collections.Generic.List<ExchangeMailDisclaimerPDto>())
                    .Select(x => new ExchangeMailDisclaimerDto { OrganizationId = organization.Id, OwnerId = organization.OwnerId, DisclaimerName = x.DisclaimerName, DisclaimerText = x.DisclaimerText, ApplyIfSentTo = x.ApplyIfSentTo, Enabled = x.Enabled })).ToList();
            // TotalRecords is the length of the whole flattened list, since no paging is applied.
            return Ok(new ExchangeMailDisclaimersDto { MailDisclaimers = disclaimers, TotalRecords = disclaimers.Count });
        }

        public StatusDto DeleteMailDisclaimer(int organizationId, int apiUserId) =>
            OrganizationExchange.Run(Endpoints, organizationId, new StatusDto(), (exchange, organization) => exchange.RemoveOrganizationDisclaimer(new OrganizationPDto { OrganizationName = organization.SystemName }));

        /// <summary>
        /// Only the organization's name and the Enabled flag are sent.
        /// </summary>
        public StatusDto EnableDisableMailDisclaimer(ExchangeMailDisclaimerEnableDisableDto input) =>
            OrganizationExchange.Run(Endpoints, input.OrganizationId, new StatusDto(), (exchange, organization) => exchange.EnableDisableOrganizationDisclaimer(new ExchangeMailDisclaimerPDto { OrganizationName = organization.SystemName, Enabled = input.Enabled }));

        public StatusDto UpdateMailDisclaimer(ExchangeMailDisclaimerDto input) =>
            OrganizationExchange.Run(Endpoints, input.OrganizationId, new StatusDto(), (exchange, organization) => exchange.UpdateOrganizationDisclaimer(ToPDto(input, organization)));
    }
}
