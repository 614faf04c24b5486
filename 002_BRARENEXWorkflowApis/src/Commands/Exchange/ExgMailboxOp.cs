/*
 * Forms a thin layer over IExgMailboxTransaction that controllers call in two steps. First, a
 * GetValidated... check returns true together with a ready error response when a request must be
 * refused. Second, the job stamps the target mailbox's Id onto the incoming DTO and hands it to
 * the transaction. Reads are wrapped in MailboxOpResult. Mailboxes named only by resource id are
 * found through ByResourceId within ctx's organization, so ctx must be loaded first. Refusals
 * raised while a job runs come from the transaction as exceptions rather than as result values.
 */
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using BRARENEX.Workflow.Apis.Commands.Infrastructure;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Commands.Exchange
{
    /// <summary>
    /// What a mailbox getter of ExgMailboxOp answers: the settings read (Mailbox). The transactions
    /// answer a refusal by throwing it, so a result that comes back is no error.
    /// </summary>
    public class MailboxOpResult<T>
    {
        /// <summary>
        /// Holds whatever settings DTO the getter read, chosen by T, and not necessarily a mailbox.
        /// </summary>
        public T Mailbox { get; set; }

        /// <summary>
        /// Always answers false with a null response, because refusals arrive as exceptions. This
        /// lets callers test every result the same way as other op results.
        /// </summary>
        public bool IsErrorResponse(out HttpResponseMessage response)
        {
            response = null;
            return false;
        }
    }

    /// <summary>
    /// The mailbox jobs of ExgMailboxController, each done by ExgMailboxTransaction on the mailbox's
    /// Exchange server; the mailbox and its organization come in with each call.
    /// </summary>
    public class ExgMailboxOp
    {
        /// <summary>
        /// The only state, shared by every check, read and job.
        /// </summary>
        private readonly IExgMailboxTransaction _tx;

        public ExgMailboxOp(IExgMailboxTransaction exgMailboxTransaction)
        {
            _tx = exgMailboxTransaction;
        }

        /// <summary>
        /// Wraps any read settings object, so each getter below stays a one-line call.
        /// </summary>
        private static MailboxOpResult<T> Read<T>(T settings) => new MailboxOpResult<T> { Mailbox = settings };

        /// <summary>
        /// Fetches all mailboxes of ctx's organization and matches the resource id in memory; the
        /// first match wins. No match throws the NotFound refusal built by
        /// ExgConfTransaction.Refusal, so callers never get null back. Before ctx is loaded,
        /// OrganizationId is 0.
        /// </summary>
        private ExgMailboxDto ByResourceId(string resourceId, ExgConfigurationOpContext ctx) =>
            _tx.GetAllExgMailboxes(new ExgMailboxSearchDto { OrganizationId = ctx.EProvisioningContext.OrganizationId }).Mailboxes.FirstOrDefault(x => x.ResourceId == resourceId)
            ?? throw BRARENEX.Workflow.Apis.Transactions.ExgConfTransaction.Refusal(System.Net.HttpStatusCode.NotFound, "mailbox not found");

        #region Checks

        /// <summary>A mailbox is added to an Exchange organization only.</summary>
        public bool GetValidatedResponseForAddMailbox(ExgAddMailboxDto input, ExgConfigurationOpContext ctx, int apiUserId, out HttpResponseMessage response) =>
            ctx.Refuses(ctx.OrgDetails.ServerRoleId == 0, "the organization has no Exchange server", out response);

        /// <summary>
        /// Uses the static Refuse directly, so a missing mailbox answers 404 rather than the 400 of
        /// the other checks. Only null is refused.
        /// </summary>
        public bool GetValidatedResponseForMailboxActions(ExgMailboxDto mailbox, int apiUserId, out HttpResponseMessage response) =>
            ExgConfigurationOpContext.Refuse(mailbox == null, System.Net.HttpStatusCode.NotFound, "mailbox not found", out response);

        /// <summary>
        /// Tests only the shape of the address: empty, or lacking '@', is refused. For example, "x"
        /// is refused and "x@y" passes. The mailbox id is not consulted.
        /// </summary>
        public bool GetValidatedResponseForMailboxEmailAddresses(int mailboxId, ExgConfigurationOpContext ctx, string emailAddress, out HttpResponseMessage response) =>
            ctx.Refuses(string.IsNullOrEmpty(emailAddress) || !emailAddress.Contains("@"), "an e-mail address is needed", out response);

        /// <summary>
        /// A null or empty forwarding address passes. Only a non-empty address without '@' is
        /// refused.
        /// </summary>
        public bool GetValidatedResponseForAddUserForwardingAddress(ExgConfigurationOpContext ctx, ExchangeMailboxForwardingDto input, out HttpResponseMessage response) =>
            ctx.Refuses(!string.IsNullOrEmpty(input.EmailAddress) && !input.EmailAddress.Contains("@"), "the forwarding address is no e-mail address", out response);

        /// <summary>
        /// Refused only when no policy name is given.
        /// </summary>
        public bool GetValidatedResponseForUpdateASyncPolicy(UpdateMailboxASyncDto input, ExgConfigurationOpContext ctx, int serverRoleId, out HttpResponseMessage response) =>
            ctx.Refuses(string.IsNullOrEmpty(input.ActiveSyncMailboxPolicy), "an ActiveSync policy is needed", out response);

        /// <summary>
        /// Reads the archive settings live. The request is refused if any archive entry is enabled,
        /// so a disabled archive entry does not block adding one.
        /// </summary>
        public bool GetValidatedResponseForAddArchiveMailbox(int serverRoleId, int mailboxId, ExgConfigurationOpContext ctx, out HttpResponseMessage response) =>
            ctx.Refuses(_tx.GetArchiveMailboxSettings(new GetArchiveMailboxSettingsDto { MailboxId = mailboxId }).ArchiveMailboxes.Any(x => x.IsEnabled), "the mailbox has an archive", out response);

        /// <summary>
        /// Refused only when the mailbox has no archive entry at all, enabled or disabled. This is
        /// the reverse of the add check.
        /// </summary>
        public bool GetValidatedResponseForUpdateArchiveMailbox(int mailboxId, ExgConfigurationOpContext ctx, out HttpResponseMessage response) =>
            ctx.Refuses(!_tx.GetArchiveMailboxSettings(new GetArchiveMailboxSettingsDto { MailboxId = mailboxId }).ArchiveMailboxes.Any(), "the mailbox has no archive", out response);

        /// <summary>
        /// A null list and an empty list are both refused.
        /// </summary>
        public bool GetResponseForExchCheckBulkMailboxFeasibility(ExchangeRecipientListDto input, ExgConfigurationOpContext ctx, out HttpResponseMessage response) =>
            ctx.Refuses(input.ExchangeRecipients == null || input.ExchangeRecipients.Count == 0, "no users are named", out response);

        #endregion

        #region Mailboxes

        /// <summary>
        /// Passes the input straight through with null as the transaction's second argument.
        /// </summary>
        public ExgMailboxDto AddMailbox(ExgAddMailboxDto input, ExgConfigurationOpContext ctx) => _tx.AddExgMailbox(input, null);

        /// <summary>
        /// The lookup runs before Task.FromResult, so a missing mailbox throws from this call
        /// itself rather than faulting the returned task. The organization searched is ctx's, not
        /// organizationId.
        /// </summary>
        public Task<MailboxOpResult<ExgMailboxDto>> GetMailboxDetailsAsync(int organizationId, ExgConfigurationOpContext ctx, string resourceId) =>
            Task.FromResult(Read(ByResourceId(resourceId, ctx)));

        /// <summary>
        /// Resolves the mailbox by input.ResourceId inside ctx's organization first, so a resource
        /// belonging to another organization is reported as not found.
        /// </summary>
        public StatusDto ApplyMailboxAction(ExgMailboxEnableDisableDto input, ExgConfigurationOpContext ctx) =>
            _tx.SetMailboxStatus(ByResourceId(input.ResourceId, ctx).Id, input.MailboxAccountStatus);

        /// <summary>
        /// Resolves the same way as the status change, then deletes by the mailbox's Id, always
        /// passing 0 as the second argument.
        /// </summary>
        public StatusDto ApplyMailboxDeletion(ExgMailboxEnableDisableDto input, ExgConfigurationOpContext ctx) =>
            _tx.DeleteExgMailbox(ByResourceId(input.ResourceId, ctx).Id, 0);

        /// <summary>
        /// Here the mailbox comes in already resolved by the caller, so no lookup or refusal
        /// happens in this method.
        /// </summary>
        public StatusDto ChangeMailboxType(ExgMailboxDto mailbox, string mailboxType, ExgConfigurationOpContext ctx) => _tx.ChangeMailboxType(mailbox.Id, mailboxType);

        /// <summary>The data a workflow hook of the operation carries; no hook is registered for these operations.</summary>
        public object GetHookDataObject(string referenceNumber) => null;

        #endregion

        #region Settings read

        /// <summary>
        /// Each getter reads by the resolved mailbox's Id alone; ctx plays no part.
        /// </summary>
        public MailboxOpResult<UpdateUserGeneralPropertiesDto> GetUserMailboxGeneralProperties(ExgMailboxDto mailbox, ExgConfigurationOpContext ctx) => Read(_tx.GetUserMailboxGeneralProperties(mailbox.Id));
        public MailboxOpResult<UserMailboxAdvancedPropertiesDto> GetUserMailboxAdvancedProperties(ExgMailboxDto mailbox, ExgConfigurationOpContext ctx) => Read(_tx.GetUserMailboxAdvancedProperties(mailbox.Id));
        public MailboxOpResult<UserMailboxEmailAddressesDto> GetUserMailboxEmailAddresses(ExgMailboxDto mailbox, ExgConfigurationOpContext ctx) => Read(_tx.GetUserEmailAddresses(mailbox.Id));
        public MailboxOpResult<ExchangeRecipientListDto> GetUserSendOnBehalfUsers(ExgMailboxDto mailbox, ExgConfigurationOpContext ctx) => Read(_tx.GetUserSendOnBehalfUsers(mailbox.Id));
        public MailboxOpResult<ExchangeRecipientListDto> GetUserAcceptedSenders(ExgMailboxDto mailbox, ExgConfigurationOpContext ctx) => Read(_tx.GetUserAcceptedSenders(mailbox.Id));
        public MailboxOpResult<ExchangeRecipientListDto> GetUserRejectedSenders(ExgMailboxDto mailbox, ExgConfigurationOpContext ctx) => Read(_tx.GetUserRejectedSenders(mailbox.Id));
        public MailboxOpResult<ExchangeRecipientListDto> GetUserSendAsPermission(ExgMailboxDto mailbox, ExgConfigurationOpContext ctx) => Read(_tx.GetUserSendAsPermission(mailbox.Id));
        public MailboxOpResult<ExchangeRecipientListDto> GetUserFullAccessPermission(ExgMailboxDto mailbox, ExgConfigurationOpContext ctx) => Read(_tx.GetUserFullAccessPermission(mailbox.Id));
        public MailboxOpResult<ExchangeMailboxForwardingDto> GetUserForwardingAddress(ExgMailboxDto mailbox, ExgConfigurationOpContext ctx) => Read(_tx.GetUserForwardingAddress(mailbox.Id));
        public MailboxOpResult<ExchangeMailboxStatsDto> GetUserStatistics(ExgMailboxDto mailbox, ExgConfigurationOpContext ctx) => Read(_tx.GetUserStatistics(mailbox.Id));
        public MailboxOpResult<LitigationHoldSettingsDto> GetMailboxLitigationHoldSettings(ExgMailboxDto mailbox, ExgConfigurationOpContext ctx) => Read(_tx.GetMailboxLitigationHoldSettings(mailbox.Id));
        public MailboxOpResult<ExchangeRecipientListDto> GetAllListsOfUserMailbox(ExgMailboxDto mailbox, ExgConfigurationOpContext ctx) => Read(_tx.GetAllListsOfUserMailbox(mailbox.Id));
        public MailboxOpResult<ExchangeMailboxOutOfOfficeDto> GetMailboxAutoReplyConfiguration(ExgMailboxDto mailbox, ExgConfigurationOpContext ctx) => Read(_tx.GetMailboxAutoReplyConfiguration(mailbox.Id));
        public MailboxOpResult<MailboxOWAPolicyDto> GetExgMailboxOWAPolicy(ExgMailboxDto mailbox, ExgConfigurationOpContext ctx) => Read(_tx.GetExgMailboxOWAPolicy(mailbox.Id));
        public MailboxOpResult<ExchangeUpdateAccountExpiryDateDto> GetAccountExpiryDate(ExgMailboxDto mailbox, ExgConfigurationOpContext ctx) => Read(_tx.GetAccountExpiryDate(mailbox.Id));
        public MailboxOpResult<ExchangeMailboxEmailSignatureDto> GetEmailSignature(ExgMailboxDto mailbox, ExgConfigurationOpContext ctx) => Read(_tx.GetEmailSignature(mailbox.Id));

        /// <summary>
        /// With no archive entry, returns a placeholder carrying the mailbox's Id and Guid.Empty as
        /// ArchiveGuid rather than null. With several entries, only the first is shown.
        /// </summary>
        public MailboxOpResult<ExchangeArchiveMailboxDto> GetArchiveMailboxDetailsAsync(ExgMailboxDto mailbox, ExgConfigurationOpContext ctx) =>
            Read(_tx.GetArchiveMailboxSettings(new GetArchiveMailboxSettingsDto { MailboxId = mailbox.Id }).ArchiveMailboxes.FirstOrDefault() ?? new ExchangeArchiveMailboxDto { MailboxId = mailbox.Id, ArchiveGuid = System.Guid.Empty.ToString() });

        /// <summary>
        /// Takes a bare mailbox id, so no existence check happens here. The read runs before
        /// Task.FromResult, so its exceptions surface directly.
        /// </summary>
        public Task<MailboxActiveSyncSettingsDto> GetMailboxASyncPolicyAsync(int mailboxId, ExgConfigurationOpContext ctx) =>
            Task.FromResult(_tx.GetExgMailboxASyncPolicy(new GetExgMailboxASyncPolicyDto { MailboxId = mailboxId }));

        #endregion

        #region Settings changed

        /// <summary>
        /// Each update below overwrites the DTO's MailboxId with the resolved mailbox's Id before
        /// passing it on. An id sent in the request body therefore never picks the target, and the
        /// caller's DTO is changed in place.
        /// </summary>
        public StatusDto UpdateUserMailboxGeneralProperties(ExgMailboxDto mailbox, UpdateUserGeneralPropertiesDto input, ExgConfigurationOpContext ctx)
        {
            input.MailboxId = mailbox.Id;
            return _tx.UpdateUserMailboxGeneralProperties(input);
        }

        /// <summary>
        /// The extra apiUserId plays no part in the update.
        /// </summary>
        public StatusDto UpdateUserMailboxAdvancedProperties(ExgMailboxDto mailbox, UserMailboxAdvancedPropertiesDto input, ExgConfigurationOpContext ctx, int apiUserId)
        {
            input.MailboxId = mailbox.Id;
            return _tx.UpdateUserMailboxAdvancedProperties(input);
        }

        public StatusDto UpdateRetentionPolicySettings(ExgMailboxDto mailbox, ExchangeRetentionPolicySettingDto input, ExgConfigurationOpContext ctx)
        {
            input.MailboxId = mailbox.Id;
            return _tx.UpdateRetentionPolicySettings(input);
        }

        public StatusDto AddUserMailboxEmailAddresses(ExgMailboxDto mailbox, AddUserMailboxEmailAddressDto input, ExgConfigurationOpContext ctx)
        {
            input.MailboxId = mailbox.Id;
            return _tx.AddUserEmailAddresses(input);
        }

        public StatusDto DeleteUserMailboxEmailAddresses(ExgMailboxDto mailbox, DeleteUserMailboxEmailAddressDto input, ExgConfigurationOpContext ctx)
        {
            input.MailboxId = mailbox.Id;
            return _tx.DeleteUserEmailAddresses(input);
        }

        public StatusDto SetPrimaryEmailAddresses(ExgMailboxDto mailbox, SetPrimaryEmailAddressDto input, ExgConfigurationOpContext ctx)
        {
            input.MailboxId = mailbox.Id;
            return _tx.SetPrimaryEmailAddress(input);
        }

        /// <summary>
        /// Does the same stamping for the recipient-list jobs and returns the very instance it was
        /// given.
        /// </summary>
        private static ExchangeRecipientListDto Of(ExgMailboxDto mailbox, ExchangeRecipientListDto input)
        {
            input.MailboxId = mailbox.Id;
            return input;
        }

        /// <summary>
        /// Each add/remove pair differs only in the transaction call; the recipients are passed
        /// exactly as sent.
        /// </summary>
        public StatusDto AddUserSendOnBehalfUsers(ExgMailboxDto mailbox, ExchangeRecipientListDto input, ExgConfigurationOpContext ctx) => _tx.AddUserSendOnBehalfUsers(Of(mailbox, input));
        public StatusDto RemoveUserSendOnBehalfUsers(ExgMailboxDto mailbox, ExchangeRecipientListDto input, ExgConfigurationOpContext ctx) => _tx.RemoveUserSendOnBehalfUsers(Of(mailbox, input));
        public StatusDto AddUserAcceptedSenders(ExgMailboxDto mailbox, ExchangeRecipientListDto input, ExgConfigurationOpContext ctx) => _tx.AddUserAcceptedSenders(Of(mailbox, input));
        public StatusDto RemoveUserAcceptedSenders(ExgMailboxDto mailbox, ExchangeRecipientListDto input, ExgConfigurationOpContext ctx) => _tx.RemoveUserAcceptedSenders(Of(mailbox, input));
        public StatusDto AddUserRejectedSenders(ExgMailboxDto mailbox, ExchangeRecipientListDto input, ExgConfigurationOpContext ctx) => _tx.AddUserRejectedSenders(Of(mailbox, input));
        public StatusDto RemoveUserRejectedSenders(ExgMailboxDto mailbox, ExchangeRecipientListDto input, ExgConfigurationOpContext ctx) => _tx.RemoveUserRejectedSenders(Of(mailbox, input));
        public StatusDto AddUserFullAccessPermission(ExgMailboxDto mailbox, ExchangeRecipientListDto input, ExgConfigurationOpContext ctx) => _tx.AddUserFullAccessPermission(Of(mailbox, input));
        public StatusDto RemoveUserFullAccessPermission(ExgMailboxDto mailbox, ExchangeRecipientListDto input, ExgConfigurationOpContext ctx) => _tx.RemoveUserFullAccessPermission(Of(mailbox, input));
        public StatusDto AddUserSendAsPermission(ExgMailboxDto mailbox, ExchangeRecipientListDto input, ExgConfigurationOpContext ctx) => _tx.AddUserSendAsPermission(Of(mailbox, input));
        public StatusDto RemoveUserSendAsPermission(ExgMailboxDto mailbox, ExchangeRecipientListDto input, ExgConfigurationOpContext ctx) => _tx.RemoveUserSendAsPermission(Of(mailbox, input));
        public StatusDto AddUserMailboxToList(ExgMailboxDto mailbox, ExchangeRecipientListDto input, ExgConfigurationOpContext ctx) => _tx.AddUserMailboxToList(Of(mailbox, input));
        public StatusDto RemoveUserMailboxFromList(ExgMailboxDto mailbox, ExchangeRecipientListDto input, ExgConfigurationOpContext ctx) => _tx.RemoveUserMailboxFromList(Of(mailbox, input));

        /// <summary>Forwards to the recipient's address, or (isForwardSet) to an outside SMTP address, keeping a copy when deliverToBoth.</summary>
        public StatusDto UpdateUserForwardingAddress(ExgMailboxDto mailbox, bool isForwardSet, string emailAddress, string forwardingSmtpAddress, bool discardMailOnEN, bool deliverToBoth, ExgConfigurationOpContext ctx) =>
            _tx.UpdateUserForwardingAddress(new ExchangeMailboxForwardingDto { MailboxId = mailbox.Id, ForwardingAddress = isForwardSet ? forwardingSmtpAddress : emailAddress, DeliverToMailboxAndForward = deliverToBoth });

        public StatusDto UpdateMailboxLitigationHoldSettings(ExgMailboxDto mailbox, LitigationHoldSettingsDto input, ExgConfigurationOpContext ctx)
        {
            input.MailboxId = mailbox.Id;
            return _tx.UpdateMailboxLitigationHoldSettings(input);
        }

        /// <summary>
        /// The only update that resolves its own mailbox, by input.ResourceId in ctx's
        /// organization, so it can throw the NotFound refusal from ByResourceId.
        /// </summary>
        public StatusDto UpdateMailboxASyncPolicy(UpdateMailboxASyncDto input, ExgConfigurationOpContext ctx)
        {
            input.MailboxId = ByResourceId(input.ResourceId, ctx).Id;
            return _tx.UpdateExgMailboxASyncPolicy(input);
        }

        public StatusDto UpdateMailboxOWAPolicy(ExgMailboxDto mailbox, MailboxOWAPolicyDto input, ExgConfigurationOpContext ctx)
        {
            input.MailboxId = mailbox.Id;
            return _tx.UpdateExgMailboxOWAPolicy(input);
        }

        public StatusDto SetUserAutoReplyConfiguration(ExchangeMailboxOutOfOfficeDto input, ExgMailboxDto mailbox, ExgConfigurationOpContext ctx)
        {
            input.MailboxId = mailbox.Id;
            return _tx.SetUserAutoReplyConfiguration(input);
        }

        /// <summary>
        /// This DTO spells its id MailBoxId, with a capital B.
        /// </summary>
        public StatusDto SetEmailSignature(ExgMailboxDto mailbox, ExchangeMailboxEmailSignatureDto input, ExgConfigurationOpContext ctx)
        {
            input.MailBoxId = mailbox.Id;
            return _tx.SetEmailSignature(input);
        }

        /// <summary>
        /// Does not itself test whether an archive exists; the matching check is
        /// GetValidatedResponseForAddArchiveMailbox.
        /// </summary>
        public StatusDto AddArchiveMailbox(ExgMailboxDto mailbox, CreateArchiveMailboxDto input, ExgConfigurationOpContext ctx)
        {
            input.MailboxId = mailbox.Id;
            return _tx.AddArchiveMailbox(input);
        }

        /// <summary>
        /// An archive update goes to the transaction's quota update.
        /// </summary>
        public StatusDto UpdateArchiveMailbox(ExgMailboxDto mailbox, UpdateArchiveMailboxDto input, ExgConfigurationOpContext ctx)
        {
            input.MailboxId = mailbox.Id;
            return _tx.UpdateArchiveMailboxQuota(input);
        }

        public StatusDto UpdateArchiveMailboxStatus(ExgMailboxDto mailbox, UpdateArchiveMailboxStatusDto input, ExgConfigurationOpContext ctx)
        {
            input.MailboxId = mailbox.Id;
            return _tx.UpdateArchiveMailboxStatus(input);
        }

        #endregion
    }
}
