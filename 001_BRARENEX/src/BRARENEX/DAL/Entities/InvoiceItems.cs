using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A billed line of an invoice: a sold plan's period, one of its resources or add-ons, or a manual item.
    /// </summary>
    public class InvoiceItems : BusinessBaseObject
    {
        public int Id { get; set; }
        public int InvoiceId { get; set; }
        public int UserId { get; set; }
        public int OwnerId { get; set; }
        public int SoldPlanId { get; set; }
        public string Description { get; set; }
        public int Quantity { get; set; }
        public decimal UnitPrice { get; set; }
        public decimal Amount { get; set; }
        public decimal TaxAmount { get; set; }
        public string Status { get; set; }
        public DateTime ItemDate { get; set; }

        // What of the item's quantity is paid (its share of the invoice's paid amount), and whether that covers it.
        public decimal PaidQuantity { get; set; }
        public bool IsCompleted { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime? ModifiedDate { get; set; }
    }
}
