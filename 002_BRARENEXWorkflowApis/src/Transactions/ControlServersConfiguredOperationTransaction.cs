/*
 * Keeps the operations configured on control servers, one row per operation, each tied to a
 * provisioning server or to ServerId 0. Reads list the rows, or group them into distinct
 * control-server and provisioning-server pairs and expand each pair through
 * GetProvisioningServerDetails. Both writes go through Store, which checks the servers with
 * _serversTransaction before it touches the table. Credential changes are handed on to the
 * ControlServersTransaction property, which must be assigned before
 * UpdateControlServerAllConfiguredOperation is called.
 */
using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.ControlServers;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The operations configured on control servers, one row each, with the provisioning server
    /// they are for (ServerId 0: the control server's general operation). A control server or
    /// provisioning server that IServersTransaction does not know is refused with NotFound.
    /// </summary>
    public class ControlServersConfiguredOperationTransaction : TransactionBase, IControlServersConfiguredOperationTransaction
    {
        /// <summary>
        /// Used only by UpdateControlServerAllConfiguredOperation. Nothing in this class assigns
        /// it, so it has to be set from outside.
        /// </summary>
        public IControlServersTransaction ControlServersTransaction { get; set; }

        public ControlServersConfiguredOperationTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public ControlServersConfiguredOperationsDto GetAllControlServersConfiguredOperations(ControlServersConfiguredOperationSearchDto serversSearch, ApiUserContext user)
        {
            // serversSearch must not be null. A null ControlServerId or ServerId in it means any
            // value. The items carry no Success or Code of their own; only the wrapper does.
            var operations = new UnitOfWork().Repository<ControlServersConfiguredOperations>()
                .Where(x => (serversSearch.ControlServerId == null || x.ControlServerId == serversSearch.ControlServerId) && (serversSearch.ServerId == null || x.ServerId == serversSearch.ServerId))
                .OrderBy(x => x.Id).ToList();
            return new ControlServersConfiguredOperationsDto { ConfiguredOperations = operations.Select(ToDto).ToList(), Success = true, Code = ((int)HttpStatusCode.OK).ToString() };
        }

        public ControlServers2ProvisioningServersDto GetAllProvisioningServers(ControlServers2ProvisioningServerSearchDto serversSearch, ApiUserContext user)
        {
            // Leaves out general operations (ServerId 0), and Distinct gives one pair however many
            // operations it has. For example, rows (1,5,a), (1,5,b) and (1,0,c) give the single
            // pair (1,5), which costs one more query in GetProvisioningServerDetails.
            var pairs = new UnitOfWork().Repository<ControlServersConfiguredOperations>()
                .Where(x => x.ServerId != 0 && (serversSearch.ControlServerId == null || x.ControlServerId == serversSearch.ControlServerId))
                .Select(x => new { x.ControlServerId, x.ServerId }).Distinct().ToList();
            return new ControlServers2ProvisioningServersDto
            {
                ProvisioningServers = pairs.Select(x => GetProvisioningServerDetails(x.ControlServerId, x.ServerId, user)).ToList(),
                Success = true,
                Code = ((int)HttpStatusCode.OK).ToString()
            };
        }

        public ControlServers2ProvisioningServerDto GetProvisioningServerDetails(int controlserverId, int serverid, ApiUserContext user)
        {
            var operations = new UnitOfWork().Repository<ControlServersConfiguredOperations>()
                .Where(x => x.ControlServerId == controlserverId && x.ServerId == serverid).OrderBy(x => x.Id).Select(x => x.Operation).ToList();
            // When the pair has no operation, the reply is a NotFound failure that still carries
            // the ids.
            if (operations.Count == 0)
                return new ControlServers2ProvisioningServerDto { ControlServerId = controlserverId, ServerId = serverid, Success = false, Code = ((int)HttpStatusCode.NotFound).ToString(), Message = "No operation is configured for this server" };
            return new ControlServers2ProvisioningServerDto
            {
                ControlServerId = controlserverId,
                ServerId = serverid,
                ServerName = _serversTransaction.GetServerDetails(serverid)?.Name,
                Operations = operations,
                Success = true,
                Code = ((int)HttpStatusCode.OK).ToString()
            };
        }

        /// <summary>Adds the operation (no Id) or changes the one with its Id.</summary>
        public StatusDto AddUpdateControlServerConfiguredOperation(ControlServersConfiguredOperationsDto csconfigoperation, ApiUserContext user)
        {
            // With a null Id, no row is found and the check in Store does not fire, so a new row
            // is added. An Id with no row is refused with NotFound.
            return Store(csconfigoperation, csconfigoperation.ServerId, x => x.Id == csconfigoperation.Id);
        }

        /// <summary>A control server has one general operation: it is added or replaced.</summary>
        public StatusDto AddUpdateControlServerGeneralOperation(ControlServersConfiguredOperationsDto csconfigoperation, ApiUserContext user)
        {
            // Looks up by control server with ServerId 0, so the general operation stays one row
            // per control server. An Id in the input does not steer the lookup, but a non-null Id
            // with no existing row still gives NotFound.
            return Store(csconfigoperation, 0, x => x.ControlServerId == csconfigoperation.ControlServerId && x.ServerId == 0);
        }

        public StatusDto DeleteControlServerConfiguredOperation(int controlserverId, int serverid, ApiUserContext user)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<ControlServersConfiguredOperations>();
                // Removes every operation of the pair; a serverid of 0 removes the general
                // operation. When there is no user, 0 is passed as the deleting user.
                var ids = repository.Where(x => x.ControlServerId == controlserverId && x.ServerId == serverid).Select(x => x.Id).ToList();
                if (ids.Count == 0)
                    return new StatusDto { Success = false, Code = ((int)HttpStatusCode.NotFound).ToString(), Message = "No operation is configured for this server" };
                ids.ForEach(id => repository.Delete(id, user?.UserId ?? 0));
                scope.Complete();
            }
            return new StatusDto { Success = true, Code = ((int)HttpStatusCode.OK).ToString() };
        }

        /// <summary>Sets the credential that the control server's operations run with.</summary>
        public StatusDto UpdateControlServerAllConfiguredOperation(ControlServerDto controlserver, ApiUserContext user)
        {
            // Uses controlserver.Id as the control server. ControlServersTransaction replaces an
            // empty binding name with ProvisioningServerBindings.Local.
            return ControlServersTransaction.ControlServerCredentialsUpate(controlserver.Id, new ControlServerCredentialsUpdateDto
            {
                BindingName = controlserver.BindingName,
                UserName = controlserver.UserName,
                Password = controlserver.Password,
                IsRemotePowerShellEnabled = controlserver.IsRemotePowerShellEnabled
            });
        }

        private StatusDto Store(ControlServersConfiguredOperationsDto input, int serverId, System.Linq.Expressions.Expression<System.Func<ControlServersConfiguredOperations, bool>> existing)
        {
            var controlServerId = input.ControlServerId ?? 0;
            // Both servers are checked before any scope opens. A null ControlServerId becomes 0,
            // and the provisioning-server check is skipped for the general operation (serverId 0).
            if (_serversTransaction.GetServerDetails(controlServerId) == null || (serverId != 0 && _serversTransaction.GetServerDetails(serverId) == null))
                return new StatusDto { Success = false, Code = ((int)HttpStatusCode.NotFound).ToString(), Message = "The server was not found" };
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<ControlServersConfiguredOperations>();
                var row = repository.FirstOrDefault(existing);
                if (row == null && input.Id != null)
                    return new StatusDto { Success = false, Code = ((int)HttpStatusCode.NotFound).ToString(), Message = "The configured operation was not found" };
                row = row ?? new ControlServersConfiguredOperations();
                // The found row is overwritten whole, so an update by Id can also move the
                // operation to another control server or provisioning server.
                row.ControlServerId = controlServerId;
                row.ServerId = serverId;
                row.Operation = input.Operation;
                var id = repository.AddOrUpdate(row);
                scope.Complete();
                // The reply is the derived ControlServersConfiguredOperationsDto, carrying the Id
                // that AddOrUpdate returned. A caller can read the new row's Id from it.
                return new ControlServersConfiguredOperationsDto { Id = id, ControlServerId = controlServerId, ServerId = serverId, Operation = row.Operation, Success = true, Code = ((int)HttpStatusCode.OK).ToString() };
            }
        }

        private static ControlServersConfiguredOperationsDto ToDto(ControlServersConfiguredOperations x)
        {
            return new ControlServersConfiguredOperationsDto { Id = x.Id, ControlServerId = x.ControlServerId, ServerId = x.ServerId, Operation = x.Operation };
        }
    }
}
