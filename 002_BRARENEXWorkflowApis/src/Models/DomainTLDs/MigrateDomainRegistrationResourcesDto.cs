/*
 * Describes a request to move registered domains, each with its languages and term, to another
 * TLD, along with a TLD list, old and new status values and contact strings.
 */
using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Models.DomainTLDs
{
    public class MigrateDomainRegistrationResourcesDto
    {
        public string FileName { get; set; }

        /// <summary>The TLD the registrations move to.</summary>
        public string MigrateTo { get; set; }

        /// <summary>
        /// Has no initialiser, so it stays null unless the caller assigns it.
        /// </summary>
        public List<MigrateRegisteredDomainDto> RegisteredDomains { get; set; }

        public List<string> Tlds { get; set; }

        public string OldTldStatus { get; set; }

        public string NewTldStatus { get; set; }

        public List<string> Contacts { get; set; }
    }

    public class MigrateRegisteredDomainDto
    {
        public int Identity { get; set; }

        public string DomainName { get; set; }

        public List<string> Languages { get; set; }

        /// <summary>
        /// Defaults to one year when the caller does not set it.
        /// </summary>
        public int NoOfYears { get; set; } = 1;
    }
}
