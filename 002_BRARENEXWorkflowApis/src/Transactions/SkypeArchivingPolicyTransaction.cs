/*
 * Sends archiving-policy add, update, list and remove requests to a Skype server endpoint. Each
 * operation resolves the server role by id and copies its details into a settings dto through
 * SkypeServerSettingsPDto. It then looks up the endpoint record, builds the concrete endpoint from
 * its type id with HardCodedEndpoints, and calls the matching endpoint method only after
 * CheckEndpointValid passes. Failures on the write paths come back as a StatusDto with Error text,
 * while the list path falls back to an empty list dto. The expression-bodied methods at the end
 * wrap the four operations in SkypeServerCommunication helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Common.Logging;
using BRARENEX.Common.Provisioning.Dtos.Skype;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Models.Base.Enterprise;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;
using BRARENEX.Workflow.Apis.Services;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Apis.Utils;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The only field declared here is the optional endpoints transaction. Each operation creates
    /// its own SkypeServerCommunication and endpoint, so calls pass no data to each other through
    /// fields of this class.
    /// </summary>
    public class SkypeArchivingPolicyTransaction : TransactionBase, ISkypeArchivingPolicyTransaction
    {
        private IEndpointsTransaction _endpoints;

        public IEndpointsTransaction Endpoints
        {
            // When nothing has been set, each read builds a new EndpointsTransaction and does not
            // store it, so two reads return different instances. Once a value is assigned, every
            // later read returns that value.
            get { return _endpoints ?? new EndpointsTransaction(); }
            set { _endpoints = value; }
        }

        public SkypeArchivingPolicyTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>
        /// The checks run in a fixed order. A missing endpoint record gives "Server was not
        /// returned". An endpoint type with no known class gives the retrieval error. A failed
        /// validity check gives "The endpoint is not valid". Otherwise the endpoint's own status is
        /// merged into output.
        /// </summary>
        public StatusDto AddArchivingPolicy(ArchivingPolicyDto dto)
        {
            var output = new StatusDto();

            var server = new SkypeServerCommunication();
            // The server role is fetched before the endpoint record is checked, so this lookup
            // runs even when GetEndpoint later returns null. The explicit cast throws
            // InvalidCastException if GetEndpointRole yields an object that is not a
            // SkypeServerRole.
            var serverDetails = server.GetServerDetails((SkypeServerRole)GetEndpointRole(dto.ServerRoleId, true));

            // SkypeServerSettingsPDto dereferences serverDetails at once, so a null server role
            // ends in a NullReferenceException rather than an Error string.
            var settings = SkypeServerSettingsPDto(serverDetails);
            var endpointDto = GetEndpoint(dto);

            if (endpointDto == null)
            {
                output.Error = "Server was not returned";
                return output;
            }

            // The endpoint type id selects the concrete endpoint class, and the settings built
            // above configure it. A null result means no class matches that id.
            var endpoint = HardCodedEndpoints.GetBaseEndpoint(endpointDto.EndpointTypeId, settings);
            if (endpoint == null)
            {
                output.Error = "There was an error retrieving the endpoint. The system cannot find the endpoint";
                return output;
            }

            // When the endpoint fails the check, the method returns a StatusDto with Error set.
            if (endpoint.CheckEndpointValid())
            {
                HciLogger.GetAuditLogger().Debug("Provision: Administering server endpoint [" + endpoint.GetType().Name + "]");
                // The returned status has its fields read directly below, so it has to be
                // non-null.
                var status = endpoint.AddArchivingPolicy(dto);

                // Only a non-empty Error is copied, so an empty or null Error from the endpoint
                // leaves output.Error as the fresh StatusDto set it. AdditionalReturnValues is
                // copied whether or not an error came back.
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
        /// Follows the same steps and returns the same error texts as AddArchivingPolicy. The only
        /// difference is that the endpoint's update call is made.
        /// </summary>
        public StatusDto UpdateArchivingPolicy(ArchivingPolicyDto dto)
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
                var status = endpoint.UpdateArchivingPolicy(dto);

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
        /// Unlike the write operations, this method looks up the endpoint record before the server
        /// role, so no server lookup happens when the record is missing. A missing record, an
        /// unknown endpoint type and a failed validity check all return the ArchivingPolicyListDto
        /// created at the start, with nothing set.
        /// </summary>
        public ArchivingPolicyListDto ListArchivingPolicies(int serverRoleId)
        {
            var output = new ArchivingPolicyListDto();

            // A throwaway dto carries the role id into GetEndpoint, and all its other fields keep
            // their defaults.
            var endpointDto = GetEndpoint(new ArchivingPolicyDto{ServerRoleId = serverRoleId});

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
                // On success the endpoint's list dto replaces output entirely, so none of the
                // initial instance is kept.
                output = endpoint.ListArchivingPolicies();
            }

            return output;
        }

        /// <summary>
        /// Takes the role id and the policy name separately. The id is wrapped in a throwaway dto
        /// for GetEndpoint, and the name goes only to the endpoint's remove call. Error texts and
        /// status merging match AddArchivingPolicy.
        /// </summary>
        public StatusDto RemoveArchivingPolicy(int serverRoleId, string policyName)
        {
            var output = new StatusDto();

            var server = new SkypeServerCommunication();
            var serverDetails = server.GetServerDetails((SkypeServerRole)GetEndpointRole(serverRoleId, true));

            var settings = SkypeServerSettingsPDto(serverDetails);
            var endpointDto = GetEndpoint(new ArchivingPolicyDto { ServerRoleId = serverRoleId });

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
                var status = endpoint.RemoveArchivingPolicy(policyName);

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
        /// Copies the server role fields into the settings dto that HardCodedEndpoints uses to
        /// build an endpoint. ServerRoleType is checked for null when reading Version and RoleType.
        /// </summary>
        public static SkypeServerSettingsPDto SkypeServerSettingsPDto(SkypeServerRole serverDetails)
        {
            // Both guarded fields fall back to string.Empty. Every other field is copied
            // unchanged, including User and Password, except TopologyMode, which is stored as its
            // ToString form.
            var output = new SkypeServerSettingsPDto
            {
                Identity = serverDetails.Identity,
                SkypeServerVersion = serverDetails.ServerRoleType == null ? string.Empty : serverDetails.ServerRoleType.Version,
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
        /// The list result goes through Outcome and then Items, with a selector that maps each
        /// policy to its Name. A null ArchivingPolicy collection is replaced by an empty list, so
        /// the projection yields no names instead of throwing.
        /// </summary>
        public ItemListDto<SkypeServerItemDto> ListSkypeArchivingPolicies(int serverRoleId, int apiUserId) =>
            SkypeServerCommunication.Items(SkypeServerCommunication.Outcome(ListArchivingPolicies(serverRoleId)), list => (list.ArchivingPolicy ?? new List<ArchivingPolicyDto>()).Select(p => p.Name));

        public int IsArchivingPolicyExist(string name, int apiUserId) => 0;

        public int IsArchivingPolicyExist(int serverId, string name, int apiUserId) => 0;

        /// <summary>
        /// Each write wrapper passes the inner StatusDto through Outcome and then Check. Add,
        /// update and delete all follow this pattern.
        /// </summary>
        public StatusDto AddSkypeArchivingPolicy(ArchivingPolicyDto dto, int apiUserId) => SkypeServerCommunication.Check(SkypeServerCommunication.Outcome(AddArchivingPolicy(dto)));

        public StatusDto UpdateSkypeArchivingPolicy(ArchivingPolicyDto dto, int apiUserId) => SkypeServerCommunication.Check(SkypeServerCommunication.Outcome(UpdateArchivingPolicy(dto)));

        public StatusDto DeleteSkypeArchivingPolicy(int serverRoleId, string policyName, int apiUserId) => SkypeServerCommunication.Check(SkypeServerCommunication.Outcome(RemoveArchivingPolicy(serverRoleId, policyName)));
    }
}
