using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// An invoice of a customer (UserId) from its owner: the sum of its items, their tax, and what was paid.
    /// </summary>
    public class Invoice : BusinessBaseObject
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public int OwnerId { get; set; }
        public DateTime InvoiceDate { get; set; }
        public DateTime DueDate { get; set; }
        public decimal Amount { get; set; }
        public decimal TaxAmount { get; set; }
        public decimal Total { get; set; }
        public decimal PaidAmount { get; set; }
        public string Status { get; set; }
        public string Blurb { get; set; }
        public int CreatedBy { get; set; }

        public System.Collections.Generic.List<InvoiceItems> InvoiceItems { get; set; }
        public System.Collections.Generic.List<Payment> Payment { get; set; }
    }
}
