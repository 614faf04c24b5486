using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Virtualization
{
    /// <summary>One operating system template that virtual machines are made from.</summary>
    public class VmOsTemplateDto : StatusDto
    {
        public int OsTemplateId { get; set; }
        [Required]
        public string DisplayName { get; set; }
        [Required]
        public string OsTemplateName { get; set; }
        public string OsTemplateHardDiskPath { get; set; }
        public string OsType { get; set; }
        public int ServerRoleId { get; set; }
    }

    /// <summary>Paging filter of the templates, narrowed by the virtualization server role.</summary>
    public class VmOsTemplateSearchDto : PaginationDto
    {
        public int ServerRoleId { get; set; }
    }

    public class VmOsTemplatesDto : StatusDto
    {
        public IList<VmOsTemplateDto> VmOsTemplates { get; set; }
        public int TotalRecords { get; set; }
    }
}
