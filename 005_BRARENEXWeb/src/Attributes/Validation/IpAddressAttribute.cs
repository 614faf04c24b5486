using System.ComponentModel.DataAnnotations;
using BRARENEX.Common.Helpers;
using static BRARENEX.Web.Common.Localizer;

namespace BRARENEX.Web.Attributes.Validation
{
    public partial class IpAddressAttribute : RegularExpressionAttribute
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
            // The field name is placed before the translated caption, so the caption has to read
            // as a continuation after the name.
            return $"{name} {T(this.ErrorCaption)}";
        }

        #endregion
    }
}
