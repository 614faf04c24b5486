using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.CResource
{
    /// <summary>
    /// A composite resource: an application of a provider (FQDN) bundling resources, each with
    /// its quota (QuotaMax, in units of Divisor).
    /// </summary>
    public class CResourceDto
    {
        public int Id { get; set; }
        [Required]
        public string FriendlyName { get; set; }
        public string Provider { get; set; }
        public string FQDN { get; set; }
        public string ApplicationName { get; set; }
        public int OwnerId { get; set; }
        public List<CResourceResourceDto> CResourceResources { get; set; }

        // The catalogue entry's members the first commit's CResourceTransaction reads and writes.
        public string PayloadSchema { get; set; }
        public string PayloadSchemaChecksum { get; set; }
        public int? CreatedBy { get; set; }
        public List<CResourceResourceComponentDto> CResourceResourceComponents { get; set; }
    }

    public class CResourceResourceDto
    {
        public int Id { get; set; }
        public int ResourceId { get; set; }
        public string ResourceName { get; set; }
        public int Divisor { get; set; } = 1;
        public int QuotaMax { get; set; }
    }

    /// <summary>The new details; UpdatedResources, when given, replace the composite's resources.</summary>
    public class UpdateCResourceDto
    {
        [Required]
        public CResourceDto CResourceDetails { get; set; }
        public List<CResourceResourceDto> UpdatedResources { get; set; }
        public int? UpdatedBy { get; set; }
    }

    public class CResourceSearchDto
    {
        public int PageSize { get; set; } = 20;
        public int PageNumber { get; set; }
        public string NameKeyword { get; set; }
        public string Provider { get; set; }

        // The catalogue search of the first commit's CResourceTransaction.
        public int? ParentId { get; set; }
        public int TimezoneMinutesOffset { get; set; }
        public string ResourceTypeCode { get; set; }
        public string SearchByNameKeyword { get; set; }
        public bool? SearchByNameOnly { get; set; }
        public string ResourceComponentTypeCode { get; set; }
        public string ResourceComponentOverridenValue { get; set; }
        public string ResourceComponentOverridenValueKeyword { get; set; }
        public bool? NotEnoughResourceFilter { get; set; }
    }

    /// <summary>A component of a catalogue entry, in its sequence.</summary>
    public class CResourceResourceComponentDto
    {
        public int Id { get; set; }
        public int CResourceId { get; set; }
        public string ResourceTypeName { get; set; }
        public int OrganizationalImportance { get; set; }
        public int? ResourceSequence { get; set; }
        public int? NextSequence { get; set; }
        public int? PreviousSequence { get; set; }
        public int? OverridenBy { get; set; }
        public string OverridenTime { get; set; }
    }

    /// <summary>The provisioning configuration item of a catalogue resource.</summary>
    public class ProvisioningConfigItemsDto
    {
        public int ResourceId { get; set; }
        public string ConfigItems { get; set; }
    }

    public class CResourcesDto : StatusDto
    {
        public List<CResourceDto> CResources { get; set; } = new List<CResourceDto>();
        public int TotalFilteredResourceCount { get; set; }
        public int TotalCResourceCount { get; set; }
        public List<NameValueCollection> FilterParameters { get; set; } = new List<NameValueCollection>();
    }
}
