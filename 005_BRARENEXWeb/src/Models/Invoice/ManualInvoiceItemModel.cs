/*
 * Input for one manually entered invoice line for a user: an amount, a description and an invoice
 * type id.
 */
using System.ComponentModel.DataAnnotations;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Invoice
{
    public class ManualInvoiceItemModel : TemplateModel
    {
        public int UserId { get; set; }
        public decimal Amount { get; set; }
        public string Description { get; set; }
        public int InvoiceTypeId { get; set; }
    }
}
