/*
 * Reads and writes owners' add-ons in the Resource table, and the base OS types kept as properties
 * of one resource component. Each method opens its own UnitOfWorkScope and completes it once its
 * reads or writes are done. Answers carry an HTTP status number as text in Code, and lookups that
 * find nothing answer 404 rather than throwing. The VM-setting methods build on the others:
 * GetSettingsForAddingVm joins the base OS types with the owner's enabled add-ons, and the cloud
 * variants copy those two lists under a cloud name.
 */
using System;
using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Resource;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using LinqToDB;
using Resource = BRARENEX.DAL.Entities.Resource;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Billable resources and add-ons of owners (Resource table), and the base OS types of
    /// virtual machines: the properties (ResourceComponentProp) of the component named BaseOs.
    /// </summary>
    public class ResourceTransaction : TransactionBase, IResourceTransaction
    {
        /// <summary>
        /// Names the component whose properties are the base OS types. AddUpdateBaseOsType creates
        /// a component of this name when none exists, and GetAllResourceComponentProps falls back
        /// to it when no ComponentName is given.
        /// </summary>
        public const string BaseOsComponent = "BaseOs";

        public ResourceTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>The owner's resources (every one for 0), by name.</summary>
        public ResourcesDto GetAllResources(ResourceSearchDto resourceSearchDetails)
        {
            // A null search becomes an empty one, so the call lists resources with the DTO's
            // default filters instead of failing.
            resourceSearchDetails = resourceSearchDetails ?? new ResourceSearchDto();
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var query = uow.Repository<Resource>().AsQueryable();
                // An OwnerId of 0 or less applies no owner filter, which lists every owner's
                // resources.
                if (resourceSearchDetails.OwnerId > 0)
                    query = query.Where(x => x.OwnerId == resourceSearchDetails.OwnerId);
                // Name is a substring match, so a search for "disk" also matches "Extra disk".
                if (!string.IsNullOrEmpty(resourceSearchDetails.Name))
                    query = query.Where(x => x.Name.Contains(resourceSearchDetails.Name));
                // The count is taken before ordering and paging, so TotalRecords is the size of
                // the whole filtered set, not of the page returned.
                var total = query.Count();
                query = query.OrderBy(x => x.Name);
                // Page is 1-based and clamped at the bottom: Page 3 with PageSize 20 skips 40 and
                // takes 20, while Page 0 or 1 skips none. A PageSize of 0 or less returns every
                // match.
                if (resourceSearchDetails.PageSize > 0)
                    query = query.Skip(Math.Max(resourceSearchDetails.Page - 1, 0) * resourceSearchDetails.PageSize).Take(resourceSearchDetails.PageSize);
                var resources = query.ToList();
                // All components are loaded once and matched in memory to each resource's
                // ComponentId; a resource whose component is absent gets a null ComponentName.
                var components = uow.Repository<ResourceComponent>().ToList();
                scope.Complete();
                return new ResourcesDto { Resources = resources.Select(r => ToDto(r, components.FirstOrDefault(c => c.Id == r.ComponentId))).ToList(), TotalRecords = total, Code = Ok, Success = true };
            }
        }

        public ResourceComponentDto GetAllResourceComponentProps(BaseOsSearchDto baseOsType)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // The component name falls back to BaseOs when the search or its ComponentName is
                // null.
                var name = baseOsType?.ComponentName ?? BaseOsComponent;
                var component = uow.Repository<ResourceComponent>().Where(x => x.Name == name).FirstOrDefault();
                // With no such component the list stays empty and the answer is 404. Otherwise
                // disabled properties are left out unless IncludeDisabled is set, and the rest are
                // sorted by name.
                var props = component == null ? new System.Collections.Generic.List<ResourceComponentProp>()
                    : uow.Repository<ResourceComponentProp>().Where(x => x.ComponentId == component.Id && (baseOsType.IncludeDisabled || !x.IsDisabled)).OrderBy(x => x.Name).ToList();
                scope.Complete();
                return component == null
                    ? new ResourceComponentDto { Name = name, Code = ((int)HttpStatusCode.NotFound).ToString(), Message = "component not found" }
                    : new ResourceComponentDto { ComponentId = component.Id, Name = component.Name, Properties = props.Select(ToDto).ToList(), Code = Ok, Success = true };
            }
        }

        public AddUpdateResourceDto AddResource(AddUpdateResourceDto resource)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // An OwnerId of 0 or less falls back to the calling ApiUserId, so the new add-on
                // takes its owner from one of the two.
                var entity = new Resource { OwnerId = resource.OwnerId > 0 ? resource.OwnerId : resource.ApiUserId };
                Copy(resource, entity);
                new UnitOfWork().Repository<Resource>().Add(entity);
                scope.Complete();
                // The same DTO goes back, with the entity's Id and the owner actually stored
                // written into it.
                resource.ResourceId = entity.Id;
                resource.OwnerId = entity.OwnerId;
                resource.Code = Ok;
                resource.Success = true;
                return resource;
            }
        }

        public StatusDto UpdateResource(AddUpdateResourceDto vlan)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var resources = new UnitOfWork().Repository<Resource>();
                // vlan.ResourceId picks the row. Every field Copy sets is overwritten, while
                // OwnerId keeps its stored value.
                var entity = resources.Get(vlan.ResourceId);
                if (entity == null)
                    return Status(HttpStatusCode.NotFound, "add-on not found");
                Copy(vlan, entity);
                resources.Update(entity);
                scope.Complete();
                return Status(HttpStatusCode.OK, "add-on updated");
            }
        }

        /// <summary>An add-on that a plan holds is kept.</summary>
        public StatusDto DeleteResource(int userId, int apiUserId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // userId is compared with resource ids here. Any PlanResource row naming it
                // answers 409 and deletes nothing.
                if (uow.Repository<PlanResource>().Any(x => x.ResourceId == userId))
                    return Status(HttpStatusCode.Conflict, "a plan holds the add-on");
                // LinqToDB's Delete runs as a single DELETE statement and returns the affected row
                // count, which tells 200 from 404 below.
                var deleted = uow.Repository<Resource>().Where(x => x.Id == userId).Delete();
                scope.Complete();
                return deleted > 0 ? Status(HttpStatusCode.OK, "add-on deleted") : Status(HttpStatusCode.NotFound, "add-on not found");
            }
        }

        public ResourceDto GetResourceDetails(int resourceId, int ownerId, bool isComposite = false)
        {
            var resource = GetResourcBasiceDetails(resourceId);
            // The owner check applies only when the resource was found and ownerId is above 0.
            // Another owner's add-on answers 404 unless ownerId is a host user. Example: for a
            // resource owned by 5, a non-host ownerId of 7 gets 404, while an ownerId of 0 skips
            // the check.
            if (resource.Success && ownerId > 0 && resource.OwnerId != ownerId && !IsHost(ownerId))
                return new ResourceDto { Code = ((int)HttpStatusCode.NotFound).ToString(), Message = "add-on not found" };
            return resource;
        }

        /// <summary>
        /// Returns the key unchanged; culture is not used.
        /// </summary>
        public string GetByKeyAndCulture(string key, string culture) => key;

        public ResourceDto GetResourcBasiceDetails(int resourceId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var resource = uow.Repository<Resource>().Get(resourceId);
                // The component is read only when the resource has a ComponentId, so ComponentName
                // stays null otherwise.
                var component = resource?.ComponentId == null ? null : uow.Repository<ResourceComponent>().Get(resource.ComponentId.Value);
                scope.Complete();
                return resource == null ? new ResourceDto { Code = ((int)HttpStatusCode.NotFound).ToString(), Message = "add-on not found" } : ToDto(resource, component);
            }
        }

        public BaseOsTypesDto GetBaseOsTypesList()
        {
            // IncludeDisabled lists disabled base OS types too, unlike the VM settings, which use
            // a default search.
            return new BaseOsTypesDto { BaseOsTypes = GetAllResourceComponentProps(new BaseOsSearchDto { IncludeDisabled = true }).Properties, Code = Ok, Success = true };
        }

        public StatusDto DeleteBaseOsType(int baseOsTypeId, int apiUserId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // Removes only the property row, whatever component it belongs to; the affected
                // count decides between 200 and 404.
                var deleted = new UnitOfWork().Repository<ResourceComponentProp>().Where(x => x.Id == baseOsTypeId).Delete();
                scope.Complete();
                return deleted > 0 ? Status(HttpStatusCode.OK, "base OS type deleted") : Status(HttpStatusCode.NotFound, "base OS type not found");
            }
        }

        public BaseOsTypeDto GetBaseOsTypeDetails(int resourceCompId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var prop = new UnitOfWork().Repository<ResourceComponentProp>().Get(resourceCompId);
                scope.Complete();
                return prop == null ? new BaseOsTypeDto { Code = ((int)HttpStatusCode.NotFound).ToString(), Message = "base OS type not found" } : ToDto(prop);
            }
        }

        /// <summary>
        /// Saves the base OS type (adds it when BaseOsTypeId is 0); flag "copy" adds a copy of it,
        /// "enable-disable" turns it on or off.
        /// </summary>
        public BaseOsTypeDto AddUpdateBaseOsType(BaseOsTypeDto baseOsTyeDetails, string flag = "")
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var props = uow.Repository<ResourceComponentProp>();
                // An id above 0 must name a stored property, or the answer is 404. An id of 0
                // leaves prop null, which the plain save path treats as a new type.
                var prop = baseOsTyeDetails.BaseOsTypeId > 0 ? props.Get(baseOsTyeDetails.BaseOsTypeId) : null;
                if (baseOsTyeDetails.BaseOsTypeId > 0 && prop == null)
                    return new BaseOsTypeDto { Code = ((int)HttpStatusCode.NotFound).ToString(), Message = "base OS type not found" };
                if (flag == "copy")
                {
                    // The copy keeps the component, value and disabled flag, prefixes both names
                    // with "Copy of ", and becomes the returned property; the original row is not
                    // changed.
                    prop = props.Add(new ResourceComponentProp { ComponentId = prop.ComponentId, Name = "Copy of " + prop.Name, DisplayName = "Copy of " + prop.DisplayName, Value = prop.Value, IsDisabled = prop.IsDisabled });
                }
                else if (flag == "enable-disable")
                {
                    // Toggles the stored flag; the DTO's own IsDisabled is not read in this path.
                    prop.IsDisabled = !prop.IsDisabled;
                    props.Update(prop);
                }
                else
                {
                    if (prop == null)
                    {
                        var components = uow.Repository<ResourceComponent>();
                        // A new type goes under the BaseOs component, which is created on first
                        // use so that later lookups by name find it.
                        var component = components.Where(x => x.Name == BaseOsComponent).FirstOrDefault() ?? components.Add(new ResourceComponent { Name = BaseOsComponent });
                        prop = new ResourceComponentProp { ComponentId = component.Id };
                    }
                    prop.Name = baseOsTyeDetails.Name;
                    // A null DisplayName falls back to the Name.
                    prop.DisplayName = baseOsTyeDetails.DisplayName ?? baseOsTyeDetails.Name;
                    prop.Value = baseOsTyeDetails.Value;
                    prop.IsDisabled = baseOsTyeDetails.IsDisabled;
                    // An Id above 0 means a stored row to update; otherwise the property is added.
                    if (prop.Id > 0)
                        props.Update(prop);
                    else
                        props.Add(prop);
                }
                scope.Complete();
                // Returns the saved or copied property with Code 200.
                return ToDto(prop);
            }
        }

        public VmAddSettingsDto GetSettingsForAddingVm(int ownerId)
        {
            // Base OS types come from a default search. Add-ons are the owner's resources with
            // disabled ones dropped after the search, so an ownerId of 0 gets every owner's
            // enabled add-ons.
            return new VmAddSettingsDto { OwnerId = ownerId, BaseOsTypes = BaseOsTypes(), Addons = GetAllResources(new ResourceSearchDto { OwnerId = ownerId }).Resources.Where(x => !x.IsDisabled).ToList(), Code = Ok, Success = true };
        }

        public CloudVmAddSettingsDto GetAzureSettingsForAddingVm(int ownerId, int organizationId)
        {
            return Cloud(ownerId, organizationId, "Azure");
        }

        public CloudVmAddSettingsDto GetAmazonSettingsForAddingVm(int ownerId)
        {
            return Cloud(ownerId, 0, "Amazon");
        }

        public StatusDto IsResourceNameAvailable(string resourceName, int ownerId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // Exact name match within one owner; the same name under another owner does not
                // count. A taken name answers 409.
                var taken = new UnitOfWork().Repository<Resource>().Any(x => x.Name == resourceName && x.OwnerId == ownerId);
                scope.Complete();
                return taken ? Status(HttpStatusCode.Conflict, "add-on name is taken") : Status(HttpStatusCode.OK, "add-on name is available");
            }
        }

        private static string Ok => ((int)HttpStatusCode.OK).ToString();

        /// <summary>
        /// Both cloud variants reuse the same base OS and add-on lists; only OwnerId,
        /// OrganizationId and the cloud name differ, and Amazon passes 0 as the organization.
        /// </summary>
        private CloudVmAddSettingsDto Cloud(int ownerId, int organizationId, string cloud)
        {
            var settings = GetSettingsForAddingVm(ownerId);
            return new CloudVmAddSettingsDto { OwnerId = ownerId, OrganizationId = organizationId, Cloud = cloud, BaseOsTypes = settings.BaseOsTypes, Addons = settings.Addons, Code = Ok, Success = true };
        }

        private System.Collections.Generic.List<BaseOsTypeDto> BaseOsTypes()
        {
            return GetAllResourceComponentProps(new BaseOsSearchDto()).Properties;
        }

        private static bool IsHost(int userId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // A user id with no row counts as not a host.
                var host = new UnitOfWork().Repository<User>().Any(u => u.Id == userId && u.IsHost == true);
                scope.Complete();
                return host;
            }
        }

        private static void Copy(AddUpdateResourceDto dto, Resource entity)
        {
            entity.Name = dto.Name;
            entity.DisplayName = dto.DisplayName ?? dto.Name;
            entity.Description = dto.Description;
            entity.ComponentId = dto.ComponentId;
            entity.Price = dto.Price;
            entity.MaxQty = dto.MaxQty;
            // A Divisor of 0 or less is stored as 1, so a zero divisor never reaches the table.
            entity.Divisor = dto.Divisor > 0 ? dto.Divisor : 1;
            entity.IsDisabled = dto.IsDisabled;
        }

        private static ResourceDto ToDto(Resource resource, ResourceComponent component)
        {
            return new ResourceDto
            {
                ResourceId = resource.Id,
                Name = resource.Name,
                DisplayName = resource.DisplayName,
                Description = resource.Description,
                ComponentId = resource.ComponentId,
                ComponentName = component?.Name,
                Price = resource.Price,
                MaxQty = resource.MaxQty,
                Divisor = resource.Divisor,
                IsDisabled = resource.IsDisabled,
                OwnerId = resource.OwnerId,
                Code = Ok,
                Success = true
            };
        }

        private static BaseOsTypeDto ToDto(ResourceComponentProp prop)
        {
            return new BaseOsTypeDto { BaseOsTypeId = prop.Id, Name = prop.Name, DisplayName = prop.DisplayName, Value = prop.Value, IsDisabled = prop.IsDisabled, Code = Ok, Success = true };
        }

        private static StatusDto Status(HttpStatusCode code, string message)
        {
            // Success is true only for 200, so 404 and 409 answers both report failure along with
            // their message.
            return new StatusDto { Code = ((int)code).ToString(), Success = code == HttpStatusCode.OK, Message = message };
        }
    }
}
