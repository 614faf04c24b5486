/*
 * Declares disk usage operations that follow the bandwidth ones: adding a usage entry, a report
 * and a per-user list built from the bandwidth search DTOs, and reading and saving the settings.
 */
using BRARENEX.Workflow.Apis.Models.BandWidthUsage;
using BRARENEX.Workflow.Apis.Models.DiskUsage;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IDiskUsageTransaction
    {
        DiskUsageInputDto AddDiskUsage(DiskUsageInputDto diskUsageInput);

        DiskUsageReportDto DiskUsageReport(UsageSearchDto graphSeachDetails);

        UsersUsageReportDto DiskUsageUsersList(UsersUsageSearchDto graphSeachDetails);

        Models.Shared.ConfigurationItemsDto GetDiskUseageSettings(bool metdata = true);

        void SaveDiskUsageSettings(Models.Shared.ConfigurationItemsInputDto settings);
    }
}
