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
        ControlServersConfiguredOperationsDto GetAllControlServersConfiguredOperations(ControlServersConfiguredOperationSearchDto serversSearch, ApiUserContext user);

        ControlServers2ProvisioningServersDto GetAllProvisioningServers(ControlServers2ProvisioningServerSearchDto serversSearch, ApiUserContext user);

        /// <summary>
        /// The configured and general variants both take the same DTO type.
        /// </summary>
        StatusDto AddUpdateControlServerConfiguredOperation(ControlServersConfiguredOperationsDto csconfigoperation, ApiUserContext user);

        StatusDto AddUpdateControlServerGeneralOperation(ControlServersConfiguredOperationsDto csconfigoperation, ApiUserContext user);

        /// <summary>
        /// Delete takes the control server id and the provisioning server id of the operations.
        /// </summary>
        StatusDto DeleteControlServerConfiguredOperation(int controlserverId, int serverid, ApiUserContext user);

        /// <summary>
        /// Looks up a single link by the control server id and the provisioning server id together.
        /// </summary>
        ControlServers2ProvisioningServerDto GetProvisioningServerDetails(int controlserverId, int serverid, ApiUserContext user);
        
        /// <summary>
        /// Sets the user name and password that the control server's operations run with.
        /// </summary>
        StatusDto UpdateControlServerAllConfiguredOperation(ControlServerDto controlserver, ApiUserContext user);
    }
}
