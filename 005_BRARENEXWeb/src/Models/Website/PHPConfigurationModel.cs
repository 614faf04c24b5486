/*
 * Holds a website's PHP settings: boolean switches, free-text ServerType, and five numeric limits.
 * Each limit carries LocalizedRequired with the same two string arguments.
 */
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Website
{
    public class PHPConfigurationModel : TemplateModel
    {
        public int WebsiteId { get; set; }

        public string ServerType { get; set; }

        public bool SafeMode { get; set; }

        public bool AllowUrlFopen { get; set; }

        public bool DisplayErrors { get; set; }

        public bool RegisterGlobals { get; set; }

        public bool MagicQuotesGpc { get; set; }

        /// <summary>
        /// The limits are plain ints and no range attribute is attached here, so zero or negative
        /// values are not rejected by this model. Their units are not stated.
        /// </summary>
        [LocalizedRequired("website-dashboard", "JS38")]
        public int MemoryLimit { get; set; }

        [LocalizedRequired("website-dashboard", "JS38")]
        public int UploadMaxFilesize { get; set; }

        [LocalizedRequired("website-dashboard", "JS38")]
        public int PostMaxSize { get; set; }

        [LocalizedRequired("website-dashboard", "JS38")]
        public int MaxExecutionTime { get; set; }

        [LocalizedRequired("website-dashboard", "JS38")]
        public int MaxInputTime { get; set; }
    }
}
