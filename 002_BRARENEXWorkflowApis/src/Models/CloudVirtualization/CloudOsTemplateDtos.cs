using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.CloudVirtualization
{
    /// <summary>One operating system image of a public cloud (Amazon or Azure).</summary>
    public class CloudOsTemplateDto : StatusDto
    {
        public int CloudOsTemplateId { get; set; }
        [Required]
        public string DisplayName { get; set; }
        /// <summary>The cloud's own name of the image (an AMI id, an Azure image name).</summary>
        [Required]
        public string CloudOsTemplateName { get; set; }
        public string OsType { get; set; }
        public string OsVersion { get; set; }
        public int? OrgId { get; set; }
    }

    public class CloudOsTemplateSearchDto : PaginationDto
    {
        public string OsType { get; set; }
    }

    public class CloudOsTemplatesDto : StatusDto
    {
        public IList<CloudOsTemplateDto> CloudOsTemplates { get; set; }
        public int TotalRecords { get; set; }
    }
}
