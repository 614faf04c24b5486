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
    /// The XMPP partners (domain and port) that the Skype for Business server of a server role
    /// (ServerId) federates with, kept on that server: a domain is added once, and only its port
    /// changes.
    /// </summary>
    public class SkypeXmppFederatedPartnerTransaction : TransactionBase, ISkypeXmppFederatedPartnerTransaction
    {
        IEndpointsTransaction _endpoints;
        public IEndpointsTransaction Endpoints
        {
            get { return _endpoints; }
            set { _endpoints = value; }
        }

        public SkypeXmppFederatedPartnerTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        private static SkypeXmppFederatedDomainPDto ToPDto(SkypeXmppFederatedPartnerDto dto, SkypeServerSettingsPDto settings) =>
            new SkypeXmppFederatedDomainPDto { Settings = settings, Domain = dto.DomainName, Port = dto.Port };

        public StatusDto AddSkypeXmppFederatedPartner(SkypeXmppFederatedPartnerDto xmppFederatedPartnerDto) =>
            SkypeServerCommunication.Run(Endpoints, xmppFederatedPartnerDto.ServerId, (skype, settings) => skype.AddXmppFederatedDomain(ToPDto(xmppFederatedPartnerDto, settings)));

        public SkypeXmppFederatedPartnersListDto ListSkypeXmppFederatedPartner(int serverRoleId)
        {
            var output = new SkypeXmppFederatedPartnersListDto();
            return SkypeServerCommunication.Read(output, () => output.Partners = SkypeServerCommunication.Call(Endpoints, serverRoleId, (skype, settings) => skype.GetXmppFederatedDomains(settings)).Domains
                .Select(d => new SkypeXmppFederatedPartnerDto { ServerId = serverRoleId, DomainName = d.Domain, Port = d.Port }).ToList());
        }

        public SkypeXmppFederatedPartnerDto UpdateSkypeXmppFederatedPartner(SkypeXmppFederatedPartnerDto xmppFederatedPartnerDto)
        {
            var status = SkypeServerCommunication.Run(Endpoints, xmppFederatedPartnerDto.ServerId, (skype, settings) => skype.UpdateXmppFederatedDomain(ToPDto(xmppFederatedPartnerDto, settings)));
            xmppFederatedPartnerDto.Success = status.Success;
            xmppFederatedPartnerDto.HttpStatus = status.HttpStatus;
            xmppFederatedPartnerDto.Message = status.Message;
            return xmppFederatedPartnerDto;
        }

        public StatusDto DeleteSkypeXmppFederatedPartner(int serverRoleId, string domain) =>
            SkypeServerCommunication.Run(Endpoints, serverRoleId, (skype, settings) => skype.DeleteXmppFederatedDomain(settings, domain));

        /// <summary>The partners numbered from 1 (ServerFedPartnerId), each with its domain as ActionType.</summary>
        public ItemListDto<SkypeXmppFederatedPartnerItemDto> ListSkypeXmppFederatedPartners(int serverRoleId, int apiUserId)
        {
            var partners = SkypeServerCommunication.Check(ListSkypeXmppFederatedPartner(serverRoleId)).Partners ?? new List<SkypeXmppFederatedPartnerDto>();
            return new ItemListDto<SkypeXmppFederatedPartnerItemDto>
            {
                Items = partners.Select((p, i) => new SkypeXmppFederatedPartnerItemDto { ServerFedPartnerId = i + 1, DomainName = p.DomainName, ActionType = p.DomainName }).ToList(),
                TotalItems = partners.Count
            };
        }

        /// <summary>The server refuses a domain it already has, or an unknown one, so no conflict is known beforehand.</summary>
        public int IsSkypeXmppFederatedPartnerExist(SkypeXmppFederatedPartnerDto xmppFederatedPartnerDto, int apiUserId) => 0;

        public int IsSkypeXmppFederatedPartnerExist(int serverId, int partnerId, int apiUserId) => 0;

        public StatusDto AddSkypeXmppFederatedPartner(SkypeXmppFederatedPartnerDto xmppFederatedPartnerDto, int apiUserId) =>
            SkypeServerCommunication.Check(AddSkypeXmppFederatedPartner(xmppFederatedPartnerDto));

        public SkypeXmppFederatedPartnerDto UpdateSkypeXmppFederatedPartner(SkypeXmppFederatedPartnerDto xmppFederatedPartnerDto, int apiUserId) =>
            SkypeServerCommunication.Check(UpdateSkypeXmppFederatedPartner(xmppFederatedPartnerDto));

        public StatusDto DeleteSkypeXmppFederatedPartner(int serverRoleId, string domain, int apiUserId) =>
            SkypeServerCommunication.Check(DeleteSkypeXmppFederatedPartner(serverRoleId, domain));
    }
}
