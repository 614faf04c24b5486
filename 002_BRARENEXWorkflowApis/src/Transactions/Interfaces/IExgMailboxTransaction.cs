/*
 * Declares the hosted Exchange mailbox operations of the workflow layer. They cover creating,
 * editing, listing and deleting mailboxes, singly or in bulk, and staged migration batches. They
 * also cover archive, permission, forwarding, compliance, signature and web-access policy
 * settings. Most writes take a single input DTO and report a StatusDto or the edited DTO, while
 * reads mostly key on an integer mailbox id. Staged batches are read and saved as the data layer's
 * ExgMailboxStaging entity rather than a DTO.
 */
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.DAL.Core.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IExgMailboxTransaction
    {
        /// <summary>
        /// Needs the ServerRoleDto of the target server role next to the mailbox input, as
        /// AddExgBulkMailbox does, and returns the mailbox as an ExgMailboxDto rather than a
        /// StatusDto.
        /// </summary>
        ExgMailboxDto AddExgMailbox(ExgAddMailboxDto exgMailboxDetails, ServerRoleDto serverRoleDetails);
        /// <summary>
        /// Takes and returns the full ExgMailboxDto; it is a different member from
        /// UpdateExgMailBox, whose name differs only in the case of one letter and which takes the
        /// staging entity.
        /// </summary>
        ExgMailboxDto UpdateExgMailbox(ExgMailboxDto exgMailboxDetails);
        /// <summary>The user's mailbox address in the organization; else, unless mailboxOnly, the address of its account.</summary>
        string GetUserEmailByOrgandUserName(ApiUserContext user, int organizationId, bool mailboxOnly);
        /// <summary>The organization's staged migration batch of the user's address, null when there is none.</summary>
        BRARENEX.DAL.Entities.ExgMailboxStaging GetExgMailboxbyOrgandUserName(ApiUserContext user, int organizationId, string email);
        /// <summary>Records the staged migration batch; ExgMailboxId is its row.</summary>
        BRARENEX.Workflow.Dto.ExchangeMigrationBatchOpsDto CreateExgMailBox(BRARENEX.Workflow.Dto.ExchangeMailboxStagingDto staging);
        /// <summary>Saves the changes made to a staged migration batch.</summary>
        void UpdateExgMailBox(BRARENEX.DAL.Entities.ExgMailboxStaging staging);
        StatusDto DeleteExgMailbox(int exgMailboxId, int apiUserId);
        /// <summary>
        /// Synchronous search with no caller id; GetAllExgMailboxsAsync takes the same search DTO
        /// plus the API user id and returns a Task.
        /// </summary>
        ExgMailboxesDto GetAllExgMailboxes(ExgMailboxSearchDto searchDetails);
        /// <summary>
        /// Writes with UpdateMailboxASyncDto, while GetExgMailboxASyncPolicy reads back a
        /// MailboxActiveSyncSettingsDto, so the write and read shapes are separate types.
        /// </summary>
        StatusDto UpdateExgMailboxASyncPolicy(UpdateMailboxASyncDto exgMailboxDetails);
        MailboxActiveSyncSettingsDto GetExgMailboxASyncPolicy(GetExgMailboxASyncPolicyDto mbxASync);

        /// <summary>
        /// Looks up by a user name string but returns the list type ExgMailboxesDto, so a caller
        /// handles zero or several entries.
        /// </summary>
        ExgMailboxesDto GetMailboxDetailsByName(string mailboxUserName);
        ExgMailboxDto SetMailboxStatus(int exgMailboxId, bool enabled);
        /// <summary>
        /// Three members return an ExgMailboxDto for an id: this awaitable one also takes the API
        /// user id, GetMailboxDetails is awaitable with the id only, and GetExgMailboxDetails is
        /// synchronous with an optional unit of work.
        /// </summary>
        System.Threading.Tasks.Task<ExgMailboxDto> GetExgMailboxDetailsAsync(int exgMailboxId, int apiUserId);
        System.Threading.Tasks.Task<ExgMailboxesDto> GetAllExgMailboxsAsync(int apiUserId, ExgMailboxSearchDto searchDetails);
        System.Threading.Tasks.Task<ExgMailboxDto> GetMailboxDetails(int exgMailboxId);
        /// <summary>
        /// Keyed by a reference string rather than an integer id.
        /// </summary>
        System.Threading.Tasks.Task<ExgBulkMailboxPreviewDto> GetExchangeBulkMailboxPreview(string referenceGuid);
        /// <summary>
        /// Awaitable and scoped by API user id; GetAllOWAMailboxPolicies takes the same search DTO
        /// synchronously without a user id.
        /// </summary>
        System.Threading.Tasks.Task<OWAMailboxPolicyListDto> GetUserMailboxOWAPolicyPlans(ExchangePolicySearchDto searchDto, int apiUserId);
        /// <summary>
        /// Finds the policy by server role id and policy name, not by mailbox.
        /// </summary>
        OWAMailboxPolicyDto GetExgMailboxOwaPolicyDetails(int serverRoleId, string policyName);

        //Archive Mailbox Settings
        ExchangeArchiveMailboxDto AddArchiveMailbox(CreateArchiveMailboxDto arcMbxDet);
        ExchangeArchiveMailboxListDto GetArchiveMailboxSettings(GetArchiveMailboxSettingsDto mbcArcSettings);
        ExchangeArchiveMailboxDto UpdateArchiveMailboxQuota(UpdateArchiveMailboxDto mailboxInfo);
        StatusDto UpdateArchiveMailboxStatus(UpdateArchiveMailboxStatusDto mailboxInfo);

        //User Mailbox Settings
        StatusDto UpdateUserMailboxGeneralProperties(UpdateUserGeneralPropertiesDto mailboxGeneralProperties);
        UpdateUserGeneralPropertiesDto GetUserMailboxGeneralProperties(int exgMailboxId);
        StatusDto ChangeUserMailboxPassword(UserMailboxPasswordDto mailboxInfo);
        StatusDto UpdateUserPasswordResetSetting(ExchangePasswordResetSettingDto passwordResetSetting);
        UserMailboxAdvancedPropertiesDto UpdateUserMailboxAdvancedProperties(UserMailboxAdvancedPropertiesDto mailboxAdvancedProperties);
        /// <summary>
        /// The unit of work is optional and defaults to null, as in GetExgMailboxDetails and
        /// GetUserStatistics.
        /// </summary>
        UserMailboxAdvancedPropertiesDto GetUserMailboxAdvancedProperties(int mailboxId, IUnitOfWork uow = null);
        UserMailboxEmailAddressesDto GetUserEmailAddresses(int mailboxId);
        StatusDto AddUserEmailAddresses(AddUserMailboxEmailAddressDto mbxDet);
        StatusDto DeleteUserEmailAddresses(DeleteUserMailboxEmailAddressDto mbxDet);
        StatusDto SetPrimaryEmailAddress(SetPrimaryEmailAddressDto mbxDet);

        //User messaging permissions
        ExchangeRecipientListDto GetUserSendOnBehalfUsers(int mailboxId);
        /// <summary>
        /// Add and Remove for each permission list take the same ExchangeRecipientListDto type that
        /// the matching Get returns, and report only a StatusDto.
        /// </summary>
        StatusDto AddUserSendOnBehalfUsers(ExchangeRecipientListDto mbxDet);
        StatusDto RemoveUserSendOnBehalfUsers(ExchangeRecipientListDto mbxDet);

        ExchangeRecipientListDto GetUserAcceptedSenders(int mailboxId);
        StatusDto AddUserAcceptedSenders(ExchangeRecipientListDto mbxDet);
        StatusDto RemoveUserAcceptedSenders(ExchangeRecipientListDto mbxDet);

        ExchangeRecipientListDto GetUserRejectedSenders(int mailboxId);
        StatusDto AddUserRejectedSenders(ExchangeRecipientListDto mbxDet);
        StatusDto RemoveUserRejectedSenders(ExchangeRecipientListDto mbxDet);

        ExchangeRecipientListDto GetUserFullAccessPermission(int mailboxId);
        StatusDto AddUserFullAccessPermission(ExchangeRecipientListDto mbxDet);
        StatusDto RemoveUserFullAccessPermission(ExchangeRecipientListDto mbxDet);

        StatusDto AddUserSendAsPermission(ExchangeRecipientListDto mbxDet);
        StatusDto RemoveUserSendAsPermission(ExchangeRecipientListDto mbxDet);
        ExchangeRecipientListDto GetUserSendAsPermission(int mailboxId);

        //Email fowarding configurations
        ExchangeMailboxForwardingDto GetUserForwardingAddress(int mailboxId);
        StatusDto UpdateUserForwardingAddress(ExchangeMailboxForwardingDto mbxDet);

        //Compliance
        LitigationHoldSettingsDto GetMailboxLitigationHoldSettings(int mailboxId);
        LitigationHoldSettingsDto UpdateMailboxLitigationHoldSettings
            (LitigationHoldSettingsDto mbxlitigationHold);


        ExchangeRecipientListDto GetAllListsOfUserMailbox(int mailboxId);
        /// <summary>
        /// Unlike the permission methods, list membership changes return an
        /// ExchangeRecipientListDto instead of a StatusDto.
        /// </summary>
        ExchangeRecipientListDto AddUserMailboxToList(ExchangeRecipientListDto model);
        ExchangeRecipientListDto RemoveUserMailboxFromList(ExchangeRecipientListDto model);


        ExgMailboxDto GetExgMailboxDetails(int exgMailboxId, IUnitOfWork uow = null);
        ExchangeMailboxStatsDto GetUserStatistics(int mailboxId, IUnitOfWork uow = null);

        /// <summary>
        /// Takes a recipient list and returns an ExchangeBulkUserListDto, while the bulk add itself
        /// takes an ExgBulkMailboxesDto and the server role.
        /// </summary>
        ExchangeBulkUserListDto CheckBulkMailboxFeasibility(ExchangeRecipientListDto input);
        ExgBulkStatusDto AddExgBulkMailbox(ExgBulkMailboxesDto inputDto, ServerRoleDto serverRoleDetails);
        ExgBulkMailboxDto UpdateExgBulkMailbox(ExgEditBulkMailboxDto inputDto);

        StatusDto SetUserAutoReplyConfiguration(ExchangeMailboxOutOfOfficeDto mailboxOutOfOfficeDto);
        ExchangeMailboxOutOfOfficeDto GetMailboxAutoReplyConfiguration(int mailboxId);
        /// <summary>
        /// The new type is a plain string, so this signature puts no limit on its values.
        /// </summary>
        StatusDto ChangeMailboxType(int mailboxId, string mailboxType);


        StatusDto UpdateAccountExpiryDate(ExchangeUpdateAccountExpiryDateDto accountExpiryDateDto);
        ExchangeUpdateAccountExpiryDateDto GetAccountExpiryDate(int mailboxId);

        ExchangeMailboxEmailSignatureDto GetEmailSignature(int mailboxId);
        StatusDto SetEmailSignature(ExchangeMailboxEmailSignatureDto emailSignatureDto);
        EnterpriseUserDto GetEnterpriseUserDetails(string userName, string domain);

        StatusDto UpdateRetentionPolicySettings(ExchangeRetentionPolicySettingDto retenetionPolicySettings);

        InactiveUserListDto GetInActiveMailboxes(Models.Organization.OrganizationDto orgOU, int inactiveDays);


        #region outlook view policy

        StatusDto UpdateExgMailboxOWAPolicy(MailboxOWAPolicyDto exgMailboxDetails);

        MailboxOWAPolicyDto GetExgMailboxOWAPolicy(int mailboxId);

        OWAMailboxPolicyListDto GetAllOWAMailboxPolicies(ExchangePolicySearchDto searchDto);

        /// <summary>
        /// Reads a policy through a DefaultExchangePolicyDto rather than by mailbox id or policy
        /// name.
        /// </summary>
        OWAMailboxPolicyDto GetOWAPolicySetting(DefaultExchangePolicyDto policyDto);
        #endregion

        /// <summary>Queues the raise of the organization's maximum number of accepted domains.</summary>
        StatusDto TaskIncreaseMaxDomains(int organizationId);
    }
}
