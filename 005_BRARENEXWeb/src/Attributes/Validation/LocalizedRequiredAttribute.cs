using System.ComponentModel.DataAnnotations;
using BRARENEX.Web.Common;

namespace BRARENEX.Web.Attributes.Validation
{
    /// <summary>
    /// Required field whose message is the caption ErrorCaption of the page (also given as
    /// LocalizedDisplayPath / LocalizedDisplayKey).
    /// </summary>
    public class LocalizedRequiredAttribute : RequiredAttribute
    {
        public LocalizedRequiredAttribute(string resourceKey, string jsIdentification)
        {
            LocalizedDisplayPath = resourceKey;
            LocalizedDisplayKey = jsIdentification;
        }

        public LocalizedRequiredAttribute()
        {
        }

        public string LocalizedDisplayPath { get; set; }

        public string LocalizedDisplayKey { get; set; }

        public string ErrorCaption => LocalizedDisplayKey;

        public override string FormatErrorMessage(string name)
        {
            return Localizer.Make(LocalizedDisplayPath)(ErrorCaption);
        }
    }
}
