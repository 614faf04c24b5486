/*
 * Declares quota and usage reporting: allocated and consumed quota, daily resource usage, and
 * panel and website statistics. It also checks a user's resource use and handles dynamic reports,
 * with their columns and saved filters that can be added, read, updated and deleted.
 */
using BRARENEX.Workflow.Apis.Models.Report;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public partial interface IQuotaReportTransaction
    {
        QuotaReportDto GetQuotaReport(QuotaReportSearchDto quotaReportSeachDetails);

        ConsumedQuotaReportDto GetConsumedQuotaReport(QuotaReportSearchDto quotaReportSeachDetails);
        
        QuotaReportDto GetUserAllocatedResourcesReport(QuotaReportSearchDto quotaReportSeachDetails);

        DailyResUsageReportDto GetResourcesUsage(QuotaUsageSearchDto quotaReportSeachDetails);

        PanelStatsDto GetPanelStats(StatsSearchDto seachDetails);

        StatusDto IsResourcesQuantityUse(int userId);

        /// <summary>
        /// A dynamic report runs through this member; its columns and filters are read per reportId
        /// and userId.
        /// </summary>
        DynamicReporResultDto GetDynamicReportResult(DynamicReportResultSearchDto searchDto);

        DynamicReportsListDto GetAllDynamicReports(DynamicReportsSearchDto searchDto);

        DynamicReportsColumnsDto GetDynamicReportColumns(int reportId, int userId);

        DynamicReportFilterDto AddDynamicReportFilter(DynamicReportFilterDto filterDto);

        DynamicReportFilterListDto GetDynamicReportFilters(int reportId, int userId);

        StatusDto UpdateDynamicReportFilter(DynamicReportFilterDto filterDto);

        DynamicReportFilterDto GetDynamicReportFilterOperations(int filterId);

        /// <summary>
        /// Deleting a filter takes the acting apiUserId, unlike the other filter members.
        /// </summary>
        StatusDto DeleteDynamicReportFilter(int filterId, int apiUserId);

        DynamicReportsDto GetDynamicReportDetail(int reportId);

        UsersWebsitesStatsDto GetUsersWebsitesStats(StatsUserSearchDto seachDetails);
    }
}
