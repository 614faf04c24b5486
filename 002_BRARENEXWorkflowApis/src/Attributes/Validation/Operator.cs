using System.ComponentModel.DataAnnotations;

namespace BRARENEX.Workflow.Apis.Attributes.Validation
{
    /// <summary>
    /// No values are given, so the members are numbered 0 to 9 in the order listed. Reordering or
    /// inserting members changes the meaning of any stored number.
    /// </summary>
    public enum Operator
    {
        EqualTo,
        NotEqualTo,
        GreaterThan,
        LessThan,
        GreaterThanOrEqualTo,
        LessThanOrEqualTo,
        /// <summary>
        /// This member and the next take a regular expression as the compared value rather than a
        /// plain value.
        /// </summary>
        RegExMatch,
        NotRegExMatch,
        Contains,
        DoesNotContain
    }
}
