namespace BRARENEX.Web.Attributes.Validation
{
    /// <summary>
    /// The field must differ from another property of the model (e.g. the alternate DNS from the
    /// preferred one).
    /// </summary>
    public class NotEqualToAttribute : EqualToAttribute
    {
        public NotEqualToAttribute(string otherProperty, string page, string errorCaption)
            : base(otherProperty, page, errorCaption)
        {
        }

        protected override bool MustDiffer => true;
    }
}
