/*
 * Declares listing hosting services; the search input is optional and defaults to null.
 */
using BRARENEX.Workflow.Apis.Models.User;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IHostingServiceTransaction
    {
        HostingServicesDto GetAllHostingServices(HostingServiceSearchDto input = null);
    }
}
