using BRARENEX.Common.Helpers;
using static BRARENEX.Web.Common.Localizer;
using System.ComponentModel.DataAnnotations;

namespace BRARENEX.Web.Attributes.Validation
{
    /// <summary>
    /// Validates that the value of the attributeed property matches a specified regular expression.
    /// </summary>
    public partial class LocalizedRegExAttribute : RegularExpressionAttribute
    {
        #region Properties

        /// <summary>
        /// Translates the error caption key. The message depends on it being assigned before any
        /// message is formatted.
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
            // Unlike the IP attributes, the translated caption comes before the field name, so the
            // caption must read as a lead-in.
            return $"{T(this.ErrorCaption)} {name}";
        }

        #endregion
    }
}
