// The Exchange agent's mailbox, ActiveSync policy and compliance operations that WinExchangeServerEndpoint
// calls and the generated contract did not carry: same form as the rebuilt ones (svcutil's tempuri Action names).
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Exchange;

namespace BRARENEX.Provisioning.Endpoints.ExchangeServerService {
    public partial interface IExchangeServerService {
        /// <summary>
        /// ExchangePolicySettingPDto identifies the policy in every ActiveSync operation. The
        /// ActiveSyncPolicyPDto returned here is the type that the update and create operations
        /// take as asProperties, so settings can round-trip without conversion.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetActiveSyncPolicySettings", ReplyAction="http://tempuri.org/IExchangeServerService/GetActiveSyncPolicySettingsResponse")]
        ActiveSyncPolicyPDto GetActiveSyncPolicySettings(ExchangePolicySettingPDto activeSyncPolicySto);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateActiveSyncPolicySettings", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateActiveSyncPolicySettingsResponse")]
        StatusPDto UpdateActiveSyncPolicySettings(ExchangePolicySettingPDto activeSyncPolicySto, ActiveSyncPolicyPDto asProperties);

        /// <summary>
        /// CreateActiveSyncPolicy has exactly the same signature as UpdateActiveSyncPolicySettings.
        /// Only the Action string and the operation name select which one the service runs.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/CreateActiveSyncPolicy", ReplyAction="http://tempuri.org/IExchangeServerService/CreateActiveSyncPolicyResponse")]
        StatusPDto CreateActiveSyncPolicy(ExchangePolicySettingPDto activeSyncPolicySto, ActiveSyncPolicyPDto asProperties);

        /// <summary>
        /// DeleteActiveSyncPolicy and MakeActiveSyncPolicyAsDefault take just the policy object and
        /// report through StatusPDto.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/DeleteActiveSyncPolicy", ReplyAction="http://tempuri.org/IExchangeServerService/DeleteActiveSyncPolicyResponse")]
        StatusPDto DeleteActiveSyncPolicy(ExchangePolicySettingPDto activeSyncPolicySto);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/MakeActiveSyncPolicyAsDefault", ReplyAction="http://tempuri.org/IExchangeServerService/MakeActiveSyncPolicyAsDefaultResponse")]
        StatusPDto MakeActiveSyncPolicyAsDefault(ExchangePolicySettingPDto activeSyncPolicySto);

        /// <summary>
        /// Like most mailbox operations, this one is keyed by ExchangeMailboxSettingsPDto. Its
        /// reply is the ExchangeMailboxStatsPDto read from GetUserStatisticsResult.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetUserStatistics", ReplyAction="http://tempuri.org/IExchangeServerService/GetUserStatisticsResponse")]
        ExchangeMailboxStatsPDto GetUserStatistics(ExchangeMailboxSettingsPDto mailboxInfo);

        /// <summary>
        /// The Send As add and remove operations take users as ExchangeRecipientListPDto, while
        /// GetUserSendAsPermission returns ExchangePermissionUserListPDto. Removing what the getter
        /// returned needs a conversion first.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddUserSendAsPermission", ReplyAction="http://tempuri.org/IExchangeServerService/AddUserSendAsPermissionResponse")]
        StatusPDto AddUserSendAsPermission(ExchangeMailboxSettingsPDto mailboxInfo, ExchangeRecipientListPDto permissionUsers);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveUserSendAsPermission", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveUserSendAsPermissionResponse")]
        StatusPDto RemoveUserSendAsPermission(ExchangeMailboxSettingsPDto mailboxInfo, ExchangeRecipientListPDto permissionUsers);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetUserSendAsPermission", ReplyAction="http://tempuri.org/IExchangeServerService/GetUserSendAsPermissionResponse")]
        ExchangePermissionUserListPDto GetUserSendAsPermission(ExchangeMailboxSettingsPDto mailboxInfo);

        /// <summary>
        /// UpdateUserForwardingAddress takes only ExchangeMailboxForwardingPDto, the type
        /// GetUserForwardingAddress returns. The mailbox can be named only inside that object, so
        /// fetching, editing and sending the same instance keeps the identity.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetUserForwardingAddress", ReplyAction="http://tempuri.org/IExchangeServerService/GetUserForwardingAddressResponse")]
        ExchangeMailboxForwardingPDto GetUserForwardingAddress(ExchangeMailboxSettingsPDto mailboxInfo);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateUserForwardingAddress", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateUserForwardingAddressResponse")]
        StatusPDto UpdateUserForwardingAddress(ExchangeMailboxForwardingPDto forwardingInfo);

        /// <summary>
        /// The litigation hold settings round-trip as LitigationHoldSettingsPDto. The update also
        /// needs the mailbox object as its first argument.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetMailboxLitigationHoldSettings", ReplyAction="http://tempuri.org/IExchangeServerService/GetMailboxLitigationHoldSettingsResponse")]
        LitigationHoldSettingsPDto GetMailboxLitigationHoldSettings(ExchangeMailboxSettingsPDto mailboxInfo);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateMailboxLitigationHoldSettings", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateMailboxLitigationHoldSettingsResponse")]
        StatusPDto UpdateMailboxLitigationHoldSettings(ExchangeMailboxSettingsPDto mailboxInfo, LitigationHoldSettingsPDto settings);

        /// <summary>
        /// For full access, AddUserFullAccessPermission takes ExchangePermissionUserListPDto, the
        /// type this getter returns. RemoveUserFullAccessPermission instead takes
        /// ExchangeRecipientListPDto. This pairing is the reverse of the Send As operations above,
        /// and each signature must match the service's.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetUserFullAccessPermission", ReplyAction="http://tempuri.org/IExchangeServerService/GetUserFullAccessPermissionResponse")]
        ExchangePermissionUserListPDto GetUserFullAccessPermission(ExchangeMailboxSettingsPDto mailboxInfo);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddUserFullAccessPermission", ReplyAction="http://tempuri.org/IExchangeServerService/AddUserFullAccessPermissionResponse")]
        StatusPDto AddUserFullAccessPermission(ExchangeMailboxSettingsPDto mailboxInfo, ExchangePermissionUserListPDto permissionUsers);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveUserFullAccessPermission", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveUserFullAccessPermissionResponse")]
        StatusPDto RemoveUserFullAccessPermission(ExchangeMailboxSettingsPDto mailboxInfo, ExchangeRecipientListPDto permissionUsers);

        /// <summary>
        /// GetMalboxesForSync must stay spelled exactly as written in both the method and the
        /// Action. The Action selects the service operation, and the method name sets the wrapper
        /// element names. The parameter name orgDrtails likewise becomes its element name.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetMalboxesForSync", ReplyAction="http://tempuri.org/IExchangeServerService/GetMalboxesForSyncResponse")]
        ExchangeSyncMailboxesListPDto GetMalboxesForSync(ExchangeOrganizationPDto orgDrtails);

        /// <summary>
        /// Creating an export or import request returns only StatusPDto. Progress is read through
        /// GetExgMbExportReqStat and GetExgMbImportReqStat, which share
        /// ExgMbImportExportReqStatInputPDto as input but return different types.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/CreateMailboxExportRequest", ReplyAction="http://tempuri.org/IExchangeServerService/CreateMailboxExportRequestResponse")]
        StatusPDto CreateMailboxExportRequest(ExchangeMailboxExportRequestPDto pDto);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/CreateMailboxImportRequest", ReplyAction="http://tempuri.org/IExchangeServerService/CreateMailboxImportRequestResponse")]
        StatusPDto CreateMailboxImportRequest(ExchangeMailboxImportRequestPDto pDto);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetExgMbExportReqStat", ReplyAction="http://tempuri.org/IExchangeServerService/GetExgMbExportReqStatResponse")]
        ExgMbExportReqStatPDto GetExgMbExportReqStat(ExgMbImportExportReqStatInputPDto pDto);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetExgMbImportReqStat", ReplyAction="http://tempuri.org/IExchangeServerService/GetExgMbImportReqStatResponse")]
        ExgMbImportReqStatPDto GetExgMbImportReqStat(ExgMbImportExportReqStatInputPDto pDto);

        /// <summary>
        /// CancelPSTRequest has its own input type and reports through StatusPDto like the create
        /// calls.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/CancelPSTRequest", ReplyAction="http://tempuri.org/IExchangeServerService/CancelPSTRequestResponse")]
        StatusPDto CancelPSTRequest(ExchangeMailboxPSTCancelRequestPDto pDto);

        /// <summary>
        /// SetUserPhoto returns an ExchangeMailboxUserPhotoPdto rather than a StatusPDto, so the
        /// result of the call is read from that object. The type's name uses "Pdto", unlike the
        /// other types, and must be written that way.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/SetUserPhoto", ReplyAction="http://tempuri.org/IExchangeServerService/SetUserPhotoResponse")]
        ExchangeMailboxUserPhotoPdto SetUserPhoto(ExchangeMailboxUserPhotoPdto pDto);

        /// <summary>
        /// GetUserPhoto sends a photo object and receives a new one. Read the returned instance,
        /// because the argument is not updated in place.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetUserPhoto", ReplyAction="http://tempuri.org/IExchangeServerService/GetUserPhotoResponse")]
        ExchangeMailboxUserPhotoPdto GetUserPhoto(ExchangeMailboxUserPhotoPdto pDto);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveUserPhoto", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveUserPhotoResponse")]
        StatusPDto RemoveUserPhoto(ExchangeMailboxUserPhotoPdto pDto);

        /// <summary>
        /// SetAccountExpiryDate and GetAccountExpiryDate share ExchangeUpdateAccountExpiryDatePDto.
        /// The getter sends one of these and gets another back, so the same type serves as both
        /// request and reply.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/SetAccountExpiryDate", ReplyAction="http://tempuri.org/IExchangeServerService/SetAccountExpiryDateResponse")]
        StatusPDto SetAccountExpiryDate(ExchangeUpdateAccountExpiryDatePDto pDto);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetAccountExpiryDate", ReplyAction="http://tempuri.org/IExchangeServerService/GetAccountExpiryDateResponse")]
        ExchangeUpdateAccountExpiryDatePDto GetAccountExpiryDate(ExchangeUpdateAccountExpiryDatePDto pDto);

    }
}
