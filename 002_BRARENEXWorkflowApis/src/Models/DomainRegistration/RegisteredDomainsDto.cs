/*
 * Holds a list of RegisteredDomainDto and a TotalRecords count, which this class never ties to the
 * list's size.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.DomainRegistration;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.DomainRegistration
{
    public class RegisteredDomainsDto : StatusDto
    {

        public IList<RegisteredDomainDto> RegisteredDomains { get; set; }

        public int TotalRecords { get; set; }
    }
}
