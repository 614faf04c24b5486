/*
 * Sends conferencing-policy add, update, list and remove requests to a Skype server endpoint.
 * Every operation turns a server role id into a SkypeServerRole, converts it into settings with
 * SkypeServerSettingsPDto, fetches the endpoint record through GetEndpoint, and lets
 * HardCodedEndpoints create the endpoint for that record's type id. Only an endpoint that passes
 * CheckEndpointValid receives the policy call. The write paths report problems as Error text on a
 * StatusDto, and the list path returns an empty dto instead. Thin wrappers at the end pass these
 * results through SkypeServerCommunication helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Common.Logging;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Models.Base.Enterprise;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;
using BRARENEX.Workflow.Apis.Services;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Apis.Utils;
using BRARENEX.Common.Provisioning.Dtos.Skype;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Apart from the optional endpoints transaction, this class declares no fields. Each call
    /// builds its own server communication object and endpoint, so calls are independent of one
    /// another.
    /// </summary>
    public class SkypeConferencingPolicyTransaction : TransactionBase, ISkypeConferencingPolicyTransaction
    {
        private IEndpointsTransaction _endpoints;

        public IEndpointsTransaction Endpoints
        {
            // If no value was assigned, every read constructs a fresh EndpointsTransaction without
            // keeping it. After a set, reads return the assigned instance.
            get { return _endpoints ?? new EndpointsTransaction(); }
            set { _endpoints = value; }
        }

        public SkypeConferencingPolicyTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>
        /// Returns at the first failing step. No endpoint record gives "Server was not returned",
        /// and no endpoint class for the type id gives the retrieval error. A failed validity check
        /// gives "The endpoint is not valid". Otherwise the result of the endpoint's add call is
        /// merged into output.
        /// </summary>
        public StatusDto AddConferencingPolicy(ConferencingPolicyDto dto)
        {
            var output = new StatusDto();

            var server = new SkypeServerCommunication();
            // This runs before GetEndpoint is checked, so the server lookup happens even when no
            // endpoint record exists. The cast throws InvalidCastException when GetEndpointRole
            // returns anything other than a SkypeServerRole.
            var serverDetails = server.GetServerDetails((SkypeServerRole)GetEndpointRole(dto.ServerRoleId, true));

            // The settings builder reads serverDetails without a null check, so a null role throws
            // here instead of producing an Error.
            var settings = SkypeServerSettingsPDto(serverDetails);
            var endpointDto = GetEndpoint(dto);

            if (endpointDto == null)
            {
                output.Error = "Server was not returned";
                return output;
            }

            // The endpoint record's type id decides which endpoint class is created, configured
            // with the settings above. Null means the id matched none.
            var endpoint = HardCodedEndpoints.GetBaseEndpoint(endpointDto.EndpointTypeId, settings);
            if (endpoint == null)
            {
                output.Error = "There was an error retrieving the endpoint. The system cannot find the endpoint";
                return output;
            }

            // If the validity check fails, the method returns a StatusDto with Error set.
            if (endpoint.CheckEndpointValid())
            {
                HciLogger.GetAuditLogger().Debug("Provision: Administering server endpoint [" + endpoint.GetType().Name + "]");
                // Because status.Error and status.AdditionalReturnValues are read directly, the
                // endpoint must return a non-null status.
                var status = endpoint.AddConferencingPolicy(dto);

                // A null or empty Error from the endpoint is not copied, so output.Error keeps its
                // initial value. AdditionalReturnValues is copied in both cases.
                if (!string.IsNullOrEmpty(status.Error))
                {
                    output.Error = status.Error;
                }

                output.AdditionalReturnValues = status.AdditionalReturnValues;
            }
            else
            {
                output.Error = "The endpoint is not valid";
            }

            return output;
        }

        /// <summary>
        /// Uses the same sequence, checks and messages as AddConferencingPolicy, but calls the
        /// endpoint's update method.
        /// </summary>
        public StatusDto UpdateConferencingPolicy(ConferencingPolicyDto dto)
        {
            var output = new StatusDto();

            var server = new SkypeServerCommunication();
            var serverDetails = server.GetServerDetails((SkypeServerRole)GetEndpointRole(dto.ServerRoleId, true));

            var settings = SkypeServerSettingsPDto(serverDetails);
            var endpointDto = GetEndpoint(dto);

            if (endpointDto == null)
            {
                output.Error = "Server was not returned";
                return output;
            }

            var endpoint = HardCodedEndpoints.GetBaseEndpoint(endpointDto.EndpointTypeId, settings);
            if (endpoint == null)
            {
                output.Error = "There was an error retrieving the endpoint. The system cannot find the endpoint";
                return output;
            }

            if (endpoint.CheckEndpointValid())
            {
                HciLogger.GetAuditLogger().Debug("Provision: Administering server endpoint [" + endpoint.GetType().Name + "]");
                var status = endpoint.UpdateConferencingPolicy(dto);

                if (!string.IsNullOrEmpty(status.Error))
                {
                    output.Error = status.Error;
                }

                output.AdditionalReturnValues = status.AdditionalReturnValues;
            }
            else
            {
                output.Error = "The endpoint is not valid";
            }

            return output;
        }

        /// <summary>
        /// Here the endpoint record is fetched first, so the server lookup is skipped when no
        /// record exists. Each early exit and a failed validity check return the initial
        /// ConferencingPolicyListDto unchanged, without any error text.
        /// </summary>
        public ConferencingPolicyListDto ListConferencingPolicies(int serverRoleId)
        {
            var output = new ConferencingPolicyListDto();

            // Only ServerRoleId is set on this temporary dto, and every other field stays at its
            // default.
            var endpointDto = GetEndpoint(new ConferencingPolicyDto { ServerRoleId = serverRoleId });

            if (endpointDto == null)
            {
                return output;
            }

            var server = new SkypeServerCommunication();
            var serverDetails = server.GetServerDetails((SkypeServerRole)GetEndpointRole(serverRoleId, true));
            var settings = SkypeServerSettingsPDto(serverDetails);

            var endpoint = HardCodedEndpoints.GetBaseEndpoint(endpointDto.EndpointTypeId, settings);
            if (endpoint == null)
            {
                return output;
            }

            if (endpoint.CheckEndpointValid())
            {
                // A valid endpoint's list dto replaces output entirely.
                output = endpoint.ListConferencingPolicies();
            }

            return output;
        }

        /// <summary>
        /// The role id is wrapped in a temporary ConferencingPolicyDto for GetEndpoint. The policy
        /// name is passed only to the endpoint's remove call. Error messages and merging follow
        /// AddConferencingPolicy.
        /// </summary>
        public StatusDto RemoveConferencingPolicy(int serverRoleId, string policyName)
        {
            var output = new StatusDto();

            var server = new SkypeServerCommunication();
            var serverDetails = server.GetServerDetails((SkypeServerRole)GetEndpointRole(serverRoleId, true));

            var settings = SkypeServerSettingsPDto(serverDetails);
            var endpointDto = GetEndpoint(new ConferencingPolicyDto { ServerRoleId = serverRoleId });

            if (endpointDto == null)
            {
                output.Error = "Server was not returned";
                return output;
            }

            var endpoint = HardCodedEndpoints.GetBaseEndpoint(endpointDto.EndpointTypeId, settings);
            if (endpoint == null)
            {
                output.Error = "There was an error retrieving the endpoint. The system cannot find the endpoint";
                return output;
            }

            if (endpoint.CheckEndpointValid())
            {
                HciLogger.GetAuditLogger().Debug("Provision: Administering server endpoint [" + endpoint.GetType().Name + "]");
                var status = endpoint.RemoveConferencingPolicy(policyName);

                if (!string.IsNullOrEmpty(status.Error))
                {
                    output.Error = status.Error;
                }

                output.AdditionalReturnValues = status.AdditionalReturnValues;
            }
            else
            {
                output.Error = "The endpoint is not valid";
            }

            return output;
        }

        /// <summary>
        /// Builds the settings that HardCodedEndpoints needs to create an endpoint for this server
        /// role. The null guard covers RoleType and Version when ServerRoleType is null.
        /// </summary>
        public static SkypeServerSettingsPDto SkypeServerSettingsPDto(SkypeServerRole serverDetails)
        {
            // When ServerRoleType is null, the two guarded fields fall back differently.
            // SkypeServerVersion takes the default value of Version's type, while SkypeServerType
            // becomes string.Empty. All other fields are copied unchanged, except TopologyMode,
            // which is stored through ToString.
            var output = new SkypeServerSettingsPDto
            {
                Identity = serverDetails.Identity,
                SkypeServerVersion = serverDetails.ServerRoleType == null ? default : serverDetails.ServerRoleType.Version,
                SkypeServerType = serverDetails.ServerRoleType == null ? string.Empty : serverDetails.ServerRoleType.RoleType,
                TopologyMode = serverDetails.TopologyMode.ToString(),
                SipFqdn = serverDetails.SipFqdn,
                SqlsFqdn = serverDetails.SqlServerFqdn,
                SqlsInstanceName = serverDetails.SqlInstanceName,
                SharedRolesFqdn = serverDetails.SharedRolesFqdn,
                AdminTool = serverDetails.AdminTool,
                PowerShellUrl = serverDetails.PowerShellUrl,
                SharedSettings = serverDetails.SharedSettings,
                TopDir = serverDetails.TopDir,
                WebDir = serverDetails.WebDir,
                WebAppDir = serverDetails.WebAppDir,
                WebSvcDir = serverDetails.WebSvcDir,
                CsAdmin = serverDetails.CsAdmin,
                CsMgmt = serverDetails.CsMgmt,
                Runas_OAuth = serverDetails.Runas_OAuth,
                StorageService = serverDetails.StorageService,
                StorageServiceDbUrl = serverDetails.StorageServiceDbUrl,
                Runas_TopologyMonitoring = serverDetails.Runas_TopologyMonitoring,
                Runas_QoEAgent = serverDetails.Runas_QoEAgent,
                Runas_QoEAgent_BackEndServer = serverDetails.Runas_QoEAgent_BackEndServer,
                Runas_QoEAgent_ReportFetch = serverDetails.Runas_QoEAgent_ReportFetch,
                Runas_QoEAgent_Purge = serverDetails.Runas_QoEAgent_Purge,
                Runas_QoEAgent_RecordPurge = serverDetails.Runas_QoEAgent_RecordPurge,
                Runas_QoEAgent_UpdateBin = serverDetails.Runas_QoEAgent_UpdateBin,
                Runas_QoEAgent_ArchivingBin = serverDetails.Runas_QoEAgent_ArchivingBin,
                Runas_QoEAgent_BackEndServerBin = serverDetails.Runas_QoEAgent_BackEndServerBin,
                Runas_QoEAgent_ReportFetchBin = serverDetails.Runas_QoEAgent_ReportFetchBin,
                Runas_QoEAgent_QoERecordPurgeBin = serverDetails.Runas_QoEAgent_QoERecordPurgeBin,
                Runas_QoEAgent_QoEPurgeBin = serverDetails.Runas_QoEAgent_QoEPurgeBin,
                Runas_QoEAgent_TopologyMonitoringBin = serverDetails.Runas_QoEAgent_TopologyMonitoringBin,
                XdsServer = serverDetails.XdsServer,
                User = serverDetails.User,
                Password = serverDetails.Password,
                SipListenPort = serverDetails.SipListenPort,
                ImplicitProvisionStatus = serverDetails.ImplicitProvisionStatus,
                AutoRestoreServices = serverDetails.AutoRestoreServices,
                ExternalServices = serverDetails.ExternalServices
            };
            return output;
        }

        /// <summary>
        /// Feeds the list result through Outcome and then Items, with a selector that projects each
        /// policy to its Name. A null ConferencingPolicy collection becomes an empty list, so no
        /// names are produced rather than an exception.
        /// </summary>
        public ItemListDto<SkypeServerItemDto> ListSkypeConferencingPolicies(int serverRoleId, int apiUserId) =>
            SkypeServerCommunication.Items(SkypeServerCommunication.Outcome(ListConferencingPolicies(serverRoleId)), list => (list.ConferencingPolicy ?? new List<ConferencingPolicyDto>()).Select(p => p.Name));

        public int IsConferencingPolicyExist(string name, int apiUserId) => 0;

        public int IsConferencingPolicyExist(int serverId, string name, int apiUserId) => 0;

        /// <summary>
        /// The add, update and delete wrappers run the inner StatusDto through Outcome and then
        /// Check before returning it.
        /// </summary>
        public StatusDto AddSkypeConferencingPolicy(ConferencingPolicyDto dto, int apiUserId) => SkypeServerCommunication.Check(SkypeServerCommunication.Outcome(AddConferencingPolicy(dto)));

        public StatusDto UpdateSkypeConferencingPolicy(ConferencingPolicyDto dto, int apiUserId) => SkypeServerCommunication.Check(SkypeServerCommunication.Outcome(UpdateConferencingPolicy(dto)));

        public StatusDto DeleteSkypeConferencingPolicy(int serverRoleId, string policyName, int apiUserId) => SkypeServerCommunication.Check(SkypeServerCommunication.Outcome(RemoveConferencingPolicy(serverRoleId, policyName)));
    }
}
