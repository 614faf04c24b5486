using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ISkypeXmppFederatedPartnerTransaction
    {
        /// <summary>
        /// Adds an XMPP partner on one server role.
        /// </summary>
        StatusDto AddSkypeXmppFederatedPartner(SkypeXmppFederatedPartnerDto xmppFederatedPartnerDto);

        SkypeXmppFederatedPartnersListDto ListSkypeXmppFederatedPartner(int serverRoleId);

        /// <summary>
        /// Update returns the partner as stored after the change, not a status.
        /// </summary>
        SkypeXmppFederatedPartnerDto UpdateSkypeXmppFederatedPartner(SkypeXmppFederatedPartnerDto xmppFederatedPartnerDto);

        /// <summary>
        /// Partners are found by server role and domain for deletion, not by a stored id.
        /// </summary>
        StatusDto DeleteSkypeXmppFederatedPartner(int serverRoleId, string domain);
    }
}
