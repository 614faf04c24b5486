/*
 * Declares the client side of a WCF contract for a remote database provisioning service. Each
 * operation sends one request DTO and waits for one reply DTO, and most replies are a StatusPDto.
 * Every operation appears twice: once as a blocking method and once as a Task-returning method
 * with the same Action and ReplyAction, so both forms map to one wire operation and the caller
 * picks either. Known-type attributes on the blocking forms tell the data contract serializer
 * which DTO classes may appear in the messages. The interface holds no state and sets no required
 * call order.
 */
namespace BRARENEX.Provisioning.Endpoints.DatabasesService {
    
    
    /// <summary>
    /// The GeneratedCode attribute marks the interface as tool-produced for analyzers.
    /// ConfigurationName is the name a client endpoint in configuration uses for this contract, so
    /// configuration keeps resolving after a rename of the interface only while this string stays
    /// the same. No Namespace is set, so WCF's default namespace applies, and every Action below is
    /// built on that default.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="DatabasesService.IDatabasesService")]
    public interface IDatabasesService {
        
        /// <summary>
        /// CheckConnectivity takes the shared DatabaseBasePDto request and answers with a
        /// ConnectivityPDto instead of the StatusPDto most operations return. Its three known
        /// types, BackupDatabasePDto, CreateDatabasePDto and MoveDatabase, let the serializer
        /// handle those classes where a value of a declared type is carried. The service dispatches
        /// an incoming request by its Action string, so changing the string on one side only leaves
        /// the request unmatched.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/CheckConnectivity", ReplyAction="http://tempuri.org/IDatabasesService/CheckConnectivityResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.BackupDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.CreateDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.MoveDatabase))]
        BRARENEX.Common.Provisioning.Dtos.Databases.ConnectivityPDto CheckConnectivity(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager);
        
        /// <summary>
        /// Task form of CheckConnectivity. It has the same Action and ReplyAction as the blocking
        /// form, and its name is the same apart from the Async suffix, so WCF merges the two
        /// methods into a single operation on this contract. The Task completes with the
        /// ConnectivityPDto once the reply arrives. A fault or communication error surfaces when
        /// the Task is awaited rather than as an exception from the call itself.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/CheckConnectivity", ReplyAction="http://tempuri.org/IDatabasesService/CheckConnectivityResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Databases.ConnectivityPDto> CheckConnectivityAsync(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager);
        
        /// <summary>
        /// CreateDatabase is the only operation whose C# parameter name differs from its wire name.
        /// MessageParameter renames createDatabase1 to createDatabase in the message body, which
        /// matches the element the Task form writes from its own createDatabase parameter. Without
        /// the attribute the blocking form would send a differently named element, and the service
        /// would not find the argument under the name it expects. The operation lists the full
        /// twelve known types, the same list every StatusPDto operation here carries.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/CreateDatabase", ReplyAction="http://tempuri.org/IDatabasesService/CreateDatabaseResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.BackupDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.ConnectivityPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.CreateDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseLoginsPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseRootPath))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseSizePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabasesPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.MoveDatabase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.UsersPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Rbx.RbxDatabasesPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Rbx.RbxErrorsPDto))]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateDatabase([System.ServiceModel.MessageParameterAttribute(Name="createDatabase")] BRARENEX.Common.Provisioning.Dtos.Databases.CreateDatabasePDto createDatabase1);
        
        /// <summary>
        /// Task form of CreateDatabase. Its parameter is already named createDatabase, so it needs
        /// no MessageParameter to produce the same body element as the blocking form. Both forms
        /// send a CreateDatabasePDto, the same request type UpdateDatabaseSize takes further down.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/CreateDatabase", ReplyAction="http://tempuri.org/IDatabasesService/CreateDatabaseResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CreateDatabaseAsync(BRARENEX.Common.Provisioning.Dtos.Databases.CreateDatabasePDto createDatabase);
        
        /// <summary>
        /// DeleteDatabase sends only the shared DatabaseBasePDto. Nothing in its signature sets it
        /// apart from CreateLogin or DatabaseExists, so this contract does not decide which fields
        /// of that object matter to the operation. Operations are request-reply by default, so the
        /// caller blocks until a StatusPDto or a fault comes back.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/DeleteDatabase", ReplyAction="http://tempuri.org/IDatabasesService/DeleteDatabaseResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.BackupDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.ConnectivityPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.CreateDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseLoginsPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseRootPath))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseSizePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabasesPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.MoveDatabase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.UsersPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Rbx.RbxDatabasesPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Rbx.RbxErrorsPDto))]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteDatabase(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager);
        
        /// <summary>
        /// Async DeleteDatabase. Awaiting it yields the same StatusPDto the blocking call returns.
        /// The signature takes no CancellationToken, so a slow call is ended only by the binding's
        /// timeouts or by aborting the channel.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/DeleteDatabase", ReplyAction="http://tempuri.org/IDatabasesService/DeleteDatabaseResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteDatabaseAsync(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager);
        
        /// <summary>
        /// CreateLogin, like the other StatusPDto operations, lists BackupDatabasePDto and
        /// CreateDatabasePDto among its known types even though its parameter is DatabaseBasePDto.
        /// The list is kept per operation, so a new DTO class that might travel in this exchange
        /// must be added to each operation that carries it. Otherwise the data contract serializer
        /// throws when it meets that type at runtime.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/CreateLogin", ReplyAction="http://tempuri.org/IDatabasesService/CreateLoginResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.BackupDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.ConnectivityPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.CreateDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseLoginsPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseRootPath))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseSizePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabasesPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.MoveDatabase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.UsersPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Rbx.RbxDatabasesPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Rbx.RbxErrorsPDto))]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto CreateLogin(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager);
        
        /// <summary>
        /// Task form of CreateLogin. Both forms send the same Action, so the service receives an
        /// identical message whichever one the caller uses.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/CreateLogin", ReplyAction="http://tempuri.org/IDatabasesService/CreateLoginResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CreateLoginAsync(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager);
        
        /// <summary>
        /// DeleteLogin matches CreateLogin in request type, reply type and known-type list. Only
        /// the Action string tells the two apart on the wire, so each Action must match the
        /// service's operation exactly for the request to reach the intended handler.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/DeleteLogin", ReplyAction="http://tempuri.org/IDatabasesService/DeleteLoginResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.BackupDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.ConnectivityPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.CreateDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseLoginsPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseRootPath))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseSizePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabasesPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.MoveDatabase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.UsersPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Rbx.RbxDatabasesPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Rbx.RbxErrorsPDto))]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteLogin(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager);
        
        /// <summary>
        /// Async DeleteLogin. The blocking form holds the calling thread for the whole round trip,
        /// but this form returns a Task at once, which suits callers that must not block, such as a
        /// UI thread.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/DeleteLogin", ReplyAction="http://tempuri.org/IDatabasesService/DeleteLoginResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteLoginAsync(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager);
        
        /// <summary>
        /// AddLoginToDatabase takes a single DatabaseBasePDto and has no separate arguments, so
        /// everything the operation needs has to travel inside that one object. The only result is
        /// a StatusPDto, and no updated list of logins comes back with it.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/AddLoginToDatabase", ReplyAction="http://tempuri.org/IDatabasesService/AddLoginToDatabaseResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.BackupDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.ConnectivityPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.CreateDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseLoginsPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseRootPath))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseSizePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabasesPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.MoveDatabase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.UsersPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Rbx.RbxDatabasesPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Rbx.RbxErrorsPDto))]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AddLoginToDatabase(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager);
        
        /// <summary>
        /// Async AddLoginToDatabase. It shares one wire operation with the blocking form above, so
        /// the service cannot tell which form the caller used.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/AddLoginToDatabase", ReplyAction="http://tempuri.org/IDatabasesService/AddLoginToDatabaseResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddLoginToDatabaseAsync(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager);
        
        /// <summary>
        /// RemoveLoginFromDatabase has the same request type, reply type and known types as
        /// AddLoginToDatabase. Because both take the same DTO, calling one in place of the other
        /// compiles without complaint. Only the method chosen, and so the Action sent, decides
        /// which operation the service runs.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/RemoveLoginFromDatabase", ReplyAction="http://tempuri.org/IDatabasesService/RemoveLoginFromDatabaseResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.BackupDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.ConnectivityPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.CreateDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseLoginsPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseRootPath))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseSizePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabasesPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.MoveDatabase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.UsersPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Rbx.RbxDatabasesPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Rbx.RbxErrorsPDto))]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveLoginFromDatabase(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager);
        
        /// <summary>
        /// Async RemoveLoginFromDatabase. A fault returned by the service reaches the caller as an
        /// exception at the await, and the StatusPDto result is not produced in that case.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/RemoveLoginFromDatabase", ReplyAction="http://tempuri.org/IDatabasesService/RemoveLoginFromDatabaseResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveLoginFromDatabaseAsync(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager);
        
        /// <summary>
        /// GetDatabaseLogins returns a DatabaseLoginsPDto. The query operations, namely this one,
        /// GetDatabases, GetUserList, GetDatabaseSize, GetRootPath and CheckConnectivity, list only
        /// BackupDatabasePDto, CreateDatabasePDto and MoveDatabase as known types, not the twelve
        /// the StatusPDto operations carry. A new type that must travel with a query has to be
        /// added to these short lists separately.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/GetDatabaseLogins", ReplyAction="http://tempuri.org/IDatabasesService/GetDatabaseLoginsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.BackupDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.CreateDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.MoveDatabase))]
        BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseLoginsPDto GetDatabaseLogins(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager);
        
        /// <summary>
        /// Async GetDatabaseLogins. Awaiting it gives the same DatabaseLoginsPDto the blocking form
        /// would return, read from the GetDatabaseLoginsResponse reply.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/GetDatabaseLogins", ReplyAction="http://tempuri.org/IDatabasesService/GetDatabaseLoginsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseLoginsPDto> GetDatabaseLoginsAsync(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager);
        
        /// <summary>
        /// GetDatabases returns a DatabasesPDto and no StatusPDto alongside it. Anything the caller
        /// learns beyond that object arrives inside DatabasesPDto itself or as a fault.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/GetDatabases", ReplyAction="http://tempuri.org/IDatabasesService/GetDatabasesResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.BackupDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.CreateDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.MoveDatabase))]
        BRARENEX.Common.Provisioning.Dtos.Databases.DatabasesPDto GetDatabases(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager);
        
        /// <summary>
        /// Async GetDatabases. The Action and ReplyAction are identical to the blocking form's, so
        /// both forms expect the same reply message.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/GetDatabases", ReplyAction="http://tempuri.org/IDatabasesService/GetDatabasesResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Databases.DatabasesPDto> GetDatabasesAsync(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager);
        
        /// <summary>
        /// ChangeUserPassword takes the same DatabaseBasePDto as the read operations, so whatever
        /// it needs travels in that object. The OperationContract sets no ProtectionLevel, which
        /// means how the message is protected in transit is decided by the binding configured for
        /// the endpoint.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/ChangeUserPassword", ReplyAction="http://tempuri.org/IDatabasesService/ChangeUserPasswordResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.BackupDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.ConnectivityPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.CreateDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseLoginsPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseRootPath))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseSizePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabasesPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.MoveDatabase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.UsersPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Rbx.RbxDatabasesPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Rbx.RbxErrorsPDto))]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto ChangeUserPassword(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager);
        
        /// <summary>
        /// Async ChangeUserPassword. It returns a StatusPDto, with errors surfacing at the await
        /// just as they do for the other Task forms.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/ChangeUserPassword", ReplyAction="http://tempuri.org/IDatabasesService/ChangeUserPasswordResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> ChangeUserPasswordAsync(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager);
        
        /// <summary>
        /// GetUserList returns a UsersPDto and carries the short three-type known list shared by
        /// the query operations. UsersPDto is itself listed as a known type on every StatusPDto
        /// operation.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/GetUserList", ReplyAction="http://tempuri.org/IDatabasesService/GetUserListResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.BackupDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.CreateDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.MoveDatabase))]
        BRARENEX.Common.Provisioning.Dtos.Databases.UsersPDto GetUserList(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager);
        
        /// <summary>
        /// Async GetUserList. It maps to the same GetUserList operation on the wire, because WCF
        /// drops the Async suffix when it pairs the two methods.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/GetUserList", ReplyAction="http://tempuri.org/IDatabasesService/GetUserListResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Databases.UsersPDto> GetUserListAsync(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager);
        
        /// <summary>
        /// DatabaseExists returns a StatusPDto, not a bool. The outcome of the check therefore
        /// comes back inside that status object, and the contract offers no boolean for the caller
        /// to test directly.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/DatabaseExists", ReplyAction="http://tempuri.org/IDatabasesService/DatabaseExistsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.BackupDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.ConnectivityPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.CreateDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseLoginsPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseRootPath))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseSizePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabasesPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.MoveDatabase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.UsersPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Rbx.RbxDatabasesPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Rbx.RbxErrorsPDto))]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DatabaseExists(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager);
        
        /// <summary>
        /// Async DatabaseExists. The result is the same StatusPDto the blocking form yields,
        /// delivered once the DatabaseExistsResponse reply arrives.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/DatabaseExists", ReplyAction="http://tempuri.org/IDatabasesService/DatabaseExistsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DatabaseExistsAsync(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager);
        
        /// <summary>
        /// LoginExists also returns a StatusPDto and takes the same request type as DatabaseExists.
        /// Only the Action separates the two operations on the wire.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/LoginExists", ReplyAction="http://tempuri.org/IDatabasesService/LoginExistsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.BackupDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.ConnectivityPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.CreateDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseLoginsPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseRootPath))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseSizePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabasesPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.MoveDatabase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.UsersPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Rbx.RbxDatabasesPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Rbx.RbxErrorsPDto))]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto LoginExists(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager);
        
        /// <summary>
        /// Async LoginExists. Its parameter keeps the name databaseManager, so the body element
        /// matches the blocking form's.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/LoginExists", ReplyAction="http://tempuri.org/IDatabasesService/LoginExistsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> LoginExistsAsync(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager);
        
        /// <summary>
        /// BackupDatabase takes a BackupDatabasePDto rather than the general DatabaseBasePDto that
        /// RestoreDatabase takes. Its parameter is still named databaseManager, and that name
        /// becomes the element name in the message. Renaming the C# parameter would change that
        /// element unless a MessageParameter attribute fixes the name, as it does for
        /// CreateDatabase.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/BackupDatabase", ReplyAction="http://tempuri.org/IDatabasesService/BackupDatabaseResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.BackupDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.ConnectivityPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.CreateDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseLoginsPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseRootPath))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseSizePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabasesPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.MoveDatabase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.UsersPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Rbx.RbxDatabasesPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Rbx.RbxErrorsPDto))]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto BackupDatabase(BRARENEX.Common.Provisioning.Dtos.Databases.BackupDatabasePDto databaseManager);
        
        /// <summary>
        /// Async BackupDatabase. If no reply arrives within the binding's timeout, the Task faults
        /// with a timeout exception instead of returning a StatusPDto, so operations that run long
        /// on the service must fit inside that limit.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/BackupDatabase", ReplyAction="http://tempuri.org/IDatabasesService/BackupDatabaseResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> BackupDatabaseAsync(BRARENEX.Common.Provisioning.Dtos.Databases.BackupDatabasePDto databaseManager);
        
        /// <summary>
        /// RestoreDatabase takes the general DatabaseBasePDto, not the BackupDatabasePDto used by
        /// BackupDatabase, so anything it needs must fit in the fields of that general type. The
        /// reply is a StatusPDto.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/RestoreDatabase", ReplyAction="http://tempuri.org/IDatabasesService/RestoreDatabaseResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.BackupDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.ConnectivityPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.CreateDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseLoginsPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseRootPath))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseSizePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabasesPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.MoveDatabase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.UsersPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Rbx.RbxDatabasesPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Rbx.RbxErrorsPDto))]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto RestoreDatabase(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager);
        
        /// <summary>
        /// Async RestoreDatabase. It carries the same Action pair as the blocking declaration
        /// above, so the two methods form one operation.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/RestoreDatabase", ReplyAction="http://tempuri.org/IDatabasesService/RestoreDatabaseResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RestoreDatabaseAsync(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager);
        
        /// <summary>
        /// GetDatabaseSize returns a DatabaseSizePDto and uses the short known-type list. Its
        /// counterpart in the other direction, UpdateDatabaseSize, takes a CreateDatabasePDto and
        /// returns only a StatusPDto.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/GetDatabaseSize", ReplyAction="http://tempuri.org/IDatabasesService/GetDatabaseSizeResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.BackupDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.CreateDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.MoveDatabase))]
        BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseSizePDto GetDatabaseSize(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager);
        
        /// <summary>
        /// Async GetDatabaseSize. Awaiting it yields the DatabaseSizePDto read from the reply.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/GetDatabaseSize", ReplyAction="http://tempuri.org/IDatabasesService/GetDatabaseSizeResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseSizePDto> GetDatabaseSizeAsync(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager);
        
        /// <summary>
        /// GetRootPath returns a DatabaseRootPath. That class is this operation's reply and is also
        /// listed as a known type on every StatusPDto operation.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/GetRootPath", ReplyAction="http://tempuri.org/IDatabasesService/GetRootPathResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.BackupDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.CreateDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.MoveDatabase))]
        BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseRootPath GetRootPath(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager);
        
        /// <summary>
        /// Async GetRootPath. It does not block the calling thread while the request is out, and
        /// the Task's result is the DatabaseRootPath.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/GetRootPath", ReplyAction="http://tempuri.org/IDatabasesService/GetRootPathResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseRootPath> GetRootPathAsync(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager);
        
        /// <summary>
        /// ShrinkDatabase sends a DatabaseBasePDto and blocks until a StatusPDto or a fault
        /// returns, like the other request-reply operations here.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/ShrinkDatabase", ReplyAction="http://tempuri.org/IDatabasesService/ShrinkDatabaseResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.BackupDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.ConnectivityPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.CreateDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseLoginsPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseRootPath))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseSizePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabasesPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.MoveDatabase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.UsersPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Rbx.RbxDatabasesPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Rbx.RbxErrorsPDto))]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto ShrinkDatabase(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager);
        
        /// <summary>
        /// Async ShrinkDatabase. It has no CancellationToken, so an awaiting caller cannot end the
        /// wait early through this method.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/ShrinkDatabase", ReplyAction="http://tempuri.org/IDatabasesService/ShrinkDatabaseResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> ShrinkDatabaseAsync(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager);
        
        /// <summary>
        /// MoveDatabase has the same name as its parameter type. Writing the type with its full
        /// namespace keeps it distinct from the method, since the bare name inside this interface
        /// would refer to the method. The reply is a StatusPDto.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/MoveDatabase", ReplyAction="http://tempuri.org/IDatabasesService/MoveDatabaseResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.BackupDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.ConnectivityPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.CreateDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseLoginsPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseRootPath))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseSizePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabasesPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.MoveDatabase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.UsersPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Rbx.RbxDatabasesPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Rbx.RbxErrorsPDto))]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto MoveDatabase(BRARENEX.Common.Provisioning.Dtos.Databases.MoveDatabase databaseManager);
        
        /// <summary>
        /// Async MoveDatabase. Like the blocking form, it takes the MoveDatabase DTO, not the
        /// general DatabaseBasePDto.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/MoveDatabase", ReplyAction="http://tempuri.org/IDatabasesService/MoveDatabaseResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> MoveDatabaseAsync(BRARENEX.Common.Provisioning.Dtos.Databases.MoveDatabase databaseManager);
        
        /// <summary>
        /// UpdateDatabaseSize reuses CreateDatabase's request type, CreateDatabasePDto. A caller
        /// can therefore send the same kind of object to either operation, and only the method
        /// called, and so the Action sent, decides which operation runs.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/UpdateDatabaseSize", ReplyAction="http://tempuri.org/IDatabasesService/UpdateDatabaseSizeResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.BackupDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.ConnectivityPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.CreateDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseLoginsPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseRootPath))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseSizePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabasesPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.MoveDatabase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.UsersPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Rbx.RbxDatabasesPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Rbx.RbxErrorsPDto))]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateDatabaseSize(BRARENEX.Common.Provisioning.Dtos.Databases.CreateDatabasePDto databaseManager);
        
        /// <summary>
        /// Async UpdateDatabaseSize. Its result is a StatusPDto, so the caller learns the outcome
        /// from that object rather than from a returned size.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/UpdateDatabaseSize", ReplyAction="http://tempuri.org/IDatabasesService/UpdateDatabaseSizeResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateDatabaseSizeAsync(BRARENEX.Common.Provisioning.Dtos.Databases.CreateDatabasePDto databaseManager);
        
        /// <summary>
        /// AssignUsersToDatabase takes a single DatabaseBasePDto, so any group of users to assign
        /// has to be carried inside that object. The contract has no list parameter for it.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/AssignUsersToDatabase", ReplyAction="http://tempuri.org/IDatabasesService/AssignUsersToDatabaseResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.BackupDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.ConnectivityPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.CreateDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseLoginsPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseRootPath))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseSizePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabasesPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.MoveDatabase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.UsersPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Rbx.RbxDatabasesPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Rbx.RbxErrorsPDto))]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AssignUsersToDatabase(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager);
        
        /// <summary>
        /// Async AssignUsersToDatabase. It shares the AssignUsersToDatabase Action, and so its one
        /// wire operation, with the blocking form.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/AssignUsersToDatabase", ReplyAction="http://tempuri.org/IDatabasesService/AssignUsersToDatabaseResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AssignUsersToDatabaseAsync(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager);
        
        /// <summary>
        /// AssignDatabasestoUser is spelled with a lowercase "to" in both the method name and the
        /// Action string. Action matching is an exact string comparison, so the spelling must stay
        /// as the service declares it, even if the C# name is changed.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/AssignDatabasestoUser", ReplyAction="http://tempuri.org/IDatabasesService/AssignDatabasestoUserResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.BackupDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.ConnectivityPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.CreateDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseLoginsPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseRootPath))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseSizePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabasesPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.MoveDatabase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.UsersPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Rbx.RbxDatabasesPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Rbx.RbxErrorsPDto))]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto AssignDatabasestoUser(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager);
        
        /// <summary>
        /// Async AssignDatabasestoUser. Its Action carries the same spelling as the blocking form,
        /// which keeps the two paired.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/AssignDatabasestoUser", ReplyAction="http://tempuri.org/IDatabasesService/AssignDatabasestoUserResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AssignDatabasestoUserAsync(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager);
        
        /// <summary>
        /// SyncAVGLogins follows the common shape of the StatusPDto operations: a DatabaseBasePDto
        /// in, a StatusPDto out, and the full twelve-type known list.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/SyncAVGLogins", ReplyAction="http://tempuri.org/IDatabasesService/SyncAVGLoginsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.BackupDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.ConnectivityPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.CreateDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseLoginsPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseRootPath))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseSizePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabasesPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.MoveDatabase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.UsersPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Rbx.RbxDatabasesPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Rbx.RbxErrorsPDto))]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto SyncAVGLogins(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager);
        
        /// <summary>
        /// Async SyncAVGLogins. A failure reaches the caller as an exception when the Task is
        /// awaited.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/SyncAVGLogins", ReplyAction="http://tempuri.org/IDatabasesService/SyncAVGLoginsResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> SyncAVGLoginsAsync(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager);
        
        /// <summary>
        /// CheckLoginAVG returns a StatusPDto, so, as with DatabaseExists and LoginExists, the
        /// outcome of the check is read from that object rather than from a boolean.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/CheckLoginAVG", ReplyAction="http://tempuri.org/IDatabasesService/CheckLoginAVGResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.BackupDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.ConnectivityPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.CreateDatabasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseLoginsPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseRootPath))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseSizePDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.DatabasesPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.MoveDatabase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Databases.UsersPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Rbx.RbxDatabasesPDto))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BRARENEX.Common.Provisioning.Dtos.Rbx.RbxErrorsPDto))]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto CheckLoginAVG(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager);
        
        /// <summary>
        /// Async CheckLoginAVG, paired with the blocking form through the shared CheckLoginAVG
        /// Action.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/CheckLoginAVG", ReplyAction="http://tempuri.org/IDatabasesService/CheckLoginAVGResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CheckLoginAVGAsync(BRARENEX.Common.Provisioning.Dtos.Databases.DatabaseBasePDto databaseManager);
        
        /// <summary>
        /// RbxBackupDatabaseServer is the only operation whose request and reply types come from
        /// the Rbx DTO namespace: it sends an RbxDatabasesPDto and receives an RbxErrorsPDto. It
        /// declares no ServiceKnownType attributes, so apart from any known types those DTOs
        /// declare themselves, only the declared types are expected in this exchange. Its parameter
        /// is named input, and that name becomes the body element.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/RbxBackupDatabaseServer", ReplyAction="http://tempuri.org/IDatabasesService/RbxBackupDatabaseServerResponse")]
        BRARENEX.Common.Provisioning.Dtos.Rbx.RbxErrorsPDto RbxBackupDatabaseServer(BRARENEX.Common.Provisioning.Dtos.Rbx.RbxDatabasesPDto input);
        
        /// <summary>
        /// Async RbxBackupDatabaseServer. The Task completes with the RbxErrorsPDto from the reply,
        /// and a fault or timeout surfaces at the await.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDatabasesService/RbxBackupDatabaseServer", ReplyAction="http://tempuri.org/IDatabasesService/RbxBackupDatabaseServerResponse")]
        System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Rbx.RbxErrorsPDto> RbxBackupDatabaseServerAsync(BRARENEX.Common.Provisioning.Dtos.Rbx.RbxDatabasesPDto input);
    }
}
