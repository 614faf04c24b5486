using BRARENEX.Workflow.Apis.Models.CResource;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Contract for CResource records.
    /// </summary>
    public partial interface ICResourceTransaction
    {
        CResourceDto AddCResource(ApiUserContext apiUser, CResourceDto cResourceDetails);

        /// <summary>
        /// Update takes and returns its own DTO type, separate from the one used by add and get.
        /// </summary>
        UpdateCResourceDto UpdateCResource(ApiUserContext apiUser, int cResourceId, UpdateCResourceDto cResourceDetails);

        CResourceDto GetCResourceDetail(ApiUserContext apiUser, int cResourceId);

        /// <summary>
        /// Delete records which API user requested it.
        /// </summary>
        System.Net.HttpStatusCode DeleteCResource(ApiUserContext apiUser, int cResourceId);

        CResourcesDto GetAllCResources(ApiUserContext apiUser, CResourceSearchDto searchDetails);
    }
}
