/*
 * Comparison operators, from containment through ordering to regular-expression matching, each
 * with an explicit value from 0 to 8.
 */
namespace BRARENEX.Web.Attributes.Validation.Enums
{
    public enum Operator
    {
        Contains = 0,
        EqualTo = 1,
        NotEqualTo = 2,
        GreaterThan = 3,
        LessThan = 4,
        GreaterThanOrEqualTo = 5,
        LessThanOrEqualTo = 6,
        RegExMatch = 7,
        NotRegExMatch = 8
    }
}
