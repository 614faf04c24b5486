/*
 * Makes a field required only when another property of the model meets a condition, and holds the
 * helpers that RegularExpressionIfAttribute also uses. IsValid reads the dependent property by
 * reflection and compares it with Compare. It fails only when the condition holds and the field is
 * empty. The error text comes from a page's caption when a key is set, otherwise from the base
 * attribute. Because AllowMultiple is set, several conditions on one field are checked one by one,
 * and each can fail on its own.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Text.RegularExpressions;
using BRARENEX.Web.Attributes.Validation.Enums;
using BRARENEX.Web.Common;

namespace BRARENEX.Web.Attributes.Validation
{
    /// <summary>
    /// The field is required only when another property of the model compares to the given value
    /// with the given operator (e.g. required when "CreateDbUser" is "True"). The message is the
    /// caption of a page (constructor or LocalizedDisplayPath/LocalizedDisplayKey) or ErrorMessage.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
    public class RequiredIfAttribute : ValidationAttribute
    {
        /// <summary>
        /// resourceKey becomes the page, and jsIdentification becomes the caption key that
        /// LocalizedMessage looks up.
        /// </summary>
        public RequiredIfAttribute(string dependentProperty, Operator @operator, object dependentValue, string resourceKey, string jsIdentification)
        {
            DependentProperty = dependentProperty;
            Operator = @operator;
            DependentValue = dependentValue;
            LocalizedDisplayPath = resourceKey;
            LocalizedDisplayKey = jsIdentification;
        }

        public RequiredIfAttribute(string dependentProperty, object dependentValue, string resourceKey, string jsIdentification)
            : this(dependentProperty, Operator.EqualTo, dependentValue, resourceKey, jsIdentification)
        {
        }

        /// <summary>
        /// With no key given, the message falls back to ErrorMessage.
        /// </summary>
        public RequiredIfAttribute(string dependentProperty, object dependentValue)
            : this(dependentProperty, Operator.EqualTo, dependentValue, null, null)
        {
        }

        public string DependentProperty { get; }

        public Operator Operator { get; }

        public object DependentValue { get; }

        public string LocalizedDisplayPath { get; set; }

        public string LocalizedDisplayKey { get; set; }

        public override bool RequiresValidationContext => true;

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            var actual = PropertyValue(validationContext.ObjectInstance, DependentProperty);
            // Null, empty and whitespace-only values all count as missing. With DependentValue
            // "True" and the other property true, a blank field fails.
            if (Compare(actual, Operator, DependentValue) && (value == null || string.IsNullOrWhiteSpace(value.ToString())))
                return new ValidationResult(FormatErrorMessage(validationContext.DisplayName), new[] { validationContext.MemberName });
            return ValidationResult.Success;
        }

        public override string FormatErrorMessage(string name)
        {
            return LocalizedMessage(LocalizedDisplayPath, LocalizedDisplayKey) ?? base.FormatErrorMessage(name);
        }

        /// <summary>
        /// The caption key of a page, or null when no key is given.
        /// </summary>
        internal static string LocalizedMessage(string page, string key)
        {
            // Make(page) gives a lookup by caption key; a null key returns null so the caller
            // falls back to the base message.
            return key == null ? null : Localizer.Make(page)(key);
        }

        internal static object PropertyValue(object instance, string name)
        {
            // Finds public properties by exact name. An unknown name or a null instance yields
            // null, which then compares as a missing value.
            var property = instance?.GetType().GetProperty(name);
            return property?.GetValue(instance, null);
        }

        /// <summary>
        /// Compares the other property's value with the given value: equality on the invariant text
        /// (so "True" matches true and "0" matches 0), order on numbers where both are numbers.
        /// </summary>
        internal static bool Compare(object actual, Operator @operator, object expected)
        {
            // Both sides become invariant text, and null becomes the empty string.
            var a = Convert.ToString(actual, CultureInfo.InvariantCulture);
            var e = Convert.ToString(expected, CultureInfo.InvariantCulture);
            switch (@operator)
            {
                case Operator.EqualTo:
                    // String == compares ordinally and with case, so true matches "True" but not
                    // "true". A null actual value matches only a null expected value.
                    return actual == null ? expected == null : a == e;
                case Operator.NotEqualTo:
                    return !(actual == null ? expected == null : a == e);
                case Operator.Contains:
                    // A null expected value acts as the empty string, which every non-null text
                    // contains.
                    return actual != null && a.Contains(e ?? string.Empty);
                case Operator.RegExMatch:
                    // The pattern is not anchored, so "ab" matches "xaby"; a malformed pattern
                    // throws.
                    return actual != null && Regex.IsMatch(a, e ?? string.Empty);
                case Operator.NotRegExMatch:
                    return actual == null || !Regex.IsMatch(a, e ?? string.Empty);
            }

            // No ordering holds when either side is null.
            if (actual == null || expected == null) return false;
            int order;
            decimal x, y;
            // Both sides must parse as decimals to be ordered as numbers, so "10" is greater than
            // "9". If either fails to parse, ordinal text order applies, so "10" is less than "9a"
            // because '1' comes before '9'.
            if (decimal.TryParse(a, NumberStyles.Any, CultureInfo.InvariantCulture, out x)
                && decimal.TryParse(e, NumberStyles.Any, CultureInfo.InvariantCulture, out y))
                order = x.CompareTo(y);
            else
                order = string.CompareOrdinal(a, e);

            switch (@operator)
            {
                case Operator.GreaterThan: return order > 0;
                case Operator.LessThan: return order < 0;
                case Operator.GreaterThanOrEqualTo: return order >= 0;
                // Any operator not named above ends here and means order <= 0.
                default: return order <= 0;
            }
        }
    }
}
