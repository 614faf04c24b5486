/*
 * Maps each Operator value to a two-argument predicate that compares a value against a dependent
 * value, building the lookup once when the type is first used. Get hands out the shared instance
 * for an operator. RequiredIfAttribute keeps that instance from its constructor and later calls
 * IsValid with the dependent property's current value first and its configured value second. Every
 * predicate shares one rule: when the dependent value is null, the result is simply whether the
 * first value is non-null.
 */
namespace BRARENEX.Workflow.Apis.Attributes.Validation
{
    using System;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Prooerties for the base <see cref="Operator"/>.
    /// </summary>
    public class OperatorMetadata
    {
        #region Fields
        /// <summary>
        /// The field <see cref="OperatorMetadata"/> interface which defines is the validation 
        /// is valid or not based on the passed values.
        /// </summary>
        private Func<object, object, bool> isValidFunc;

        /// <summary>
        /// Lookup for the <see cref="OperatorMetadata"/>.
        /// </summary>
        private static Dictionary<Operator, OperatorMetadata> operators;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the validate the operator's evaluation method.
        /// </summary>
        public Func<object, object, bool> IsValid
        {
            get
            {
                return this.isValidFunc;
            }
            set
            {
                // Get returns the instances stored in the static table rather than copies, so
                // assigning a new delegate here on one of them changes the rule for every later
                // caller of that operator, including attributes already constructed.
                this.isValidFunc = value;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Static constructor.
        /// </summary>
        static OperatorMetadata()
        {
            // Equality uses object.Equals, so boxed values of different types, such as int 1 and
            // long 1, compare unequal. The ordering operators cast the first value to IComparable
            // and call CompareTo with the second. For GreaterThan with 5 and 3, 5.CompareTo(3) is
            // positive, so the result is true, while with 3 and 5 it is false. Contains and the
            // regex operators cast both values to string, so non-string inputs throw
            // InvalidCastException. When a dependent value is given, DoesNotContain and
            // NotRegExMatch return true for a null first value, whereas their positive forms
            // return false.
            operators = new Dictionary<Operator, OperatorMetadata>
            {
                {
                    Operator.EqualTo,
                    new OperatorMetadata
                    {
                        IsValid = (value, dependentValue) =>
                            dependentValue != null ? Equals(value, dependentValue) : value != null
                    }
                },
                {
                    Operator.NotEqualTo,
                    new OperatorMetadata
                    {
                        IsValid = (value, dependentValue) =>
                            dependentValue != null ? !Equals(value, dependentValue) : value != null
                    }
                },
                {
                    Operator.Contains,
                    new OperatorMetadata
                    {
                        IsValid = (value, dependentValue) =>
                            dependentValue != null
                                ? value != null && ((string)value).Contains((string)dependentValue)
                                : value != null
                    }
                },
                {
                    Operator.DoesNotContain,
                    new OperatorMetadata
                    {
                        IsValid = (value, dependentValue) =>
                            dependentValue != null
                                ? value == null || !((string)value).Contains((string)dependentValue)
                                : value != null
                    }
                },
                {
                    Operator.GreaterThan,
                    new OperatorMetadata
                    {
                        IsValid = (value, dependentValue) =>
                            dependentValue != null
                                ? value != null && ((IComparable)value).CompareTo(dependentValue) > 0
                                : value != null
                    }
                },
                {
                    Operator.GreaterThanOrEqualTo,
                    new OperatorMetadata
                    {
                        IsValid = (value, dependentValue) =>
                            dependentValue != null
                                ? value != null && ((IComparable)value).CompareTo(dependentValue) >= 0
                                : value != null
                    }
                },
                {
                    Operator.LessThan,
                    new OperatorMetadata
                    {
                        IsValid = (value, dependentValue) =>
                            dependentValue != null
                                ? value != null && ((IComparable)value).CompareTo(dependentValue) < 0
                                : value != null
                    }
                },
                {
                    Operator.LessThanOrEqualTo,
                    new OperatorMetadata
                    {
                        IsValid = (value, dependentValue) =>
                            dependentValue != null
                                ? value != null && ((IComparable)value).CompareTo(dependentValue) <= 0
                                : value != null
                    }
                },
                {
                    Operator.RegExMatch,
                    new OperatorMetadata
                    {
                        IsValid = (value, dependentValue) =>
                            dependentValue != null
                                ? value != null && Regex.IsMatch((string)value, (string)dependentValue)
                                : value != null
                    }
                },
                {
                    Operator.NotRegExMatch,
                    new OperatorMetadata
                    {
                        IsValid = (value, dependentValue) =>
                            dependentValue != null
                                ? value == null || !Regex.IsMatch((string)value, (string)dependentValue)
                                : value != null
                    }
                }
            };
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets the required <see cref="OperatorMetadata"/> by it's <paramref name="operator"/>.
        /// </summary>
        /// <param name="operator">The required <see cref="Operator"/>.</param>
        /// <returns>The required <see cref="OperatorMetadata"/> as per the given <paramref name="operator"/>.</returns>
        public static OperatorMetadata Get(Operator @operator)
        {
            // Dictionary indexing throws KeyNotFoundException for an operator with no entry in the
            // table built above, so a new Operator value needs a matching entry before any
            // attribute uses it; the lookup never returns null.
            return operators[@operator];
        }
        #endregion
    }
}
