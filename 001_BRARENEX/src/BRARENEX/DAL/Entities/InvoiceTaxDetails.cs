using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A tax applied to an invoice item by a tax rule.
    /// </summary>
    public class InvoiceTaxDetails : BusinessBaseObject
    {
        public int Id { get; set; }
        public int InvoiceId { get; set; }
        public int InvoiceItemId { get; set; }
        public int TaxRuleId { get; set; }
        public string TaxName { get; set; }
        public decimal Rate { get; set; }
        public decimal Amount { get; set; }
    }
}
