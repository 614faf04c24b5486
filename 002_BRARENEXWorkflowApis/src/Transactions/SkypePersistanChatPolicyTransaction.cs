/*
 * Keeps the persistent chat policies of a Skype server role in step between the Skype server and
 * the panel's SkypePersistentChatPolicy table. Add, update and remove each branch on IsRemote.
 * When it is false, the server is called through EndpointsProvider with connection settings built
 * from the role's stored server settings, and local rows change only after a successful call. When
 * it is true, only the remote unit of work is written and success is returned. Listing first
 * merges the server's policy list into local rows by name, then reads the local rows back. The
 * wrappers at the end run the core methods through SkypeServerCommunication.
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
    public partial class SkypePersistanChatPolicyTransaction : TransactionBase, ISkypePersistanChatPolicyTransaction
    {
        private IEndpointsTransaction _endpoints;

        public IEndpointsTransaction Endpoints
        {
            get { return _endpoints; }
            set { _endpoints = value; }
        }

        /// <summary>
        /// Passes the logger and transaction name to TransactionBase and sets nothing else, so the
        /// Endpoints backing field keeps its default of null until it is assigned.
        /// </summary>
        public SkypePersistanChatPolicyTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>
        /// Creates a policy. Outside remote mode the result mirrors the server call's outcome. In
        /// remote mode no server call is made here, and the result is success once the remote write
        /// returns.
        /// </summary>
        public StatusDto AddPersistentChatPolicy(PersistentChatPolicyDto dto)
        {
            // The order is server first, then database, so a policy the server rejects never gets
            // a local row.
            if (!IsRemote())
            {
                // The DTO's ServerID does two jobs: it is the Skype role id used to load
                // connection settings, and it becomes the ServerId of the saved row.
                var serverSettings = SettingsTransactionObj.GetServerSettings(ServerRoleEnum.Skype, dto.ServerID);
                var serverDetails = new SkypeServerRole(serverSettings.ServerSettings);
                // The endpoint receives the whole DTO mapped to PersistentChatPolicyPDto, together
                // with settings derived from the stored server role.
                var result = EndpointsProvider.AddPersistentChatPolicy(PolicyTransaction.SkypeServerSettingsPDto(serverDetails), dto.MapTo<PersistentChatPolicyPDto>());
                if (result.IsSucceed)
                {
                    UsingUnitOfWork(unitOfWork =>
                    {
                        // Before a new default is inserted, IsDefault is cleared on every stored
                        // policy of the same server. The row inserted below is then the one left
                        // marked default for that server.
                        if (dto.IsDefault)
                        {
                            // The filter is on ServerId alone, so policies of other servers keep
                            // their own default flag.
                            var policies = unitOfWork.Repository<SkypePersistentChatPolicy>()
                                .GetAll(p => p.ServerId == dto.ServerID);
                            foreach (var policy in policies)
                            {
                                policy.IsDefault = false;
                                unitOfWork.Repository<SkypePersistentChatPolicy>().Update(policy);
                            }
                        }

                        // The new row is filled field by field from the DTO. Id is not set here.
                        SkypePersistentChatPolicy temp = new SkypePersistentChatPolicy();
                        temp.IsDefault = dto.IsDefault;
                        temp.ServerId = dto.ServerID;

                        temp.Name = dto.Name;
                        temp.IMFileTransferType = dto.IMFileTransferType;
                        temp.IMP2PFileTransferEnabled = dto.IMP2PFileTransferEnabled;
                        temp.IMP2PFileTransferSizeKB = dto.IMP2PFileTransferSizeKB;
                        temp.IMConferenceFileTransferEnabled = dto.IMConferenceFileTransferEnabled;
                        temp.IMConferenceFileTransferSizeKB = dto.IMConferenceFileTransferSizeKB;

                        temp.IsChatPermanentSessionEnabled = dto.IsChatPermanentSessionEnabled;
                        temp.IsChatPrivateChatRoomAllowed = dto.IsChatPrivateChatRoomAllowed;
                        temp.IsChatPublicChatRoomAllowed = dto.IsChatPublicChatRoomAllowed;
                        temp.IsChatUserDefinedChatRoomAllowed = dto.IsChatUserDefinedChatRoomAllowed;
                        temp.IsChatVideoChatEnabled = dto.IsChatVideoChatEnabled;
                        temp.IsChatFileTransferEnabled = dto.IsChatFileTransferEnabled;
                        temp.IsChatAnonymousUserAllowed = dto.IsChatAnonymousUserAllowed;
                        temp.IsChatTabbedConversationsEnabled = dto.IsChatTabbedConversationsEnabled;
                        temp.IsChatRoutingEnabled = dto.IsChatRoutingEnabled;

                        temp.IsIMExplicitEnabled = dto.IsIMExplicitEnabled;
                        temp.IsIMGraphicalEmoticonEnabled = dto.IsIMGraphicalEmoticonEnabled;
                        temp.IsIMHyperLinkEnabled = dto.IsIMHyperLinkEnabled;
                        temp.IsIMMultimediaConferenceEnabled = dto.IsIMMultimediaConferenceEnabled;
                        temp.IsIMStickyMessageEnabled = dto.IsIMStickyMessageEnabled;
                        temp.IsIMUserDisplayPictureEnabled = dto.IsIMUserDisplayPictureEnabled;
                        temp.IsIMUserTextColorEnabled = dto.IsIMUserTextColorEnabled;

                        temp.IsMaxChatSessions2Way = dto.IsMaxChatSessions2Way;
                        temp.IsMaxChatSessionsMultiParty = dto.IsMaxChatSessionsMultiParty;
                        temp.IsMaxChatTextSize = dto.IsMaxChatTextSize;

                        temp.IsPersistentChatAllowed = dto.IsPersistentChatAllowed;
                        temp.IsPersistentChatEnabled = dto.IsPersistentChatEnabled;
                        temp.IsPersistentChatManagingPrimitivesAllowed = dto.IsPersistentChatManagingPrimitivesAllowed;
                        temp.IsPersistentChatStateful = dto.IsPersistentChatStateful;
                        temp.IsIMMultimediaConferenceEnabled = dto.IsIMMultimediaConferenceEnabled;
                        temp.IsIMStickyMessageEnabled = dto.IsIMStickyMessageEnabled;
                        temp.IsIMUserDisplayPictureEnabled = dto.IsIMUserDisplayPictureEnabled;
                        temp.IsIMUserTextColorEnabled = dto.IsIMUserTextColorEnabled;

                        temp.IsMaxChatSessions2Way = dto.IsMaxChatSessions2Way;
                        temp.IsMaxChatSessionsMultiParty = dto.IsMaxChatSessionsMultiParty;
                        temp.IsMaxChatTextSize = dto.IsMaxChatTextSize;

                        temp.IsPersistentChatAllowed = dto.IsPersistentChatAllowed;
                        temp.IsPersistentChatEnabled = dto.IsPersistentChatEnabled;

                        temp.IsPersistentChatManagingPrimitivesAllowed = dto.IsPersistentChatManagingPrimitivesAllowed;

                        temp.IsPersistentChatStateful = dto.IsPersistentChatStateful;

                        temp.IsPersistentChatUrlEnabled = dto.IsPersistentChatUrlEnabled;
                        temp.IsScreenSharingAllowed = dto.IsScreenSharingAllowed;
                        temp.IsSendIdleInfoToNonBuddies = dto.IsSendIdleInfoToNonBuddies;

                        // The insert and any default resets go out together in the single
                        // SaveChanges call.
                        unitOfWork.Repository<SkypePersistentChatPolicy>().Insert(temp);
                        unitOfWork.SaveChanges();
                    });
                }

                // The server's status is mapped to StatusDto and returned on both outcomes, so the
                // caller sees the server's own result even when nothing was written locally.
                return result.MapTo<StatusDto>();
            }

            // Remote mode runs the same reset-then-insert sequence against the remote unit of
            // work. This method makes no server call here.
            UsingRemoteUnitOfWork(unitOfWork =>
            {
                if (dto.IsDefault)
                {
                    var policies = unitOfWork.Repository<SkypePersistentChatPolicy>()
                        .GetAll(p => p.ServerId == dto.ServerID);
                    foreach (var policy in policies)
                    {
                        policy.IsDefault = false;
                        unitOfWork.Repository<SkypePersistentChatPolicy>().Update(policy);
                    }
                }

                // Same field copy as the local branch. ServerId again comes from the DTO's
                // ServerID.
                SkypePersistentChatPolicy temp = new SkypePersistentChatPolicy();
                temp.IsDefault = dto.IsDefault;
                temp.ServerId = dto.ServerID;

                temp.Name = dto.Name;

                temp.IMFileTransferType = dto.IMFileTransferType;
                temp.IMP2PFileTransferEnabled = dto.IMP2PFileTransferEnabled;
                temp.IMP2PFileTransferSizeKB = dto.IMP2PFileTransferSizeKB;
                temp.IMConferenceFileTransferEnabled = dto.IMConferenceFileTransferEnabled;
                temp.IMConferenceFileTransferSizeKB = dto.IMConferenceFileTransferSizeKB;


                temp.IsChatPermanentSessionEnabled = dto.IsChatPermanentSessionEnabled;
                temp.IsChatPrivateChatRoomAllowed = dto.IsChatPrivateChatRoomAllowed;
                temp.IsChatPublicChatRoomAllowed = dto.IsChatPublicChatRoomAllowed;
                temp.IsChatUserDefinedChatRoomAllowed = dto.IsChatUserDefinedChatRoomAllowed;
                temp.IsChatVideoChatEnabled = dto.IsChatVideoChatEnabled;
                temp.IsChatFileTransferEnabled = dto.IsChatFileTransferEnabled;
                temp.IsChatAnonymousUserAllowed = dto.IsChatAnonymousUserAllowed;
                temp.IsChatTabbedConversationsEnabled = dto.IsChatTabbedConversationsEnabled;
                temp.IsChatRoutingEnabled = dto.IsChatRoutingEnabled;

                temp.IsIMExplicitEnabled = dto.IsIMExplicitEnabled;

                temp.IsIMGraphicalEmoticonEnabled = dto.IsIMGraphicalEmoticonEnabled;
                temp.IsIMHyperLinkEnabled = dto.IsIMHyperLinkEnabled;
                temp.IsIMMultimediaConferenceEnabled = dto.IsIMMultimediaConferenceEnabled;
                temp.IsIMStickyMessageEnabled = dto.IsIMStickyMessageEnabled;
                temp.IsIMUserDisplayPictureEnabled = dto.IsIMUserDisplayPictureEnabled;
                temp.IsIMUserTextColorEnabled = dto.IsIMUserTextColorEnabled;

                temp.IsMaxChatSessions2Way = dto.IsMaxChatSessions2Way;
                temp.IsMaxChatSessionsMultiParty = dto.IsMaxChatSessionsMultiParty;
                temp.IsMaxChatTextSize = dto.IsMaxChatTextSize;

                temp.IsPersistentChatAllowed = dto.IsPersistentChatAllowed;
                temp.IsPersistentChatEnabled = dto.IsPersistentChatEnabled;

                temp.IsPersistentChatManagingPrimitivesAllowed = dto.IsPersistentChatManagingPrimitivesAllowed;

                temp.IsPersistentChatStateful = dto.IsPersistentChatStateful;

                temp.IsPersistentChatUrlEnabled = dto.IsPersistentChatUrlEnabled;
                temp.IsScreenSharingAllowed = dto.IsScreenSharingAllowed;
                temp.IsSendIdleInfoToNonBuddies = dto.IsSendIdleInfoToNonBuddies;

                unitOfWork.Repository<SkypePersistentChatPolicy>().Insert(temp);
                unitOfWork.SaveChanges();
            });

            // In remote mode, success is reported once the remote unit of work returns; no server
            // result is involved.
            return new StatusDto
            {
                IsSucceed = true
            };
        }

        /// <summary>
        /// Updates a stored policy located by Id and ServerID. It keeps the same order as
        /// AddPersistentChatPolicy: server call first, local write only after success.
        /// </summary>
        public StatusDto UpdatePersistentChatPolicy(PersistentChatPolicyDto dto)
        {
            if (!IsRemote())
            {
                var serverSettings = SettingsTransactionObj.GetServerSettings(ServerRoleEnum.Skype, dto.ServerID);
                var serverDetails = new SkypeServerRole(serverSettings.ServerSettings);

                // The server update takes the mapped DTO. The local row is touched only after
                // IsSucceed is true.
                var result = EndpointsProvider.UpdatePersistentChatPolicy(PolicyTransaction.SkypeServerSettingsPDto(serverDetails), dto.MapTo<PersistentChatPolicyPDto>());
                if (result.IsSucceed)
                {
                    UsingUnitOfWork(unitOfWork =>
                    {
                        // The reset loop can also reach the row being edited. Its IsDefault is
                        // assigned from the DTO after the loop, so the DTO's value is the last one
                        // written to that row.
                        if (dto.IsDefault)
                        {
                            var policies = unitOfWork.Repository<SkypePersistentChatPolicy>()
                                .GetAll(p => p.ServerId == dto.ServerID);
                            foreach (var policy in policies)
                            {
                                policy.IsDefault = false;
                                unitOfWork.Repository<SkypePersistentChatPolicy>().Update(policy);
                            }
                        }

                        // The row must match both Id and ServerID, so an Id that belongs to
                        // another server's policy is not picked up.
                        SkypePersistentChatPolicy temp = unitOfWork.Repository<SkypePersistentChatPolicy>().GetSingle(
                            p =>
                                p.Id == dto.Id && (p.ServerId == dto.ServerID));

                        // ServerId is not reassigned, so an update never moves a policy to another
                        // server. Name is overwritten from the DTO.
                        temp.IsDefault = dto.IsDefault;
                        temp.Name = dto.Name;

                        temp.IMFileTransferType = dto.IMFileTransferType;
                        temp.IMP2PFileTransferEnabled = dto.IMP2PFileTransferEnabled;
                        temp.IMP2PFileTransferSizeKB = dto.IMP2PFileTransferSizeKB;
                        temp.IMConferenceFileTransferEnabled = dto.IMConferenceFileTransferEnabled;
                        temp.IMConferenceFileTransferSizeKB = dto.IMConferenceFileTransferSizeKB;

                        temp.IsChatPermanentSessionEnabled = dto.IsChatPermanentSessionEnabled;
                        temp.IsChatPrivateChatRoomAllowed = dto.IsChatPrivateChatRoomAllowed;
                        temp.IsChatPublicChatRoomAllowed = dto.IsChatPublicChatRoomAllowed;
                        temp.IsChatUserDefinedChatRoomAllowed = dto.IsChatUserDefinedChatRoomAllowed;
                        temp.IsChatVideoChatEnabled = dto.IsChatVideoChatEnabled;
                        temp.IsChatFileTransferEnabled = dto.IsChatFileTransferEnabled;
                        temp.IsChatAnonymousUserAllowed = dto.IsChatAnonymousUserAllowed;
                        temp.IsChatTabbedConversationsEnabled = dto.IsChatTabbedConversationsEnabled;
                        temp.IsChatRoutingEnabled = dto.IsChatRoutingEnabled;

                        temp.IsIMExplicitEnabled = dto.IsIMExplicitEnabled;
                        temp.IsIMGraphicalEmoticonEnabled = dto.IsIMGraphicalEmoticonEnabled;
                        temp.IsIMHyperLinkEnabled = dto.IsIMHyperLinkEnabled;
                        temp.IsIMMultimediaConferenceEnabled = dto.IsIMMultimediaConferenceEnabled;
                        temp.IsIMStickyMessageEnabled = dto.IsIMStickyMessageEnabled;
                        temp.IsIMUserDisplayPictureEnabled = dto.IsIMUserDisplayPictureEnabled;
                        temp.IsIMUserTextColorEnabled = dto.IsIMUserTextColorEnabled;

                        temp.IsMaxChatSessions2Way = dto.IsMaxChatSessions2Way;
                        temp.IsMaxChatSessionsMultiParty = dto.IsMaxChatSessionsMultiParty;
                        temp.IsMaxChatTextSize = dto.IsMaxChatTextSize;

                        temp.IsPersistentChatAllowed = dto.IsPersistentChatAllowed;
                        temp.IsPersistentChatEnabled = dto.IsPersistentChatEnabled;
                        temp.IsPersistentChatManagingPrimitivesAllowed = dto.IsPersistentChatManagingPrimitivesAllowed;
                        temp.IsPersistentChatStateful = dto.IsPersistentChatStateful;
                        temp.IsIMMultimediaConferenceEnabled = dto.IsIMMultimediaConferenceEnabled;
                        temp.IsIMStickyMessageEnabled = dto.IsIMStickyMessageEnabled;
                        temp.IsIMUserDisplayPictureEnabled = dto.IsIMUserDisplayPictureEnabled;
                        temp.IsIMUserTextColorEnabled = dto.IsIMUserTextColorEnabled;

                        temp.IsMaxChatSessions2Way = dto.IsMaxChatSessions2Way;
                        temp.IsMaxChatSessionsMultiParty = dto.IsMaxChatSessionsMultiParty;
                        temp.IsMaxChatTextSize = dto.IsMaxChatTextSize;

                        temp.IsPersistentChatAllowed = dto.IsPersistentChatAllowed;
                        temp.IsPersistentChatEnabled = dto.IsPersistentChatEnabled;

                        temp.IsPersistentChatManagingPrimitivesAllowed = dto.IsPersistentChatManagingPrimitivesAllowed;

                        temp.IsPersistentChatStateful = dto.IsPersistentChatStateful;

                        temp.IsPersistentChatUrlEnabled = dto.IsPersistentChatUrlEnabled;
                        temp.IsScreenSharingAllowed = dto.IsScreenSharingAllowed;
                        temp.IsSendIdleInfoToNonBuddies = dto.IsSendIdleInfoToNonBuddies;

                        // The edited row and any default resets are saved together in one
                        // SaveChanges call.
                        unitOfWork.Repository<SkypePersistentChatPolicy>().Update(temp);
                        unitOfWork.SaveChanges();
                    });
                }
                return result.MapTo<StatusDto>();
            }

            // Remote mode repeats the reset, the lookup by Id and ServerID, and the field copy on
            // the remote unit of work, then reports success.
            UsingRemoteUnitOfWork(unitOfWork =>
            {
                if (dto.IsDefault)
                {
                    var policies = unitOfWork.Repository<SkypePersistentChatPolicy>()
                        .GetAll(p => p.ServerId == dto.ServerID);
                    foreach (var policy in policies)
                    {
                        policy.IsDefault = false;
                        unitOfWork.Repository<SkypePersistentChatPolicy>().Update(policy);
                    }
                }

                // The lookup uses the same Id plus ServerID key as the local branch.
                SkypePersistentChatPolicy temp = unitOfWork.Repository<SkypePersistentChatPolicy>().GetSingle(
                    p =>
                        p.Id == dto.Id && (p.ServerId == dto.ServerID));

                temp.IsDefault = dto.IsDefault;

                temp.Name = dto.Name;

                temp.IMFileTransferType = dto.IMFileTransferType;
                temp.IMP2PFileTransferEnabled = dto.IMP2PFileTransferEnabled;
                temp.IMP2PFileTransferSizeKB = dto.IMP2PFileTransferSizeKB;
                temp.IMConferenceFileTransferEnabled = dto.IMConferenceFileTransferEnabled;
                temp.IMConferenceFileTransferSizeKB = dto.IMConferenceFileTransferSizeKB;

                temp.IsChatPermanentSessionEnabled = dto.IsChatPermanentSessionEnabled;
                temp.IsChatPrivateChatRoomAllowed = dto.IsChatPrivateChatRoomAllowed;
                temp.IsChatPublicChatRoomAllowed = dto.IsChatPublicChatRoomAllowed;
                temp.IsChatUserDefinedChatRoomAllowed = dto.IsChatUserDefinedChatRoomAllowed;
                temp.IsChatVideoChatEnabled = dto.IsChatVideoChatEnabled;
                temp.IsChatFileTransferEnabled = dto.IsChatFileTransferEnabled;
                temp.IsChatAnonymousUserAllowed = dto.IsChatAnonymousUserAllowed;
                temp.IsChatTabbedConversationsEnabled = dto.IsChatTabbedConversationsEnabled;
                temp.IsChatRoutingEnabled = dto.IsChatRoutingEnabled;

                temp.IsIMExplicitEnabled = dto.IsIMExplicitEnabled;

                temp.IsIMGraphicalEmoticonEnabled = dto.IsIMGraphicalEmoticonEnabled;
                temp.IsIMHyperLinkEnabled = dto.IsIMHyperLinkEnabled;
                temp.IsIMMultimediaConferenceEnabled = dto.IsIMMultimediaConferenceEnabled;
                temp.IsIMStickyMessageEnabled = dto.IsIMStickyMessageEnabled;
                temp.IsIMUserDisplayPictureEnabled = dto.IsIMUserDisplayPictureEnabled;
                temp.IsIMUserTextColorEnabled = dto.IsIMUserTextColorEnabled;

                temp.IsMaxChatSessions2Way = dto.IsMaxChatSessions2Way;
                temp.IsMaxChatSessionsMultiParty = dto.IsMaxChatSessionsMultiParty;
                temp.IsMaxChatTextSize = dto.IsMaxChatTextSize;

                temp.IsPersistentChatAllowed = dto.IsPersistentChatAllowed;
                temp.IsPersistentChatEnabled = dto.IsPersistentChatEnabled;

                temp.IsPersistentChatManagingPrimitivesAllowed = dto.IsPersistentChatManagingPrimitivesAllowed;

                temp.IsPersistentChatStateful = dto.IsPersistentChatStateful;

                temp.IsPersistentChatUrlEnabled = dto.IsPersistentChatUrlEnabled;
                temp.IsScreenSharingAllowed = dto.IsScreenSharingAllowed;
                temp.IsSendIdleInfoToNonBuddies = dto.IsSendIdleInfoToNonBuddies;

                unitOfWork.Repository<SkypePersistentChatPolicy>().Update(temp);
                unitOfWork.SaveChanges();
            });

            return new StatusDto
            {
                IsSucceed = true
            };
        }

        /// <summary>
        /// Returns the stored policies of one Skype role. Outside remote mode, the server's list is
        /// fetched first and merged into local rows. The returned items are always read from the
        /// local database, so they show the result of that merge.
        /// </summary>
        public PersistentChatPolicyListDto ListPersistentChatPolicies(int serverRoleId)
        {
            if (!IsRemote())
            {
                // Connection settings for the listing call come from the role id passed in, the
                // same way the add and update paths get theirs.
                var serverSettings = SettingsTransactionObj.GetServerSettings(ServerRoleEnum.Skype, serverRoleId);
                var serverDetails = new SkypeServerRole(serverSettings.ServerSettings);
                var result = EndpointsProvider.ListPersistentChatPolicies(PolicyTransaction.SkypeServerSettingsPDto(serverDetails));
                // A failed call or an empty server list skips the merge, so local rows are never
                // wiped because the server returned nothing.
                if (result.IsSucceed && result.PersistentChatPolicies.Count > 0)
                {
                    SaveListPersistentChatPolicies(result.PersistentChatPolicies, serverRoleId);
                }
            }

            // The item list starts empty, so a role with no stored policies yields an empty list
            // rather than null.
            var listDto = new PersistentChatPolicyListDto
            {
                PersistentChatPolicyItems = new List<PersistentChatPolicyDto>()
            };
            // The read goes through the local unit of work in both modes.
            UsingUnitOfWork(unitOfWork =>
            {
                var policies = unitOfWork.Repository<SkypePersistentChatPolicy>()
                    .GetAll(p => p.ServerId == serverRoleId).ToList();
                foreach (var policy in policies)
                {
                    // Every stored column is copied back into a PersistentChatPolicyDto, including
                    // Id, which UpdatePersistentChatPolicy needs to find the row again.
                    listDto.PersistentChatPolicyItems.Add(new PersistentChatPolicyDto
                    {
                        Id = policy.Id,
                        ServerID = policy.ServerId,
                        IsDefault = policy.IsDefault,

                        Name = policy.Name,
                        IMFileTransferType = policy.IMFileTransferType,
                        IMP2PFileTransferEnabled = policy.IMP2PFileTransferEnabled,
                        IMP2PFileTransferSizeKB = policy.IMP2PFileTransferSizeKB,
                        IMConferenceFileTransferEnabled =
                            policy.IMConferenceFileTransferEnabled,
                        IMConferenceFileTransferSizeKB = policy.IMConferenceFileTransferSizeKB,

                        IsChatPermanentSessionEnabled = policy.IsChatPermanentSessionEnabled,
                        IsChatPrivateChatRoomAllowed = policy.IsChatPrivateChatRoomAllowed,
                        IsChatPublicChatRoomAllowed = policy.IsChatPublicChatRoomAllowed,
                        IsChatUserDefinedChatRoomAllowed = policy.IsChatUserDefinedChatRoomAllowed,
                        IsChatVideoChatEnabled = policy.IsChatVideoChatEnabled,
                        IsChatFileTransferEnabled = policy.IsChatFileTransferEnabled,
                        IsChatAnonymousUserAllowed = policy.IsChatAnonymousUserAllowed,
                        IsChatTabbedConversationsEnabled = policy.IsChatTabbedConversationsEnabled,
                        IsChatRoutingEnabled = policy.IsChatRoutingEnabled,

                        IsIMExplicitEnabled = policy.IsIMExplicitEnabled,
                        IsIMGraphicalEmoticonEnabled = policy.IsIMGraphicalEmoticonEnabled,
                        IsIMHyperLinkEnabled = policy.IsIMHyperLinkEnabled,
                        IsIMMultimediaConferenceEnabled = policy.IsIMMultimediaConferenceEnabled,
                        IsIMStickyMessageEnabled = policy.IsIMStickyMessageEnabled,
                        IsIMUserDisplayPictureEnabled = policy.IsIMUserDisplayPictureEnabled,
                        IsIMUserTextColorEnabled = policy.IsIMUserTextColorEnabled,

                        IsMaxChatSessions2Way = policy.IsMaxChatSessions2Way,
                        IsMaxChatSessionsMultiParty = policy.IsMaxChatSessionsMultiParty,
                        IsMaxChatTextSize = policy.IsMaxChatTextSize,

                        IsPersistentChatAllowed = policy.IsPersistentChatAllowed,
                        IsPersistentChatEnabled = policy.IsPersistentChatEnabled,

                        IsPersistentChatManagingPrimitivesAllowed =
                            policy.IsPersistentChatManagingPrimitivesAllowed,

                        IsPersistentChatStateful = policy.IsPersistentChatStateful,

                        IsPersistentChatUrlEnabled = policy.IsPersistentChatUrlEnabled,
                        IsScreenSharingAllowed = policy.IsScreenSharingAllowed,
                        IsSendIdleInfoToNonBuddies = policy.IsSendIdleInfoToNonBuddies
                    });
                }

                // The common Skype settings for this role travel with the list in its Settings
                // property.
                listDto.Settings = GetCommonDto(ServerRoleEnum.Skype, serverRoleId);
            });

            return listDto;
        }

        /// <summary>
        /// Removes a policy by role and name rather than by Id, because the name is what the server
        /// call takes.
        /// </summary>
        public StatusDto RemovePersistentChatPolicy(int serverRole, string policyName)
        {
            if (!IsRemote())
            {
                var serverSettings = SettingsTransactionObj.GetServerSettings(ServerRoleEnum.Skype, serverRole);
                var serverDetails = new SkypeServerRole(serverSettings.ServerSettings);
                // The server is asked to remove the policy first; the local row is left in place
                // if it refuses.
                var result = EndpointsProvider.RemovePersistentChatPolicy(PolicyTransaction.SkypeServerSettingsPDto(serverDetails), policyName);
                if (result.IsSucceed)
                {
                    UsingUnitOfWork(unitOfWork =>
                    {
                        // The local row is found by role and name, the same key the server was
                        // given.
                        var policy = unitOfWork.Repository<SkypePersistentChatPolicy>().GetSingle(
                            p =>
                                p.ServerId == serverRole && p.Name == policyName);
                        unitOfWork.Repository<SkypePersistentChatPolicy>().Delete(policy);
                        unitOfWork.SaveChanges();
                    });
                }

                // The server's status is returned mapped, whether or not the local delete ran.
                return result.MapTo<StatusDto>();
            }

            // Remote mode deletes the matching row from the remote store only, then reports
            // success.
            UsingRemoteUnitOfWork(unitOfWork =>
            {
                var policy = unitOfWork.Repository<SkypePersistentChatPolicy>().GetSingle(
                    p => p.ServerId == serverRole && p.Name == policyName);
                unitOfWork.Repository<SkypePersistentChatPolicy>().Delete(policy);
                unitOfWork.SaveChanges();
            });

            return new StatusDto
            {
                IsSucceed = true
            };
        }

        /// <summary>The policies the server listed become the panel's copies of the role's policies.</summary>
        private void SaveListPersistentChatPolicies(List<PersistentChatPolicyPDto> policies, int serverRoleId)
        {
            // Merges by name. Stored rows whose name is missing from the server list are deleted,
            // and listed names with no stored row are inserted. For example, stored A and B with a
            // server list of B and C deletes A, inserts C with only ServerId and Name set, and
            // leaves B's stored settings untouched.
            UsingUnitOfWork(unitOfWork =>
            {
                // policies.All is true for a stored row when no listed policy has its name, which
                // marks that row as stale for this role.
                foreach (var stale in unitOfWork.Repository<SkypePersistentChatPolicy>().GetAll(p => p.ServerId == serverRoleId).Where(p => policies.All(x => x.Name != p.Name)))
                {
                    unitOfWork.Repository<SkypePersistentChatPolicy>().Delete(stale);
                }
                // A listed name counts as new when no row exists for this role with that name.
                foreach (var policy in policies.Where(x => unitOfWork.Repository<SkypePersistentChatPolicy>().GetSingle(p => p.ServerId == serverRoleId && p.Name == x.Name) == null))
                {
                    // New rows carry only the role and the name. Their other fields keep the
                    // entity's initial values until an update writes them.
                    unitOfWork.Repository<SkypePersistentChatPolicy>().Insert(new SkypePersistentChatPolicy { ServerId = serverRoleId, Name = policy.Name });
                }
                // Deletes and inserts are saved in one call.
                unitOfWork.SaveChanges();
            });
        }

        /// <summary>
        /// Exposes the policy list as named items. ListPersistentChatPolicies runs inside
        /// SkypeServerCommunication.Shell, and Items is given a projection from each policy to its
        /// Name.
        /// </summary>
        public ItemListDto<SkypeServerItemDto> ListSkypePersistentChatPolicies(int serverRoleId, int apiUserId) =>
            SkypeServerCommunication.Items(SkypeServerCommunication.Shell(() => ListPersistentChatPolicies(serverRoleId)), list => list.PersistentChatPolicyItems.Select(p => p.Name));

        public int IsSkypePersistentChatPolicyExist(string name, int apiUserId) => 0;

        public int IsSkypePersistentChatPolicyExist(int serverId, string name, int apiUserId) => 0;

        /// <summary>
        /// Each of the add, update and delete wrappers runs its core method inside Shell and passes
        /// the resulting StatusDto to Check. Check's result is what the wrapper returns.
        /// </summary>
        public StatusDto AddSkypePersistentChatPolicy(PersistentChatPolicyDto dto, int apiUserId) => SkypeServerCommunication.Check(SkypeServerCommunication.Shell(() => AddPersistentChatPolicy(dto)));

        public StatusDto UpdateSkypePersistentChatPolicy(PersistentChatPolicyDto dto, int apiUserId) => SkypeServerCommunication.Check(SkypeServerCommunication.Shell(() => UpdatePersistentChatPolicy(dto)));

        public StatusDto DeleteSkypePersistentChatPolicy(int serverRoleId, string policyName, int apiUserId) => SkypeServerCommunication.Check(SkypeServerCommunication.Shell(() => RemovePersistentChatPolicy(serverRoleId, policyName)));
    }
}
