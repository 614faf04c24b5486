namespace BRARENEX.Workflow.Apis.Models.Invoice
{
    #region References

    using System.Runtime.Serialization;

    using BRARENEX.Workflow.Apis.Models.Shared;

    #endregion

    /// <summary>
    /// The usage based invoice item dto.
    /// </summary>
    public class UsageBasedInvoiceItemDto : StatusDto
    {
        /// <summary>
        /// Gets or sets the user id.
        /// </summary>
        public int UserId { get; set; }

        /// <summary>
        /// Gets or sets the vm usage id.
        /// </summary>
        public int VmUsageId { get; set; }

        /// <summary>
        /// Gets or sets the sold item id.
        /// </summary>
        public int SoldItemId { get; set; }

        /// <summary>
        /// Gets or sets the invoice item id.
        /// </summary>
        public int InvoiceItemId { get; set; }

        /// <summary>
        /// Gets or sets the usage amount.
        /// </summary>
        public decimal UsageAmount { get; set; }

        /// <summary>
        /// Gets or sets the flag.
        /// </summary>
        public string Flag { get; set; }

        /// <summary>
        /// ApiUserId is left out of serialized request and response bodies, so a client cannot
        /// supply it and must not rely on receiving it. Server code has to set it after binding.
        /// ManualInvoiceItemDto's ApiUserId has no such attribute and is serialized.
        /// </summary>
        [IgnoreDataMember]
        public int ApiUserId
        {
            get;
            set;
        }
    }
}
