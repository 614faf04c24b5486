using BRARENEX.Workflow.Apis.Models.Base.Enterprise;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ISkypeFederatedDomainTransaction
    {
        /// <summary>
        /// Adds a domain that this server federates with.
        /// </summary>
        StatusDto AddFederatedSipDomain(SkypeFederatedDomainDto federatedDomainDto);

        /// <summary>
        /// Delete details come in their own type rather than as a domain name.
        /// </summary>
        StatusDto DeleteFederatedSipDomain(DeleteSkypeFederatedDomainDto delFederatedDomainDto);

        /// <summary>
        /// Lists the federated domains for one server role.
        /// </summary>
        SkypeFederatedDomainListDto GetFederatedSipDomains(int serverRoleId);

        /// <summary>
        /// The skype-server routes' forms: the domain added to or removed from the server role's
        /// server, and the domains listed as numbered items.
        /// </summary>
        int IsDomainExists(int serverRoleId, int apiUserId);

        StatusDto AddFederatedDomain(int serverRoleId, SkypeFederatedDomainDto federatedDomainDto);

        StatusDto DeleteFederatedDomain(int serverRoleId, string domainName);

        ItemListDto<SkypeFederatedDomainItemDto> GetListOfDomains(int serverRoleId, int apiUserId);
    }
}
