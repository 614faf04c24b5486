/*
 * Bundles the TLD entries to migrate with a domain registrar id and name.
 */
using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Models.DomainTLDs
{
    public class MigrateTLDsDto
    {
        public IList<MigrateTLDDto> Tlds { get; set; }
        public int DomainRegId { get; set; }
        public string DomainRegistrar { get; set; }
    }
}
