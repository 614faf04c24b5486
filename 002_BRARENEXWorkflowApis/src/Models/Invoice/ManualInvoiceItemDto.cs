namespace BRARENEX.Workflow.Apis.Models.Invoice
{
    #region References


    using BRARENEX.Workflow.Apis.Models.Shared;

    #endregion

    /// <summary>
    /// The manual invoice item dto.
    /// </summary>
    public class ManualInvoiceItemDto : StatusDto
    {
        /// <summary>
        /// Gets or sets the invoice item id.
        /// </summary>
        public int InvoiceItemId { get; set; }

        /// <summary>
        /// Gets or sets the user id.
        /// </summary>
        public int UserId { get; set; }

        /// <summary>
        /// Gets or sets the api user id.
        /// </summary>
        public int ApiUserId { get; set; }

        /// <summary>
        /// Gets or sets the amount.
        /// </summary>
        public decimal Amount { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the invoice type id.
        /// </summary>
        public int InvoiceTypeId { get; set; }
        public long? InvoiceId { get; set; }
    }
}
