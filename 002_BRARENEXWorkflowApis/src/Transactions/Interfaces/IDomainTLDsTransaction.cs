using BRARENEX.Workflow.Apis.Models.DomainTLDs;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Contract for managing the list of domain TLDs and importing them from a file.
    /// </summary>
    public interface IDomainTLDsTransaction
    {
        DomainTLDsDto GetAllDomainTLDs(DomainTLDSearchDto searchDto);
        DomainTLDDto AddTLD(DomainTLDDto tldDto);
        StatusDto DeleteTLD(int tldId, int apiUserId);
        /// <summary>
        /// userId defaults to 0 when the caller gives no user.
        /// </summary>
        DomainTLDDto GetTLDDetails(int tldId, int userId = 0);
        DomainTLDDto UpdateTLD(DomainTLDDto tldDto);
        /// <summary>
        /// Returns nothing, so import results are not passed back through this call.
        /// </summary>
        void MigrateTLDs(string fileName, int domainRegId, string domainRegistrar, int userId, int apiUserId);
    }
}
