/*
 * Declares recording a violated resource and searching recorded ones with a search DTO, both using
 * bandwidth-usage models.
 */
using BRARENEX.Workflow.Apis.Models.BandWidthUsage;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IViolatedResourcesTransaction
    {
        ViolatedResourceDto AddViolatedResource (ViolatedResourceDto violatedResource);
        ViolatedResourcesDto GetViolatedResources(ViolatedResourcesSearchDto resourcesSearch);
    }
}
