using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.RegisteredDomains
{
    /// <summary>
    /// Form model for checking a domain name before registration. Only DomainName is validated,
    /// using message key JS4 from the "add-registereddomain" set. UserId and DomainRegId bind to 0
    /// when not posted.
    /// </summary>
    public class CheckDomainModel : TemplateModel
    {
        /// <summary>
        /// Gets or sets UserId
        /// </summary>
        public int UserId { get; set; }

        /// <summary>
        /// Gets or sets DomainRegId
        /// </summary>
        public int DomainRegId { get; set; }

        /// <summary>
        /// Gets or sets DomainName
        /// </summary>
        [LocalizedRequired("add-registereddomain", "JS4")]
        public string DomainName { get; set; }

        /// <summary>The TLD the name is checked under (the name's own when empty).</summary>
        public string TopLevelDomain { get; set; }
    }
}
