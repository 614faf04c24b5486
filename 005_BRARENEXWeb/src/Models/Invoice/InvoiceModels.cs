using System;
using System.Collections.Generic;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Invoice
{
    /// <summary>The invoices search (GET billing/Invoices).</summary>
    public class InvoiceSearchModel : PaginationModel
    {
        public int UserId { get; set; }

        public int InvoiceId { get; set; }

        public string Status { get; set; }

        public string InvoiceItemStatus { get; set; }

        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }
    }

    /// <summary>A tax of an invoice item.</summary>
    public class InvoiceItemTaxModel
    {
        public int TaxRuleId { get; set; }

        public string TaxName { get; set; }

        public decimal Rate { get; set; }

        public decimal Amount { get; set; }
    }

    /// <summary>An invoice item: what was sold, its price and tax.</summary>
    public class InvoiceDetailModel
    {
        public int InvoiceItemId { get; set; }

        public int InvoiceId { get; set; }

        public int UserId { get; set; }

        public int SoldPlanId { get; set; }

        public string Description { get; set; }

        public int Quantity { get; set; }

        public decimal UnitPrice { get; set; }

        public decimal Amount { get; set; }

        public decimal TaxAmount { get; set; }

        public string InvoiceItemStatus { get; set; }

        public DateTime ItemDate { get; set; }

        public List<InvoiceItemTaxModel> Taxes { get; set; } = new List<InvoiceItemTaxModel>();
    }

    /// <summary>An invoice with its items (GET billing/Invoices/{invoiceId}).</summary>
    public class InvoiceModel
    {
        public int InvoiceId { get; set; }

        public int UserId { get; set; }

        public string UserName { get; set; }

        public DateTime InvoiceDate { get; set; }

        public DateTime? InvoiceDueDate { get; set; }

        public decimal Amount { get; set; }

        public decimal TaxAmount { get; set; }

        public decimal Total { get; set; }

        public decimal PaidAmount { get; set; }

        public decimal? Bal { get; set; }

        public string Status { get; set; }

        public List<InvoiceDetailModel> Items { get; set; } = new List<InvoiceDetailModel>();
    }

    public class InvoicesListModel
    {
        public List<InvoiceModel> Invoices { get; set; } = new List<InvoiceModel>();

        public int TotalRecords { get; set; }
    }

    /// <summary>The invoices of a list call, as the older client names its request type.</summary>
    public class InvoicesModel : InvoicesListModel
    {
    }

    public class InvoiceItemsModel
    {
        public List<InvoiceDetailModel> InvoiceItems { get; set; } = new List<InvoiceDetailModel>();

        public int TotalRecords { get; set; }
    }

    /// <summary>A manual invoice of one item (POST billing/Invoices/manual).</summary>
    public class ManualInvoiceModel
    {
        public int InvoiceId { get; set; }

        public int UserId { get; set; }

        public string Description { get; set; }

        public int Quantity { get; set; } = 1;

        public decimal UnitPrice { get; set; }

        public DateTime? DueDate { get; set; }
    }

    public class UnbilledUserModel
    {
        public int UserId { get; set; }

        public string UserName { get; set; }
    }

    public class UnbilledUsersModel
    {
        public List<UnbilledUserModel> Users { get; set; } = new List<UnbilledUserModel>();

        public int TotalRecords { get; set; }
    }
}
