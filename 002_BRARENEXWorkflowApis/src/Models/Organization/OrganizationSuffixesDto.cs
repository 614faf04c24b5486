using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Organization
{
    /// <summary>
    ///   Class OrganizationSuffixesDto.
    /// </summary>
    public class OrganizationSuffixesDto : StatusDto
    {
        /// <summary>
        ///   Gets or sets organization suffixes.
        /// </summary>
        public IList<string> OrganizationSuffixes { get; set; }
    }
}
