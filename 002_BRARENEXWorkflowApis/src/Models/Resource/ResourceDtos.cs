using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Resource
{
    /// <summary>A billable resource or add-on of an owner, priced per period, at most MaxQty a sale.</summary>
    public class AddUpdateResourceDto : StatusDto
    {
        public int ResourceId { get; set; }
        [Required]
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public int? ComponentId { get; set; }
        public decimal Price { get; set; }
        public int MaxQty { get; set; }
        public int Divisor { get; set; } = 1;
        public bool IsDisabled { get; set; }
        public int OwnerId { get; set; }
        public int ApiUserId { get; set; }
    }

    public class ResourceDto : AddUpdateResourceDto
    {
        public string ComponentName { get; set; }
    }

    public class ResourceSearchDto : PaginationDto
    {
        public int OwnerId { get; set; }
        public string Name { get; set; }
        public bool IsComposite { get; set; }
    }

    public class ResourcesDto : StatusDto
    {
        public List<ResourceDto> Resources { get; set; } = new List<ResourceDto>();
        public int TotalRecords { get; set; }
    }

    /// <summary>A base operating system a virtual machine is made from (a property of the BaseOs component).</summary>
    public class BaseOsTypeDto : StatusDto
    {
        public int BaseOsTypeId { get; set; }
        [Required]
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Value { get; set; }
        public bool IsDisabled { get; set; }
    }

    public class BaseOsTypesDto : StatusDto
    {
        public List<BaseOsTypeDto> BaseOsTypes { get; set; } = new List<BaseOsTypeDto>();
    }

    public class BaseOsSearchDto
    {
        public string ComponentName { get; set; }
        public bool IncludeDisabled { get; set; }
    }

    /// <summary>A component with its properties.</summary>
    public class ResourceComponentDto : StatusDto
    {
        public int ComponentId { get; set; }
        public string Name { get; set; }
        public List<BaseOsTypeDto> Properties { get; set; } = new List<BaseOsTypeDto>();
    }

    /// <summary>What a user may choose when adding a virtual machine: the base OS types and its owner's add-ons.</summary>
    public class VmAddSettingsDto : StatusDto
    {
        public int OwnerId { get; set; }
        public List<BaseOsTypeDto> BaseOsTypes { get; set; } = new List<BaseOsTypeDto>();
        public List<ResourceDto> Addons { get; set; } = new List<ResourceDto>();
    }

    public class CloudVmAddSettingsDto : VmAddSettingsDto
    {
        public int OrganizationId { get; set; }
        public string Cloud { get; set; }
    }
}
