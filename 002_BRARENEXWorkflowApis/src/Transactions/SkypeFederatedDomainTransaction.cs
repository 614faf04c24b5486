/*
 * Adds, removes and lists the SIP domains that a server role's Skype server federates with,
 * through SkypeServerCommunication. The server settings travel inside SkypeFederatedDomainPDto
 * instead of as a separate argument. Listing maps each server entry back to a DTO stamped with the
 * requested role. The server-role overloads pass their results through
 * SkypeServerCommunication.Check, and GetListOfDomains numbers the domains by position.
 */
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Common.Provisioning.Dtos.Skype;
using BRARENEX.Workflow.Apis.Models.Base.Enterprise;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The SIP domains that the Skype for Business server of a server role federates with, kept on
    /// that server (through SkypeServerCommunication).
    /// </summary>
    public class SkypeFederatedDomainTransaction : TransactionBase, ISkypeFederatedDomainTransaction
    {
        /// <summary>
        /// Must be assigned before any server call; every Run and Call receives it along with the
        /// server role.
        /// </summary>
        public IEndpointsTransaction Endpoints { get; set; }

        public SkypeFederatedDomainTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>
        /// Sends the domain name and proxy FQDN together with the role's settings.
        /// </summary>
        public StatusDto AddFederatedSipDomain(SkypeFederatedDomainDto federatedDomainDto) =>
            SkypeServerCommunication.Run(Endpoints, federatedDomainDto.ServerRoleId, (skype, settings) =>
                skype.AddFederatedSipDomain(new SkypeFederatedDomainPDto { Settings = settings, DomainName = federatedDomainDto.DomainName, ProxyFqdn = federatedDomainDto.ProxyFqdn }));

        /// <summary>
        /// Removal needs only the domain name, so no ProxyFqdn is sent.
        /// </summary>
        public StatusDto DeleteFederatedSipDomain(DeleteSkypeFederatedDomainDto delFederatedDomainDto) =>
            SkypeServerCommunication.Run(Endpoints, delFederatedDomainDto.ServerRoleId, (skype, settings) =>
                skype.DeleteFederatedSipDomain(new SkypeFederatedDomainPDto { Settings = settings, DomainName = delFederatedDomainDto.DomainName }));

        public SkypeFederatedDomainListDto GetFederatedSipDomains(int serverRoleId)
        {
            var output = new SkypeFederatedDomainListDto();
            // Each returned domain is stamped with the serverRoleId that was asked for, since the
            // server entry carries only its name and proxy.
            return SkypeServerCommunication.Read(output, () => output.Domains = SkypeServerCommunication.Call(Endpoints, serverRoleId, (skype, settings) => skype.GetFederatedSipDomains(settings)).Domains
                .Select(d => new SkypeFederatedDomainDto { ServerRoleId = serverRoleId, DomainName = d.DomainName, ProxyFqdn = d.ProxyFqdn }).ToList());
        }

        /// <summary>The server refuses a domain it already federates with, so no conflict is known beforehand.</summary>
        public int IsDomainExists(int serverRoleId, int apiUserId) => 0;

        public StatusDto AddFederatedDomain(int serverRoleId, SkypeFederatedDomainDto federatedDomainDto)
        {
            // The argument overwrites the DTO's ServerRoleId, so the caller's object is changed
            // before the add.
            federatedDomainDto.ServerRoleId = serverRoleId;
            return SkypeServerCommunication.Check(AddFederatedSipDomain(federatedDomainDto));
        }

        public StatusDto DeleteFederatedDomain(int serverRoleId, string domainName) =>
            SkypeServerCommunication.Check(DeleteFederatedSipDomain(new DeleteSkypeFederatedDomainDto { ServerRoleId = serverRoleId, DomainName = domainName }));

        /// <summary>The federated domains numbered from 1 (ServerFedDomainId), each with its name as ActionType.</summary>
        public ItemListDto<SkypeFederatedDomainItemDto> GetListOfDomains(int serverRoleId, int apiUserId)
        {
            // A null Domains list becomes empty, so the count below is 0 rather than failing.
            var domains = SkypeServerCommunication.Check(GetFederatedSipDomains(serverRoleId)).Domains ?? new List<SkypeFederatedDomainDto>();
            // The ids are positions, not stored keys. For example, a.com and b.com get
            // ServerFedDomainId 1 and 2 with TotalItems 2, and removing a.com makes b.com number
            // 1.
            return new ItemListDto<SkypeFederatedDomainItemDto>
            {
                Items = domains.Select((d, i) => new SkypeFederatedDomainItemDto { ServerFedDomainId = i + 1, ActionType = d.DomainName }).ToList(),
                TotalItems = domains.Count
            };
        }
    }
}
