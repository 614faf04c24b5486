/*
 * Form model for importing TLDs, domains and contacts, each with its own enable flag, file name
 * and registrant id.
 */
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.RegisteredDomains
{
    public class ImportDomainRegistrationResources : TemplateModel
    {
        #region Properties

        public bool EnableTldsImport
        { get; set; }

        public bool EnableDomainsImport
        { get; set; }

        public bool EnableContactsImport
        { get; set; }

        /// <summary>
        /// Each file name carries its own required rule, and nothing in this class ties that rule
        /// to the matching Enable flag.
        /// </summary>
        [LocalizedRequired("import-domainregistration-resources", "JS1")]
        public string TldsFileName
        { get; set; }

        [LocalizedRequired("import-domainregistration-resources", "JS1")]
        public string DomainsFileName
        { get; set; }

        [LocalizedRequired("import-domainregistration-resources", "JS1")]
        public string ContactsFileName
        { get; set; }

        public int TldsRegistrantId
        { get; set; }

        public int DomainsRegistrantId
        { get; set; }

        public int ContactsRegistrantId
        { get; set; }

        /// <summary>
        /// One TldId serves all three imports rather than one per resource.
        /// </summary>
        public int TldId
        { get; set; }

        #endregion Properties
    }
}
