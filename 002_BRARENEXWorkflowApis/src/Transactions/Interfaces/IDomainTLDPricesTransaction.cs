/*
 * Declares one lookup that returns all TLD prices matching a DomainTLDSearchDto.
 */
using BRARENEX.Workflow.Apis.Models.DomainTLDs;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IDomainTLDPricesTransaction
    {
        DomainTLDPricesDto GetTLDAllPrices(DomainTLDSearchDto searchDto);
    }
}
