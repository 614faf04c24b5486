using BRARENEX.Web.Attributes.Validation.Enums;

namespace BRARENEX.Web.Attributes.Validation
{
    /// <summary>
    /// The field is required when another property of the model does not have the given value.
    /// </summary>
    public class RequiredIfNotAttribute : RequiredIfAttribute
    {
        public RequiredIfNotAttribute(string dependentProperty, object dependentValue, string page, string errorCaption)
            : base(dependentProperty, Operator.NotEqualTo, dependentValue, page, errorCaption)
        {
        }
    }
}
