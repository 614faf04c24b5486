using System;
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Report
{
    /// <summary>The resources allocated to a user by the plans it bought (ResourceNames: a comma list to keep).</summary>
    public class QuotaReportSearchDto : PaginationDto
    {
        public int UserId { get; set; }
        public int OwnerId { get; set; }
        public string ResourceNames { get; set; }
    }

    public class QuotaDto
    {
        public string ResourceName { get; set; }
        public bool IsAddon { get; set; }
        public int Allocated { get; set; }
    }

    public class QuotaReportDto : StatusDto
    {
        public int UserId { get; set; }
        public List<QuotaDto> Quotas { get; set; } = new List<QuotaDto>();
    }

    /// <summary>What the user's sold plans give and what they cost a period.</summary>
    public class ConsumedQuotaReportDto : StatusDto
    {
        public int UserId { get; set; }
        public int SoldPlans { get; set; }
        public decimal PeriodPrice { get; set; }
        public List<QuotaDto> Quotas { get; set; } = new List<QuotaDto>();
    }

    /// <summary>Period: daily (the last 30 days) or monthly (12 months).</summary>
    public class QuotaUsageSearchDto
    {
        public int UserId { get; set; }
        public string Period { get; set; }
    }

    /// <summary>Counts of the panel's users, plans, sold plans and invoices (of an owner, all for the host).</summary>
    public class PanelStatsDto : StatusDto
    {
        public int Users { get; set; }
        public int Plans { get; set; }
        public int SoldPlans { get; set; }
        public int Invoices { get; set; }
        public int UnpaidInvoices { get; set; }
    }

    public class UserWebsitesStatsDto
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
        public int Websites { get; set; }
    }

    public class UsersWebsitesStatsDto : StatusDto
    {
        public List<UserWebsitesStatsDto> Users { get; set; } = new List<UserWebsitesStatsDto>();
        public int TotalRecords { get; set; }
    }

    /// <summary>A dynamic report: the named columns of the rows of one table (Source), filtered by its filters.</summary>
    public class DynamicReportsDto : StatusDto
    {
        public int ReportId { get; set; }
        public string ReportName { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public string Source { get; set; }
    }

    public class DynamicReportsSearchDto : PaginationDto
    {
        public string ReportName { get; set; }
    }

    public class DynamicReportsListDto : StatusDto
    {
        public List<DynamicReportsDto> Reports { get; set; } = new List<DynamicReportsDto>();
        public int TotalRecords { get; set; }
    }

    public class DynamicReportColumnDto
    {
        public int ColumnId { get; set; }
        public string ColumnName { get; set; }
        public string DisplayName { get; set; }
    }

    public class DynamicReportsColumnsDto : StatusDto
    {
        public int ReportId { get; set; }
        public List<DynamicReportColumnDto> Columns { get; set; } = new List<DynamicReportColumnDto>();
    }

    /// <summary>A user's filter on a report: ColumnName Operation (equals, contains, greater, less) Value.</summary>
    public class DynamicReportFilterDto : StatusDto
    {
        public int FilterId { get; set; }
        public int ReportId { get; set; }
        public int UserId { get; set; }
        public string ColumnName { get; set; }
        public string Operation { get; set; }
        public string Value { get; set; }
        public List<string> Operations { get; set; }
    }

    public class DynamicReportResultSearchDto : PaginationDto
    {
        public string ReportName { get; set; }
        public int UserId { get; set; }
    }

    public class DynamicReporResultDto : StatusDto
    {
        public string ReportName { get; set; }
        public List<string> Columns { get; set; } = new List<string>();
        public List<Dictionary<string, string>> Rows { get; set; } = new List<Dictionary<string, string>>();
        public int TotalRecords { get; set; }
    }
}
