/*
 * Declares restoring a server from RbxRestoreServerDto and a website by its id with its restore
 * details.
 */
using BRARENEX.Workflow.Apis.Models.Rbx;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Website;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IRbxRestoreTransaction
    {
        StatusDto RestoreServer(RbxRestoreServerDto inputDto);

        StatusDto RestoreWebsite(int websiteId, WebsiteRestoreDto websiteRestoreDto);
    }
}
