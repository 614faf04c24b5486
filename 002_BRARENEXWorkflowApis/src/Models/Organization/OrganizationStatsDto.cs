using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Organization
{
    /// <summary>
    ///   Class OrganizationStatsDto.
    /// </summary>
    public class OrganizationStatsDto : StatusDto
    {
        /// <summary>
        ///   Gets or sets the organization DN.
        /// </summary>
        public string OrganizationDn { get; set; }
        
        /// <summary>
        ///   Gets or sets total users. Total number of Users from
        ///    other business management software
        /// </summary>
        public int TotalUsers { get; set; }

        /// <summary>
        ///   Gets or sets total groups. Total number of Groups from
        ///    other business management software
        /// </summary>
        public int TotalGroups { get; set; }

        /// <summary>
        ///   Gets or sets total contacts. Total number of External Contacts from
        ///    other business management software
        /// </summary>
        public int TotalContacts { get; set; }

        /// <summary>
        ///   Gets or sets total sub OUs. Total number of SubOU  from
        ///    other business management software
        /// </summary>
        public int TotalSubOus { get; set; }
    }
}
