/*
 * Data carriers for the daily usage report, the cloud usage and financial reports, and one server
 * code read from configuration. ReportRecordsModel<T> gives any row type an empty Records list and
 * a TotalRecords count. The financial types nest: a category holds meters or plans, and a plan's
 * details carry base, Basic and Enterprise price, credit and discount figures side by side. Only
 * ServerUserStatisticsModel has behaviour, and it reads one appSetting on every access.
 */
using System;
using System.Collections.Generic;
using BRARENEX.Common.Logging;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Reports
{
    /// <summary>The rows of a report call with their total.</summary>
    public class ReportRecordsModel<T>
    {
        /// <summary>
        /// Starts empty for every T, so callers can add rows without a null check.
        /// </summary>
        public List<T> Records { get; set; } = new List<T>();

        public int TotalRecords { get; set; }
    }

    /// <summary>The search of the daily Exchange usage report of a user.</summary>
    public class ExchangeUsageReportSearchModel
    {
        public int ReportId { get; set; }

        public int UserId { get; set; }

        public string UserDomain { get; set; }

        public string Period { get; set; }

        public string MainOrganizationKey { get; set; }

        public string UserTypeKey { get; set; }

        /// <summary>
        /// Both the string UserTypeKey and this UserType value are carried, and nothing here
        /// derives one from the other.
        /// </summary>
        public UserType UserType { get; set; }
    }

    public class DataseType
    {
        /// <summary>
        /// The only member of DataseType, which appears as DataSeries of the usage report.
        /// </summary>
        public int Count { get; set; }
    }

    /// <summary>The daily Exchange usage report: counts and their changes.</summary>
    public class ExchangeUsageReportModel
    {
        public int ReportId { get; set; }
        public string ReportName { get; set; }
        public string ReportPeriod { get; set; }
        public string ReportWeekDates { get; set; }
        /// <summary>
        /// Each ...Change value sits beside its ...Count, both are stored as given, and no member
        /// computes one from the other.
        /// </summary>
        public int ReportResellerChange { get; set; }
        public int ReportResellerCount { get; set; }
        public int ReportArchiveCustomerCount { get; set; }
        public int ReportResourcesCustomerCount { get; set; }
        public int ReportSharedMailBoxChange { get; set; }
        public int ReportSharedMailBoxCustomerCount { get; set; }
        public int ReportMailBoxChange { get; set; }
        public int ReportMailBoxCustomerCount { get; set; }
        public int ReportClientVendorChange { get; set; }
        public int ReportClientVendorCount { get; set; }
        public int ReportUsers { get; set; }
        /// <summary>
        /// Null unless assigned.
        /// </summary>
        public DataseType DataSeries { get; set; }
    }

    /// <summary>An organization of the inactive mailboxes report.</summary>
    public class Company
    {
        public string Name { get; set; }
    }

    /// <summary>The search of the Azure spendings of a user's billing accounts.</summary>
    public class AzureUsageSearchModel : PaginationModel
    {
        public int UserId { get; set; }
        public string ServerRoleCode { get; set; }
        /// <summary>
        /// BillingStartDate and BillingEndDate are not nullable, so when unset they hold
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime BillingStartDate { get; set; }
        public DateTime BillingEndDate { get; set; }
        public string BillingAccountId { get; set; }
        public bool IsCurrentUser { get; set; }
    }

    public class AzureUsageModel
    {
        public int EServerId { get; set; }
        public int MainUserId { get; set; }
        public decimal Quantity { get; set; }
        public decimal PriceAmount { get; set; }
        /// <summary>
        /// The paging figures are stored as given, and TotalPages is not computed here from
        /// TotalRecordCount and PageSize.
        /// </summary>
        public int TotalRecordCount { get; set; }
        public int TotalPages { get; set; }
        public int PageNo { get; set; }
        public int PageSize { get; set; }
        /// <summary>
        /// SeverAdminModels and UserModels have no initializer, so both are null until filled.
        /// </summary>
        public List<AyncComboboxDataOptionModel> SeverAdminModels { get; set; }
        public List<AyncComboboxDataOptionModel> UserModels { get; set; }
    }

    public class BillingAccountOffersModel
    {
        public string BillingAccountId { get; set; }
    }

    public class UsageNameModel
    {
        public string Name { get; set; }

        /// <summary>
        /// Quantity is text here, unlike the decimal Quantity of AzureUsageModel.
        /// </summary>
        public string Quantity { get; set; }
    }

    public class UsagePriceModel
    {
        /// <summary>
        /// UnitPrice and CreditDue are nullable, so null can stand apart from a zero amount.
        /// </summary>
        public decimal? UnitPrice { get; set; }
    }

    public class UsageCreditModel
    {
        public decimal? CreditDue { get; set; }
    }

    /// <summary>A header of the financial report: a category and its meters.</summary>
    public class ReportUsageAzureOrgModelLevel1
    {
        public string Category { get; set; }

        /// <summary>
        /// Meters is an IEnumerable, so it may be a deferred sequence that is produced again on
        /// every enumeration.
        /// </summary>
        public IEnumerable<ReportUsageDetailsModelLevel2> Meters { get; set; }
    }

    public class ReportUsageDetailsModelLevel2
    {
        public string MeterValue { get; set; }

        public string Plan { get; set; }
    }

    public class ReportUsagePlanDetails
    {
        /// <summary>
        /// Quantity and Plan are text, while every price, credit and discount is a non-nullable
        /// decimal that defaults to 0.
        /// </summary>
        public string Quantity { get; set; }
        public string Plan { get; set; }
        public decimal UnitPrice { get; set; }
        public decimal CreditDue { get; set; }
        public decimal Discount { get; set; }
        public decimal BasicUnitPrice { get; set; }
        public decimal BasicCreditDue { get; set; }
        public decimal BasicDiscount { get; set; }
        public decimal EnterpriseUnitPrice { get; set; }
        public decimal EnterpriseCreditDue { get; set; }
        public decimal EnterpriseDiscount { get; set; }
    }

    /// <summary>A category of the financial report with its plans, as the report file lists it.</summary>
    public class ReportUsageDetailsModel
    {
        public string Category { get; set; }
        public IEnumerable<ReportUsagePlanDetails> Plans { get; set; }
        public string OrganizationName { get; set; }
        public string ServiceName { get; set; }
        public string MeterName { get; set; }
        /// <summary>
        /// The amounts are nullable decimals and the quantities are text; TotalAmount is stored,
        /// not summed from the Basic, Essential and Enterprise amounts.
        /// </summary>
        public decimal? BasicAmount { get; set; }
        public string BasicQuantity { get; set; }
        public decimal? EssentialAmount { get; set; }
        public string EssentialQuantity { get; set; }
        public decimal? EnterpriseAmount { get; set; }
        public decimal? TotalAmount { get; set; }
        public string Currency { get; set; }
    }

    /// <summary>The code of the server a message trace reads from (the appSetting ServerCode).</summary>
    public static class ServerUserStatisticsModel
    {
        /// <summary>
        /// Read from ConfigurationManager.AppSettings on every access with no caching; the indexer
        /// returns null when the ServerCode key is absent, so callers get null rather than an
        /// exception.
        /// </summary>
        public static string ServerCode => System.Configuration.ConfigurationManager.AppSettings["ServerCode"];
    }
}
