using BRARENEX.Workflow.Apis.Models.CResource;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Contract for CResource records.
    /// </summary>
    public partial interface ICResourceTransaction
    {
        CResourceDto AddCResource(CResourceDto cResourceDetails);

        /// <summary>
        /// Update takes and returns its own DTO type, separate from the one used by add and get.
        /// </summary>
        UpdateCResourceDto UpdateCResource(UpdateCResourceDto cResourceDetails);

        CResourceDto GetCResourceDetails(int cResourceId);

        /// <summary>
        /// Delete records which API user requested it.
        /// </summary>
        StatusDto DeleteCResource(int cResourceId, int apiUserId);

        CResourcesDto GetAllCResources(CResourceSearchDto searchDetails);
    }
}
