/*
 * Data carriers for quota, resource usage and panel stats, and for the dynamic reports, whose
 * columns, rows and filters are described by data instead of fixed properties. A
 * DynamicReportsModel names its columns, a DynamicReportResultModel carries the rows as
 * dictionaries of text, and a DynamicReportFilterModel stores one column, operation and value
 * condition. ReportParameters gathers the inputs of a dynamic report run. Most lists start empty;
 * the few left null are noted where they are declared.
 */
using System;
using System.Collections.Generic;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Reports
{
    /// <summary>The quota report search (reports/quota).</summary>
    public class QuotaReportSearchModel : PaginationModel
    {
        public int UserId { get; set; }

        public int OwnerId { get; set; }

        /// <summary>
        /// A single string, so any list of several names has to be packed into it by the caller.
        /// </summary>
        public string ResourceNames { get; set; }
    }

    /// <summary>A resource that a user's plans allocate.</summary>
    public class QuotaModel
    {
        public string ResourceName { get; set; }

        public bool IsAddon { get; set; }

        /// <summary>
        /// An int count that reads 0 when unset, with IsAddon telling add-on resources from the
        /// rest.
        /// </summary>
        public int Allocated { get; set; }
    }

    public class QuotaReportModel
    {
        public int UserId { get; set; }

        public List<QuotaModel> Quotas { get; set; } = new List<QuotaModel>();
    }

    public class ConsumedQuotaReportModel
    {
        public int UserId { get; set; }

        public int SoldPlans { get; set; }

        /// <summary>
        /// PeriodPrice is a decimal, while SoldPlans is a plain count.
        /// </summary>
        public decimal PeriodPrice { get; set; }

        public List<QuotaModel> Quotas { get; set; } = new List<QuotaModel>();
    }

    public class ResUsagePeriodModel
    {
        public string Period { get; set; }

        public int Count { get; set; }
    }

    public class DailyResUsageReportModel
    {
        /// <summary>
        /// No initializer, so Usage is null until assigned.
        /// </summary>
        public List<ResUsagePeriodModel> Usage { get; set; }
    }

    public class PanelStatsModel
    {
        public int Users { get; set; }

        public int Plans { get; set; }

        public int SoldPlans { get; set; }

        public int Invoices { get; set; }

        public int UnpaidInvoices { get; set; }
    }

    /// <summary>The parameters of a dynamic report run.</summary>
    public class ReportParameters
    {
        public string Email { get; set; }

        public int FilterId { get; set; }

        /// <summary>
        /// Starts empty, like the Filters of ReportsSearchModel, whose element type it shares.
        /// </summary>
        public List<ReportsSearchFilterModel> Filters { get; set; } = new List<ReportsSearchFilterModel>();

        public bool GridStyle { get; set; }

        public bool IsActive { get; set; }

        public bool IsClient { get; set; }

        public bool IsExpiringDays { get; set; }

        public bool IsPaymentRequests { get; set; }

        public bool IsVAT { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// An int here, while ExchangeCustomReportModel keeps its NoOfDays as a string.
        /// </summary>
        public int NoOfDays { get; set; }

        public int Ord { get; set; }

        public string OrganizationKey { get; set; }

        public string ParameterValue { get; set; }

        public bool IsGenericGrid { get; set; }

        public int SessionUserId { get; set; }

        public bool Status { get; set; }

        public int UserId { get; set; }

        public string UserName { get; set; }

        /// <summary>
        /// Text here, unlike the UserType-typed members of the search models.
        /// </summary>
        public string UserType { get; set; }
    }

    /// <summary>The dynamic reports search (reports/dynamic-reports).</summary>
    public class DynamicReportsSearchModel : PaginationModel
    {
        public string ReportName { get; set; }

        public int ReportId { get; set; }

        public bool GridStyle { get; set; }
    }

    /// <summary>A column of a dynamic report, with its value in a result row.</summary>
    public class DynamicReportColumnModel
    {
        public int ColumnId { get; set; }

        public string ColumnName { get; set; }

        public string DisplayName { get; set; }

        /// <summary>
        /// ColumnName, DisplayName and Name are three separate strings, and none is filled from
        /// another.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Holds the cell text when the column appears inside a result row.
        /// </summary>
        public string Value { get; set; }
    }

    /// <summary>A dynamic report: the named columns of the rows of one table.</summary>
    public class DynamicReportsModel
    {
        public int ReportId { get; set; }

        public string ReportName { get; set; }

        public string DisplayName { get; set; }

        public string Description { get; set; }

        public string Source { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Defaults to true, so a newly built report is active unless IsActive is set to false.
        /// </summary>
        public bool IsActive { get; set; } = true;

        public string ReportGroup { get; set; }

        public string ReportParameter { get; set; }

        /// <summary>
        /// Starts empty, so a report with no user types listed carries an empty list.
        /// </summary>
        public List<int> UserTypeIds { get; set; } = new List<int>();

        public List<DynamicReportColumnModel> Columns { get; set; } = new List<DynamicReportColumnModel>();

        /// <summary>
        /// HiddenColumns has no initializer and is null until set, unlike Columns above.
        /// </summary>
        public List<DynamicReportColumnModel> HiddenColumns { get; set; }
    }

    public class DynamicReportsListModel
    {
        public List<DynamicReportsModel> Reports { get; set; } = new List<DynamicReportsModel>();

        public int TotalRecords { get; set; }
    }

    public class DynamicReportsColumnsModel
    {
        public int ReportId { get; set; }

        public List<DynamicReportColumnModel> Columns { get; set; } = new List<DynamicReportColumnModel>();
    }

    /// <summary>The rows of a dynamic report (reports/{reportName}).</summary>
    public class DynamicReportResultModel
    {
        public string ReportName { get; set; }

        public List<string> Columns { get; set; } = new List<string>();

        /// <summary>
        /// Each row maps a key to its value as text, and nothing here checks that a row's keys
        /// match Columns.
        /// </summary>
        public List<Dictionary<string, string>> Rows { get; set; } = new List<Dictionary<string, string>>();

        public int TotalRecords { get; set; }
    }

    /// <summary>A user's filter on a dynamic report: ColumnName Operation Value.</summary>
    public class DynamicReportFilterModel
    {
        public int FilterId { get; set; }

        public int ReportId { get; set; }

        public int UserId { get; set; }

        public string Name { get; set; }

        public string ColumnName { get; set; }

        public string Operation { get; set; }

        public string Value { get; set; }

        /// <summary>
        /// Null unless assigned, while Filters below starts empty.
        /// </summary>
        public List<string> Operations { get; set; }

        public List<ReportsSearchFilterModel> Filters { get; set; } = new List<ReportsSearchFilterModel>();
    }

    public class DynamicReportFilterListModel
    {
        public List<DynamicReportFilterModel> Filters { get; set; } = new List<DynamicReportFilterModel>();

        public int TotalRecords { get; set; }
    }

    /// <summary>An entry of a user's menu as the dashboards pick their report links.</summary>
    public class ReportMenuItemModel
    {
        public int GroupId { get; set; }

        public int ParentMenuId { get; set; }

        /// <summary>
        /// Starts with a new ReportMenuCaptionModel, so CaptionKey.CaptionKey can be read on a new
        /// item without a null check, though the inner string itself is still null.
        /// </summary>
        public ReportMenuCaptionModel CaptionKey { get; set; } = new ReportMenuCaptionModel();
    }

    public class ReportMenuCaptionModel
    {
        public string CaptionKey { get; set; }
    }
}
