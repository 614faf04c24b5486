namespace BRARENEX.Workflow.Apis.Models.KeyValuePairVerification
{
    #region References

    using System.Collections.Generic;

    using BRARENEX.Workflow.Apis.Models.Shared;

    #endregion

    /// <summary>
    /// The key value pair dto.
    /// </summary>
    public class KeyValuesPairVerificationDto : StatusDto
    {
        /// <summary>
        /// Gets or sets the key value pairs.
        /// </summary>
        public IList<KeyValuePairVerificationDto> KeyValuePairs { get; set; }

        /// <summary>
        /// Gets or sets the total records.
        /// </summary>
        public int TotalRecords { get; set; }
    }
}
