namespace BRARENEX.Workflow.Apis.Models.Organization
{
    /// <summary>
    ///   Class OrganizationSuffixSearchDto.
    /// </summary>
    public class OrganizationSuffixSearchDto
    {
        /// <summary>
        ///   Gets or sets organization Id.
        /// </summary>
        public int OrganizationId { get; set; }

        /// <summary>
        ///   Gets or sets division path.
        /// </summary>
        public string OuPath { get; set; }

        /// <summary>
        ///   Gets or sets organization Suffix.
        /// </summary>
        public string OrgSuffix { get; set; }
    }
}
