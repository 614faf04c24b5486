using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Organization
{
    /// <summary>
    /// Organization Owner Data Transfer Object
    /// </summary>
    public class OrganizationOwnersDto : StatusDto
    {
        /// <summary>
        ///   Gets or sets Organization Identifier.
        /// </summary>
        ///
        public int OrganizationId { get; set; }

        /// <summary>
        ///   Gets or sets Owner Identifier.
        /// </summary>
        ///
        public List<int> OwnerIds { get; set; }

        /// <summary>
        ///   Gets or sets whether the organization is an O365 organization.
        /// </summary>
        ///
        public bool IsO365Organization { get; set; }
    }
}
