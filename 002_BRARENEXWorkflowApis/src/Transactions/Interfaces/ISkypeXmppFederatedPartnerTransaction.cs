/*
 * Declares the operations on a Skype server role's XMPP federated partners: adding, listing,
 * updating and deleting. Each comes in a plain form and an API-user form. The API-user set also
 * has two existence checks.
 */
using BRARENEX.Workflow.Apis.Models.Base.Enterprise;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ISkypeXmppFederatedPartnerTransaction
    {
        StatusDto AddSkypeXmppFederatedPartner(SkypeXmppFederatedPartnerDto xmppFederatedPartnerDto);

        SkypeXmppFederatedPartnersListDto ListSkypeXmppFederatedPartner(int serverRoleId);

        /// <summary>
        /// Update returns the partner DTO rather than a status, in both forms.
        /// </summary>
        SkypeXmppFederatedPartnerDto UpdateSkypeXmppFederatedPartner(SkypeXmppFederatedPartnerDto xmppFederatedPartnerDto);

        /// <summary>
        /// Deletion names the partner by its domain string within the server role.
        /// </summary>
        StatusDto DeleteSkypeXmppFederatedPartner(int serverRoleId, string domain);

        /// <summary>
        /// The skype-server routes' forms: the partners as numbered items, and changes that throw
        /// the server's refusal as the answer.
        /// </summary>
        ItemListDto<SkypeXmppFederatedPartnerItemDto> ListSkypeXmppFederatedPartners(int serverRoleId, int apiUserId);

        /// <summary>
        /// The existence checks return int. One takes the partner DTO; the other takes the server
        /// id and partner id.
        /// </summary>
        int IsSkypeXmppFederatedPartnerExist(SkypeXmppFederatedPartnerDto xmppFederatedPartnerDto, int apiUserId);

        int IsSkypeXmppFederatedPartnerExist(int serverId, int partnerId, int apiUserId);

        StatusDto AddSkypeXmppFederatedPartner(SkypeXmppFederatedPartnerDto xmppFederatedPartnerDto, int apiUserId);

        SkypeXmppFederatedPartnerDto UpdateSkypeXmppFederatedPartner(SkypeXmppFederatedPartnerDto xmppFederatedPartnerDto, int apiUserId);

        StatusDto DeleteSkypeXmppFederatedPartner(int serverRoleId, string domain, int apiUserId);
    }
}
