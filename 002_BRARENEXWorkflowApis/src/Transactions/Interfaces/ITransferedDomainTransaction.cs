/*
 * Declares listing, adding, reading and deleting transferred domains. Listing takes a search DTO,
 * and deletion names both the transfer and the acting API user.
 */
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.TransferedDomain;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ITransferedDomainTransaction
    {
        TransferedDomainsDto GetAllTransferedDomains(TransferedDomainSearchDto searchDto);
        TransferedDomainDto AddTransferedDomain(TransferedDomainDto inputDto);
        TransferedDomainDto GetTransferedDomainDetails(int domainId);
        StatusDto DeleteTransferedDomain(int transferId, int apiUserId);
    }
}
