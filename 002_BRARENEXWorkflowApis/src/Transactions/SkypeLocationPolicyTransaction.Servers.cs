/*
 * Holds the database and server steps that a location policy needs. A location is a server role:
 * _getServerRolesByLocationId lists its servers from ServerRoleSetting, and
 * GetCustomerSkypeServers with _getServerRolesFromPool narrows them to servers that have a Server
 * row. The CustomerSkypeServerSetting row of each user and server records whether that server
 * holds the user's policies and the role's provisioning state. ServiceLocationPolicy rows record
 * the user's policies by name and location. The public methods send the policy itself to the
 * server of a server role through SkypeServerCommunication and pass the result through Check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Enums;
using BRARENEX.Common.Provisioning.Dtos.Skype;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Base.Enterprise;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The servers of a location policy: a location is a Skype server role (LocationId), whose
    /// servers (ServerRoleSetting rows) get the policy; the customer's settings on each server and the
    /// customer's policies are the panel's records (CustomerSkypeServerSetting, ServiceLocationPolicy).
    /// </summary>
    public partial class SkypeLocationPolicyTransaction
    {
        public SkypeLocationPolicyTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        private StatusDto Transaction(Func<StatusDto> work, LocationPolicyDto dto) => work();

        /// <summary>
        /// CustomerTransaction, ServerRoleTransaction, DatabaseContext and
        /// ServiceLocationPolicyRepository all return this same object, so a call made through any
        /// of them runs on this instance's own methods.
        /// </summary>
        private SkypeLocationPolicyTransaction CustomerTransaction => this;

        private SkypeLocationPolicyTransaction ServerRoleTransaction => this;

        private SkypeLocationPolicyTransaction DatabaseContext => this;

        private SkypeLocationPolicyTransaction ServiceLocationPolicyRepository => this;

        /// <summary>A customer of the panel; its work reaches the managed servers (Production).</summary>
        private LocationCustomer GetCustomer(int userId) => new LocationCustomer { UserId = userId, ProvisioningMode = (int)ProvisioningModes.Production };

        /// <summary>
        /// Throws ArgumentException when the name is null, empty or only white space; the name is
        /// the only thing checked.
        /// </summary>
        private static void _validateAddLocationPolicy(LocationPolicyDto dto, LocationCustomer customer)
        {
            if (string.IsNullOrWhiteSpace(dto.Name))
            {
                throw new ArgumentException("The location policy's name is required");
            }
        }

        /// <summary>
        /// The location id is used as a ServerRoleId, and each ServerRoleSetting row of that role
        /// yields one server entry.
        /// </summary>
        private static LocationServerRoles _getServerRolesByLocationId(int locationId)
        {
            var roles = new LocationServerRoles();
            roles.AddRange(new UnitOfWork().Repository<ServerRoleSetting>().Where(x => x.ServerRoleId == locationId).ToList().Select(x => new LocationServerRole { ServerId = x.ServerId, ServerRoleId = x.ServerRoleId }));
            // An empty result is still returned, with NoServer in Errors. Callers must read
            // Errors; no exception is raised.
            if (!roles.Any())
            {
                roles.Errors.Add(OrganizationDirectory.NoServer);
            }
            return roles;
        }

        /// <summary>The servers among serverIds that are recorded (a customer may use each server of the panel).</summary>
        private static LocationServers GetCustomerSkypeServers(int userId, List<int> serverIds)
        {
            var servers = new LocationServers();
            // Keeps the ids from serverIds that have a Server row. An unknown id is dropped
            // without an error, and a repeated id comes back once because each Server row is read
            // once.
            servers.AddRange(new UnitOfWork().Repository<Server>().Where(x => serverIds.Contains(x.Id)).Select(x => x.Id).ToList());
            return servers;
        }

        private static LocationServerRoles _getServerRolesFromPool(int userId, LocationServerRoles serverRoles, LocationServers servers)
        {
            var pool = new LocationServerRoles();
            // Keeps the roles whose server is among servers. The result starts with an empty
            // Errors list, so the errors of serverRoles are not carried over.
            pool.AddRange(serverRoles.Where(x => servers.Contains(x.ServerId)));
            return pool;
        }

        private static CustomerSkypeServerSetting Setting(UnitOfWork unitOfWork, int userId, int serverId) =>
            unitOfWork.Repository<CustomerSkypeServerSetting>().GetSingle(x => x.UserId == userId && x.ServerId == serverId);

        private bool? HasCustomerSkypeServerSettings(int userId, int serverId)
        {
            var setting = Setting(new UnitOfWork(), userId, serverId);
            // Has three states: null when the user has no row for the server, false when the row's
            // HasPolicies is false or null, and true otherwise.
            return setting == null ? (bool?)null : setting.HasPolicies ?? false;
        }

        private void CreateSkypeServerSettings(int userId, int serverId) =>
            UsingUnitOfWork(unitOfWork =>
            {
                // Each call inserts a new row already marked as holding policies; it does not look
                // for an existing row.
                unitOfWork.Repository<CustomerSkypeServerSetting>().Insert(new CustomerSkypeServerSetting { UserId = userId, ServerId = serverId, HasPolicies = true });
                unitOfWork.SaveChanges();
            });

        private void SetSkypeServerPolicyStatus(int userId, int serverId, bool hasPolicies) => Change(userId, serverId, x => x.HasPolicies = hasPolicies);

        /// <summary>The customer's state of the role on the role's server.</summary>
        private void SetServerRoleStatus(int userId, int serverRoleId, ProvisioningStatus status)
        {
            // Each server of the role gets the role id and the integer value of status on the
            // user's row. Servers where the user has no row are skipped by Change.
            foreach (var serverId in new UnitOfWork().Repository<ServerRoleSetting>().Where(x => x.ServerRoleId == serverRoleId).Select(x => x.ServerId).ToList())
            {
                Change(userId, serverId, x => { x.ServerRoleId = serverRoleId; x.ProvisioningStatus = (int)status; });
            }
        }

        /// <summary>
        /// Loads the user's row for the server, applies change and saves it within one unit of
        /// work. When no row exists, nothing happens and no error is raised;
        /// SetSkypeServerPolicyStatus and SetServerRoleStatus both inherit this.
        /// </summary>
        private void Change(int userId, int serverId, Action<CustomerSkypeServerSetting> change) =>
            UsingUnitOfWork(unitOfWork =>
            {
                var setting = Setting(unitOfWork, userId, serverId);
                if (setting != null)
                {
                    change(setting);
                    unitOfWork.Repository<CustomerSkypeServerSetting>().Update(setting);
                    unitOfWork.SaveChanges();
                }
            });

        private void CreateServiceLocationPolicy(int userId, string name, int locationId) =>
            UsingUnitOfWork(unitOfWork =>
            {
                // Records the user's policy by name and location; this step does not check for
                // duplicates.
                unitOfWork.Repository<ServiceLocationPolicy>().Insert(new ServiceLocationPolicy { UserId = userId, Name = name, LocationId = locationId });
                unitOfWork.SaveChanges();
            });

        private void UpdateServiceLocationPolicy(int userId, int serviceLocationPolicyId, int locationId) =>
            UsingUnitOfWork(unitOfWork =>
            {
                // Only a policy owned by userId is looked up, and only its LocationId changes; the
                // name stays.
                var policy = unitOfWork.Repository<ServiceLocationPolicy>().GetSingle(x => x.Id == serviceLocationPolicyId && x.UserId == userId);
                policy.LocationId = locationId;
                unitOfWork.Repository<ServiceLocationPolicy>().Update(policy);
                unitOfWork.SaveChanges();
            });

        /// <summary>The server settings the location policies' servers are reached with.</summary>
        private static class Helper
        {
            /// <summary>
            /// Copies each interval, mask, retry and timeout argument into the field of the same
            /// name. SkypeFqdn, User and Password are left unset here.
            /// </summary>
            public static SkypeServerSettingsPDto GetSkypeServerSettingsPDto(int pSTNEquipmentInterval, int pSTNPeerInterval, int pSTNPhoneInterval, int pSTNEquipmentAdditionalDurationMask,
                int pSTNPhoneAdditionalDurationMask, int pSTNPeerAdditionalDurationMask, int networkRetryAmount, int networkRetryTimeout, int networkTransferRetryAmount,
                int networkTransferRetryTimeout, int transactionMaxLoop, int transactionMaxTries, int transactionResponseTimeout) =>
                new SkypeServerSettingsPDto
                {
                    PSTNEquipmentInterval = pSTNEquipmentInterval, PSTNPeerInterval = pSTNPeerInterval, PSTNPhoneInterval = pSTNPhoneInterval,
                    PSTNEquipmentAdditionalDurationMask = pSTNEquipmentAdditionalDurationMask, PSTNPhoneAdditionalDurationMask = pSTNPhoneAdditionalDurationMask,
                    PSTNPeerAdditionalDurationMask = pSTNPeerAdditionalDurationMask, NetworkRetryAmount = networkRetryAmount, NetworkRetryTimeout = networkRetryTimeout,
                    NetworkTransferRetryAmount = networkTransferRetryAmount, NetworkTransferRetryTimeout = networkTransferRetryTimeout, TransactionMaxLoop = transactionMaxLoop,
                    TransactionMaxTries = transactionMaxTries, TransactionResponseTimeout = transactionResponseTimeout
                };
        }

        private static class LoggingMessages
        {
            public const string ServerStartSkypeLocationPolicyProvisioning = "Location policy provisioning started";

            public const string ServerStopSkypeLocationPolicyProvisioning = "Location policy provisioning stopped";

            /// <summary>
            /// Success gives a fixed sentence. Failure appends the errors joined by "; ", so errors
            /// X and Y read "...: X; Y".
            /// </summary>
            public static string SkypeLocationPolicyProvisioningResultMessage(StatusPDto result) => result.IsSucceed ? "The server added the location policy" : "The server refused the location policy: " + string.Join("; ", result.Errors);
        }

        /// <summary>
        /// Reads the role's location policies and turns each one into an item holding its name.
        /// </summary>
        public ItemListDto<SkypeServerItemDto> ListSkypeLocationPolicies(int serverRoleId, int apiUserId) =>
            SkypeServerCommunication.Items(ListLocationPolicies(serverRoleId), list => list.LocationPolicy.Select(p => p.Name));

        public int IsSkypeLocationPolicyExist(string name, int apiUserId) => 0;

        public int IsSkypeLocationPolicyExist(int serverId, string name, int apiUserId) => 0;

        /// <summary>
        /// Maps the DTO to the server form and adds it on the server of SkypeServerRoleId. The
        /// result passes through Check, and no panel row is written here.
        /// </summary>
        public StatusDto AddSkypeLocationPolicy(LocationPolicyDto dto, int apiUserId) =>
            SkypeServerCommunication.Check(SkypeServerCommunication.Run(Endpoints, dto.SkypeServerRoleId, (skype, settings) => skype.AddLocationPolicy(settings, Mapper.Map<LocationPolicyPDto>(dto))));

        public StatusDto UpdateSkypeLocationPolicy(LocationPolicyDto dto, int apiUserId) =>
            SkypeServerCommunication.Check(SkypeServerCommunication.Run(Endpoints, dto.SkypeServerRoleId, (skype, settings) => skype.UpdateLocationPolicy(settings, Mapper.Map<LocationPolicyPDto>(dto))));

        /// <summary>
        /// Removes the named policy from the role's server through RemoveLocationPolicy, then
        /// passes its status through Check.
        /// </summary>
        public StatusDto DeleteSkypeLocationPolicy(int serverRoleId, string policyName, int apiUserId) => SkypeServerCommunication.Check(RemoveLocationPolicy(serverRoleId, policyName));

        public int IsSubnetExists(string locationInformation, int apiUserId) => 0;
    }

    public class LocationCustomer
    {
        public int UserId { get; set; }
        /// <summary>
        /// Holds the integer value of a ProvisioningModes member; GetCustomer sets Production.
        /// </summary>
        public int ProvisioningMode { get; set; }
    }

    public class LocationServerRole
    {
        public int ServerId { get; set; }
        public int ServerRoleId { get; set; }
    }

    /// <summary>Server roles found for a location, with the errors of the lookup.</summary>
    public class LocationServerRoles : List<LocationServerRole>
    {
        /// <summary>
        /// _getServerRolesByLocationId adds NoServer here when the location has no server.
        /// </summary>
        public List<string> Errors { get; } = new List<string>();
    }

    /// <summary>
    /// Holds the server ids that GetCustomerSkypeServers keeps; nothing shown here adds to its
    /// Errors list.
    /// </summary>
    public class LocationServers : List<int>
    {
        public List<string> Errors { get; } = new List<string>();
    }

    /// <summary>A location policy added on the Skype server of a server role (its name only).</summary>
    public class SkypeLocationPolicyEndpoint
    {
        /// <summary>
        /// Each call makes a new EndpointsTransaction and sends only the name; every other field of
        /// the request keeps its default.
        /// </summary>
        public StatusPDto AddLocationPolicy(LocationServerRole serverRole, string name) =>
            SkypeServerCommunication.Call(new EndpointsTransaction(), serverRole.ServerRoleId, (skype, settings) => skype.AddLocationPolicy(settings, new LocationPolicyPDto { Name = name }));
    }
}
