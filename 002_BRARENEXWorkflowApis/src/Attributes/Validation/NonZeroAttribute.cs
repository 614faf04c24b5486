namespace BRARENEX.Workflow.Apis.Attributes.Validation
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Globalization;

    /// <summary>
    /// A number that must not be zero (an id left at the int default of 0 fails); an absent value
    /// is left to <see cref="RequiredAttribute"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class NonZeroAttribute : ValidationAttribute
    {
        public override bool IsValid(object value)
        {
            return value == null || Convert.ToDecimal(value, CultureInfo.InvariantCulture) != 0;
        }
    }
}
