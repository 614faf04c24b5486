/*
 * Defines the invoice records exchanged with the billing client: invoices and items as sent, item
 * details, item tasks, the invoices list, unbilled customers and billing cycles. InvoiceResult
 * wraps a set of rows. InvoiceMapper is the only behaviour; it turns a ManualInvoiceItemModel from
 * the web models into an InvoiceItem ready to send. Every type is a plain property bag with no
 * validation, so ranges and required values are left to the caller.
 */
using System;
using System.Collections.Generic;
using BRARENEX.Web.Models.Invoice;

namespace BRARENEX.Models.Invoice
{
    /// <summary>An invoice as the invoice pages send it to the client: which one, and for whom.</summary>
    public class Invoice
    {
        /// <summary>
        /// Id and InvoiceId are independent properties; nothing here keeps them equal.
        /// </summary>
        public int Id { get; set; }

        public int InvoiceId { get; set; }

        public int UserId { get; set; }

        public int BillingCycleId { get; set; }

        /// <summary>
        /// The nullable dates let an unset date serialize as null. UpdatedOn is not nullable, so it
        /// defaults to DateTime.MinValue.
        /// </summary>
        public DateTime? InvoiceDate { get; set; }

        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        public int UpdatedBy { get; set; }

        public DateTime UpdatedOn { get; set; }

        public int SendEmailTo { get; set; }

        public string EmailSubject { get; set; }

        public string EmailBody { get; set; }

        public string UserFullName { get; set; }

        public string ItemType { get; set; }

        public string ResourceType { get; set; }

        public string ResourceName { get; set; }

        public string Description { get; set; }

        public string TaskDetail { get; set; }

        /// <summary>
        /// A decimal, so rates keep exact cents without binary rounding.
        /// </summary>
        public decimal HourlyRate { get; set; }
    }

    /// <summary>An invoice item as the invoice pages send it: which one, or a manual item's values.</summary>
    public class InvoiceItem
    {
        public int InvoiceItemId { get; set; }

        public int UserId { get; set; }

        public decimal Amount { get; set; }

        public string Description { get; set; }

        public int UpdatedBy { get; set; }

        public DateTime UpdatedOn { get; set; }
    }

    /// <summary>The rows a client call answers.</summary>
    public class InvoiceResult<T>
    {
        /// <summary>
        /// Starts empty, so callers can enumerate Result without a null check unless it is set to
        /// null.
        /// </summary>
        public List<T> Result { get; set; } = new List<T>();
    }

    /// <summary>An item of an invoice, with its invoice's figures.</summary>
    public class InvoiceItemDetail
    {
        public int InvoiceId { get; set; }

        public string InvoiceNo { get; set; }

        public int InvoiceItemId { get; set; }

        public int UserId { get; set; }

        public string UserFullName { get; set; }

        /// <summary>
        /// InvoiceDate is not nullable here, while FromDate and ToDate may be null.
        /// </summary>
        public DateTime InvoiceDate { get; set; }

        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        public decimal Total { get; set; }

        /// <summary>
        /// A string, unlike the decimal Total and Amount, so arithmetic with it needs parsing
        /// first.
        /// </summary>
        public string AmountPayable { get; set; }

        public string Notes { get; set; }

        public bool IsChargeBack { get; set; }

        public bool IsConsolidated { get; set; }

        public bool IsCancel { get; set; }

        public string ItemType { get; set; }

        public int AttendanceId { get; set; }

        public string ResourceType { get; set; }

        public string ResourceName { get; set; }

        public int ResourceId { get; set; }

        public int CountryCode { get; set; }

        public int StateCode { get; set; }

        public int CityCode { get; set; }

        public decimal Amount { get; set; }

        public decimal TaxAmount { get; set; }

        public string Item { get; set; }

        public string SubItem { get; set; }

        public DateTime ItemDate { get; set; }

        public string Month { get; set; }

        public string Description { get; set; }

        public string TaskDetail { get; set; }

        public int EntryType { get; set; }

        public decimal Rate { get; set; }

        public decimal HourlyRate { get; set; }

        public int HoursSpend { get; set; }

        public double MinutesSpend { get; set; }
    }

    /// <summary>One invoice item as its details page shows it.</summary>
    public class InvoiceItemTask
    {
        public int InvoiceItemId { get; set; }

        public int InvoiceId { get; set; }

        public int TaskId { get; set; }

        public int UserId { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public DateTime InvoiceDate { get; set; }

        public string TaskDetail { get; set; }

        public string Notes { get; set; }

        /// <summary>
        /// An int here, while InvoiceItemDetail and Invoice hold ResourceType as a string, so
        /// values need conversion to pass between them.
        /// </summary>
        public int ResourceType { get; set; }

        public string RoleType { get; set; }

        public int CountryCode { get; set; }

        public int StateCode { get; set; }

        public int CityCode { get; set; }

        public decimal Amount { get; set; }

        /// <summary>
        /// A double, unlike the decimal amounts beside it, so mixing them needs an explicit cast.
        /// </summary>
        public double AmountPayable { get; set; }

        public decimal HourlyRate { get; set; }

        public int EntryType { get; set; }

        public decimal ExpenseAmount { get; set; }

        public string ExpenseSubType { get; set; }

        public decimal OtherCurrencyExpenseAmount { get; set; }

        public decimal OtherCurrencyHourlyRate { get; set; }

        public string CurrencyType { get; set; }

        public string PromoCode { get; set; }

        public string DiscountType { get; set; }

        public decimal DiscountValue { get; set; }
    }

    /// <summary>An invoice of the invoices list.</summary>
    public class RecentInvoice
    {
        public int InvoiceId { get; set; }

        public int UserId { get; set; }

        public string FirstName { get; set; }

        public string ClientName { get; set; }

        public string CompanyName { get; set; }

        public DateTime InvoiceDate { get; set; }

        public DateTime? InvoiceDueDate { get; set; }

        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        public DateTime? PaymentDate { get; set; }

        /// <summary>
        /// A byte, so status ids range from 0 to 255.
        /// </summary>
        public byte StatusId { get; set; }

        public string StatusName { get; set; }

        public decimal Subtotal { get; set; }

        public decimal TotalBeforeTax { get; set; }

        public decimal Tax { get; set; }

        public decimal Total { get; set; }

        public decimal TotalWithTax { get; set; }

        public int TotalCount { get; set; }
    }

    /// <summary>A customer with what it has not paid yet.</summary>
    public class UnbilledUser
    {
        public int UserId { get; set; }

        public string FullName { get; set; }

        public string CompanyName { get; set; }

        public decimal TeamRate { get; set; }

        public decimal ResourceRate { get; set; }

        public decimal ExpenseRate { get; set; }

        /// <summary>
        /// A field of its own; nothing here computes it from TeamRate, ResourceRate and
        /// ExpenseRate.
        /// </summary>
        public decimal TotalRate { get; set; }

        /// <summary>
        /// Nullable, so a customer without a task date carries null.
        /// </summary>
        public DateTime? TaskDate { get; set; }

        public int BillingCycleId { get; set; }
    }

    /// <summary>A billing cycle of a customer.</summary>
    public class BillingCycle
    {
        public int BillingCycleId { get; set; }

        public string BillingCycleName { get; set; }

        public int UserId { get; set; }

        public string FullName { get; set; }
    }

    public static class InvoiceMapper
    {
        /// <summary>The manual item as the client sends it.</summary>
        public static InvoiceItem ToEntity(this ManualInvoiceItemModel model)
        {
            return new InvoiceItem { UserId = model.UserId, Amount = model.Amount, Description = model.Description };
        }
    }
}
