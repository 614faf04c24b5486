using System.ComponentModel.DataAnnotations;
using BRARENEX.Common.Helpers;
using static BRARENEX.Web.Common.Localizer;

namespace BRARENEX.Web.Attributes.Validation
{
	public partial class BillingScaleAttribute : RegularExpressionAttribute
	{
		#region Properties

	    /// <summary>
	    /// Resolves a caption key to translated text for the current language; every message this
	    /// attribute formats goes through it.
	    /// </summary>
	    private CaptionDelegate T { get; set; }
        private static string LoadCaptions()
        {
            // Captions are loaded with this attribute's own type as the key, so each validator has
            // its own caption set.
            return typeof(BillingScaleAttribute).LoadCaptions();
        }
		#endregion

		#region Public Methods

        /// <summary>
        /// Formats the error message to display if validation fails.
        /// </summary>
        /// <param name="name">The name to include in the formatted message.</param>
        /// <returns>The formatted error message.</returns>
	    public override string FormatErrorMessage(string name)
		{
            // The field name comes first and the translated caption follows, so the caption must
            // read as the rest of a sentence after the name.
            return $"{name} {T(this.ErrorCaption)}";
		}

		#endregion
	}
}
