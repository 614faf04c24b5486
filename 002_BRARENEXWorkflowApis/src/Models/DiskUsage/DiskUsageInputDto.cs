namespace BRARENEX.Workflow.Apis.Models.DiskUsage
{
    /// <summary>
    /// Disk Usage Input Dto
    /// </summary>
    public class DiskUsageInputDto: Shared.StatusDto
    {

        /// <summary>
        /// Gets or sets the Usage quantity.
        /// </summary>
        /// <value>
        /// The Usage quantity.
        /// </value>
        public double UsageQuantity { get; set; }
        /// <summary>
        /// Gets or sets the user identifier.
        /// </summary>
        /// <value>
        /// The user identifier.
        /// </value>
        public int UserId { get; set; }
        /// <summary>
        /// Gets or sets the name of the module.
        /// </summary>
        /// <value>
        /// The name of the module.
        /// </value>
        public string ModuleName { get; set; } = null;
        /// <summary>
        /// Gets or sets the record identifier.
        /// </summary>
        /// <value>
        /// The record identifier.
        /// </value>
        public int RecordId { get; set; }
        /// <summary>
        /// Gets or sets the server role identifier.
        /// </summary>
        /// <value>
        /// The server role identifier.
        /// </value>
        public int ServerRoleId { get; set; }
    }
}
