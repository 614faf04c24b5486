using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Models.DiskUsage
{
    /// <summary>
    /// List of Disk Usage
    /// </summary>
    public class DiskUsageReportDto: Shared.StatusDto
    {

        /// <summary>
        /// Gets or sets the disk report.
        /// </summary>
        /// <value>
        /// The disk report.
        /// </value>
        public IList<DiskUsageDto> DiskReport { get; set; } = null;
    }
}
