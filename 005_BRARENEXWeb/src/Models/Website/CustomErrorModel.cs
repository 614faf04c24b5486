/*
 * Carries one website custom-error entry as strings, with an Old Type/Contents pair stored
 * separately from the current pair.
 */
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Website
{
    public class CustomErrorModel : TemplateModel
    {
        public int WebsiteId { get; set; }

        public string HttpError { get; set; }

        public string Type { get; set; }

        public string Contents { get; set; }

        /// <summary>
        /// Validation comes from RequiredIf, tied to the Type property and the value "FILE".
        /// </summary>
        [RequiredIf("Type", "FILE", "website-dashboard", "JS7")]
        public string File { get; set; }

        public string URL { get; set; }

        public string OldType { get; set; }

        public string OldContents { get; set; }
    }
}
