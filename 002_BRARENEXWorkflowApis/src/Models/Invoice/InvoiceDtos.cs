/*
 * Models invoices for the billing routes. An invoice holds its items, and each item holds its tax
 * lines, with a search and a paged list for each. It also holds a one-item manual invoice request
 * and the values mailed when a manual item is added. Collections start as empty lists, so an
 * invoice or item with nothing under it serializes as an empty array. Money is decimal throughout,
 * and the sums between fields are not computed here, so whoever fills the objects has to keep them
 * consistent.
 */
using System;
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Invoice
{
    /// <summary>
    /// An invoice with its items and taxes: Total = Amount + TaxAmount, Bal = Total - PaidAmount.
    /// </summary>
    public class InvoiceDto : StatusDto
    {
        public int InvoiceId { get; set; }
        public int UserId { get; set; }
        public string UserName { get; set; }
        public int OwnerId { get; set; }
        public DateTime InvoiceDate { get; set; }
        /// <summary>
        /// InvoiceDueDate may be null, while InvoiceDate always holds a value and reads
        /// DateTime.MinValue when never set.
        /// </summary>
        public DateTime? InvoiceDueDate { get; set; }
        public decimal Amount { get; set; }
        public decimal TaxAmount { get; set; }
        /// <summary>
        /// Total and Bal are plain setters. With Amount 100 and TaxAmount 8, Total has to be set to
        /// 108, and after PaidAmount 50 Bal to 58; nothing here derives them.
        /// </summary>
        public decimal Total { get; set; }
        public decimal PaidAmount { get; set; }
        /// <summary>
        /// Bal is nullable here, so an unset balance is null. InvoiceManualNotificationDto.Bal is a
        /// non-nullable decimal that reads 0 instead.
        /// </summary>
        public decimal? Bal { get; set; }
        public string Status { get; set; }
        public string Blurb { get; set; }
        public bool IsActive { get; set; }
        public List<InvoiceItemDto> Items { get; set; } = new List<InvoiceItemDto>();
    }

    public class InvoiceItemDto : StatusDto
    {
        public int InvoiceItemId { get; set; }
        public int InvoiceId { get; set; }
        public int UserId { get; set; }
        /// <summary>The owner the item is billed for.</summary>
        public int ApiUserId { get; set; }
        public int SoldPlanId { get; set; }
        public string Description { get; set; }
        public int Quantity { get; set; }
        public decimal UnitPrice { get; set; }
        public decimal Amount { get; set; }
        public decimal TaxAmount { get; set; }
        public string InvoiceItemStatus { get; set; }
        public string TaxStateCode { get; set; }
        public DateTime ItemDate { get; set; }
        /// <summary>
        /// Starts empty, so an item without taxes still has a collection to read.
        /// </summary>
        public List<InvoiceItemTaxDetailDto> Taxes { get; set; } = new List<InvoiceItemTaxDetailDto>();
    }

    public class InvoiceItemsDto : StatusDto
    {
        public List<InvoiceItemDto> InvoiceItems { get; set; } = new List<InvoiceItemDto>();
        public int TotalRecords { get; set; }
    }

    public class InvoiceSearchDto : PaginationDto
    {
        public int UserId { get; set; }
        public int InvoiceId { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// Both dates are nullable, so either end of the date filter can be left open.
        /// </summary>
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
    }

    public class InvoicesListDto : StatusDto
    {
        public List<InvoiceDto> Invoices { get; set; } = new List<InvoiceDto>();
        public int TotalRecords { get; set; }
    }

    public class InvoiceItemSearchDto : PaginationDto
    {
        public int UserId { get; set; }
        public string InvoiceItemStatus { get; set; }
    }

    /// <summary>A tax on an invoice item; as a search, the item whose taxes are asked for.</summary>
    public class InvoiceItemTaxDetailDto
    {
        public int InvoiceItemId { get; set; }
        public int TaxRuleId { get; set; }
        public string TaxName { get; set; }
        public decimal Rate { get; set; }
        public decimal Amount { get; set; }
    }

    public class InvoiceItemTaxDetailsDto : StatusDto
    {
        public List<InvoiceItemTaxDetailDto> Taxes { get; set; } = new List<InvoiceItemTaxDetailDto>();
    }

    /// <summary>A manual invoice of one item for a customer.</summary>
    public class ManualInvoiceDto : StatusDto
    {
        public int InvoiceId { get; set; }
        public int UserId { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Quantity reads 1 when the request omits it.
        /// </summary>
        public int Quantity { get; set; } = 1;
        public decimal UnitPrice { get; set; }
        public string TaxStateCode { get; set; }
        /// <summary>
        /// DueDate is nullable here but non-nullable on InvoiceManualNotificationDto, so mapping
        /// one to the other needs a value chosen for the null case.
        /// </summary>
        public DateTime? DueDate { get; set; }
    }

    /// <summary>The values of the mail sent when a manual item is added to an invoice.</summary>
    public class InvoiceManualNotificationDto
    {
        /// <summary>
        /// InvoiceId is a long, so InvoiceDto's int id widens into it without a cast.
        /// </summary>
        public long InvoiceId { get; set; }
        public int UserId { get; set; }
        public decimal Amount { get; set; }
        public string Blurb { get; set; }
        public decimal Bal { get; set; }
        public DateTime DueDate { get; set; }
        public bool IsActive { get; set; }
        public DateTime InvoiceDtManual { get; set; }
        public int UpdatedBy { get; set; }
    }
}
