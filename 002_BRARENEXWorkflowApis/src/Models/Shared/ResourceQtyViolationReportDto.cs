namespace BRARENEX.Workflow.Apis.Models.Shared
{
    using System.Collections.Generic;

    public class ResourceQtyViolationReportDto : StatusDto
    {
        public List<ResourceQtyViolationDto> ViolatedResources { get; set; }
    }

    public class QuotaViolationResponseDto : StatusDto
    {
        /// <summary>
        /// The report carries its own status fields, separate from the outer response status.
        /// </summary>
        public ResourceQtyViolationReportDto ViolationReport { get; set; }
    }
}
