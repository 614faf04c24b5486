/*
 * Models naming a migration file and an import form that takes a file or typed-in records.
 */
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.RegisteredDomains
{
    public class MigrateRegisteredDomainsModel
    {
        public string FileName { get; set; }
    }

    /// <summary>
    /// Adds the TLD that migrated contacts belong to.
    /// </summary>
    public class MigrateDomainRegistrationContactModel : MigrateRegisteredDomainsModel
    {
        public int TldId { get; set; }
    }

    public class ImportDomainsModel : TemplateModel
    {
        /// <summary>
        /// FileName is required here, while Import carries no validation rule.
        /// </summary>
        [LocalizedRequired("registered-domains", "JS1")]
        public string FileName { get; set; }
        /// <summary>
        /// Left unbound, RegistrantId defaults to 0.
        /// </summary>
        public int RegistrantId { get; set; }
        public int TldId { get; set; }

        public string Action { get; set; }

        /// <summary>The records to import, one a line (a domain name, or a contact handle).</summary>
        public string Import { get; set; }

        public string RecordsData { get; set; }

        public string Registrant { get; set; }
    }
}
