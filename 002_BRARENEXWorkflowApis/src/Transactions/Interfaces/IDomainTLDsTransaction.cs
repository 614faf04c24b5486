/*
 * Declares TLD management in two forms. The first form uses workflow-model DTOs; the second uses
 * BRARENEX.Common.Provisioning DTOs and adds an apiUserId to its add, update and get calls. Both
 * forms search with the same DomainTLDSearchDto. The two MigrateTLDs overloads differ in their
 * source, a file name or a registrant id, and only the second returns a summary.
 */
using BRARENEX.Workflow.Apis.Models.DomainTLDs;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IDomainTLDsTransaction
    {
        DomainTLDsDto GetAllDomainTLDs(DomainTLDSearchDto searchDto);
        DomainTLDDto AddTLD(DomainTLDDto tldDto);
        /// <summary>
        /// Returns an int rather than a StatusDto; its meaning is left to the implementation.
        /// </summary>
        int DeleteTLD(int tldId, int apiUserId);
        /// <summary>
        /// userId defaults to 0 when the caller leaves it out.
        /// </summary>
        DomainTLDDto GetTLDDetails(int tldId, int userId = 0);
        DomainTLDDto UpdateTLD(DomainTLDDto tldDto);
        void MigrateTLDs(string fileName, int domainRegId, string domainRegistrar, int userId, int apiUserId);

        /// <summary>
        /// Returns a paged result of provisioning TLD DTOs, unlike GetAllDomainTLDs, which returns
        /// DomainTLDsDto.
        /// </summary>
        BRARENEX.Common.Provisioning.Dtos.DomainTLDs.PagedResultPDto<BRARENEX.Common.Provisioning.Dtos.DomainTLDs.DomainTLDDto> GetDomainTLDs(DomainTLDSearchDto searchDto);
        BRARENEX.Common.Provisioning.Dtos.DomainTLDs.DomainTLDDto AddTLD(BRARENEX.Common.Provisioning.Dtos.DomainTLDs.DomainTLDDto tldDto, int apiUserId);
        BRARENEX.Common.Provisioning.Dtos.DomainTLDs.DomainTLDDto UpdateTLD(int tldId, BRARENEX.Common.Provisioning.Dtos.DomainTLDs.DomainTLDDto tldDto, int apiUserId);
        /// <summary>
        /// includeMigratedResources defaults to false, so callers that omit it ask without migrated
        /// resources.
        /// </summary>
        BRARENEX.Common.Provisioning.Dtos.DomainTLDs.DomainTLDDto GetTLDById(int tldId, int apiUserId, bool includeMigratedResources = false);
        /// <summary>Moves the TLDs of registrant registrantId to the registrant domainRegId.</summary>
        BRARENEX.Common.Provisioning.Dtos.DomainTLDs.MigrateSummaryPDto MigrateTLDs(int registrantId, long domainRegId, MigrateDomainRegistrationResourcesDto input, int apiUserId);
    }
}
