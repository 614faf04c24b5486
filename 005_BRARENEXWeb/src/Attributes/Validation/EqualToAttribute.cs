using System;
using System.ComponentModel.DataAnnotations;

namespace BRARENEX.Web.Attributes.Validation
{
    /// <summary>
    /// The field must equal another property of the model (e.g. a password and its confirmation);
    /// the message is the caption ErrorCaption of the page.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class EqualToAttribute : ValidationAttribute
    {
        public EqualToAttribute(string otherProperty, string page, string errorCaption)
        {
            OtherProperty = otherProperty;
            Page = page;
            ErrorCaption = errorCaption;
        }

        public string OtherProperty { get; }

        public string Page { get; }

        public string ErrorCaption { get; }

        public override bool RequiresValidationContext => true;

        /// <summary>
        /// True when the field must differ from the other property instead.
        /// </summary>
        protected virtual bool MustDiffer => false;

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            var other = RequiredIfAttribute.PropertyValue(validationContext.ObjectInstance, OtherProperty);
            if (Equals(value, other) == MustDiffer)
                return new ValidationResult(FormatErrorMessage(validationContext.DisplayName), new[] { validationContext.MemberName });
            return ValidationResult.Success;
        }

        public override string FormatErrorMessage(string name)
        {
            return RequiredIfAttribute.LocalizedMessage(Page, ErrorCaption) ?? base.FormatErrorMessage(name);
        }
    }
}
