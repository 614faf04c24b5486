/*
 * Manages XMPP federated partners of Skype server roles in two ways. The overloads without
 * apiUserId work on the repository from the unit of work and key each partner by server role id
 * and domain. For add and update, the role id comes from ISkypeServerTransaction.GenerateServerId
 * given the request's isRemote flag. The apiUserId overloads go through SkypeServerCommunication:
 * list and delete wrap the repository methods in Shell, while add and update call the Skype server
 * through Run with the Endpoints property, set by assignment rather than by the constructor, and
 * the request's ServerId. Every one of these results passes through Check.
 */
using System.Linq;
using BRARENEX.DAL.Skype;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using System.Collections.Generic;
using BRARENEX.Common.Provisioning.Dtos.Skype;
using BRARENEX.Workflow.Apis.Models.Base.Enterprise;

namespace BRARENEX.Workflow.Apis.Transactions
{
    public class SkypeXmppFederatedPartnerTransaction : TransactionBase, ISkypeXmppFederatedPartnerTransaction
    {
        private readonly ISkypeServerTransaction _skypeServerTransaction;

        IEndpointsTransaction _endpoints;
        public IEndpointsTransaction Endpoints
        {
            get { return _endpoints; }
            set { _endpoints = value; }
        }

        /// <summary>
        /// transectionName goes unchanged to TransactionBase, and skypeServerTransaction supplies
        /// the role ids used by the repository add and update.
        /// </summary>
        public SkypeXmppFederatedPartnerTransaction(IErrorLogTransaction logger, string transectionName, ISkypeServerTransaction skypeServerTransaction) : base(logger, transectionName)
        {
            _skypeServerTransaction = skypeServerTransaction;
        }

        public StatusDto AddSkypeXmppFederatedPartner(SkypeXmppFederatedPartnerDto xmppFederatedPartnerDto)
        {
            using (var skypeXmppFederatedPartnerRepository = _unitOfWork.GetSkypeXmppFederatedPartnerRepository())
            {
                // The role id is derived from isRemote, so callers choose a local or remote role
                // rather than naming one. The same derivation in the update keeps both methods on
                // the same key.
                int serverRoleId = _skypeServerTransaction.GenerateServerId(xmppFederatedPartnerDto.isRemote);

                // A partner is unique per role and domain. The same domain may exist under another
                // role id, but a second one under the same role returns FAILED without writing.
                if (skypeXmppFederatedPartnerRepository.GetAll().Any(e => e.ServerRoleId == serverRoleId && e.Domain == xmppFederatedPartnerDto.domain))
                {
                    return new StatusDto()
                    {
                        status = "FAILED",
                        message = "Xampp Federated Partner Already Exist"
                    };
                }

                var newSkypeXmppFederatedPartner = new SkypeXmppFederatedPartner()
                {
                    ServerRoleId = serverRoleId,
                    Domain = xmppFederatedPartnerDto.domain,
                    Port = xmppFederatedPartnerDto.port
                };
                skypeXmppFederatedPartnerRepository.Add(newSkypeXmppFederatedPartner);

                return new StatusDto()
                {
                    status = "SUCCESS",
                    message = "Xampp Federated Partner Added Successfully"
                };
            }
        }

        public SkypeXmppFederatedPartnersListDto ListSkypeXmppFederatedPartner(int serverRoleId)
        {
            // When the role has no partners, the result holds an empty list rather than null, and
            // each item copies only domain and port.
            using (var skypeXmppFederatedPartnerRepository = _unitOfWork.GetSkypeXmppFederatedPartnerRepository())
            {
                var skypeXmppFederatedPartnerDto = new SkypeXmppFederatedPartnersListDto
                {
                    skypeXmppFederatedPartnerList = skypeXmppFederatedPartnerRepository.GetAll().Where(e => e.ServerRoleId == serverRoleId).Select(e => new SkypeXmppFederatedPartnerDto
                    {
                        domain = e.Domain,
                        port = e.Port
                    }).ToList()
                };

                return skypeXmppFederatedPartnerDto;
            }
        }

        public SkypeXmppFederatedPartnerDto UpdateSkypeXmppFederatedPartner(SkypeXmppFederatedPartnerDto xmppFederatedPartnerDto)
        {
            using (var skypeXmppFederatedPartnerRepository = _unitOfWork.GetSkypeXmppFederatedPartnerRepository())
            {
                int serverRoleId = _skypeServerTransaction.GenerateServerId(xmppFederatedPartnerDto.isRemote);

                // First throws InvalidOperationException when no partner matches the role and
                // domain. Only the port can change, since role and domain form the lookup key.
                var editedSkypeXmppFederatedPartner =
                    skypeXmppFederatedPartnerRepository.GetAll().First(e => e.ServerRoleId == serverRoleId && e.Domain == xmppFederatedPartnerDto.domain);
                editedSkypeXmppFederatedPartner.Port = xmppFederatedPartnerDto.port;

                skypeXmppFederatedPartnerRepository.Edit(editedSkypeXmppFederatedPartner);
                // The request object itself is returned, not a reread of the stored row.
                return xmppFederatedPartnerDto;
            }
        }

        public StatusDto DeleteSkypeXmppFederatedPartner(int serverRoleId, string domain)
        {
            using (var skypeXmppFederatedPartnerRepository = _unitOfWork.GetSkypeXmppFederatedPartnerRepository())
            {
                // As in the update, First throws when the role and domain pair is absent, so
                // SUCCESS is returned only after Delete was called on a match.
                skypeXmppFederatedPartnerRepository.Delete(skypeXmppFederatedPartnerRepository.GetAll().First(e => e.ServerRoleId == serverRoleId && e.Domain == domain));
                return new StatusDto
                {
                    status = "SUCCESS",
                    message = "Xmpp Federated Partner Deleted Successfully"
                };
            }
        }

        /// <summary>The partners numbered from 1 (ServerFedPartnerId), each with its domain as ActionType.</summary>
        public ItemListDto<SkypeXmppFederatedPartnerItemDto> ListSkypeXmppFederatedPartners(int serverRoleId, int apiUserId)
        {
            // A null list in the checked result becomes empty. Numbering follows list order, so
            // two partners yield ids 1 and 2 with TotalItems 2.
            var partners = SkypeServerCommunication.Check(SkypeServerCommunication.Shell(() => ListSkypeXmppFederatedPartner(serverRoleId))).skypeXmppFederatedPartnerList ?? new List<SkypeXmppFederatedPartnerDto>();
            return new ItemListDto<SkypeXmppFederatedPartnerItemDto>
            {
                Items = partners.Select((p, i) => new SkypeXmppFederatedPartnerItemDto { ServerFedPartnerId = i + 1, DomainName = p.DomainName, ActionType = p.DomainName }).ToList(),
                TotalItems = partners.Count
            };
        }

        /// <summary>The server refuses a domain it already has, or an unknown one, so no conflict is known beforehand.</summary>
        public int IsSkypeXmppFederatedPartnerExist(SkypeXmppFederatedPartnerDto xmppFederatedPartnerDto, int apiUserId) => 0;

        /// <summary>
        /// Returns 0 for any input, like the overload above.
        /// </summary>
        public int IsSkypeXmppFederatedPartnerExist(int serverId, int partnerId, int apiUserId) => 0;

        /// <summary>
        /// The settings are whatever Run supplies for the chosen server, and domain and port are
        /// copied from the request.
        /// </summary>
        private static SkypeXmppFederatedDomainPDto ToPDto(SkypeXmppFederatedPartnerDto dto, SkypeServerSettingsPDto settings) =>
            new SkypeXmppFederatedDomainPDto { Settings = settings, Domain = dto.DomainName, Port = dto.Port };

        /// <summary>A partner of the server role the request names (ServerId).</summary>
        public StatusDto AddSkypeXmppFederatedPartner(SkypeXmppFederatedPartnerDto xmppFederatedPartnerDto, int apiUserId) =>
            SkypeServerCommunication.Check(SkypeServerCommunication.Run(Endpoints, xmppFederatedPartnerDto.ServerId, (skype, settings) => skype.AddXmppFederatedDomain(ToPDto(xmppFederatedPartnerDto, settings))));

        public SkypeXmppFederatedPartnerDto UpdateSkypeXmppFederatedPartner(SkypeXmppFederatedPartnerDto xmppFederatedPartnerDto, int apiUserId)
        {
            // The same request object is returned with Success and HttpStatus copied from the
            // checked status, so the caller's instance is changed.
            var status = SkypeServerCommunication.Check(SkypeServerCommunication.Run(Endpoints, xmppFederatedPartnerDto.ServerId, (skype, settings) => skype.UpdateXmppFederatedDomain(ToPDto(xmppFederatedPartnerDto, settings))));
            xmppFederatedPartnerDto.Success = status.Success;
            xmppFederatedPartnerDto.HttpStatus = status.HttpStatus;
            return xmppFederatedPartnerDto;
        }

        /// <summary>
        /// Delegates to the repository delete above inside Shell, so the exception First throws for
        /// a missing pair is raised within that wrapper.
        /// </summary>
        public StatusDto DeleteSkypeXmppFederatedPartner(int serverRoleId, string domain, int apiUserId) =>
            SkypeServerCommunication.Check(SkypeServerCommunication.Shell(() => DeleteSkypeXmppFederatedPartner(serverRoleId, domain)));
    }
}
