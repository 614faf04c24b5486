using BRARENEX.Common.Helpers;
using static BRARENEX.Web.Common.Localizer;
using System;
using System.ComponentModel.DataAnnotations;
using System.Threading;

namespace BRARENEX.Web.Attributes.Validation
{
    public partial class LocalizedFloatRangeAttribute : RangeAttribute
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
            // An empty field passes, so a required check has to come from a separate attribute.
            if (value == null) return true;
            decimal temp;
            // Both '.' and ',' are replaced by the current culture's decimal separator before
            // parsing, so "1.5" and "1,5" both parse. A value with both characters, such as
            // "1,000.5", turns into two separators and fails.
            if (!decimal.TryParse(value.ToString().Replace('.', Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator[0]).Replace(',', Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator[0]), out temp))
                return false;
            return temp >= Convert.ToDecimal(this.Minimum) && temp <= Convert.ToDecimal(this.Maximum);
        }

        /// <summary>
        /// Formats the error message to display if validation fails.
        /// </summary>
        /// <param name="name">The name to include in the formatted message.</param>
        /// <returns>The formatted error message.</returns>
        public override string FormatErrorMessage(string name)
        {
            // The bounds are shown as stored, between the translated captions, for example "Price
            // <error> 0.5 <and> 99.9 <closing>".
            return $"{name} {T(this.ErrorCaption)} {this.Minimum} {T(this.AndCaption)} {this.Maximum} {T(this.ClosingCaption)}";
        }

        #endregion
    }
}
