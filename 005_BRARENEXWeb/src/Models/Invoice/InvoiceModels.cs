/*
 * Holds the web-side invoice models: the invoice search and page model, invoice items with their
 * taxes, a full invoice, list and item pages, manual invoices and unbilled users.
 * InvoiceSearchModel carries both search filters and page data: totals, nested models and
 * SelectListItem lists for dropdowns. The other types are what the list, detail and manual-invoice
 * calls send or receive. No type here computes or validates anything. The only defaults are the
 * empty lists and a Quantity of 1.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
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

        public int PageIndex { get; set; }

        public string SearchText { get; set; }

        public string Search { get; set; }

        public bool IsCount { get; set; }

        public string FilterValue { get; set; }

        public bool ExportFlag { get; set; }

        public string SortBy { get; set; }

        public string SortOrder { get; set; }

        public bool IsSortReverse { get; set; }

        public int BillingCycleId { get; set; }

        public string InvoiceDateType { get; set; }

        public string InvoiceFilterDateType { get; set; }

        public string InvoiceFilter { get; set; }

        /// <summary>
        /// Three states: null when not set, or true or false as an explicit choice.
        /// </summary>
        public bool? IsIncludeCancelled { get; set; }

        public byte StatusId { get; set; }

        public string StatusName { get; set; }

        /// <summary>
        /// Nullable bounds, so leaving one out differs from a bound of 0; with MinTotal 100 and
        /// MaxTotal null, only the lower bound has a value.
        /// </summary>
        public decimal? MinTotal { get; set; }

        public decimal? MaxTotal { get; set; }

        public string BillingDueDateType { get; set; }

        /// <summary>
        /// Nullable, so an unset due window is null rather than 0.
        /// </summary>
        public int? DueWithIn { get; set; }

        public int? DueInDays { get; set; }

        public int? CloneCompanyId { get; set; }

        public int RoleCode { get; set; }

        public int LoggedInUserId { get; set; }

        public int LoggedInRoleId { get; set; }

        public bool IsFTE { get; set; }

        public DateTime? InvoiceDate { get; set; }

        public DateTime? InvoiceDueDate { get; set; }

        public DateTime? PaymentDate { get; set; }

        public DateTime? Date { get; set; }

        public string Notes { get; set; }

        public decimal Subtotal { get; set; }

        public decimal Tax { get; set; }

        public decimal Total { get; set; }

        public string AmountPayable { get; set; }

        public decimal InvoiceTotalBeforeTax { get; set; }

        public decimal InvoiceTotal { get; set; }

        public decimal GrandTotal { get; set; }

        public decimal TeamRate { get; set; }

        public decimal ResourceRate { get; set; }

        public decimal ExpenseRate { get; set; }

        public int TotalCount { get; set; }

        public int CountryCode { get; set; }

        public int StateCode { get; set; }

        public int CityCode { get; set; }

        /// <summary>
        /// These nested models and lists are not initialized, so each is null until a caller
        /// assigns it.
        /// </summary>
        public UserDetailModel UserModel { get; set; }

        public List<InvoiceDetailModel> InvoiceDetailModel { get; set; }

        public UnbilledUserInvoiceModel InvoiceItemDetailsModel { get; set; }

        /// <summary>
        /// A list of the same type, so one search model can carry result rows as further
        /// InvoiceSearchModel items.
        /// </summary>
        public List<InvoiceSearchModel> InvoiceList { get; set; }

        public InvoiceUserListModel UserList { get; set; }

        public List<MultipleBillingCycleModel> MultipleBillingCycle { get; set; }

        public List<ManualInvoiceItemModel> ManualInvoiceItems { get; set; }

        public List<ResourceRolesModel> ResourceRoles { get; set; }

        public List<InvoiceExportColumns> ExcelColumns { get; set; }

        /// <summary>
        /// System.Web.Mvc SelectListItem lists, the shape MVC dropdown helpers take; each is null
        /// until filled.
        /// </summary>
        public List<SelectListItem> ClientList { get; set; }

        public List<SelectListItem> TeamLead { get; set; }

        public List<SelectListItem> CountryList { get; set; }

        public List<SelectListItem> StateList { get; set; }

        public List<SelectListItem> CityList { get; set; }

        public List<SelectListItem> TimeZoneList { get; set; }

        public List<SelectListItem> CurrencyList { get; set; }

        public List<SelectListItem> InvoiceStatusList { get; set; }

        public List<SelectListItem> BillingDueTypes { get; set; }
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

        /// <summary>
        /// Quantity, UnitPrice and Amount are separate; nothing here multiplies them.
        /// </summary>
        public int Quantity { get; set; }

        public decimal UnitPrice { get; set; }

        public decimal Amount { get; set; }

        public decimal TaxAmount { get; set; }

        public string InvoiceItemStatus { get; set; }

        public DateTime ItemDate { get; set; }

        /// <summary>
        /// Starts empty, so an item with no taxes has an empty list, not null.
        /// </summary>
        public List<InvoiceItemTaxModel> Taxes { get; set; } = new List<InvoiceItemTaxModel>();

        public int CId { get; set; }

        public string InvoiceNo { get; set; }

        public bool IsChargeBack { get; set; }

        public bool IsConsolidated { get; set; }

        public bool IsCancel { get; set; }

        public string ItemType { get; set; }

        public string ItemName { get; set; }

        public string Item { get; set; }

        public string SubItem { get; set; }

        public string Month { get; set; }

        public int AttendanceId { get; set; }

        public int TaskId { get; set; }

        public string ResourceType { get; set; }

        public string ResourceName { get; set; }

        public int ResourceId { get; set; }

        /// <summary>
        /// Not initialized, unlike Taxes, so it is null until set.
        /// </summary>
        public List<string> ResourceRole { get; set; }

        public string RoleType { get; set; }

        public int CountryCode { get; set; }

        public int StateCode { get; set; }

        public int CityCode { get; set; }

        public string CountryName { get; set; }

        public string StateName { get; set; }

        public string CityName { get; set; }

        public string AmountPayable { get; set; }

        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        /// <summary>
        /// StartDate and EndDate are not nullable and default to DateTime.MinValue, while TaskDate
        /// below can be null.
        /// </summary>
        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public DateTime? TaskDate { get; set; }

        public int EntryType { get; set; }

        public decimal Rate { get; set; }

        public decimal EmpHourlyRate { get; set; }

        public decimal ClientHourlyRate { get; set; }

        public decimal ExpenseAmount { get; set; }

        public int? ExpenseType { get; set; }

        public decimal OtherCurrencyExpenseRate { get; set; }

        public decimal OtherCurrencyHourlyRate { get; set; }

        /// <summary>
        /// Hours is an int and Minutes an ItemMinutes, while TotalHours is a separate double;
        /// nothing here derives one from the others.
        /// </summary>
        public int Hours { get; set; }

        public ItemMinutes Minutes { get; set; }

        public double TotalHours { get; set; }

        public decimal Total { get; set; }

        public decimal Tax { get; set; }

        public string Notes { get; set; }

        public string DailyRecapExtension { get; set; }

        public string PromoCode { get; set; }

        public string DiscountType { get; set; }

        public decimal DiscountValue { get; set; }

        /// <summary>
        /// A double beside the decimal DiscountValue, while AmountPayable is a string, so these
        /// three need conversion before being combined.
        /// </summary>
        public double DiscountedAmountPayable { get; set; }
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

        /// <summary>
        /// Nullable, so an unset balance is null rather than 0; nothing here computes it from Total
        /// and PaidAmount.
        /// </summary>
        public decimal? Bal { get; set; }

        public string Status { get; set; }

        /// <summary>
        /// Starts empty, so an invoice without items serializes as an empty array.
        /// </summary>
        public List<InvoiceDetailModel> Items { get; set; } = new List<InvoiceDetailModel>();

        public int PageIndex { get; set; }

        public int PageSize { get; set; }

        public string SearchText { get; set; }

        public bool IsCount { get; set; }

        public string FilterValue { get; set; }

        /// <summary>
        /// Named Export here but ExportFlag in InvoiceSearchModel, so copying one model to the
        /// other by name, as ModelHelper.Clone does, drops it.
        /// </summary>
        public bool Export { get; set; }

        public string SortBy { get; set; }

        public string SortOrder { get; set; }

        public int BillingCycleId { get; set; }

        public string InvoiceDateType { get; set; }

        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }
    }

    public class InvoicesListModel
    {
        /// <summary>
        /// Starts empty; TotalRecords is set independently of Invoices.Count.
        /// </summary>
        public List<InvoiceModel> Invoices { get; set; } = new List<InvoiceModel>();

        public int TotalRecords { get; set; }
    }

    /// <summary>The invoices of a list call, as the older client names its request type.</summary>
    public class InvoicesModel : InvoicesListModel
    {
    }

    public class InvoiceItemsModel
    {
        /// <summary>
        /// Starts empty; TotalRecords is set independently of InvoiceItems.Count.
        /// </summary>
        public List<InvoiceDetailModel> InvoiceItems { get; set; } = new List<InvoiceDetailModel>();

        public int TotalRecords { get; set; }
    }

    /// <summary>A manual invoice of one item (POST billing/Invoices/manual).</summary>
    public class ManualInvoiceModel
    {
        public int InvoiceId { get; set; }

        public int UserId { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Defaults to 1, so a request that omits Quantity keeps 1, while an explicit 0 overrides
        /// it.
        /// </summary>
        public int Quantity { get; set; } = 1;

        public decimal UnitPrice { get; set; }

        /// <summary>
        /// Nullable, so a manual invoice can be sent with no due date.
        /// </summary>
        public DateTime? DueDate { get; set; }
    }

    public class UnbilledUserModel
    {
        public int UserId { get; set; }

        public string UserName { get; set; }

        public decimal Amount { get; set; }
    }

    public class UnbilledUsersModel
    {
        /// <summary>
        /// The JSON key UnbilledUsers maps to Users in both directions; a payload that uses the key
        /// Users does not fill it.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("UnbilledUsers")]
        public List<UnbilledUserModel> Users { get; set; } = new List<UnbilledUserModel>();

        public int TotalRecords { get; set; }
    }
}
