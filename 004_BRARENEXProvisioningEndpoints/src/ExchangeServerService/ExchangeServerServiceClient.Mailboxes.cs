// The Exchange agent's mailbox, ActiveSync policy and compliance operations that WinExchangeServerEndpoint
// calls and the generated contract did not carry: same form as the rebuilt ones (svcutil's tempuri Action names).
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Exchange;

namespace BRARENEX.Provisioning.Endpoints.ExchangeServerService {
    public partial class ExchangeServerServiceClient {
        /// <summary>
        /// ActiveSync policies are always named by ExchangePolicySettingPDto, and this read returns
        /// ActiveSyncPolicyPDto, the same type that update and create take as asProperties. A
        /// policy can be fetched, edited and sent back with the same descriptor. base.Channel is
        /// typed as IExchangeServerService in the other part of this class, so each call here
        /// compiles only while that interface declares the matching operation. None of these
        /// mailbox calls has a Task twin, so every caller blocks until the agent answers.
        /// </summary>
        public ActiveSyncPolicyPDto GetActiveSyncPolicySettings(ExchangePolicySettingPDto activeSyncPolicySto) {
            return base.Channel.GetActiveSyncPolicySettings(activeSyncPolicySto);
        }

        public StatusPDto UpdateActiveSyncPolicySettings(ExchangePolicySettingPDto activeSyncPolicySto, ActiveSyncPolicyPDto asProperties) {
            return base.Channel.UpdateActiveSyncPolicySettings(activeSyncPolicySto, asProperties);
        }

        /// <summary>
        /// Create has the same two parameter types as update. Only the operation that is called
        /// decides whether the agent makes a new policy or changes an existing one.
        /// </summary>
        public StatusPDto CreateActiveSyncPolicy(ExchangePolicySettingPDto activeSyncPolicySto, ActiveSyncPolicyPDto asProperties) {
            return base.Channel.CreateActiveSyncPolicy(activeSyncPolicySto, asProperties);
        }

        public StatusPDto DeleteActiveSyncPolicy(ExchangePolicySettingPDto activeSyncPolicySto) {
            return base.Channel.DeleteActiveSyncPolicy(activeSyncPolicySto);
        }

        /// <summary>
        /// Takes only the policy descriptor, so whatever names the policy to promote has to be
        /// inside activeSyncPolicySto.
        /// </summary>
        public StatusPDto MakeActiveSyncPolicyAsDefault(ExchangePolicySettingPDto activeSyncPolicySto) {
            return base.Channel.MakeActiveSyncPolicyAsDefault(activeSyncPolicySto);
        }

        public ExchangeMailboxStatsPDto GetUserStatistics(ExchangeMailboxSettingsPDto mailboxInfo) {
            return base.Channel.GetUserStatistics(mailboxInfo);
        }

        /// <summary>
        /// Add and remove take the users as ExchangeRecipientListPDto, but GetUserSendAsPermission
        /// returns ExchangePermissionUserListPDto. A list read back has to be mapped before it can
        /// be used to add or remove users.
        /// </summary>
        public StatusPDto AddUserSendAsPermission(ExchangeMailboxSettingsPDto mailboxInfo, ExchangeRecipientListPDto permissionUsers) {
            return base.Channel.AddUserSendAsPermission(mailboxInfo, permissionUsers);
        }

        public StatusPDto RemoveUserSendAsPermission(ExchangeMailboxSettingsPDto mailboxInfo, ExchangeRecipientListPDto permissionUsers) {
            return base.Channel.RemoveUserSendAsPermission(mailboxInfo, permissionUsers);
        }

        public ExchangePermissionUserListPDto GetUserSendAsPermission(ExchangeMailboxSettingsPDto mailboxInfo) {
            return base.Channel.GetUserSendAsPermission(mailboxInfo);
        }

        public ExchangeMailboxForwardingPDto GetUserForwardingAddress(ExchangeMailboxSettingsPDto mailboxInfo) {
            return base.Channel.GetUserForwardingAddress(mailboxInfo);
        }

        /// <summary>
        /// Unlike the other mailbox calls, the update gets no mailboxInfo. The target mailbox has
        /// to travel inside forwardingInfo, which is the same type that GetUserForwardingAddress
        /// returns.
        /// </summary>
        public StatusPDto UpdateUserForwardingAddress(ExchangeMailboxForwardingPDto forwardingInfo) {
            return base.Channel.UpdateUserForwardingAddress(forwardingInfo);
        }

        public LitigationHoldSettingsPDto GetMailboxLitigationHoldSettings(ExchangeMailboxSettingsPDto mailboxInfo) {
            return base.Channel.GetMailboxLitigationHoldSettings(mailboxInfo);
        }

        /// <summary>
        /// The update takes the LitigationHoldSettingsPDto type that the read returns, so a fetched
        /// value can be changed and passed back with the same mailboxInfo.
        /// </summary>
        public StatusPDto UpdateMailboxLitigationHoldSettings(ExchangeMailboxSettingsPDto mailboxInfo, LitigationHoldSettingsPDto settings) {
            return base.Channel.UpdateMailboxLitigationHoldSettings(mailboxInfo, settings);
        }

        public ExchangePermissionUserListPDto GetUserFullAccessPermission(ExchangeMailboxSettingsPDto mailboxInfo) {
            return base.Channel.GetUserFullAccessPermission(mailboxInfo);
        }

        /// <summary>
        /// Add takes ExchangePermissionUserListPDto, the type GetUserFullAccessPermission returns,
        /// while remove takes ExchangeRecipientListPDto. A fetched list fits add directly, but it
        /// needs mapping before it can go to remove.
        /// </summary>
        public StatusPDto AddUserFullAccessPermission(ExchangeMailboxSettingsPDto mailboxInfo, ExchangePermissionUserListPDto permissionUsers) {
            return base.Channel.AddUserFullAccessPermission(mailboxInfo, permissionUsers);
        }

        public StatusPDto RemoveUserFullAccessPermission(ExchangeMailboxSettingsPDto mailboxInfo, ExchangeRecipientListPDto permissionUsers) {
            return base.Channel.RemoveUserFullAccessPermission(mailboxInfo, permissionUsers);
        }

        /// <summary>
        /// The sync list is requested per ExchangeOrganizationPDto, not per mailbox.
        /// </summary>
        public ExchangeSyncMailboxesListPDto GetMalboxesForSync(ExchangeOrganizationPDto orgDrtails) {
            return base.Channel.GetMalboxesForSync(orgDrtails);
        }

        public StatusPDto CreateMailboxExportRequest(ExchangeMailboxExportRequestPDto pDto) {
            return base.Channel.CreateMailboxExportRequest(pDto);
        }

        public StatusPDto CreateMailboxImportRequest(ExchangeMailboxImportRequestPDto pDto) {
            return base.Channel.CreateMailboxImportRequest(pDto);
        }

        /// <summary>
        /// Export and import status reads take the same ExgMbImportExportReqStatInputPDto but
        /// return different types. Which request kind is queried depends only on the method called.
        /// </summary>
        public ExgMbExportReqStatPDto GetExgMbExportReqStat(ExgMbImportExportReqStatInputPDto pDto) {
            return base.Channel.GetExgMbExportReqStat(pDto);
        }

        public ExgMbImportReqStatPDto GetExgMbImportReqStat(ExgMbImportExportReqStatInputPDto pDto) {
            return base.Channel.GetExgMbImportReqStat(pDto);
        }

        public StatusPDto CancelPSTRequest(ExchangeMailboxPSTCancelRequestPDto pDto) {
            return base.Channel.CancelPSTRequest(pDto);
        }

        /// <summary>
        /// Set and get both take and return ExchangeMailboxUserPhotoPdto, but remove answers only
        /// with StatusPDto.
        /// </summary>
        public ExchangeMailboxUserPhotoPdto SetUserPhoto(ExchangeMailboxUserPhotoPdto pDto) {
            return base.Channel.SetUserPhoto(pDto);
        }

        public ExchangeMailboxUserPhotoPdto GetUserPhoto(ExchangeMailboxUserPhotoPdto pDto) {
            return base.Channel.GetUserPhoto(pDto);
        }

        public StatusPDto RemoveUserPhoto(ExchangeMailboxUserPhotoPdto pDto) {
            return base.Channel.RemoveUserPhoto(pDto);
        }

        public StatusPDto SetAccountExpiryDate(ExchangeUpdateAccountExpiryDatePDto pDto) {
            return base.Channel.SetAccountExpiryDate(pDto);
        }

        /// <summary>
        /// The read takes and returns the ExchangeUpdateAccountExpiryDatePDto type that
        /// SetAccountExpiryDate takes, so one instance can carry the mailbox in and the date back
        /// out.
        /// </summary>
        public ExchangeUpdateAccountExpiryDatePDto GetAccountExpiryDate(ExchangeUpdateAccountExpiryDatePDto pDto) {
            return base.Channel.GetAccountExpiryDate(pDto);
        }

    }
}
