using BRARENEX.Workflow.Apis.Models.ControlServers;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Contract for operations configured on control servers and for their links to provisioning
    /// servers.
    /// </summary>
    public interface IControlServersConfiguredOperationTransaction
    {
        ControlServersConfiguredOperationsDto GetAllControlServersConfiguredOperation(ControlServersConfiguredOperationSearchDto serversSearch);

        ControlServers2ProvisioningServersDto GetAllProvisioningServers(ControlServers2ProvisioningServerSearchDto serversSearch);

        /// <summary>
        /// The configured and general variants both take the same DTO type.
        /// </summary>
        StatusDto AddUpdateControlServerConfiguredOperation(ControlServersConfiguredOperationsDto csconfigoperation);

        StatusDto AddUpdateControlServerGeneralOperation(ControlServersConfiguredOperationsDto csconfigoperation);

        /// <summary>
        /// Delete takes the search DTO, so it targets whatever that search describes rather than
        /// one id.
        /// </summary>
        StatusDto DeleteControlServerConfiguredOperation(ControlServersConfiguredOperationSearchDto serversSearch);

        /// <summary>
        /// Looks up a single link by the control server id and the provisioning server id together.
        /// </summary>
        ControlServers2ProvisioningServerDto GetProvisioningServersDetails(int controlserverId, int serverid);
        
        /// <summary>
        /// Both AD credentials default to empty strings when the caller leaves them out.
        /// </summary>
        StatusDto UpdateAllControlServerOperation(int controlserverId, string adUserName = "", string adUserPass = "");
    }
}
