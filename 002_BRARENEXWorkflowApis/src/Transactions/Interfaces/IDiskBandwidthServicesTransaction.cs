/*
 * Declares usage jobs: bandwidth and disk usage calculation, where calculateoverusage defaults to
 * true, over-usage and overage calculation, and the overage emails returned as a list of EmailDto.
 */
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IDiskBandwidthServicesTransaction
    {
        StatusDto CalculateBandwidthUsage(bool calculateoverusage = true);

        StatusDto CalculateBandwidthOverUsage();

        StatusDto CalculateDiskUsage(bool calculateoverusage = true);

        StatusDto CalculateDiskOverUsage();
        // As ServicesController calls them
        StatusDto CalculateBandwidthOverage(bool calculateoverusage);
        StatusDto CalculateDiskOverage(bool calculateoverusage);
        System.Collections.Generic.List<EmailDto> BandwidthDiskUsageOverageEmails();
    }
}
