using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.CResource;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using LinqToDB;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Composite resources (CResource) and the resources they bundle (CResourceResource). A
    /// composite belongs to the user who made it; its owner and the host manage it, and a
    /// composite that is not the caller's is answered as missing (null).
    /// </summary>
    public partial class CResourceTransaction : TransactionBase, ICResourceTransaction
    {
        #region Add
        public CResourceDto AddCResource(ApiUserContext apiUser, CResourceDto cResourceDetails)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // Validate CResource: a name is unique among the owner's composites
                if (uow.Repository<CResource>().Any(c => c.OwnerId == apiUser.UserId && c.FriendlyName == cResourceDetails.FriendlyName))
                    return null;
                var entity = new CResource { OwnerId = apiUser.UserId };
                Copy(cResourceDetails, entity);
                uow.Repository<CResource>().Add(entity);
                SaveResources(uow, entity.Id, cResourceDetails.CResourceResources);
                scope.Complete();
                return GetCResourceDetail(apiUser, entity.Id);
            }
        }

        public UpdateCResourceDto UpdateCResource(ApiUserContext apiUser, int cResourceId, UpdateCResourceDto cResourceDetails)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var entity = Owned(uow, apiUser, cResourceId);
                if (entity == null)
                    return null;
                Copy(cResourceDetails.CResourceDetails, entity);
                uow.Repository<CResource>().Update(entity);
                // The incoming list is treated as the full set of the composite's resources.
                if (cResourceDetails.UpdatedResources != null)
                {
                    uow.Repository<CResourceResource>().Where(r => r.CResourceId == cResourceId).Delete();
                    SaveResources(uow, cResourceId, cResourceDetails.UpdatedResources);
                }
                scope.Complete();
            }
            var updated = GetCResourceDetail(apiUser, cResourceId);
            return new UpdateCResourceDto()
            {
                CResourceDetails = updated,
                UpdatedResources = updated.CResourceResources
            };
        }
        #endregion

        public CResourceDto GetCResourceDetail(ApiUserContext apiUser, int cResourceId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var cResource = Owned(uow, apiUser, cResourceId);
                var dto = cResource == null ? null : ToDto(uow, cResource);
                scope.Complete();
                return dto;
            }
        }

        public HttpStatusCode DeleteCResource(ApiUserContext apiUser, int cResourceId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // A missing resource is reported through the status, not an exception.
                if (Owned(uow, apiUser, cResourceId) == null)
                    return HttpStatusCode.NotFound;
                uow.Repository<CResourceResource>().Where(r => r.CResourceId == cResourceId).Delete();
                uow.Repository<CResource>().Where(r => r.Id == cResourceId).Delete();
                scope.Complete();
                return HttpStatusCode.OK;
            }
        }

        public CResourcesDto GetAllCResources(ApiUserContext apiUser, CResourceSearchDto searchDetails)
        {
            searchDetails = searchDetails ?? new CResourceSearchDto();
            var cResourcesdto = new CResourcesDto();
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var all = uow.Repository<CResource>().AsQueryable();
                if (!apiUser.IsHost)
                    all = all.Where(c => c.OwnerId == apiUser.UserId);
                var cResources = all;
                if (!string.IsNullOrWhiteSpace(searchDetails.NameKeyword))
                    cResources = cResources.Where(c => c.FriendlyName.Contains(searchDetails.NameKeyword));
                if (!string.IsNullOrWhiteSpace(searchDetails.Provider))
                    cResources = cResources.Where(c => c.Provider == searchDetails.Provider);

                // Filtering runs over the full set, which is counted and then paged.
                // PageNumber 0 or below reads as page 1, so PageSize 10 with PageNumber 3 skips 20 and
                // takes 10.
                var filtered = cResources.OrderBy(c => c.FriendlyName).ToList();
                cResourcesdto.TotalFilteredResourceCount = filtered.Count;
                cResourcesdto.CResources = filtered
                    .Skip(searchDetails.PageSize * (searchDetails.PageNumber > 0 ? searchDetails.PageNumber - 1 : 0))
                    .Take(searchDetails.PageSize > 0 ? searchDetails.PageSize : int.MaxValue)
                    .Select(c => ToDto(uow, c)).ToList();
                // Total CResources without the filter
                cResourcesdto.TotalCResourceCount = all.Count();
                scope.Complete();
            }

            // Filter(returning) Parameters
            if (!string.IsNullOrWhiteSpace(searchDetails.NameKeyword))
                cResourcesdto.FilterParameters.Add(new System.Collections.Specialized.NameValueCollection { { "NameKeyword", searchDetails.NameKeyword } });
            if (!string.IsNullOrWhiteSpace(searchDetails.Provider))
                cResourcesdto.FilterParameters.Add(new System.Collections.Specialized.NameValueCollection { { "Provider", searchDetails.Provider } });
            cResourcesdto.Code = ((int)HttpStatusCode.OK).ToString();
            cResourcesdto.Success = true;
            return cResourcesdto;
        }

        #region private helpers
        /// <summary>The composite when the caller owns it or is the host; otherwise null.</summary>
        private static CResource Owned(UnitOfWork uow, ApiUserContext apiUser, int cResourceId)
        {
            var cResource = uow.Repository<CResource>().Get(cResourceId);
            return cResource != null && (apiUser.IsHost || cResource.OwnerId == apiUser.UserId) ? cResource : null;
        }

        private static void Copy(CResourceDto dto, CResource entity)
        {
            entity.FriendlyName = dto.FriendlyName;
            entity.Provider = dto.Provider;
            entity.FQDN = dto.FQDN;
            entity.ApplicationName = dto.ApplicationName;
        }

        private static void SaveResources(UnitOfWork uow, int cResourceId, IEnumerable<CResourceResourceDto> resources)
        {
            foreach (var resource in resources ?? Enumerable.Empty<CResourceResourceDto>())
            {
                uow.Repository<CResourceResource>().Add(new CResourceResource
                {
                    CResourceId = cResourceId,
                    ResourceId = resource.ResourceId,
                    Divisor = resource.Divisor > 0 ? resource.Divisor : 1,
                    QuotaMax = resource.QuotaMax
                });
            }
        }

        private static CResourceDto ToDto(UnitOfWork uow, CResource cResource)
        {
            var links = uow.Repository<CResourceResource>().Where(r => r.CResourceId == cResource.Id).OrderBy(r => r.Id).ToList();
            var ids = links.Select(r => r.ResourceId).ToList();
            var names = uow.Repository<Resource>().Where(r => ids.Contains(r.Id)).ToList().ToDictionary(r => r.Id, r => r.Name);
            return new CResourceDto
            {
                Id = cResource.Id,
                FriendlyName = cResource.FriendlyName,
                Provider = cResource.Provider,
                FQDN = cResource.FQDN,
                ApplicationName = cResource.ApplicationName,
                OwnerId = cResource.OwnerId,
                CResourceResources = links.Select(r => new CResourceResourceDto
                {
                    Id = r.Id,
                    ResourceId = r.ResourceId,
                    ResourceName = names.TryGetValue(r.ResourceId, out var name) ? name : null,
                    Divisor = r.Divisor,
                    QuotaMax = r.QuotaMax
                }).ToList()
            };
        }
        #endregion
    }
}
