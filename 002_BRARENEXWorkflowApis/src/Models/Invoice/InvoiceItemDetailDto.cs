namespace BRARENEX.Workflow.Apis.Models.Invoice
{
    #region References

    using System;

    using BRARENEX.Workflow.Apis.Models.Shared;

    #endregion

    /// <summary>
    /// The invoice item detail dto.
    /// </summary>
    public class InvoiceItemDetailDto : StatusDto
    {
        #region Public Properties

        /// <summary>
        ///     Gets or sets the Invoice Item ID.
        /// </summary>
        public int InvoiceItemId { get; set; }
        /// <summary>
        ///     Gets or sets the Amount.
        /// </summary>
        public decimal Amount { get; set; }

        /// <summary>
        /// Gets or sets the sub amount.
        /// </summary>
        public decimal SubAmount { get; set; }

        /// <summary>
        /// Gets or sets the tax amount.
        /// </summary>
        public decimal TaxAmount { get; set; }

        /// <summary>
        /// Gets or sets the discount.
        /// </summary>
        public decimal Discount { get; set; }

        /// <summary>
        /// Gets or sets the discount notes.
        /// </summary>
        public string DiscountNotes { get; set; }

        /// <summary>
        ///     Gets or sets the Quantity.
        /// </summary>
        public int Quantity { get; set; }

        /// <summary>
        ///     Gets or sets the Description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        ///     Gets or sets the Unit Price.
        /// </summary>
        public decimal UnitPrice { get; set; }

        /// <summary>
        ///     Gets or sets the Months.
        /// </summary>
        public int Months { get; set; }

        /// <summary>
        ///     Gets or sets the Recurring Duration ID.
        /// </summary>
        public int RecurringDurationId { get; set; }

        /// <summary>
        ///     Gets or sets the Is Promotional.
        /// </summary>
        public bool IsPromotional { get; set; }

        /// <summary>
        ///     Gets or sets the To Date.
        /// </summary>
        public DateTime ToDate { get; set; }

        /// <summary>
        ///     Gets or sets the From Date.
        /// </summary>
        public DateTime FromDate { get; set; }

        /// <summary>
        ///     Gets or sets the Source Item ID.
        /// </summary>
        public int SourceItemId { get; set; }

        /// <summary>
        ///     Gets or sets the Source Item Name.
        /// </summary>
        public string SourceItemName { get; set; }

        /// <summary>
        ///     Gets or sets the Detail XML.
        /// </summary>
        public string DetailXml { get; set; }

        /// <summary>
        ///     Gets or sets the Is Deleted.
        /// </summary>
        public bool IsDeleted { get; set; }

        /// <summary>
        ///     Gets or sets the Invoice Item Status.
        /// </summary>
        public string InvoiceItemStatus { get; set; }

        /// <summary>
        ///     Gets or sets the Invoice Item Type.
        /// </summary>
        public string InvoiceItemType { get; set; }

        /// <summary>
        /// Gets or sets the vm usage id.
        /// </summary>
        public int VmUsageId { get; set; }

        /// <summary>
        /// Gets or sets the multiplier.
        /// </summary>
        public decimal Multiplier { get; set; }

        #endregion
    }
}
