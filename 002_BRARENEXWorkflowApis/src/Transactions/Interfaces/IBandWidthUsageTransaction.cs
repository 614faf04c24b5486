/*
 * Declares bandwidth usage operations: recording a usage entry, a usage report and a per-user list
 * built from search DTOs, and reading and saving the bandwidth usage settings.
 */
using BRARENEX.Workflow.Apis.Models.BandWidthUsage;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IBandWidthUsageTransaction
    {
        BandwidthUsageInputDto AddBandWidthUsage(BandwidthUsageInputDto bandWidthUsage);

        BandwidthUsageReportDto BandwidthUsageReport(UsageSearchDto graphSeachDetails);

        UsersUsageReportDto BandwidthUsageUsersList(UsersUsageSearchDto graphSeachDetails);

        Models.Shared.ConfigurationItemsDto GetBandWidthUsageSettings(bool metadata = true);

        void SaveBandWidthUsageSettings(Models.Shared.ConfigurationItemsInputDto settings);
    }
}
