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
        public List<CResourceResourceDto> CResourceResources { get; set; } = new List<CResourceResourceDto>();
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
    }

    public class CResourceSearchDto
    {
        public int PageSize { get; set; } = 20;
        public int PageNumber { get; set; }
        public string NameKeyword { get; set; }
        public string Provider { get; set; }
    }

    public class CResourcesDto : StatusDto
    {
        public List<CResourceDto> CResources { get; set; } = new List<CResourceDto>();
        public int TotalFilteredResourceCount { get; set; }
        public int TotalCResourceCount { get; set; }
        public List<NameValueCollection> FilterParameters { get; set; } = new List<NameValueCollection>();
    }
}
