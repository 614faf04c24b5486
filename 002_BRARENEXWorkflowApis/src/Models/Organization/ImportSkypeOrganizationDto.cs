using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Organization
{
    /// <summary>
    /// Import Skype Organization Data Transfer Object
    /// </summary>
    public class ImportSkypeOrganizationDto : StatusDto
    {
        /// <summary>
        ///   Gets or sets an identifier of organization.
        /// </summary>
        ///
        public int OrganizationId { get; set; }

        /// <summary>
        ///   Gets or sets the name of organization.
        /// </summary>
        ///
        [Required]
        public string OrganizationName { get; set; }

        /// <summary>
        ///   Gets or sets owner name of organization
        /// </summary>
        public string OwnerName { get; set; }

        /// <summary>
        ///   Gets or sets a boolean: add for me or for another user.
        /// </summary>
        ///
        public bool AddForMe { get; set; } = true;

        /// <summary>
        ///   Gets or sets sip domain.
        /// </summary>
        ///
        [Required]
        [RegularExpression(@"^([A-Za-z0-9]+(-[A-Za-z0-9]+)*\.)+[A-Za-z]{1,}$")]
        public string SIPDomain { get; set; }

        /// <summary>
        ///   Gets or sets an identifier of owner.
        /// </summary>
        ///
        public int OwnerId { get; set; }

        /// <summary>
        ///   Gets or sets an identifier of user who added this organization.
        /// </summary>
        ///
        public int AddedBy { get; set; }

        /// <summary>
        ///   Gets or sets an identifier of server role.
        /// </summary>
        ///
        public int ServerRoleId { get; set; }

        /// <summary>
        ///   Gets or sets an identifier of api user.
        /// </summary>
        ///
        public int ApiUserId { get; set; }

        /// <summary>
        ///   Gets or sets a domain name for organization signed in user
        /// </summary>
        public string DomainName { get; set; }

        /// <summary>
        ///   Gets or sets violation resources report
        /// </summary>
        public ResourceQtyViolationReportDto ViolationResourcesReport { get; set; }
    }
}
