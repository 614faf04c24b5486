/*
 * Adapts controller calls to the owner-neutral CResource body. The caller's id is stamped as owner
 * or editor, and rule-violation or not-found exceptions from the body become null answers.
 * GetCResourceDetail is the ownership gate: update and delete call it first and act only when it
 * returns the composite.
 */
using BRARENEX.DAL.Core.Exceptions;
using BRARENEX.Workflow.Apis.Models.CResource;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using System.Net;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The forms CResourceController calls: each hands on to the first-commit body
    /// (CResourceTransaction.cs) with the caller as the owner, and answers what the controller
    /// reads (null or a status). A composite that is not the caller's is answered as missing,
    /// save to the host.
    /// </summary>
    public partial class CResourceTransaction : TransactionBase, ICResourceTransaction
    {
        public CResourceDto AddCResource(ApiUserContext apiUser, CResourceDto cResourceDetails)
        {
            // Owner and creator always come from the caller, whatever the request carried.
            cResourceDetails.OwnerId = apiUser.UserId;
            cResourceDetails.CreatedBy = apiUser.UserId;
            try
            {
                return AddCResource(cResourceDetails);
            }
            catch (BusinessRuleViolationException)
            {
                return null;
            }
        }

        /// <summary>UpdatedResources, when given, replace the composite's resources.</summary>
        public UpdateCResourceDto UpdateCResource(ApiUserContext apiUser, int cResourceId, UpdateCResourceDto cResourceDetails)
        {
            // A composite that is missing or belongs to someone else stops the update before
            // anything is written.
            var stored = GetCResourceDetail(apiUser, cResourceId);
            if (stored == null)
                return null;
            cResourceDetails.CResourceDetails.Id = cResourceId;
            // The stored owner is kept, so a host editing another user's composite does not take
            // it over.
            cResourceDetails.CResourceDetails.OwnerId = stored.OwnerId;
            cResourceDetails.CResourceDetails.CResourceResources = cResourceDetails.UpdatedResources ?? cResourceDetails.CResourceDetails.CResourceResources;
            cResourceDetails.UpdatedBy = apiUser.UserId;
            try
            {
                return UpdateCResource(cResourceDetails);
            }
            catch (BusinessRuleViolationException)
            {
                return null;
            }
        }

        public CResourceDto GetCResourceDetail(ApiUserContext apiUser, int cResourceId)
        {
            try
            {
                var cResource = GetCResourceDetails(cResourceId);
                return apiUser.IsHost || cResource.OwnerId == apiUser.UserId ? cResource : null;
            }
            catch (ResourceNotFoundException)
            {
                return null;
            }
        }

        public HttpStatusCode DeleteCResource(ApiUserContext apiUser, int cResourceId)
        {
            // The && stops before deleting when the caller cannot see the composite. A missing
            // composite, a foreign one and a failed delete all answer NotFound.
            return GetCResourceDetail(apiUser, cResourceId) != null && DeleteCResource(cResourceId, apiUser.UserId).Success
                ? HttpStatusCode.OK
                : HttpStatusCode.NotFound;
        }

        public CResourcesDto GetAllCResources(ApiUserContext apiUser, CResourceSearchDto searchDetails)
        {
            var cResourcesdto = GetAllCResources(searchDetails ?? new CResourceSearchDto());
            // Non-host callers are filtered in memory, after the whole list has been fetched.
            if (!apiUser.IsHost)
                cResourcesdto.CResources.RemoveAll(c => c.OwnerId != apiUser.UserId);
            cResourcesdto.Code = ((int)HttpStatusCode.OK).ToString();
            cResourcesdto.Success = true;
            return cResourcesdto;
        }
    }
}
