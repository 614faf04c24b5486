using System;

namespace BRARENEX.Workflow.Apis.Helper.Enums
{
    /// <summary>
    /// Marks an enum member with display text; ToFriendlyString reads it back, so every member
    /// passed there must carry this attribute.
    /// </summary>
    public class StringValueAttribute : Attribute
    {

        #region Properties

        /// <summary>
        /// Holds the stringvalue for a value in an enum.
        /// </summary>
        public string Value { get; }

        #endregion

         #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="value"></param>
        public StringValueAttribute(string value)
        {
            this.Value = value;
        }

        #endregion
    }
}
