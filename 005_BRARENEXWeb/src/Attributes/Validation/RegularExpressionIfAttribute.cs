/*
 * Validates a field against a regular expression only when another property of the same model
 * meets a condition. It reuses RequiredIfAttribute's property lookup, comparison and caption
 * lookup. A null or empty value always passes, so the pattern is tested only once the field has
 * text.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Text.RegularExpressions;
using BRARENEX.Web.Attributes.Validation.Enums;

namespace BRARENEX.Web.Attributes.Validation
{
    /// <summary>
    /// The field must match the pattern when another property of the model compares to the given
    /// value with the given operator; an empty field passes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class RegularExpressionIfAttribute : ValidationAttribute
    {
        public RegularExpressionIfAttribute(string pattern, string dependentProperty, Operator @operator, object dependentValue)
        {
            Pattern = pattern;
            DependentProperty = dependentProperty;
            Operator = @operator;
            DependentValue = dependentValue;
        }

        /// <summary>
        /// This form always tests the dependent property with EqualTo.
        /// </summary>
        public RegularExpressionIfAttribute(string pattern, string dependentProperty, object dependentValue, string page, string errorCaption)
            : this(pattern, dependentProperty, Operator.EqualTo, dependentValue)
        {
            Page = page;
            ErrorCaption = errorCaption;
        }

        public string Pattern { get; }

        public string DependentProperty { get; }

        public Operator Operator { get; }

        public object DependentValue { get; }

        public string Page { get; }

        public string ErrorCaption { get; }

        /// <summary>
        /// True because IsValid reads the model instance from the context.
        /// </summary>
        public override bool RequiresValidationContext => true;

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // Conversion uses invariant text, so 1.5 becomes "1.5" in any culture. Null becomes
            // empty and passes, but a lone space is tested against the pattern.
            var text = Convert.ToString(value, CultureInfo.InvariantCulture);
            if (string.IsNullOrEmpty(text)
                || !RequiredIfAttribute.Compare(RequiredIfAttribute.PropertyValue(validationContext.ObjectInstance, DependentProperty), Operator, DependentValue))
                return ValidationResult.Success;
            var match = Regex.Match(text, Pattern);
            // The pattern needs no anchors, because only a match running from the first character
            // to the last counts. For example, \d+ against "12a" finds "12" at index 0 with length
            // 2 of 3, so the value fails.
            if (match.Success && match.Index == 0 && match.Length == text.Length)
                return ValidationResult.Success;
            return new ValidationResult(FormatErrorMessage(validationContext.DisplayName), new[] { validationContext.MemberName });
        }

        public override string FormatErrorMessage(string name)
        {
            // With no ErrorCaption, the base message built from ErrorMessage is used.
            return RequiredIfAttribute.LocalizedMessage(Page, ErrorCaption) ?? base.FormatErrorMessage(name);
        }
    }
}
