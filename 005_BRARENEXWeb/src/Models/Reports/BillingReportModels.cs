/*
 * Plain data carriers for the billing reports, their searches and the billing dashboard stats,
 * with no logic of their own, so what matters is which properties start filled. Search models
 * extend ReportsSearchModel or PaginationModel. Result models pair a row list with a TotalRecords
 * or TotalCount value that is stored apart from the list's own length. Lists declared with an
 * initializer start empty, so code can add to them at once. EntityList and the IList properties
 * start null and must be assigned or checked before use.
 */
using System;
using System.Collections.Generic;
using BRARENEX.Common.Logging;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Reports
{
    /// <summary>A filter of a billing list (its id and the caption it shows).</summary>
    public class ReportsSearchFilterModel
    {
        public int FilterId { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Key and Value form a named pair beside the Name caption, and both travel as plain text
        /// whatever they describe.
        /// </summary>
        public string Key { get; set; }

        public string Value { get; set; }
    }

    /// <summary>The search of a report list: the user it is for and the filters chosen.</summary>
    public class ReportsSearchModel : PaginationModel
    {
        /// <summary>
        /// An int left unset stays 0, and nothing in this model tells that apart from an explicit
        /// 0; the same holds for FilterId and FilterUserId.
        /// </summary>
        public int UserId { get; set; }

        public string Name { get; set; }

        public int FilterId { get; set; }

        public int FilterUserId { get; set; }

        public UserType UserType { get; set; }

        /// <summary>
        /// FromDate and ToDate are nullable, so either can be null when no date is given, instead
        /// of defaulting to DateTime.MinValue.
        /// </summary>
        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        /// <summary>
        /// Starts as an empty list, so a search with no filters carries an empty list rather than
        /// null.
        /// </summary>
        public List<ReportsSearchFilterModel> Filters { get; set; } = new List<ReportsSearchFilterModel>();
    }

    /// <summary>The customers' billing report search (reports/billing/customer-report).</summary>
    public class BillingReportSearchModel : ReportsSearchModel
    {
        public int OwnerId { get; set; }

        /// <summary>
        /// Both flags default to false when not posted or not deserialized.
        /// </summary>
        public bool IsPaymentRequests { get; set; }

        public bool IsExpiringDays { get; set; }

        /// <summary>The named values, sorting and the page of rows of the users pages' report (the inactive users).</summary>
        public List<KeyValuePair<string, string>> Data { get; set; } = new List<KeyValuePair<string, string>>();

        /// <summary>
        /// An int here, while AddBillingFilterReportModel keeps its SortDirection as a string, and
        /// nothing shown converts between the two.
        /// </summary>
        public int SortDirection { get; set; }

        public string SortExpression { get; set; }

        /// <summary>
        /// Has no initializer, so EntityList is null until assigned, unlike Data above.
        /// </summary>
        public List<BillingFilterReportModel> EntityList { get; set; }

        /// <summary>
        /// Stored apart from EntityList, so it is not kept in step with the list's Count.
        /// </summary>
        public int TotalCount { get; set; }
    }

    /// <summary>One customer of the billing report: what was invoiced, taxed and paid.</summary>
    public class BillingReportModel
    {
        public int UserId { get; set; }

        public string UserName { get; set; }

        public int Invoices { get; set; }

        public decimal Amount { get; set; }

        public decimal TaxAmount { get; set; }

        /// <summary>
        /// Total and Balance are stored values; nothing here computes Total from Amount and
        /// TaxAmount or Balance from Total and Paid, so they agree only if the producer made them
        /// agree.
        /// </summary>
        public decimal Total { get; set; }

        public decimal Paid { get; set; }

        public decimal Balance { get; set; }
    }

    /// <summary>
    /// One set of BillingReportModel rows with report-wide sums; the sums are set on their own and
    /// are not derived from BillingReports.
    /// </summary>
    public class BillingReportsModel
    {
        public List<BillingReportModel> BillingReports { get; set; } = new List<BillingReportModel>();

        public int TotalRecords { get; set; }

        public decimal Total { get; set; }

        public decimal TaxAmount { get; set; }

        public decimal Paid { get; set; }

        public decimal Balance { get; set; }
    }

    /// <summary>The tax report search (reports/billing/user-tax-reports).</summary>
    public class UserTaxReportSearchModel : ReportsSearchModel
    {
        public int OwnerId { get; set; }

        public string InvoiceItemStatus { get; set; }

        public string UserName { get; set; }
    }

    /// <summary>One user's tax of the tax report.</summary>
    public class UserTaxReportModel
    {
        public int UserId { get; set; }

        public int OwnerId { get; set; }

        public string UserName { get; set; }

        public decimal TaxAmount { get; set; }

        public string InvoiceItemStatus { get; set; }

        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }
    }

    /// <summary>
    /// UserTaxReports is an IList with no initializer, so it is null until a caller assigns it.
    /// </summary>
    public class UserTaxReportsModel
    {
        public IList<UserTaxReportModel> UserTaxReports { get; set; }

        public int TotalRecords { get; set; }
    }

    /// <summary>A row of the billing lists and widgets: whom it names, its amount and its date.</summary>
    public class BillingStatsSummaryModel
    {
        public int UserId { get; set; }

        public string BillingNameString { get; set; }

        public decimal Value { get; set; }

        /// <summary>
        /// Nullable, so a row can carry no date.
        /// </summary>
        public DateTime? TaxPaidDate { get; set; }
    }

    /// <summary>The rows of a billing list or widget with their total.</summary>
    public class BillingStatsListModel
    {
        public List<BillingStatsSummaryModel> Records { get; set; } = new List<BillingStatsSummaryModel>();

        public int TotalRecords { get; set; }

        public decimal Total { get; set; }

        /// <summary>
        /// Typed as object, so any search model can travel with the rows; a reader must cast it
        /// back to the type that was stored.
        /// </summary>
        public object Search { get; set; }
    }

    /// <summary>The billing stats search of the dashboards.</summary>
    public class BillingStatsSearchModel : PaginationModel
    {
        public int UserId { get; set; }

        public int FilterId { get; set; }

        public int FilterUserId { get; set; }

        public UserType UserType { get; set; }
    }

    /// <summary>A sum of a period of the income or cash-flow stats.</summary>
    public class BillingStatModel
    {
        public DateTime From { get; set; }

        public decimal Amount { get; set; }
    }

    public class BillingStatsReportModel
    {
        public string Period { get; set; }

        public List<BillingStatModel> Stats { get; set; } = new List<BillingStatModel>();
    }

    /// <summary>
    /// Counts and amounts are stored side by side; no member adds the paid, unpaid and cancelled
    /// counts or the paid and due amounts, so their totals match only as the producer set them.
    /// </summary>
    public class InvoiceStatsModel
    {
        public int Invoices { get; set; }

        public int PaidInvoices { get; set; }

        public int UnpaidInvoices { get; set; }

        public int CancelledInvoices { get; set; }

        public decimal TotalAmount { get; set; }

        public decimal PaidAmount { get; set; }

        public decimal DueAmount { get; set; }
    }

    public class IncomeStatsModel
    {
        public decimal Income { get; set; }

        public decimal Today { get; set; }

        public decimal ThisMonth { get; set; }
    }

    public class FundsStatsModel
    {
        public decimal Paid { get; set; }

        public decimal Due { get; set; }
    }

    public class OwnerbillingStatsTowardChildsModel
    {
        public int Customers { get; set; }

        public decimal Invoiced { get; set; }

        public decimal Paid { get; set; }

        public decimal Due { get; set; }
    }

    public class UserbillingStatsTowardOwnerModel
    {
        public int OwnerId { get; set; }

        public decimal Invoiced { get; set; }

        public decimal Paid { get; set; }

        public decimal Due { get; set; }
    }

    /// <summary>A billing filter report (reports/billing/filters).</summary>
    public class BillingFilterReportModel
    {
        /// <summary>
        /// Ints such as this id, ReportId and DisplayIndex read 0 when unset.
        /// </summary>
        public int BillingFilterReportId { get; set; }

        /// <summary>The user's name, e-mail and creation (the users report's rows).</summary>
        public string FullName { get; set; }

        public string Email { get; set; }

        public DateTime? CreationDate { get; set; }

        public int ReportId { get; set; }

        public int UserId { get; set; }

        public int BillingReportGroupId { get; set; }

        public string UserName { get; set; }

        public string ReportName { get; set; }

        public string DisplayName { get; set; }

        public string ReportDescription { get; set; }

        public string FilterUrl { get; set; }

        public string ReportUrl { get; set; }

        public int DisplayIndex { get; set; }

        public string ReportActionName { get; set; }

        public string ReportControllerName { get; set; }

        public bool IsActive { get; set; }
    }

    public class BillingFilterReportSearchModel : PaginationModel
    {
        public int UserId { get; set; }

        public int BillingReportGroupId { get; set; }
    }

    public class BillingFilterReportsModel
    {
        /// <summary>
        /// Null until assigned, since it has no initializer.
        /// </summary>
        public IList<BillingFilterReportModel> BillingFilterReports { get; set; }

        public int TotalRecords { get; set; }
    }

    /// <summary>A filter report set up for a customer group.</summary>
    public class AddBillingFilterReportModel : BillingFilterReportModel
    {
        public int GroupId { get; set; }

        public bool Status { get; set; }

        public int CreatedBy { get; set; }

        /// <summary>
        /// The four access settings are ints rather than bools, so they hold whatever number was
        /// given and 0 when unset.
        /// </summary>
        public int HasAdministratorAccess { get; set; }

        public int HasVendorAccess { get; set; }

        public int HasUserAccess { get; set; }

        public int HasClientAccess { get; set; }

        public int Ord { get; set; }

        public string SortExpression { get; set; }

        /// <summary>
        /// A string here, unlike the int SortDirection of BillingReportSearchModel.
        /// </summary>
        public string SortDirection { get; set; }
    }
}
