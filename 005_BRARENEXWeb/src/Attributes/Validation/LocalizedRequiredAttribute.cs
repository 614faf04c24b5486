using System.ComponentModel.DataAnnotations;
using BRARENEX.Web.Common;

namespace BRARENEX.Web.Attributes.Validation
{
    /// <summary>
    /// Required field whose message is the caption ErrorCaption of the page.
    /// </summary>
    public class LocalizedRequiredAttribute : RequiredAttribute
    {
        public LocalizedRequiredAttribute(string page, string errorCaption)
        {
            T = Localizer.Make(page);
            ErrorCaption = errorCaption;
        }

        public string ErrorCaption { get; }

        private Localizer.CaptionDelegate T { get; }

        public override string FormatErrorMessage(string name)
        {
            return T(ErrorCaption);
        }
    }
}
