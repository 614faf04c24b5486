namespace BRARENEX.Workflow.Apis.Attributes.Validation
{
    using System.ComponentModel.DataAnnotations;
    using System.Reflection;

    using BRARENEX.Common.Constants;

    /// <summary>
    /// A validation Authorization attribute to validate a particluar property against another for the respective
    /// <see cref="Operator"/>.
    /// </summary>
    public class RequiredIfAttribute : ValidationAttribute
    {
        #region Fields
        /// <summary>
        /// The field for <see cref="Operator"/> backing.
        /// </summary>
        private Operator @operator;

        /// <summary>
        /// The field for the <see cref="OperatorMetadata"/> backing.
        /// </summary>
        private OperatorMetadata metadata;

        /// <summary>
        /// The dependent Property against which we validate the presence of the current property.
        /// </summary>
        private readonly string dependentProperty;

        /// <summary>
        /// The message at the time of error.
        /// </summary>
        private readonly string errorCode;

        /// <summary>
        /// The value which is dependent.
        /// </summary>
        private readonly object dependentValue;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the base <see cref="Operator"/>.
        /// </summary>
        public Operator Operator
        {
            get
            {
                return this.@operator;
            }

            private set
            {
                this.@operator = value;
            }
        }

        /// <summary>
        /// Gets the metadata for the operator.
        /// </summary>
        protected OperatorMetadata Metadata
        {
            get
            {
                return this.metadata;
            }

            private set
            {
                this.metadata = value;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="RequiredIfAttribute"/> class.
        /// </summary>
        /// <param name="dependentProperty">The name of the dependent property.</param>
        /// <param name="operator">The <see cref="Operator"/> to be used for the attribute.</param>
        /// <param name="dependentValue">The value of the dependent property.</param>
        /// <param name="errorCode">The error message.</param>
        public RequiredIfAttribute(
            string dependentProperty,
            Operator @operator,
            object dependentValue,
            string errorCode = "10000000")
        {
            // The dependent property is looked up by name through reflection at validation time,
            // so a misspelt name is not caught here; the lookup then yields null.
            this.dependentProperty = dependentProperty;
            this.Operator = @operator;
            this.dependentValue = dependentValue;
            this.errorCode = errorCode;
            // The metadata is resolved once when the attribute is built, so an unknown operator
            // fails when the attribute is constructed rather than on each validation.
            this.Metadata = OperatorMetadata.Get(@operator);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RequiredIfAttribute"/> class.
        /// This defaults the comparision to <see cref="Operator.EqualTo"/>.
        /// </summary>
        /// <param name="dependentProperty">The dependent Property.</param>
        /// <param name="dependentValue">The value of the dependent property.</param>
        /// <param name="errorCode">The error message.</param>
        public RequiredIfAttribute(string dependentProperty, object dependentValue, string errorCode)
            : this(dependentProperty, Operator.EqualTo, dependentValue, errorCode)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// The delegate <see cref="OperatorMetadata"/> to validate the predicate <paramref name="a"/>
        /// is the <paramref name="b"/> as per <see cref="Operator"/>.
        /// </summary>
        /// <param name="a">The value to be compared.</param>
        /// <param name="b">The value used to compare against.</param>
        /// <returns><c>true</c> if the comparision is a <c>true</c> otherwise <c>false</c>.</returns>
        private bool ComparisionDelegateForTheOperator(dynamic a, dynamic b)
        {
            // The lambdas cast to string for Contains and DoesNotContain and to IComparable for
            // the ordering operators, so a dependent property of another type throws
            // InvalidCastException here. CompareTo also needs both values of the same type: an int
            // property compared against a long constant throws ArgumentException.
            return this.Metadata.IsValid(a, b);
        }

        /// <summary>
        /// Checks the underlying requirement for a <see cref="RequiredIfAttribute"/>
        /// 1. Compares the <paramref name="value"/> against that of <see cref="dependentProperty"/>
        ///    by comparing with <see cref="Operator"/>.
        /// 2. Provide error against the condition.
        ///    - The <see cref="OperatorMetadata"/> will provide the base
        ///      <see cref="OperatorMetadata.IsValid"/>.
        /// 3. If fails to compare, provide an error.
        /// 4. Return <see cref="ValidationResult.Success"/> on successful comparision.
        /// </summary>
        /// <param name="value">The value to be validated.</param>
        /// <param name="validationContext">The validation context used to provide the error values.</param>
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            var instance = validationContext.ObjectInstance;
            // If the named property does not exist or is not public on the runtime type,
            // actualValue is treated as null. With a non-null constant, Equal is then false, but
            // NotEqual and DoesNotContain are true, so the field becomes required.
            var property = instance.GetType().GetProperty(this.dependentProperty);
            var actualValue = property != null ? property.GetValue(instance, null) : null;

            // The field is required only when the condition holds. Here "empty" means null or a
            // value whose ToString is empty or whitespace, so a string of spaces fails. A value
            // type such as 0 or false counts as present, because its text is not blank.
            if (this.ComparisionDelegateForTheOperator(actualValue, this.dependentValue)
                && (value == null || string.IsNullOrWhiteSpace(value.ToString())))
            {
                // The error code is returned as the message text, and the member name is attached
                // so the error binds to the validated field, not to the dependent one.
                return new ValidationResult(this.errorCode, new[] { validationContext.MemberName });
            }

            // When the condition is false, the field is optional and any value, including null,
            // passes.
            return ValidationResult.Success;
        }
        #endregion
    }
}
