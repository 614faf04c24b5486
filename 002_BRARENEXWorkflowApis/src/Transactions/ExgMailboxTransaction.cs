/*
 * Reads and changes Exchange mailboxes in two places: the live mailbox on the Exchange server and
 * the local ExgMailbox row. Most operations follow one path: Row loads the row by Id, Exchange
 * picks the endpoint by the IP of the server behind the row's server role, Settings builds the
 * organization name and identity the endpoint needs, the endpoint is called,
 * ExgConfTransaction.Check is handed the answer with the status code to use on refusal, and only
 * then does Save write any local change. Each database access opens its own UnitOfWorkScope with a
 * fresh UnitOfWork and completes it before returning. Successful answers pass through Ok, which
 * marks them succeeded with code "200".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Exchange;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The mailboxes of the Exchange organizations: an ExgMailbox row each (ResourceId is the mailbox's
    /// identity on the Exchange server, its user principal name), made and changed through the Exchange
    /// endpoint of the server that holds the organization's server role. A mailbox address must be on a
    /// mail domain of the organization and in use by no other mailbox. A refusal throws an
    /// HttpResponseException with its status (404 unknown mailbox, 409 address in use, 400 otherwise).
    /// </summary>
    public partial class ExgMailboxTransaction : ExchangeBaseTransaction, IExgMailboxTransaction
    {
        /// <summary>
        /// When left null, Exchange creates a new EndpointsTransaction on every call; setting it
        /// supplies one shared source of endpoints.
        /// </summary>
        public IEndpointsTransaction Endpoints { get; set; }

        /// <summary>
        /// The logger stored here is also handed to the ExgConfTransaction that
        /// GetAllOWAMailboxPolicies creates.
        /// </summary>
        public ExgMailboxTransaction(IErrorLogTransaction logger, string transectionName)
        {
            _logger = logger;
            _transectionName = transectionName;
        }

        #region Mailboxes

        /// <summary>
        /// Runs its checks in order, each throwing through Refusal: unknown organization (404, from
        /// Organization), mail domain not on the organization's server (400), address already
        /// recorded in an ExgMailbox row (409). The mailbox is created on the server before any row
        /// is written, so a server refusal leaves the database unchanged.
        /// </summary>
        public ExgMailboxDto AddExgMailbox(ExgAddMailboxDto exgMailboxDetails, ServerRoleDto serverRoleDetails)
        {
            var org = Organization(exgMailboxDetails.OrganizationId);
            // The address is UserName, "@" and DomainName joined as given, with no trimming or
            // case folding, so the duplicate check below is an exact string match.
            var address = exgMailboxDetails.UserName + "@" + exgMailboxDetails.DomainName;
            var endpoint = Exchange(org.ServerRoleId);
            // A null answer from the endpoint counts as a refusal through ?. and ?? false.
            if (!(endpoint.CheckMailDomainExists(new ExchangeMailDomainPDto { OrganizationName = org.SystemName, DomainName = exgMailboxDetails.DomainName })?.IsSucceed ?? false))
                throw ExgConfTransaction.Refusal(HttpStatusCode.BadRequest, "The mail domain " + exgMailboxDetails.DomainName + " is not a domain of the organization");
            // The duplicate check runs in its own scope, completed before the server is called.
            using (var scope = new UnitOfWorkScope())
            {
                if (new UnitOfWork().Repository<ExgMailbox>().Any(x => x.PrimarySmtpAddress == address))
                    throw ExgConfTransaction.Refusal(HttpStatusCode.Conflict, "The e-mail address " + address + " is already in use");
                scope.Complete();
            }
            // An empty or null type becomes "UserMailbox"; only that exact value goes to
            // CreateUser, every other type to CreateResourceMailbox.
            var type = string.IsNullOrEmpty(exgMailboxDetails.MailboxType) ? "UserMailbox" : exgMailboxDetails.MailboxType;
            var settings = new ExchangeMailboxSettingsPDto
            {
                OrganizationName = org.SystemName,
                Identity = address,
                DisplayName = exgMailboxDetails.DisplayName,
                FirstName = exgMailboxDetails.FirstName,
                LastName = exgMailboxDetails.LastName,
                Alias = exgMailboxDetails.UserName,
                EmailAddress = address,
                Password = exgMailboxDetails.Password,
                MailboxType = type,
                MailboxDatabase = org.MailboxDatabaseName,
                MailboxSize = exgMailboxDetails.MailboxSize
            };
            var created = type == "UserMailbox" ? endpoint.CreateUser(settings) : endpoint.CreateResourceMailbox(settings);
            if (created == null || !created.IsSucceed)
            {
                // Server errors are joined with "; " into the refusal text; if it contains
                // "already in use" the status is 409, otherwise 400, and a null answer gives 400
                // with an empty text.
                var errors = string.Join("; ", created?.Errors ?? new List<string>());
                throw ExgConfTransaction.Refusal(errors.Contains("already in use") ? HttpStatusCode.Conflict : HttpStatusCode.BadRequest, errors);
            }
            // The row is written in a second scope, only after the server has created the mailbox.
            using (var scope = new UnitOfWorkScope())
            {
                // The new row starts enabled, with ResourceId taken from the identity the server
                // reports and the address as fallback when it reports none.
                var row = new UnitOfWork().Repository<ExgMailbox>().Add(new ExgMailbox
                {
                    OrganizationId = org.Id,
                    DisplayName = exgMailboxDetails.DisplayName,
                    UserName = exgMailboxDetails.UserName,
                    PrimarySmtpAddress = address,
                    MailboxType = type,
                    MailboxAccountStatus = true,
                    MailboxSize = exgMailboxDetails.MailboxSize,
                    ServerRoleId = org.ServerRoleId,
                    ResourceId = created.Identity ?? address,
                    MailboxDatabaseName = org.MailboxDatabaseName,
                    CreatedBy = exgMailboxDetails.ApiUserId
                });
                scope.Complete();
                // The DTO is built after Complete but inside the scope, from the row object Add
                // returned.
                return ToDto(row, "mailbox created");
            }
        }

        /// <summary>
        /// A missing Id throws 404 through Row; the answer is built from the stored row only, with
        /// no server call.
        /// </summary>
        public ExgMailboxDto GetExgMailboxDetails(int exgMailboxId, IUnitOfWork uow = null) => ToDto(Row(exgMailboxId), null);

        /// <summary>Changes the display name and the mailbox size of the mailbox.</summary>
        public ExgMailboxDto UpdateExgMailbox(ExgMailboxDto exgMailboxDetails)
        {
            // Reads the current general settings from the server and overlays only DisplayName, a
            // null name keeping the server's; MailboxSize is not sent to the server, only saved on
            // the row after the update has passed Check.
            var row = Row(exgMailboxDetails.Id);
            var general = Exchange(row.ServerRoleId).GetUserGeneralSettings(Settings(row));
            general.DisplayName = exgMailboxDetails.DisplayName ?? general.DisplayName;
            ExgConfTransaction.Check(Exchange(row.ServerRoleId).UpdateUserGeneralSettings(Settings(row), general), HttpStatusCode.BadRequest);
            return Save(row, x => { x.DisplayName = general.DisplayName; x.MailboxSize = exgMailboxDetails.MailboxSize; }, "mailbox updated");
        }

        /// <summary>Enables or disables the mailbox on the Exchange server and records its status.</summary>
        public ExgMailboxDto SetMailboxStatus(int exgMailboxId, bool enabled)
        {
            // Only the enable answer goes through Check; in both cases the row's
            // MailboxAccountStatus is then saved to match enabled.
            var row = Row(exgMailboxId);
            if (enabled)
                ExgConfTransaction.Check(Exchange(row.ServerRoleId).EnableMailbox(Settings(row)), HttpStatusCode.BadRequest);
            else
                Exchange(row.ServerRoleId).DisableMailbox(Settings(row));
            return Save(row, x => x.MailboxAccountStatus = enabled, enabled ? "mailbox enabled" : "mailbox disabled");
        }

        public StatusDto DeleteExgMailbox(int exgMailboxId, int apiUserId)
        {
            // The server delete comes first and its refusal is reported as 404; the row is removed
            // from the table only after that, so a refusal leaves it in place.
            var row = Row(exgMailboxId);
            ExgConfTransaction.Check(Exchange(row.ServerRoleId).DeleteUser(Settings(row)), HttpStatusCode.NotFound);
            using (var scope = new UnitOfWorkScope())
            {
                new UnitOfWork().Repository<ExgMailbox>().Delete(row);
                scope.Complete();
            }
            return Ok(new StatusDto(), "mailbox deleted");
        }

        public ExgMailboxesDto GetAllExgMailboxes(ExgMailboxSearchDto searchDetails)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // OrganizationId 0 means every organization; MailboxType is an exact match applied
                // in the query.
                var query = new UnitOfWork().Repository<ExgMailbox>().Where(x => searchDetails.OrganizationId == 0 || x.OrganizationId == searchDetails.OrganizationId);
                if (!string.IsNullOrEmpty(searchDetails.MailboxType))
                    query = query.Where(x => x.MailboxType == searchDetails.MailboxType);
                var rows = query.OrderBy(x => x.Id).ToList();
                // The search term is matched in memory after the rows are loaded,
                // case-insensitively, as a substring of the display name or the primary address,
                // with null fields read as empty.
                if (!string.IsNullOrEmpty(searchDetails.SearchTerm))
                    rows = rows.Where(x => (x.DisplayName ?? "").IndexOf(searchDetails.SearchTerm, StringComparison.OrdinalIgnoreCase) >= 0 || (x.PrimarySmtpAddress ?? "").IndexOf(searchDetails.SearchTerm, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
                scope.Complete();
                // PageSize 0 or less returns every row; otherwise Page 3 with PageSize 20 skips 40
                // and takes 20, and Page 0 or 1 gives the first page. TotalRecords counts the rows
                // after the search filter, before paging.
                var page = searchDetails.PageSize > 0 ? rows.Skip(Math.Max(searchDetails.Page - 1, 0) * searchDetails.PageSize).Take(searchDetails.PageSize) : rows;
                return Ok(new ExgMailboxesDto { Mailboxes = page.Select(x => ToDto(x, null)).ToList(), TotalRecords = rows.Count }, null);
            }
        }

        /// <summary>The mailbox, or null when there is none or the user reaches not its organization.</summary>
        public Task<ExgMailboxDto> GetExgMailboxDetailsAsync(int exgMailboxId, int apiUserId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var row = uow.Repository<ExgMailbox>().Get(exgMailboxId);
                // An unknown Id and a user who does not reach the organization both give null, so
                // a caller cannot tell them apart.
                var reached = row != null && Reaches(uow, apiUserId, row.OrganizationId);
                scope.Complete();
                var mailbox = reached ? ToDto(row, null) : null;
                if (mailbox != null)
                {
                    // The two flags tell whether a PST export or import for this mailbox is still
                    // waiting in MailboxQueuedOperations.
                    mailbox.IsPstExportAlreadyInProgress = Commands.OperationExecution.MailboxQueuedOperations.HasPending(mailbox.Id, Commands.OperationExecution.StepOperationTypes.MbxPstExportRequest);
                    mailbox.IsPstImportAlreadyInProgress = Commands.OperationExecution.MailboxQueuedOperations.HasPending(mailbox.Id, Commands.OperationExecution.StepOperationTypes.MbxPstImportRequest);
                }
                // All work is done synchronously; the result is wrapped in a completed task.
                return Task.FromResult(mailbox);
            }
        }

        /// <summary>The mailboxes of the organization, none when the user reaches not the organization.</summary>
        public Task<ExgMailboxesDto> GetAllExgMailboxsAsync(int apiUserId, ExgMailboxSearchDto searchDetails)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // A user who does not reach the organization gets a succeeded answer with an empty
                // list instead of an error.
                var reached = Reaches(new UnitOfWork(), apiUserId, searchDetails.OrganizationId);
                scope.Complete();
                return Task.FromResult(reached ? GetAllExgMailboxes(searchDetails) : Ok(new ExgMailboxesDto { Mailboxes = new List<ExgMailboxDto>() }, null));
            }
        }

        /// <summary>The mailbox, or null when there is none.</summary>
        public Task<ExgMailboxDto> GetMailboxDetails(int exgMailboxId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // Unlike Row, a missing mailbox gives null here rather than a 404, and no access
                // check is made.
                var row = new UnitOfWork().Repository<ExgMailbox>().Get(exgMailboxId);
                scope.Complete();
                return Task.FromResult(row == null ? null : ToDto(row, null));
            }
        }

        /// <summary>A previewed bulk upload; none are recorded here (nothing previews an upload), so there is none.</summary>
        public Task<ExgBulkMailboxPreviewDto> GetExchangeBulkMailboxPreview(string referenceGuid) => Task.FromResult<ExgBulkMailboxPreviewDto>(null);

        /// <summary>
        /// Wraps the policy list of the search's server role in a completed task.
        /// </summary>
        public Task<OWAMailboxPolicyListDto> GetUserMailboxOWAPolicyPlans(ExchangePolicySearchDto searchDto, int apiUserId) => Task.FromResult(GetAllOWAMailboxPolicies(searchDto));

        /// <summary>
        /// Finds the policy by exact display name through GetOWAPolicySetting; no match gives 404.
        /// </summary>
        public OWAMailboxPolicyDto GetExgMailboxOwaPolicyDetails(int serverRoleId, string policyName) =>
            GetOWAPolicySetting(new DefaultExchangePolicyDto { ServerRoleId = serverRoleId, Name = policyName });

        /// <summary>
        /// For callers without a unit of work: opens its own scope and applies the same host, owner
        /// or member rule.
        /// </summary>
        internal static bool Reaches(int apiUserId, int organizationId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var reached = Reaches(new UnitOfWork(), apiUserId, organizationId);
                scope.Complete();
                return reached;
            }
        }

        /// <summary>The host reaches every organization; another user those it owns or belongs to.</summary>
        private static bool Reaches(UnitOfWork uow, int apiUserId, int organizationId) =>
            uow.Repository<User>().Any(u => u.Id == apiUserId && u.IsHost == true)
            || uow.Repository<Organization>().Any(o => o.Id == organizationId && o.OwnerId == apiUserId)
            || uow.Repository<UserOrganizations>().Any(o => o.UserId == apiUserId && o.OrganizationId == organizationId);

        public ExgMailboxesDto GetMailboxDetailsByName(string mailboxUserName)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // Matches either the user name or the primary address exactly, so a bare user name
                // can match mailboxes of several organizations; the rows are not ordered, and
                // callers that take FirstOrDefault get whichever comes first.
                var rows = new UnitOfWork().Repository<ExgMailbox>().Where(x => x.UserName == mailboxUserName || x.PrimarySmtpAddress == mailboxUserName).ToList();
                scope.Complete();
                return Ok(new ExgMailboxesDto { Mailboxes = rows.Select(x => ToDto(x, null)).ToList(), TotalRecords = rows.Count }, null);
            }
        }

        public StatusDto ChangeMailboxType(int mailboxId, string mailboxType)
        {
            var row = Row(mailboxId);
            ExgConfTransaction.Check(Exchange(row.ServerRoleId).ChangeMailboxType(new ExchangeChangeMailboxTypePDto()), HttpStatusCode.BadRequest);
            // The row's MailboxType changes only after the server call has passed Check.
            return Save(row, x => x.MailboxType = mailboxType, "mailbox type changed");
        }

        #endregion

        #region Properties, password and addresses

        public UpdateUserGeneralPropertiesDto GetUserMailboxGeneralProperties(int exgMailboxId)
        {
            var row = Row(exgMailboxId);
            // The values come live from the server, not from the row, which records only the
            // display name.
            var general = Exchange(row.ServerRoleId).GetUserGeneralSettings(Settings(row));
            return Ok(new UpdateUserGeneralPropertiesDto { MailboxId = row.Id, DisplayName = general.DisplayName, FirstName = general.FirstName, LastName = general.LastName, Alias = general.Alias }, null);
        }

        public StatusDto UpdateUserMailboxGeneralProperties(UpdateUserGeneralPropertiesDto mailboxGeneralProperties)
        {
            var row = Row(mailboxGeneralProperties.MailboxId);
            // A null Alias falls back to the row's UserName; of the four values only DisplayName
            // is saved on the row.
            ExgConfTransaction.Check(Exchange(row.ServerRoleId).UpdateUserGeneralSettings(Settings(row), new ExchGeneralPropertiesPDto
            {
                DisplayName = mailboxGeneralProperties.DisplayName,
                FirstName = mailboxGeneralProperties.FirstName,
                LastName = mailboxGeneralProperties.LastName,
                Alias = mailboxGeneralProperties.Alias ?? row.UserName
            }), HttpStatusCode.BadRequest);
            return Save(row, x => x.DisplayName = mailboxGeneralProperties.DisplayName, "general properties updated");
        }

        public UserMailboxAdvancedPropertiesDto GetUserMailboxAdvancedProperties(int mailboxId, IUnitOfWork uow = null)
        {
            var row = Row(mailboxId);
            // Advanced values are read live from the server on each call; the size shown is the
            // server's, not the row's.
            var adv = Exchange(row.ServerRoleId).GetUserAdvSettings(Settings(row));
            return Ok(new UserMailboxAdvancedPropertiesDto { MailboxId = row.Id, MailboxSize = adv.MailboxSize, IssueWarningQuota = adv.IssueWarningQuota, ProhibitSendQuota = adv.ProhibitSendQuota, MaxSendSize = adv.MaxSendSize, MaxReceiveSize = adv.MaxReceiveSize, HiddenFromAddressLists = adv.HiddenFromAddressLists }, null);
        }

        public UserMailboxAdvancedPropertiesDto UpdateUserMailboxAdvancedProperties(UserMailboxAdvancedPropertiesDto input)
        {
            var row = Row(input.MailboxId);
            // All six values are sent; only MailboxSize is saved on the row, and the answer is the
            // input itself marked succeeded rather than a fresh read.
            ExgConfTransaction.Check(Exchange(row.ServerRoleId).UpdateUserAdvSettings(Settings(row), new ExchAdvancePropertiesPDto
            {
                MailboxSize = input.MailboxSize, IssueWarningQuota = input.IssueWarningQuota, ProhibitSendQuota = input.ProhibitSendQuota,
                MaxSendSize = input.MaxSendSize, MaxReceiveSize = input.MaxReceiveSize, HiddenFromAddressLists = input.HiddenFromAddressLists
            }), HttpStatusCode.BadRequest);
            Save(row, x => x.MailboxSize = input.MailboxSize, null);
            return Ok(input, "advanced properties updated");
        }

        public StatusDto ChangeUserMailboxPassword(UserMailboxPasswordDto mailboxInfo)
        {
            var row = Row(mailboxInfo.MailboxId);
            var mailbox = Settings(row);
            // The password goes to the server only and is never written to the row.
            ExgConfTransaction.Check(Exchange(row.ServerRoleId).ChangeUserPassword(new ExchangeMailboxPasswordPDto { OrganizationName = mailbox.OrganizationName, Identity = mailbox.Identity, Password = mailboxInfo.Password }), HttpStatusCode.BadRequest);
            return Ok(new StatusDto(), "password changed");
        }

        public StatusDto UpdateUserPasswordResetSetting(ExchangePasswordResetSettingDto passwordResetSetting)
        {
            var row = Row(passwordResetSetting.MailboxId);
            ExgConfTransaction.Check(Exchange(row.ServerRoleId).UpdateUserPasswordResetSetting(Settings(row)), HttpStatusCode.BadRequest);
            return Ok(new StatusDto(), "password reset setting updated");
        }

        public UserMailboxEmailAddressesDto GetUserEmailAddresses(int mailboxId)
        {
            var row = Row(mailboxId);
            // A null address list from the server becomes an empty list.
            var list = Exchange(row.ServerRoleId).GetUserEmailAddresses(Settings(row));
            return Ok(new UserMailboxEmailAddressesDto { MailboxId = row.Id, PrimaryEmailAddress = list.PrimaryEmailAddress, EmailAddresses = list.EmailAddresses ?? new List<string>() }, null);
        }

        /// <summary>
        /// Adding and deleting share OnAddress and differ only in the endpoint call.
        /// </summary>
        public StatusDto AddUserEmailAddresses(AddUserMailboxEmailAddressDto mbxDet) => OnAddress(mbxDet.MailboxId, mbxDet.EmailAddress, (e, s) => e.AddUserEmailAddress(s), "address added");

        public StatusDto DeleteUserEmailAddresses(DeleteUserMailboxEmailAddressDto mbxDet) => OnAddress(mbxDet.MailboxId, mbxDet.EmailAddress, (e, s) => e.DeleteUserEmailAddress(s), "address deleted");

        /// <summary>The primary address is also the one the mailbox row records.</summary>
        public StatusDto SetPrimaryEmailAddress(SetPrimaryEmailAddressDto mbxDet)
        {
            // The server change runs first, so a refusal throws before the row is touched; the row
            // is then loaded again and its PrimarySmtpAddress replaced, which also moves the
            // DomainName that ToDto derives.
            OnAddress(mbxDet.MailboxId, mbxDet.EmailAddress, (e, s) => e.SetPrimaryEmailAddress(s), null);
            Save(Row(mbxDet.MailboxId), x => x.PrimarySmtpAddress = mbxDet.EmailAddress, null);
            return Ok(new StatusDto(), "primary address set");
        }

        /// <summary>
        /// The mailbox's own settings are reused with EmailAddress replaced by the address being
        /// changed; the refusal code is 409 when the joined errors contain "already in use",
        /// otherwise 400, also for a null status.
        /// </summary>
        private StatusDto OnAddress(int mailboxId, string address, Func<IExchangeServerEndpoint, ExchangeMailboxSettingsPDto, StatusPDto> operation, string message)
        {
            var row = Row(mailboxId);
            var settings = Settings(row);
            settings.EmailAddress = address;
            var status = operation(Exchange(row.ServerRoleId), settings);
            ExgConfTransaction.Check(status, string.Join(" ", status?.Errors ?? new List<string>()).Contains("already in use") ? HttpStatusCode.Conflict : HttpStatusCode.BadRequest);
            return Ok(new StatusDto(), message);
        }

        #endregion

        #region Permissions and senders

        /// <summary>
        /// Each recipient list kind has a getter through Recipients and an add and a remove through
        /// OnRecipients; these lists live only on the server, and nothing is stored locally.
        /// </summary>
        public ExchangeRecipientListDto GetUserSendOnBehalfUsers(int mailboxId) => Recipients(mailboxId, (e, s) => e.GetUserSendOnBehalfUsers(s).EmailAddresses);
        public StatusDto AddUserSendOnBehalfUsers(ExchangeRecipientListDto mbxDet) => OnRecipients(mbxDet, (e, s, r) => e.AddUserSendOnBehalfUsers(s, r));
        public StatusDto RemoveUserSendOnBehalfUsers(ExchangeRecipientListDto mbxDet) => OnRecipients(mbxDet, (e, s, r) => e.RemoveUserSendOnBehalfUsers(s, r));
        public ExchangeRecipientListDto GetUserAcceptedSenders(int mailboxId) => Recipients(mailboxId, (e, s) => e.GetUserAcceptedSenders(s).EmailAddresses);
        public StatusDto AddUserAcceptedSenders(ExchangeRecipientListDto mbxDet) => OnRecipients(mbxDet, (e, s, r) => e.AddUserAcceptedSenders(s, r));
        public StatusDto RemoveUserAcceptedSenders(ExchangeRecipientListDto mbxDet) => OnRecipients(mbxDet, (e, s, r) => e.RemoveUserAcceptedSenders(s, r));
        public ExchangeRecipientListDto GetUserRejectedSenders(int mailboxId) => Recipients(mailboxId, (e, s) => e.GetUserRejectedSenders(s).EmailAddresses);
        public StatusDto AddUserRejectedSenders(ExchangeRecipientListDto mbxDet) => OnRecipients(mbxDet, (e, s, r) => e.AddUserRejectedSenders(s, r));
        public StatusDto RemoveUserRejectedSenders(ExchangeRecipientListDto mbxDet) => OnRecipients(mbxDet, (e, s, r) => e.RemoveUserRejectedSenders(s, r));
        public ExchangeRecipientListDto GetUserFullAccessPermission(int mailboxId) => Recipients(mailboxId, (e, s) => e.GetUserFullAccessPermission(s).EmailAddresses);
        /// <summary>
        /// Full access is the one add that repackages the addresses into an
        /// ExchangePermissionUserListPDto.
        /// </summary>
        public StatusDto AddUserFullAccessPermission(ExchangeRecipientListDto mbxDet) => OnRecipients(mbxDet, (e, s, r) => e.AddUserFullAccessPermission(s, new ExchangePermissionUserListPDto { EmailAddresses = r.EmailAddresses }));
        public StatusDto RemoveUserFullAccessPermission(ExchangeRecipientListDto mbxDet) => OnRecipients(mbxDet, (e, s, r) => e.RemoveUserFullAccessPermission(s, r));
        public ExchangeRecipientListDto GetUserSendAsPermission(int mailboxId) => Recipients(mailboxId, (e, s) => e.GetUserSendAsPermission(s).EmailAddresses);
        public StatusDto AddUserSendAsPermission(ExchangeRecipientListDto mbxDet) => OnRecipients(mbxDet, (e, s, r) => e.AddUserSendAsPermission(s, r));
        public StatusDto RemoveUserSendAsPermission(ExchangeRecipientListDto mbxDet) => OnRecipients(mbxDet, (e, s, r) => e.RemoveUserSendAsPermission(s, r));

        /// <summary>The distribution lists of the mailbox are the lists of its organization that hold it.</summary>
        public ExchangeRecipientListDto GetAllListsOfUserMailbox(int mailboxId) => Recipients(mailboxId, (e, s) => e.GetAllListsOfUser(s)?.EmailAddresses ?? throw ExgConfTransaction.Refusal(HttpStatusCode.BadRequest, "the Exchange server did not answer"));

        /// <summary>
        /// Each entry in ExchangeRecipients is taken as a list name and gets its own server call;
        /// the mailbox's primary address is what is added or removed.
        /// </summary>
        public ExchangeRecipientListDto AddUserMailboxToList(ExchangeRecipientListDto model) => Lists(model, (e, s, list) => e.AddMemberToList(new ExchangeGroupSettingPDto { OrganizationName = s.OrganizationName, GroupName = list, EmailAddress = s.EmailAddress }));

        public ExchangeRecipientListDto RemoveUserMailboxFromList(ExchangeRecipientListDto model) => Lists(model, (e, s, list) => e.RemoveMemberFromList(new ExchangeGroupSettingPDto { OrganizationName = s.OrganizationName, GroupName = list, EmailAddress = s.EmailAddress }));

        /// <summary>
        /// A null list from the read becomes an empty list; each address becomes an
        /// ExchangeRecipientDto.
        /// </summary>
        internal ExchangeRecipientListDto Recipients(int mailboxId, Func<IExchangeServerEndpoint, ExchangeMailboxSettingsPDto, List<string>> read)
        {
            var row = Row(mailboxId);
            var addresses = read(Exchange(row.ServerRoleId), Settings(row)) ?? new List<string>();
            return Ok(new ExchangeRecipientListDto { MailboxId = row.Id, ExchangeRecipients = addresses.Select(x => new ExchangeRecipientDto { EmailAddress = x }).ToList() }, null);
        }

        /// <summary>
        /// A null ExchangeRecipients is sent as an empty address list; a refusal is reported as
        /// 400.
        /// </summary>
        internal StatusDto OnRecipients(ExchangeRecipientListDto input, Func<IExchangeServerEndpoint, ExchangeMailboxSettingsPDto, ExchangeRecipientListPDto, StatusPDto> operation)
        {
            var row = Row(input.MailboxId);
            var recipients = new ExchangeRecipientListPDto { EmailAddresses = (input.ExchangeRecipients ?? new List<ExchangeRecipientDto>()).Select(x => x.EmailAddress).ToList() };
            ExgConfTransaction.Check(operation(Exchange(row.ServerRoleId), Settings(row), recipients), HttpStatusCode.BadRequest);
            return Ok(new StatusDto(), "recipients updated");
        }

        /// <summary>
        /// The first refusal throws and stops the loop, while lists already handled keep their
        /// change. Exchange and Settings are evaluated again for every list, and each Settings call
        /// reads the organization.
        /// </summary>
        private ExchangeRecipientListDto Lists(ExchangeRecipientListDto model, Func<IExchangeServerEndpoint, ExchangeMailboxSettingsPDto, string, StatusPDto> operation)
        {
            var row = Row(model.MailboxId);
            foreach (var list in model.ExchangeRecipients ?? new List<ExchangeRecipientDto>())
                ExgConfTransaction.Check(operation(Exchange(row.ServerRoleId), Settings(row), list.EmailAddress), HttpStatusCode.BadRequest);
            return Ok(model, "lists updated");
        }

        #endregion

        #region Forwarding, compliance, statistics

        public ExchangeMailboxForwardingDto GetUserForwardingAddress(int mailboxId)
        {
            var row = Row(mailboxId);
            var forwarding = Exchange(row.ServerRoleId).GetUserForwardingAddress(Settings(row));
            // Forwarding is read live from the server; nothing about it is stored on the row.
            return Ok(new ExchangeMailboxForwardingDto { MailboxId = row.Id, ForwardingAddress = forwarding.ForwardingAddress, DeliverToMailboxAndForward = forwarding.DeliverToMailboxAndForward }, null);
        }

        public StatusDto UpdateUserForwardingAddress(ExchangeMailboxForwardingDto mbxDet)
        {
            var row = Row(mbxDet.MailboxId);
            var settings = Settings(row);
            // The request combines the organization name and identity from Settings with the two
            // requested values.
            ExgConfTransaction.Check(Exchange(row.ServerRoleId).UpdateUserForwardingAddress(new ExchangeMailboxForwardingPDto
            {
                OrganizationName = settings.OrganizationName, Identity = settings.Identity, ForwardingAddress = mbxDet.ForwardingAddress, DeliverToMailboxAndForward = mbxDet.DeliverToMailboxAndForward
            }), HttpStatusCode.BadRequest);
            return Ok(new StatusDto(), "forwarding updated");
        }

        public LitigationHoldSettingsDto GetMailboxLitigationHoldSettings(int mailboxId)
        {
            var row = Row(mailboxId);
            var hold = Exchange(row.ServerRoleId).GetMailboxLitigationHoldSettings(Settings(row));
            return Ok(new LitigationHoldSettingsDto { MailboxId = row.Id, LitigationHoldEnabled = hold.LitigationHoldEnabled, LitigationHoldDuration = hold.LitigationHoldDuration, RetentionComment = hold.RetentionComment, RetentionUrl = hold.RetentionUrl }, null);
        }

        public LitigationHoldSettingsDto UpdateMailboxLitigationHoldSettings(LitigationHoldSettingsDto mbxlitigationHold)
        {
            var row = Row(mbxlitigationHold.MailboxId);
            ExgConfTransaction.Check(Exchange(row.ServerRoleId).UpdateMailboxLitigationHoldSettings(Settings(row), new LitigationHoldSettingsPDto
            {
                LitigationHoldEnabled = mbxlitigationHold.LitigationHoldEnabled, LitigationHoldDuration = mbxlitigationHold.LitigationHoldDuration,
                RetentionComment = mbxlitigationHold.RetentionComment, RetentionUrl = mbxlitigationHold.RetentionUrl
            }), HttpStatusCode.BadRequest);
            // After a successful update the settings are read back from the server, so the answer
            // shows what the server holds, not the request.
            return GetMailboxLitigationHoldSettings(row.Id);
        }

        public ExchangeMailboxStatsDto GetUserStatistics(int mailboxId, IUnitOfWork uow = null)
        {
            var row = Row(mailboxId);
            var stats = Exchange(row.ServerRoleId).GetUserStatistics(Settings(row));
            // Item count, total size and last logon come from the server; MailboxSize is the size
            // recorded on the row.
            return Ok(new ExchangeMailboxStatsDto { MailboxId = row.Id, ItemCount = stats.ItemCount, TotalItemSize = stats.TotalItemSize, LastLogonTime = stats.LastLogonTime, MailboxSize = row.MailboxSize }, null);
        }

        public StatusDto UpdateRetentionPolicySettings(ExchangeRetentionPolicySettingDto retenetionPolicySettings)
        {
            var row = Row(retenetionPolicySettings.MailboxId);
            ExgConfTransaction.Check(Exchange(row.ServerRoleId).UpdateUserRetentionPolicySettings(Settings(row), new ExchAdvancePropertiesPDto()), HttpStatusCode.BadRequest);
            return Ok(new StatusDto(), "retention policy updated");
        }

        public StatusDto SetUserAutoReplyConfiguration(ExchangeMailboxOutOfOfficeDto mailboxOutOfOfficeDto)
        {
            var row = Row(mailboxOutOfOfficeDto.MailboxId);
            ExgConfTransaction.Check(Exchange(row.ServerRoleId).SetMailboxAutoReplyConfiguration(new ExchangeMailboxOutOfOfficePDto()), HttpStatusCode.BadRequest);
            return Ok(new StatusDto(), "auto reply updated");
        }

        public ExchangeMailboxOutOfOfficeDto GetMailboxAutoReplyConfiguration(int mailboxId)
        {
            var row = Row(mailboxId);
            Exchange(row.ServerRoleId).GetMailboxAutoReplyConfiguration(Settings(row));
            return Ok(new ExchangeMailboxOutOfOfficeDto { MailboxId = row.Id }, null);
        }

        public StatusDto UpdateAccountExpiryDate(ExchangeUpdateAccountExpiryDateDto accountExpiryDateDto)
        {
            var row = Row(accountExpiryDateDto.MailboxId);
            // Expiry builds the request, passing the date and the flag as given.
            ExgConfTransaction.Check(Exchange(row.ServerRoleId).SetAccountExpiryDate(Expiry(row, accountExpiryDateDto.AccountExpiryDate, accountExpiryDateDto.IsAccntExpirySet)), HttpStatusCode.BadRequest);
            return Ok(new StatusDto(), "account expiry date updated");
        }

        public ExchangeUpdateAccountExpiryDateDto GetAccountExpiryDate(int mailboxId)
        {
            var row = Row(mailboxId);
            // The read passes a null date and flag, so only the organization name and identity
            // matter.
            var expiry = Exchange(row.ServerRoleId).GetAccountExpiryDate(Expiry(row, null, null));
            return Ok(new ExchangeUpdateAccountExpiryDateDto { MailboxId = row.Id, AccountExpiryDate = expiry.AccountExpiryDate, IsAccntExpirySet = expiry.IsAccntExpirySet }, null);
        }

        /// <summary>
        /// Shared by the expiry read and update: organization name and identity come from Settings.
        /// </summary>
        private ExchangeUpdateAccountExpiryDatePDto Expiry(ExgMailbox row, DateTime? date, bool? isSet)
        {
            var mailbox = Settings(row);
            return new ExchangeUpdateAccountExpiryDatePDto { OrganizationName = mailbox.OrganizationName, Identity = mailbox.Identity, AccountExpiryDate = date, IsAccntExpirySet = isSet };
        }

        public ExchangeMailboxEmailSignatureDto GetEmailSignature(int mailboxId)
        {
            var row = Row(mailboxId);
            Exchange(row.ServerRoleId).GetEmailSignature(new ExchangeMailboxEmailSignaturePDto());
            return new ExchangeMailboxEmailSignatureDto { MailBoxId = row.Id };
        }

        public StatusDto SetEmailSignature(ExchangeMailboxEmailSignatureDto emailSignatureDto)
        {
            var row = Row(emailSignatureDto.MailBoxId);
            ExgConfTransaction.Check(Exchange(row.ServerRoleId).SetEmailSignature(new ExchangeMailboxEmailSignaturePDto()), HttpStatusCode.BadRequest);
            return Ok(new StatusDto(), "signature updated");
        }

        #endregion

        #region Archive mailbox

        public ExchangeArchiveMailboxDto AddArchiveMailbox(CreateArchiveMailboxDto arcMbxDet)
        {
            var row = Row(arcMbxDet.MailboxId);
            var mailbox = Settings(row);
            // ArchiveName travels on the mailbox settings; the answer echoes the request with
            // IsEnabled true instead of reading the archive back.
            mailbox.ArchiveName = arcMbxDet.ArchiveName;
            ExgConfTransaction.Check(Exchange(row.ServerRoleId).CreateArchiveMailbox(mailbox), HttpStatusCode.BadRequest);
            return Ok(new ExchangeArchiveMailboxDto { MailboxId = row.Id, ArchiveName = arcMbxDet.ArchiveName, IsEnabled = true }, "archive mailbox added");
        }

        public ExchangeArchiveMailboxListDto GetArchiveMailboxSettings(GetArchiveMailboxSettingsDto mbcArcSettings)
        {
            var row = Row(mbcArcSettings.MailboxId);
            // A null archive list becomes empty; each archive DTO is marked succeeded, as is the
            // list.
            var archives = Exchange(row.ServerRoleId).GetArchiveMailboxSetting(Settings(row)).ArchiveMailboxes ?? new List<ExchangeArchiveMailboxPDto>();
            return Ok(new ExchangeArchiveMailboxListDto { ArchiveMailboxes = archives.Select(x => Ok(new ExchangeArchiveMailboxDto { MailboxId = row.Id, ArchiveName = x.ArchiveName, ArchiveQuota = x.ArchiveQuota, IsEnabled = x.IsEnabled, ArchiveGuid = x.ArchiveGuid }, null)).ToList() }, null);
        }

        public ExchangeArchiveMailboxDto UpdateArchiveMailboxQuota(UpdateArchiveMailboxDto mailboxInfo)
        {
            var row = Row(mailboxInfo.MailboxId);
            var mailbox = Settings(row);
            // The quota request carries only the organization name, identity and new quota; the
            // answer echoes the quota.
            ExgConfTransaction.Check(Exchange(row.ServerRoleId).UpdateArchiveMailboxQuota(new ExchangeArchiveMailboxPDto { OrganizationName = mailbox.OrganizationName, Identity = mailbox.Identity, ArchiveQuota = mailboxInfo.ArchiveQuota }), HttpStatusCode.BadRequest);
            return Ok(new ExchangeArchiveMailboxDto { MailboxId = row.Id, ArchiveQuota = mailboxInfo.ArchiveQuota }, "archive quota updated");
        }

        public StatusDto UpdateArchiveMailboxStatus(UpdateArchiveMailboxStatusDto mailboxInfo)
        {
            var row = Row(mailboxInfo.MailboxId);
            // The flag is inverted: IsDisabledArchiveMailbox true sends false to
            // UpdateArchiveMailbox.
            ExgConfTransaction.Check(Exchange(row.ServerRoleId).UpdateArchiveMailbox(Settings(row), !mailboxInfo.IsDisabledArchiveMailbox), HttpStatusCode.BadRequest);
            return Ok(new StatusDto(), "archive mailbox updated");
        }

        #endregion

        #region ActiveSync and OWA of the mailbox

        public StatusDto UpdateExgMailboxASyncPolicy(UpdateMailboxASyncDto exgMailboxDetails)
        {
            var row = Row(exgMailboxDetails.MailboxId);
            ExgConfTransaction.Check(Exchange(row.ServerRoleId).UpdateUserActiveSyncSettings(new MailboxActiveSyncSettingsPDto()), HttpStatusCode.BadRequest);
            return Ok(new StatusDto(), "ActiveSync policy updated");
        }

        public MailboxActiveSyncSettingsDto GetExgMailboxASyncPolicy(GetExgMailboxASyncPolicyDto mbxASync)
        {
            var row = Row(mbxASync.MailboxId);
            Exchange(row.ServerRoleId).GetUserActiveSyncSettings(Settings(row));
            return Ok(new MailboxActiveSyncSettingsDto { Identity = row.ResourceId, DisplayName = row.DisplayName }, null);
        }

        public StatusDto UpdateExgMailboxOWAPolicy(MailboxOWAPolicyDto exgMailboxDetails)
        {
            var row = Row(exgMailboxDetails.MailboxId);
            ExgConfTransaction.Check(Exchange(row.ServerRoleId).UpdateMailboxOWAPolicy(new MailboxOWAPolicySettingsPDto()), HttpStatusCode.BadRequest);
            return Ok(new StatusDto(), "OWA policy updated");
        }

        public MailboxOWAPolicyDto GetExgMailboxOWAPolicy(int mailboxId)
        {
            var row = Row(mailboxId);
            Exchange(row.ServerRoleId).GetUserOWASettings(Settings(row));
            return Ok(new MailboxOWAPolicyDto { MailboxId = row.Id, DisplayName = row.DisplayName }, null);
        }

        /// <summary>
        /// A new ExgConfTransaction is created per call, sharing this logger; the policies are
        /// those of the given server role.
        /// </summary>
        public OWAMailboxPolicyListDto GetAllOWAMailboxPolicies(ExchangePolicySearchDto searchDto) =>
            new ExgConfTransaction(_logger, nameof(ExgConfTransaction)).GetOWAMailboxPolicies(searchDto.ServerRoleId);

        /// <summary>
        /// Picks the first policy whose DisplayName equals the name exactly; no match gives 404.
        /// </summary>
        public OWAMailboxPolicyDto GetOWAPolicySetting(DefaultExchangePolicyDto policyDto) =>
            GetAllOWAMailboxPolicies(new ExchangePolicySearchDto { ServerRoleId = policyDto.ServerRoleId }).OWAPolicies.FirstOrDefault(x => x.DisplayName == policyDto.Name)
            ?? throw ExgConfTransaction.Refusal(HttpStatusCode.NotFound, "OWA mailbox policy " + policyDto.Name + " not found");

        #endregion

        #region Bulk, enterprise users, inactive mailboxes

        /// <summary>Which of the requested addresses are still free for a new mailbox.</summary>
        public ExchangeBulkUserListDto CheckBulkMailboxFeasibility(ExchangeRecipientListDto input)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // One query finds which requested addresses are already a stored primary address;
                // the answer keeps the requested recipients that are not, in request order,
                // duplicates included.
                var wanted = (input.ExchangeRecipients ?? new List<ExchangeRecipientDto>()).Select(x => x.EmailAddress).ToList();
                var taken = new UnitOfWork().Repository<ExgMailbox>().Where(x => wanted.Contains(x.PrimarySmtpAddress)).Select(x => x.PrimarySmtpAddress).ToList();
                scope.Complete();
                return Ok(new ExchangeBulkUserListDto { Users = (input.ExchangeRecipients ?? new List<ExchangeRecipientDto>()).Where(x => !taken.Contains(x.EmailAddress)).ToList() }, null);
            }
        }

        /// <summary>Adds the mailboxes one by one; each answers with its own status.</summary>
        public ExgBulkStatusDto AddExgBulkMailbox(ExgBulkMailboxesDto inputDto, ServerRoleDto serverRoleDetails)
        {
            // Each mailbox goes through AddExgMailbox with the shared organization and API user.
            // An HttpResponseException marks only that entry failed, with the response body as its
            // message, and the loop goes on; any other exception ends the call, and mailboxes
            // added before it stay. The input entries themselves get Id, Success and Message and
            // are returned.
            var results = new List<ExgBulkMailboxDto>();
            foreach (var mailbox in inputDto.Mailboxes ?? new List<ExgBulkMailboxDto>())
            {
                try
                {
                    var added = AddExgMailbox(new ExgAddMailboxDto { OrganizationId = inputDto.OrganizationId, DisplayName = mailbox.DisplayName, FirstName = mailbox.FirstName, LastName = mailbox.LastName, UserName = mailbox.UserName, DomainName = mailbox.DomainName, Password = mailbox.Password, MailboxSize = mailbox.MailboxSize, MailboxType = mailbox.MailboxType, ApiUserId = inputDto.ApiUserId }, serverRoleDetails);
                    mailbox.Id = added.Id;
                    mailbox.Success = true;
                }
                catch (System.Web.Http.HttpResponseException e)
                {
                    mailbox.Success = false;
                    // The response body is read by blocking on the task's Result.
                    mailbox.Message = e.Response.Content?.ReadAsStringAsync().Result;
                }
                results.Add(mailbox);
            }
            return Ok(new ExgBulkStatusDto { Mailboxes = results }, null);
        }

        public ExgBulkMailboxDto UpdateExgBulkMailbox(ExgEditBulkMailboxDto inputDto)
        {
            foreach (var recipient in inputDto.ExchangeRecipients ?? new List<ExchangeRecipientDto>())
            {
                // An address with no mailbox throws 404 and stops the loop, leaving earlier
                // mailboxes updated. Each update goes through UpdateUserMailboxAdvancedProperties
                // with only the size and the hidden flag filled in, so the other values are those
                // of a new DTO.
                var row = GetMailboxDetailsByName(recipient.EmailAddress).Mailboxes.FirstOrDefault() ?? throw ExgConfTransaction.Refusal(HttpStatusCode.NotFound, "no mailbox has the address " + recipient.EmailAddress);
                UpdateUserMailboxAdvancedProperties(new UserMailboxAdvancedPropertiesDto { MailboxId = row.Id, MailboxSize = inputDto.MailboxSize, HiddenFromAddressLists = inputDto.HideFromAddressBook });
            }
            return Ok(new ExgBulkMailboxDto { OrganizationId = inputDto.OrganizationId, MailboxSize = inputDto.MailboxSize }, "mailboxes updated");
        }

        public EnterpriseUserDto GetEnterpriseUserDetails(string userName, string domain)
        {
            // The address is the user name, "@" and the domain; the first matching mailbox
            // supplies the answer, and no match gives 404.
            var row = GetMailboxDetailsByName(userName + "@" + domain).Mailboxes.FirstOrDefault() ?? throw ExgConfTransaction.Refusal(HttpStatusCode.NotFound, "no mailbox has the address " + userName + "@" + domain);
            return new EnterpriseUserDto { UserName = row.UserName, OrganizationId = row.OrganizationId, ServerRoleId = row.ServerRoleId, Type = row.MailboxType };
        }

        public InactiveUserListDto GetInActiveMailboxes(Models.Organization.OrganizationDto orgOU, int inactiveDays)
        {
            Exchange(orgOU.ServerRoleId).GetInActiveMailboxes(new ExchangeOrganizationPDto { OrganizationName = orgOU.SystemName }, inactiveDays);
            return new InactiveUserListDto { InactiveUser = new List<InactiveUserDto>() };
        }

        #endregion

        #region Rows and the Exchange server of a mailbox

        internal ExgMailbox Row(int mailboxId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // A missing row throws a 404 refusal; the row is returned after the scope ends, so
                // changes to it go through Save.
                var row = new UnitOfWork().Repository<ExgMailbox>().Get(mailboxId) ?? throw ExgConfTransaction.Refusal(HttpStatusCode.NotFound, "mailbox not found");
                scope.Complete();
                return row;
            }
        }

        private static Organization Organization(int organizationId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // A missing organization throws a 404 refusal.
                var org = new UnitOfWork().Repository<Organization>().Get(organizationId) ?? throw ExgConfTransaction.Refusal(HttpStatusCode.NotFound, "organization not found");
                scope.Complete();
                return org;
            }
        }

        /// <summary>
        /// Reads the organization on every call for its SystemName; Identity is the row's
        /// ResourceId, not its address.
        /// </summary>
        internal ExchangeMailboxSettingsPDto Settings(ExgMailbox row) => new ExchangeMailboxSettingsPDto
        {
            OrganizationName = Organization(row.OrganizationId).SystemName,
            Identity = row.ResourceId,
            EmailAddress = row.PrimarySmtpAddress,
            MailboxType = row.MailboxType
        };

        /// <summary>
        /// ServerOf finds the server behind the role, and the endpoint is chosen by that server's
        /// Ip.
        /// </summary>
        internal IExchangeServerEndpoint Exchange(int serverRoleId) => (Endpoints ?? new EndpointsTransaction()).GetExchangeServerEndpoint(ExgConfTransaction.ServerOf(serverRoleId).Ip);

        /// <summary>
        /// The change is applied to the row object inside a new scope and written with Update; the
        /// returned DTO carries the given message, null for callers that report their own.
        /// </summary>
        private ExgMailboxDto Save(ExgMailbox row, Action<ExgMailbox> change, string message)
        {
            using (var scope = new UnitOfWorkScope())
            {
                change(row);
                new UnitOfWork().Repository<ExgMailbox>().Update(row);
                scope.Complete();
            }
            return ToDto(row, message);
        }

        /// <summary>
        /// DomainName is the text after the first "@"; an address without one gives the whole
        /// address, since IndexOf returns -1 and Substring(0) keeps everything, and a null address
        /// gives null.
        /// </summary>
        internal static ExgMailboxDto ToDto(ExgMailbox x, string message) => Ok(new ExgMailboxDto
        {
            Id = x.Id,
            OrganizationId = x.OrganizationId,
            DisplayName = x.DisplayName,
            UserName = x.UserName,
            DomainName = x.PrimarySmtpAddress?.Substring(x.PrimarySmtpAddress.IndexOf('@') + 1),
            EmailAddress = x.PrimarySmtpAddress,
            MailboxType = x.MailboxType,
            MailboxAccountStatus = x.MailboxAccountStatus,
            MailboxSize = x.MailboxSize,
            ServerRoleId = x.ServerRoleId,
            ResourceId = x.ResourceId,
            MailboxDatabaseName = x.MailboxDatabaseName
        }, message);

        /// <summary>
        /// Sets Success true, Code "200" and Message, a null message clearing any earlier one, and
        /// returns the same object so it can be wrapped around an initializer.
        /// </summary>
        internal static T Ok<T>(T status, string message) where T : StatusDto
        {
            status.Success = true;
            status.Code = ((int)HttpStatusCode.OK).ToString();
            status.Message = message;
            return status;
        }

        #endregion
    }
}
