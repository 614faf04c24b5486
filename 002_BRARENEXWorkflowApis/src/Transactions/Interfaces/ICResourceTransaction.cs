/*
 * Declares create, update, read, delete and search of CResource records in two overload sets. One
 * set takes plain DTOs and ids, with an apiUserId on delete. The other takes an ApiUserContext for
 * the caller.
 */
using BRARENEX.Workflow.Apis.Models.CResource;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ICResourceTransaction
    {
        CResourceDto AddCResource(CResourceDto cResourceDetails);

        UpdateCResourceDto UpdateCResource(UpdateCResourceDto cResourceDetails);

        CResourceDto GetCResourceDetails(int cResourceId);

        StatusDto DeleteCResource(int cResourceId, int apiUserId);

        CResourcesDto GetAllCResources(CResourceSearchDto searchDetails);

        // The forms CResourceController calls: the caller's composites (CResourceTransaction.Forms.cs).
        CResourceDto AddCResource(ApiUserContext apiUser, CResourceDto cResourceDetails);
        UpdateCResourceDto UpdateCResource(ApiUserContext apiUser, int cResourceId, UpdateCResourceDto cResourceDetails);
        CResourceDto GetCResourceDetail(ApiUserContext apiUser, int cResourceId);
        /// <summary>
        /// This overload reports its outcome as an HttpStatusCode, while the id-only overload
        /// returns a StatusDto.
        /// </summary>
        System.Net.HttpStatusCode DeleteCResource(ApiUserContext apiUser, int cResourceId);
        CResourcesDto GetAllCResources(ApiUserContext apiUser, CResourceSearchDto searchDetails);
    }
}
