/*
 * Declares a single read returning the platforms as PlatformsDto.
 */
using BRARENEX.Workflow.Apis.Models.Platform;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IPlatformTransaction
    {
        PlatformsDto GetPlatforms();
    }
}
