/*
 * Keeps the Skype PIN policies of a server role in step between the Skype server and the panel's
 * SkypePinPolicy table. Add, update and remove branch on IsRemote. When it is false, the server is
 * called through EndpointsProvider using settings built from the role's stored server settings,
 * and local rows change only after a successful call. When it is true, only the remote unit of
 * work is written and success is returned. Listing merges the server's list into local rows by
 * name and then reads the local rows back. The wrappers at the end route the core methods through
 * SkypeServerCommunication.
 */
using AutoMapper;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Logging;
using BRARENEX.Common.Provisioning.Dtos.Skype;
using BRARENEX.DAL.Core;
using BRARENEX.Provisioning.Endpoints.Endpoints;
using BRARENEX.Workflow.Apis.Entities;
using BRARENEX.Workflow.Apis.Models;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;
using BRARENEX.Workflow.Apis.Models.SkypeServerSettings;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Workflow.Apis.Constants;
using NLog.Config;
using BRARENEX.Workflow.Apis.Models.Base.Enterprise;

namespace BRARENEX.Workflow.Apis.Transactions
{
    public partial class SkypePinPolicyTransaction : TransactionBase, ISkypePinPolicyTransaction
    {
        private IEndpointsTransaction _endpoints;

        public IEndpointsTransaction Endpoints
        {
            get { return _endpoints; }
            set { _endpoints = value; }
        }

        /// <summary>
        /// Hands the logger and transaction name to TransactionBase. The Endpoints backing field
        /// keeps its default of null until it is assigned.
        /// </summary>
        public SkypePinPolicyTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>
        /// Creates a PIN policy. Outside remote mode it returns the server's mapped status. In
        /// remote mode it writes only the remote store and returns success.
        /// </summary>
        public StatusDto AddPinPolicy(PinPolicyDto dto)
        {
            if (!IsRemote())
            {
                // dto.ServerID is both the Skype role id used to load connection settings and the
                // ServerId stored on the new row.
                var serverSettings = SettingsTransactionObj.GetServerSettings(ServerRoleEnum.Skype, dto.ServerID);
                var serverDetails = new SkypeServerRole(serverSettings.ServerSettings);
                // The server call comes before any local write, so a rejected policy leaves the
                // table unchanged.
                var result = EndpointsProvider.AddPinPolicy(PolicyTransaction.SkypeServerSettingsPDto(serverDetails), dto.MapTo<PinPolicyPDto>());
                if (result.IsSucceed)
                {
                    UsingUnitOfWork(unitOfWork =>
                    {
                        // A new default first clears IsDefault on every stored PIN policy of the
                        // same server, so the inserted row becomes that server's default.
                        if (dto.IsDefault)
                        {
                            var policies = unitOfWork.Repository<SkypePinPolicy>()
                                .GetAll(p => p.ServerId == dto.ServerID);
                            foreach (var policy in policies)
                            {
                                policy.IsDefault = false;
                                unitOfWork.Repository<SkypePinPolicy>().Update(policy);
                            }
                        }

                        // The row is built field by field from the DTO. Id is not assigned here.
                        SkypePinPolicy temp = new SkypePinPolicy();
                        temp.IsDefault = dto.IsDefault;
                        temp.ServerId = dto.ServerID;

                        temp.Name = dto.Name;
                        // AdminDescription and AllocationCostDollor are stored exactly as given;
                        // nothing here checks or converts them.
                        temp.AdminDescription = dto.AdminDescription;
                        temp.AllocationCostDollor = dto.AllocationCostDollor;

                        temp.IsEnterpriseVoiceEnabled = dto.IsEnterpriseVoiceEnabled;

                        temp.IsConferenceRecordingAllowed = dto.IsConferenceRecordingAllowed;
                        temp.IsOnlineVoicemailAllowed = dto.IsOnlineVoicemailAllowed;
                        temp.IsPstnTransferAllowed = dto.IsPstnTransferAllowed;

                        temp.IsVideoChatAllowed = dto.IsVideoChatAllowed;
                        temp.IsVoicemailForwardingAllowed = dto.IsVoicemailForwardingAllowed;
                        temp.IsVoicemailingAllowed = dto.IsVoicemailingAllowed;
                        temp.IsVoiceRoutingAllowed = dto.IsVoiceRoutingAllowed;

                        temp.IsFederationAllowed = dto.IsFederationAllowed;
                        temp.IsGuestUserAllowed = dto.IsGuestUserAllowed;
                        temp.IsIntegratedPhonebookAllowed = dto.IsIntegratedPhonebookAllowed;
                        temp.IsIPAudioConferencingAllowed = dto.IsIPAudioConferencingAllowed;

                        temp.IsIPAudioConferencingAllowed = dto.IsIPAudioConferencingAllowed;
                        temp.IsIPVideoConferencingAllowed = dto.IsIPVideoConferencingAllowed;

                        temp.IsIPVideoConferencingAllowed = dto.IsIPVideoConferencingAllowed;
                        temp.IsIPVideoPreferred = dto.IsIPVideoPreferred;

                        temp.IsIPVideoTelephonyAllowed = dto.IsIPVideoTelephonyAllowed;
                        temp.IsLocationRestrictionEnabled = dto.IsLocationRestrictionEnabled;
                        temp.IsHostedVoiceMailEnabled = dto.IsHostedVoiceMailEnabled;
                        temp.IsMaliciousCallTracingEnabled = dto.IsMaliciousCallTracingEnabled;

                        // The insert and any default resets are committed by the one SaveChanges
                        // call.
                        unitOfWork.Repository<SkypePinPolicy>().Insert(temp);
                        unitOfWork.SaveChanges();
                    });
                }

                // The mapped server status is returned on both outcomes, so a refusal reaches the
                // caller with the server's own result.
                return result.MapTo<StatusDto>();
            }

            // Remote mode performs the same reset and insert on the remote unit of work, without a
            // server call from this method.
            UsingRemoteUnitOfWork(unitOfWork =>
            {
                if (dto.IsDefault)
                {
                    var policies = unitOfWork.Repository<SkypePinPolicy>()
                        .GetAll(p => p.ServerId == dto.ServerID);
                    foreach (var policy in policies)
                    {
                        policy.IsDefault = false;
                        unitOfWork.Repository<SkypePinPolicy>().Update(policy);
                    }
                }

                SkypePinPolicy temp = new SkypePinPolicy();
                temp.IsDefault = dto.IsDefault;
                temp.ServerId = dto.ServerID;

                temp.Name = dto.Name;
                temp.AdminDescription = dto.AdminDescription;
                temp.AllocationCostDollor = dto.AllocationCostDollor;

                temp.IsEnterpriseVoiceEnabled = dto.IsEnterpriseVoiceEnabled;

                temp.IsConferenceRecordingAllowed = dto.IsConferenceRecordingAllowed;
                temp.IsOnlineVoicemailAllowed = dto.IsOnlineVoicemailAllowed;
                temp.IsPstnTransferAllowed = dto.IsPstnTransferAllowed;

                temp.IsVideoChatAllowed = dto.IsVideoChatAllowed;
                temp.IsVoicemailForwardingAllowed = dto.IsVoicemailForwardingAllowed;
                temp.IsVoicemailingAllowed = dto.IsVoicemailingAllowed;
                temp.IsVoiceRoutingAllowed = dto.IsVoiceRoutingAllowed;

                temp.IsFederationAllowed = dto.IsFederationAllowed;
                temp.IsGuestUserAllowed = dto.IsGuestUserAllowed;
                temp.IsIntegratedPhonebookAllowed = dto.IsIntegratedPhonebookAllowed;
                temp.IsIPAudioConferencingAllowed = dto.IsIPAudioConferencingAllowed;

                temp.IsIPAudioConferencingAllowed = dto.IsIPAudioConferencingAllowed;
                temp.IsIPVideoConferencingAllowed = dto.IsIPVideoConferencingAllowed;

                temp.IsIPVideoConferencingAllowed = dto.IsIPVideoConferencingAllowed;
                temp.IsIPVideoPreferred = dto.IsIPVideoPreferred;

                temp.IsIPVideoTelephonyAllowed = dto.IsIPVideoTelephonyAllowed;
                temp.IsLocationRestrictionEnabled = dto.IsLocationRestrictionEnabled;
                temp.IsHostedVoiceMailEnabled = dto.IsHostedVoiceMailEnabled;
                temp.IsMaliciousCallTracingEnabled = dto.IsMaliciousCallTracingEnabled;

                unitOfWork.Repository<SkypePinPolicy>().Insert(temp);
                unitOfWork.SaveChanges();
            });

            // Remote mode reports success once the remote unit of work returns.
            return new StatusDto
            {
                IsSucceed = true
            };
        }

        /// <summary>
        /// Updates a PIN policy found by Id and ServerID. The order is server first, then the local
        /// row, and only after the server succeeds.
        /// </summary>
        public StatusDto UpdatePinPolicy(PinPolicyDto dto)
        {
            if (!IsRemote())
            {
                var serverSettings = SettingsTransactionObj.GetServerSettings(ServerRoleEnum.Skype, dto.ServerID);
                var serverDetails = new SkypeServerRole(serverSettings.ServerSettings);

                // The whole DTO is mapped to PinPolicyPDto for the server. The local update below
                // depends on IsSucceed.
                var result = EndpointsProvider.UpdatePinPolicy(PolicyTransaction.SkypeServerSettingsPDto(serverDetails), dto.MapTo<PinPolicyPDto>());
                if (result.IsSucceed)
                {
                    UsingUnitOfWork(unitOfWork =>
                    {
                        // The reset loop covers every PIN policy of the server, including the one
                        // being edited. That row's IsDefault is written from the DTO after the
                        // loop.
                        if (dto.IsDefault)
                        {
                            var policies = unitOfWork.Repository<SkypePinPolicy>()
                                .GetAll(p => p.ServerId == dto.ServerID);
                            foreach (var policy in policies)
                            {
                                policy.IsDefault = false;
                                unitOfWork.Repository<SkypePinPolicy>().Update(policy);
                            }
                        }

                        // Matching on both Id and ServerID keeps an Id from another server's
                        // policy from being picked up.
                        SkypePinPolicy temp = unitOfWork.Repository<SkypePinPolicy>().GetSingle(
                            p =>
                                p.Id == dto.Id && (p.ServerId == dto.ServerID));

                        // ServerId is left as stored, so the policy stays on its server. Name,
                        // description and cost are replaced.
                        temp.IsDefault = dto.IsDefault;
                        temp.Name = dto.Name;
                        temp.AdminDescription = dto.AdminDescription;
                        temp.AllocationCostDollor = dto.AllocationCostDollor;

                        temp.IsEnterpriseVoiceEnabled = dto.IsEnterpriseVoiceEnabled;

                        temp.IsConferenceRecordingAllowed = dto.IsConferenceRecordingAllowed;
                        temp.IsOnlineVoicemailAllowed = dto.IsOnlineVoicemailAllowed;
                        temp.IsPstnTransferAllowed = dto.IsPstnTransferAllowed;

                        temp.IsVideoChatAllowed = dto.IsVideoChatAllowed;
                        temp.IsVoicemailForwardingAllowed = dto.IsVoicemailForwardingAllowed;
                        temp.IsVoicemailingAllowed = dto.IsVoicemailingAllowed;
                        temp.IsVoiceRoutingAllowed = dto.IsVoiceRoutingAllowed;

                        temp.IsFederationAllowed = dto.IsFederationAllowed;
                        temp.IsGuestUserAllowed = dto.IsGuestUserAllowed;
                        temp.IsIntegratedPhonebookAllowed = dto.IsIntegratedPhonebookAllowed;
                        temp.IsIPAudioConferencingAllowed = dto.IsIPAudioConferencingAllowed;

                        temp.IsIPAudioConferencingAllowed = dto.IsIPAudioConferencingAllowed;
                        temp.IsIPVideoConferencingAllowed = dto.IsIPVideoConferencingAllowed;

                        temp.IsIPVideoConferencingAllowed = dto.IsIPVideoConferencingAllowed;
                        temp.IsIPVideoPreferred = dto.IsIPVideoPreferred;

                        temp.IsIPVideoTelephonyAllowed = dto.IsIPVideoTelephonyAllowed;
                        temp.IsLocationRestrictionEnabled = dto.IsLocationRestrictionEnabled;
                        temp.IsHostedVoiceMailEnabled = dto.IsHostedVoiceMailEnabled;
                        temp.IsMaliciousCallTracingEnabled = dto.IsMaliciousCallTracingEnabled;

                        // The edited row and any reset rows are saved together.
                        unitOfWork.Repository<SkypePinPolicy>().Update(temp);
                        unitOfWork.SaveChanges();
                    });
                }

                return result.MapTo<StatusDto>();
            }

            // Remote mode repeats the reset, the lookup and the field copy on the remote unit of
            // work, then reports success.
            UsingRemoteUnitOfWork(unitOfWork =>
            {
                if (dto.IsDefault)
                {
                    var policies = unitOfWork.Repository<SkypePinPolicy>()
                        .GetAll(p => p.ServerId == dto.ServerID);
                    foreach (var policy in policies)
                    {
                        policy.IsDefault = false;
                        unitOfWork.Repository<SkypePinPolicy>().Update(policy);
                    }
                }

                SkypePinPolicy temp = unitOfWork.Repository<SkypePinPolicy>().GetSingle(
                    p =>
                        p.Id == dto.Id && (p.ServerId == dto.ServerID));

                temp.IsDefault = dto.IsDefault;
                temp.Name = dto.Name;
                temp.AdminDescription = dto.AdminDescription;
                temp.AllocationCostDollor = dto.AllocationCostDollor;

                temp.IsEnterpriseVoiceEnabled = dto.IsEnterpriseVoiceEnabled;

                temp.IsConferenceRecordingAllowed = dto.IsConferenceRecordingAllowed;
                temp.IsOnlineVoicemailAllowed = dto.IsOnlineVoicemailAllowed;
                temp.IsPstnTransferAllowed = dto.IsPstnTransferAllowed;

                temp.IsVideoChatAllowed = dto.IsVideoChatAllowed;
                temp.IsVoicemailForwardingAllowed = dto.IsVoicemailForwardingAllowed;
                temp.IsVoicemailingAllowed = dto.IsVoicemailingAllowed;
                temp.IsVoiceRoutingAllowed = dto.IsVoiceRoutingAllowed;

                temp.IsFederationAllowed = dto.IsFederationAllowed;
                temp.IsGuestUserAllowed = dto.IsGuestUserAllowed;
                temp.IsIntegratedPhonebookAllowed = dto.IsIntegratedPhonebookAllowed;
                temp.IsIPAudioConferencingAllowed = dto.IsIPAudioConferencingAllowed;

                temp.IsIPAudioConferencingAllowed = dto.IsIPAudioConferencingAllowed;
                temp.IsIPVideoConferencingAllowed = dto.IsIPVideoConferencingAllowed;

                temp.IsIPVideoConferencingAllowed = dto.IsIPVideoConferencingAllowed;
                temp.IsIPVideoPreferred = dto.IsIPVideoPreferred;

                temp.IsIPVideoTelephonyAllowed = dto.IsIPVideoTelephonyAllowed;
                temp.IsLocationRestrictionEnabled = dto.IsLocationRestrictionEnabled;
                temp.IsHostedVoiceMailEnabled = dto.IsHostedVoiceMailEnabled;
                temp.IsMaliciousCallTracingEnabled = dto.IsMaliciousCallTracingEnabled;

                unitOfWork.Repository<SkypePinPolicy>().Update(temp);
                unitOfWork.SaveChanges();
            });

            return new StatusDto
            {
                IsSucceed = true
            };
        }

        /// <summary>
        /// Returns the stored PIN policies of a role. Outside remote mode, the server's list is
        /// merged into local rows first. The items always come from the local table.
        /// </summary>
        public PinPolicyListDto ListPinPolicies(int serverRoleId)
        {
            if (!IsRemote())
            {
                var serverSettings = SettingsTransactionObj.GetServerSettings(ServerRoleEnum.Skype, serverRoleId);
                var serverDetails = new SkypeServerRole(serverSettings.ServerSettings);
                var result = EndpointsProvider.ListPinPolicies(PolicyTransaction.SkypeServerSettingsPDto(serverDetails));
                // A failed listing or an empty list skips the merge, so existing local rows
                // survive an empty answer.
                if (result.IsSucceed && result.PinPolicies.Count > 0)
                {
                    SaveListPinPolicies(result.PinPolicies, serverRoleId);
                }
            }

            // Starts with an empty list, so a role with no rows yields an empty list rather than
            // null.
            var listDto = new PinPolicyListDto
            {
                PinPolicyItems = new List<PinPolicyDto>()
            };
            UsingUnitOfWork(unitOfWork =>
            {
                var policies = unitOfWork.Repository<SkypePinPolicy>()
                    .GetAll(p => p.ServerId == serverRoleId).ToList();
                foreach (var policy in policies)
                {
                    // Each row is copied back into a PinPolicyDto, including Id, which
                    // UpdatePinPolicy needs to find the row again.
                    listDto.PinPolicyItems.Add(new PinPolicyDto
                    {
                        Id = policy.Id,
                        ServerID = policy.ServerId,
                        IsDefault = policy.IsDefault,

                        Name = policy.Name,
                        AdminDescription = policy.AdminDescription,
                        AllocationCostDollor = policy.AllocationCostDollor,

                        IsEnterpriseVoiceEnabled = policy.IsEnterpriseVoiceEnabled,

                        IsConferenceRecordingAllowed = policy.IsConferenceRecordingAllowed,
                        IsOnlineVoicemailAllowed = policy.IsOnlineVoicemailAllowed,
                        IsPstnTransferAllowed = policy.IsPstnTransferAllowed,

                        IsVideoChatAllowed = policy.IsVideoChatAllowed,
                        IsVoicemailForwardingAllowed = policy.IsVoicemailForwardingAllowed,
                        IsVoicemailingAllowed = policy.IsVoicemailingAllowed,
                        IsVoiceRoutingAllowed = policy.IsVoiceRoutingAllowed,

                        IsFederationAllowed = policy.IsFederationAllowed,
                        IsGuestUserAllowed = policy.IsGuestUserAllowed,
                        IsIntegratedPhonebookAllowed = policy.IsIntegratedPhonebookAllowed,

                        IsIPAudioConferencingAllowed = policy.IsIPAudioConferencingAllowed,
                        IsIPVideoConferencingAllowed = policy.IsIPVideoConferencingAllowed,
                        IsIPVideoPreferred = policy.IsIPVideoPreferred,
                        IsIPVideoTelephonyAllowed = policy.IsIPVideoTelephonyAllowed,

                        IsLocationRestrictionEnabled = policy.IsLocationRestrictionEnabled,
                        IsHostedVoiceMailEnabled = policy.IsHostedVoiceMailEnabled,
                        IsMaliciousCallTracingEnabled = policy.IsMaliciousCallTracingEnabled
                    });
                }

                // The common Skype settings for the role are attached alongside the items.
                listDto.Settings = GetCommonDto(ServerRoleEnum.Skype, serverRoleId);
            });

            return listDto;
        }

        /// <summary>
        /// Removes a PIN policy by role and name. The name is the key shared by the server call and
        /// the local lookup.
        /// </summary>
        public StatusDto RemovePinPolicy(int serverRoleId, string policyName)
        {
            if (!IsRemote())
            {
                var serverSettings = SettingsTransactionObj.GetServerSettings(ServerRoleEnum.Skype, serverRoleId);
                var serverDetails = new SkypeServerRole(serverSettings.ServerSettings);

                // The server removal runs first. The local row is deleted only when it succeeds.
                var result = EndpointsProvider.RemovePinPolicy(PolicyTransaction.SkypeServerSettingsPDto(serverDetails), policyName);
                if (result.IsSucceed)
                {
                    UsingUnitOfWork(unitOfWork =>
                    {
                        var policy = unitOfWork.Repository<SkypePinPolicy>().GetSingle(
                            p =>
                                p.ServerId == serverRoleId && p.Name == policyName);
                        unitOfWork.Repository<SkypePinPolicy>().Delete(policy);
                        unitOfWork.SaveChanges();
                    });
                }

                // The mapped server status is returned whether or not the local delete ran.
                return result.MapTo<StatusDto>();
            }

            // Remote mode deletes the row matching role and name in the remote store, then reports
            // success.
            UsingRemoteUnitOfWork(unitOfWork =>
            {
                var policy = unitOfWork.Repository<SkypePinPolicy>().GetSingle(
                    p =>
                        p.ServerId == serverRoleId && p.Name == policyName);
                unitOfWork.Repository<SkypePinPolicy>().Delete(policy);
                unitOfWork.SaveChanges();
            });

            return new StatusDto
            {
                IsSucceed = true
            };
        }

        /// <summary>
        /// Builds server connection settings from a SkypeServerRole. Only SkypeFqdn is set, and it
        /// is copied from FrontEndFQDN.
        /// </summary>
        public static SkypeServerSettingsPDto SkypeServerSettingsPDto(SkypeServerRole serverDetails)
        {
            var settings = new SkypeServerSettingsPDto();
            settings.SkypeFqdn = serverDetails.FrontEndFQDN;

            return settings;
        }

        /// <summary>The policies the server listed become the panel's copies of the role's policies.</summary>
        private void SaveListPinPolicies(List<PinPolicyPDto> policies, int serverRoleId)
        {
            // Merges by name. Stored rows missing from the server list are deleted, and listed
            // names without a row are inserted. For example, stored P1 and P2 with a server list
            // of P2 and P3 deletes P1, adds P3 with only ServerId and Name, and keeps P2's
            // settings as stored.
            UsingUnitOfWork(unitOfWork =>
            {
                // A stored row is stale when no listed policy shares its name.
                foreach (var stale in unitOfWork.Repository<SkypePinPolicy>().GetAll(p => p.ServerId == serverRoleId).Where(p => policies.All(x => x.Name != p.Name)))
                {
                    unitOfWork.Repository<SkypePinPolicy>().Delete(stale);
                }
                // A listed name is new when no row for this role has that name.
                foreach (var policy in policies.Where(x => unitOfWork.Repository<SkypePinPolicy>().GetSingle(p => p.ServerId == serverRoleId && p.Name == x.Name) == null))
                {
                    // Inserted rows hold only the role and name. Their other fields keep the
                    // entity's initial values until an update fills them.
                    unitOfWork.Repository<SkypePinPolicy>().Insert(new SkypePinPolicy { ServerId = serverRoleId, Name = policy.Name });
                }
                // Deletes and inserts are saved in one call.
                unitOfWork.SaveChanges();
            });
        }

        /// <summary>
        /// Lists PIN policy names. ListPinPolicies runs inside Shell, and Items is given a
        /// projection from each policy to its Name.
        /// </summary>
        public ItemListDto<SkypeServerItemDto> ListSkypePinPolicies(int serverRoleId, int apiUserId) =>
            SkypeServerCommunication.Items(SkypeServerCommunication.Shell(() => ListPinPolicies(serverRoleId)), list => list.PinPolicyItems.Select(p => p.Name));

        public int IsPinPolicyExist(string name, int apiUserId) => 0;

        public int IsPinPolicyExist(int serverId, string name, int apiUserId) => 0;

        /// <summary>
        /// Each of the add, update and delete wrappers runs its core method inside Shell and passes
        /// the resulting StatusDto to Check, whose result it returns.
        /// </summary>
        public StatusDto AddSkypePinPolicy(PinPolicyDto dto, int apiUserId) => SkypeServerCommunication.Check(SkypeServerCommunication.Shell(() => AddPinPolicy(dto)));

        public StatusDto UpdateSkypePinPolicy(PinPolicyDto dto, int apiUserId) => SkypeServerCommunication.Check(SkypeServerCommunication.Shell(() => UpdatePinPolicy(dto)));

        public StatusDto DeleteSkypePinPolicy(int serverRoleId, string policyName, int apiUserId) => SkypeServerCommunication.Check(SkypeServerCommunication.Shell(() => RemovePinPolicy(serverRoleId, policyName)));
    }
}
