using System.Runtime.Serialization;

namespace BRARENEX.Workflow.Apis.Models.DiskUsage
{
    /// <summary>
    /// Disk Usage Report Dto
    /// </summary>
    public class DiskUsageDto: Shared.StatusDto
    {

        /// <summary>
        /// Gets or sets the flag.
        /// </summary>
        /// <value>
        /// The flag.
        /// </value>
        [IgnoreDataMember]
        public string Flag { get; set; } = null;
        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        /// <value>
        /// The label.
        /// </value>
        public string Label { get; set; } = null;
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public double Value { get; set; }

    }
}
