using System.ComponentModel.DataAnnotations;
using BRARENEX.Common.Helpers;
using static BRARENEX.Web.Common.Localizer;

namespace BRARENEX.Web.Attributes.Validation
{
    public partial class LocalizedUrlAttribute : RegularExpressionAttribute
    {
        #region Properties

        /// <summary>
        /// Translates the error caption key used when the value does not match the URL pattern.
        /// </summary>
        private CaptionDelegate T { get; set; }
        #endregion

        #region Public Methods

        /// <summary>
        /// Formats the error message to display if validation fails.
        /// </summary>
        /// <param name="name">The name to include in the formatted message.</param>
        /// <returns>The formatted error message.</returns>
        public override string FormatErrorMessage(string name)
        {
            // The translated caption comes first and the field name follows, so the caption has to
            // work as a lead-in.
            return $"{T(this.ErrorCaption)} {name}";
        }

        #endregion
    }
}
