/*
 * Carries the suffix search form for an organization's OU path, with a list of available AD
 * suffixes.
 */
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Organizations
{
    public class OrganizationSuffixSearchModel : TemplateModel
    {
        public OrganizationSuffixSearchModel() { }

        public int OrganizationId { get; set; }
        public string OuPath { get; set; }

        [LocalizedRequired("ad-org-dashboard", "JS1")]
        public string OrgSuffix { get; set; }

        public string OrganizationName { get; set; }

        public System.Collections.Generic.IList<string> ADSuffixes { get; set; }

        /// <summary>
        /// ADSuffix has no storage of its own; reading or writing it goes to OrgSuffix, so both
        /// names bind one value.
        /// </summary>
        public string ADSuffix { get { return OrgSuffix; } set { OrgSuffix = value; } }
    }
}
