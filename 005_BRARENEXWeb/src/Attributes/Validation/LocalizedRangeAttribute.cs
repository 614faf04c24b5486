using BRARENEX.Common.Helpers;
using static BRARENEX.Web.Common.Localizer;
using System.ComponentModel.DataAnnotations;

namespace BRARENEX.Web.Attributes.Validation
{
    public partial class LocalizedRangeAttribute : RangeAttribute
    {
        #region Properties

        /// <summary>
        /// Translates the error, "and" and closing caption keys that are used to build the range
        /// message.
        /// </summary>
        private CaptionDelegate T { get; set; }
        #endregion

        #region Public Methods

        /// <summary>
        /// Determines whether the specified value of the object is valid.
        /// </summary>
        /// <returns>
        /// true if the specified value is valid; otherwise, false.
        /// </returns>
        /// <param name="value">The value of the object to validate.</param>
        public override bool IsValid(object value)
        {
            return base.IsValid(value);
        }

        /// <summary>
        /// Formats the error message to display if validation fails.
        /// </summary>
        /// <param name="name">The name to include in the formatted message.</param>
        /// <returns>The formatted error message.</returns>
        public override string FormatErrorMessage(string name)
        {
            // Builds a message like "Age <error> 1 <and> 10 <closing>". The three captions must
            // fit around the two bounds in this order.
            return $"{name} {T(this.ErrorCaption)} {this.Minimum} {T(this.AndCaption)} {this.Maximum} {T(this.ClosingCaption)}";
        }

        #endregion
    }
}
