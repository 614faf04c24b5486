namespace BRARENEX.Workflow.Apis.Models.Invoice
{
    #region References

    using System.Collections.Generic;

    using BRARENEX.Workflow.Apis.Models.Shared;

    #endregion

    /// <summary>
    /// The unbilled user dto.
    /// </summary>
    public class UnbilledUserDto : StatusDto
    {
        /// <summary>
        /// Gets or sets the user id.
        /// </summary>
        public int UserId { get; set; }

        /// <summary>
        /// Gets or sets the user name.
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets the amount.
        /// </summary>
        public decimal Amount { get; set; }

        /// <summary>
        /// Gets or sets the amount in payer currency.
        /// </summary>
        public decimal AmountInPayerCurrency { get; set; }
    }

    /// <summary>
    /// The unbilled users dto.
    /// </summary>
    public class UnbilledUsersDto : StatusDto
    {
        /// <summary>
        /// Gets or sets the unbilled users.
        /// </summary>
        public IList<UnbilledUserDto> UnbilledUsers { get; set; }

        /// <summary>
        /// Gets or sets the total records.
        /// </summary>
        public int TotalRecords { get; set; }
    }
}
