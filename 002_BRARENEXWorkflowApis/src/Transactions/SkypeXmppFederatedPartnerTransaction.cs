using System.Linq;
using BRARENEX.DAL.Skype;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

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

        public StatusDto AddSkypeXmppFederatedPartner(SkypeXmppFederatedPartnerDto xmppFederatedPartnerDto)
        {
            using (var skypeXmppFederatedPartnerRepository = _unitOfWork.GetSkypeXmppFederatedPartnerRepository())
            {
                // The role id comes from isRemote, not from the caller. A domain may therefore
                // exist once per server role.
                int serverRoleId = _skypeServerTransaction.GenerateServerId(xmppFederatedPartnerDto.isRemote);

                // Uniqueness is keyed on role and domain only. Re-adding a known domain with
                // another port is refused here and must go through
                // UpdateSkypeXmppFederatedPartner.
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
                // The add happens inside the using block, before the repository is disposed.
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

                // First throws InvalidOperationException when no partner matches. Role and domain
                // are the lookup key, so only the port can change here.
                var editedSkypeXmppFederatedPartner =
                    skypeXmppFederatedPartnerRepository.GetAll().First(e => e.ServerRoleId == serverRoleId && e.Domain == xmppFederatedPartnerDto.domain);
                editedSkypeXmppFederatedPartner.Port = xmppFederatedPartnerDto.port;

                skypeXmppFederatedPartnerRepository.Edit(editedSkypeXmppFederatedPartner);
                // Returns the input DTO as given, not a copy re-read from the repository.
                return xmppFederatedPartnerDto;
            }
        }

        public StatusDto DeleteSkypeXmppFederatedPartner(int serverRoleId, string domain)
        {
            using (var skypeXmppFederatedPartnerRepository = _unitOfWork.GetSkypeXmppFederatedPartnerRepository())
            {
                // This takes the role id directly, unlike add and update, which derive it from
                // isRemote. Callers must pass the stored id. First throws
                // InvalidOperationException when nothing matches, so a missing partner never
                // yields a status.
                skypeXmppFederatedPartnerRepository.Delete(skypeXmppFederatedPartnerRepository.GetAll().First(e => e.ServerRoleId == serverRoleId && e.Domain == domain));
                return new StatusDto
                {
                    status = "SUCCESS",
                    message = "Xmpp Federated Partner Deleted Successfully"
                };
            }
        }
    }
}
