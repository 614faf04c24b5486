/*
 * Manages Exchange Online mailboxes of Office 365 users, pairing an O365Mailbox row with a tenant
 * object keyed by the mailbox address. Each operation begins with Mailbox, which resolves the row,
 * its organization and the tenant object together; writes go through Set or Change, and their
 * statuses pass through SkypeServerCommunication.Check. Settings groups such as "Advanced",
 * "Archive" or "Forwarding" are stored by Save as one JSON string per tenant property and rebuilt
 * into DTOs by Read, so a get returns what the last update sent. Addresses, senders, permissions
 * and memberships are edited as add or remove deltas through Office365Tenant.ChangeValues.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.Common.Provisioning.Dtos.Office365;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using Newtonsoft.Json;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The mailboxes of the Office 365 users: an O365Mailbox row names the mailbox of a user given an
    /// Exchange Online licence, and the tenant keeps it (by its address) with its settings (each part
    /// as it was last set), addresses, senders, permissions and the lists it belongs to.
    /// </summary>
    public class Office365MailboxTransaction : TransactionBase, IOffice365MailboxTransaction
    {
        /// <summary>
        /// Message for every mailbox-not-found status this class builds.
        /// </summary>
        public const string MailboxNotFound = "mailbox not found";
        /// <summary>
        /// Object kind for every mailbox lookup and change; only the password change targets a
        /// different kind.
        /// </summary>
        private const string Kind = Office365Kinds.Mailbox;

        /// <summary>
        /// Must be assigned before instance methods run; the static Ensure takes its endpoints as a
        /// parameter instead.
        /// </summary>
        public IEndpointsTransaction Endpoints { get; set; }

        public Office365MailboxTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>The mailbox's row, its organization and its tenant object; 404 (thrown) when there is none.</summary>
        private (O365Mailbox, Organization, Office365ObjectPDto) Mailbox(int mailboxId)
        {
            // Each step is skipped when the one before it found nothing, so a missing row, a
            // missing organization and a missing tenant object all reach the same not-found
            // status.
            var row = new UnitOfWork().Repository<O365Mailbox>().FirstOrDefault(x => x.Id == mailboxId);
            var org = row == null ? null : Find(row.OrganizationId);
            var item = org == null ? null : Office365Tenant.List(Endpoints, org, Kind, row.EmailAddress).FirstOrDefault();
            if (item == null)
            {
                // The not-found status goes through SkypeServerCommunication.Check, the same call
                // every write result passes through.
                SkypeServerCommunication.Check(Fail(new StatusDto(), HttpStatusCode.NotFound, MailboxNotFound));
            }
            return (row, org, item);
        }

        private StatusDto Set(int mailboxId, Dictionary<string, string> properties)
        {
            var (row, org, _) = Mailbox(mailboxId);
            return SkypeServerCommunication.Check(Office365Tenant.Run(Endpoints, org, new StatusDto(), o => o.UpdateObject(Office365Tenant.Item(org, Kind, row.EmailAddress, properties))));
        }

        /// <summary>Keeps the settings part as it was set.</summary>
        private StatusDto Save(int mailboxId, string part, object settings) => Set(mailboxId, new Dictionary<string, string> { [part] = JsonConvert.SerializeObject(settings) });

        /// <summary>The settings part as it was last set (its defaults when it never was), for the mailbox.</summary>
        private T Read<T>(int mailboxId, string part, Action<T> forMailbox) where T : new()
        {
            // Example: for part "Forwarding" with nothing saved yet, json is empty and a new T
            // with default values is used; with saved JSON the DTO is rebuilt from it. forMailbox
            // then stamps per-mailbox values such as MailboxId, overriding whatever the JSON held.
            var (_, _, item) = Mailbox(mailboxId);
            var json = item.Property(part);
            var settings = string.IsNullOrEmpty(json) ? new T() : JsonConvert.DeserializeObject<T>(json);
            forMailbox(settings);
            return settings;
        }

        private StatusDto Change(ExchangeRecipientListDto mbxDet, string property, bool add)
        {
            var (row, org, _) = Mailbox(mbxDet.MailboxId);
            // A null recipient list is sent as an empty set.
            return SkypeServerCommunication.Check(Office365Tenant.ChangeValues(Endpoints, org, Kind, row.EmailAddress, property, (mbxDet.ExchangeRecipients ?? new List<ExchangeRecipientDto>()).Select(x => x.EmailAddress), add));
        }

        private ExchangeRecipientListDto Recipients(int mailboxId, string property)
        {
            var (_, _, item) = Mailbox(mailboxId);
            // Each value of the multi-valued property becomes one recipient, and the list carries
            // the mailbox id it was read for.
            return Ok(new ExchangeRecipientListDto { MailboxId = mailboxId, ExchangeRecipients = item.Values(property).Select(x => new ExchangeRecipientDto { EmailAddress = x }).ToList() });
        }

        /// <summary>
        /// Maps only the stored columns; settings and addresses beyond EmailAddress are read from
        /// the tenant object.
        /// </summary>
        private static O365MailboxDto ToDto(O365Mailbox row) => new O365MailboxDto { MailboxId = row.Id, OrganizationId = row.OrganizationId, O365UserId = row.O365UserId, EmailAddress = row.EmailAddress, DisplayName = row.DisplayName };

        /// <summary>Gives the user a mailbox on its tenant (when it has none), at its user name.</summary>
        public static void Ensure(IEndpointsTransaction endpoints, Organization org, O365User user)
        {
            var rows = new UnitOfWork().Repository<O365Mailbox>();
            // One mailbox per user: when any row already names the user, nothing is sent to the
            // tenant, so repeated calls add nothing.
            if (rows.Any(x => x.O365UserId == user.Id))
            {
                return;
            }
            // The mailbox address is the user's UserName; the tenant object is created before the
            // row is written.
            SkypeServerCommunication.Check(Office365Tenant.Run(endpoints, org, new StatusDto(), o => o.AddObject(Office365Tenant.Item(org, Kind, user.UserName, new Dictionary<string, string> { ["DisplayName"] = user.DisplayName }))));
            using (var scope = new UnitOfWorkScope())
            {
                rows.Add(new O365Mailbox { OrganizationId = org.Id, O365UserId = user.Id, EmailAddress = user.UserName, DisplayName = user.DisplayName });
                scope.Complete();
            }
        }

        public O365MailboxDto GetO365MailboxDetails(int exgMailboxId, IUnitOfWork uow = null)
        {
            var (row, _, _) = Mailbox(exgMailboxId);
            return Ok(ToDto(row));
        }

        public O365MailboxStatsDto GetUserStatistics(int mailboxId, IUnitOfWork uow = null)
        {
            // Size and quotas are not fetched separately; they are copied from the saved
            // "Advanced" settings, so they are whatever was last stored there, or defaults when
            // never set.
            var advanced = GetUserMailboxAdvancedProperties(mailboxId);
            return Ok(new O365MailboxStatsDto { MailboxId = mailboxId, MailboxSize = advanced.MailboxSize, IssueWarningQuota = advanced.IssueWarningQuota, ProhibitSendQuota = advanced.ProhibitSendQuota });
        }

        public UpdateUserGeneralPropertiesDto GetUserMailboxGeneralProperties(int mailboxId) =>
            Ok(Read<UpdateUserGeneralPropertiesDto>(mailboxId, "General", x => { x.MailboxId = mailboxId; x.DisplayName = x.DisplayName ?? Mailbox(mailboxId).Item3.Property("DisplayName"); }));

        /// <summary>Keeps the general properties on the tenant and the display name in the mailbox's row.</summary>
        public StatusDto UpdateUserMailboxGeneralProperties(UpdateUserGeneralPropertiesDto mailboxGeneralProperties)
        {
            // The whole DTO as JSON under "General" and DisplayName as its own property go in one
            // update, so the getter and the tenant's DisplayName agree.
            var status = Set(mailboxGeneralProperties.MailboxId, new Dictionary<string, string> { ["General"] = JsonConvert.SerializeObject(mailboxGeneralProperties), ["DisplayName"] = mailboxGeneralProperties.DisplayName });
            // The row's DisplayName is updated after the tenant write, so list and search results,
            // which read the row, show the new name.
            using (var scope = new UnitOfWorkScope())
            {
                var rows = new UnitOfWork().Repository<O365Mailbox>();
                var row = rows.FirstOrDefault(x => x.Id == mailboxGeneralProperties.MailboxId);
                row.DisplayName = mailboxGeneralProperties.DisplayName;
                rows.Update(row);
                scope.Complete();
            }
            return status;
        }

        public StatusDto ChangeUserMailboxPassword(UserMailboxPasswordDto mailboxInfo)
        {
            var (row, org, _) = Mailbox(mailboxInfo.MailboxId);
            // The password goes to the User object, not the mailbox, found by the same address,
            // since Ensure creates mailboxes at the user's UserName.
            return SkypeServerCommunication.Check(Office365Tenant.Run(Endpoints, org, new StatusDto(), o => o.UpdateObject(Office365Tenant.Item(org, Office365Kinds.User, row.EmailAddress, new Dictionary<string, string> { ["Password"] = mailboxInfo.Password }))));
        }

        public O365MailboxesDto GetAllO365Mailboxes(O365MailboxSearchDto searchDetails)
        {
            // OrganizationId 0 means every organization; sorting by address happens in the
            // database and the search term is matched afterwards in memory, ignoring case, against
            // display name and address joined by a space.
            var mailboxes = new UnitOfWork().Repository<O365Mailbox>().Where(x => searchDetails.OrganizationId == 0 || x.OrganizationId == searchDetails.OrganizationId).OrderBy(x => x.EmailAddress).ToList()
                .Where(x => string.IsNullOrEmpty(searchDetails.SearchTerm) || (x.DisplayName + " " + x.EmailAddress).IndexOf(searchDetails.SearchTerm, StringComparison.OrdinalIgnoreCase) >= 0)
                .Select(ToDto).ToList();
            return Ok(new O365MailboxesDto { Mailboxes = mailboxes, TotalRecords = mailboxes.Count });
        }

        public ExchangeArchiveMailboxDto AddArchiveMailbox(CreateArchiveMailboxDto arcMbxDet)
        {
            // A new archive always gets a fresh GUID and starts enabled; calling this again
            // replaces the saved archive with one under a new GUID.
            var archive = new ExchangeArchiveMailboxDto { MailboxId = arcMbxDet.MailboxId, ArchiveName = arcMbxDet.ArchiveName, IsEnabled = true, ArchiveGuid = Guid.NewGuid().ToString() };
            Save(arcMbxDet.MailboxId, "Archive", archive);
            return Ok(archive);
        }

        public ExchangeArchiveMailboxListDto GetArchiveMailboxSettings(GetArchiveMailboxSettingsDto mbcArcSettings)
        {
            var archive = Read<ExchangeArchiveMailboxDto>(mbcArcSettings.MailboxId, "Archive", x => x.MailboxId = mbcArcSettings.MailboxId);
            // A null ArchiveGuid means nothing was ever saved under "Archive", so the list is
            // empty rather than holding one default entry.
            return Ok(new ExchangeArchiveMailboxListDto { ArchiveMailboxes = archive.ArchiveGuid == null ? new List<ExchangeArchiveMailboxDto>() : new List<ExchangeArchiveMailboxDto> { archive } });
        }

        public StatusDto UpdateArchiveMailboxStatus(UpdateArchiveMailboxStatusDto mailboxInfo)
        {
            var archive = Read<ExchangeArchiveMailboxDto>(mailboxInfo.MailboxId, "Archive", x => x.MailboxId = mailboxInfo.MailboxId);
            // Without a saved archive there is nothing to enable or disable, so a 404 is returned
            // before any write.
            if (archive.ArchiveGuid == null)
            {
                return SkypeServerCommunication.Check(Fail(new StatusDto(), HttpStatusCode.NotFound, "the mailbox has no archive"));
            }
            // The request carries a disabled flag, so it is inverted to get IsEnabled.
            archive.IsEnabled = !mailboxInfo.IsDisabledArchiveMailbox;
            return Save(mailboxInfo.MailboxId, "Archive", archive);
        }

        public UserMailboxAdvancedPropertiesDto UpdateUserMailboxAdvancedProperties(UserMailboxAdvancedPropertiesDto mailboxAdvancedProperties)
        {
            // Returns the settings re-read from the tenant rather than the input, so the caller
            // sees what Read rebuilds.
            Save(mailboxAdvancedProperties.MailboxId, "Advanced", mailboxAdvancedProperties);
            return GetUserMailboxAdvancedProperties(mailboxAdvancedProperties.MailboxId);
        }

        public UserMailboxAdvancedPropertiesDto GetUserMailboxAdvancedProperties(int mailboxId) => Ok(Read<UserMailboxAdvancedPropertiesDto>(mailboxId, "Advanced", x => x.MailboxId = mailboxId));

        public UserMailboxEmailAddressesDto GetUserEmailAddresses(int mailboxId)
        {
            var (row, _, item) = Mailbox(mailboxId);
            // When the tenant has no PrimaryEmailAddress, the row's address is reported as
            // primary.
            return Ok(new UserMailboxEmailAddressesDto { MailboxId = mailboxId, PrimaryEmailAddress = item.Property("PrimaryEmailAddress") ?? row.EmailAddress, EmailAddresses = item.Values("EmailAddresses") });
        }

        public StatusDto AddUserEmailAddresses(AddUserMailboxEmailAddressDto mbxDet) =>
            Change(new ExchangeRecipientListDto { MailboxId = mbxDet.MailboxId, ExchangeRecipients = new List<ExchangeRecipientDto> { new ExchangeRecipientDto { EmailAddress = mbxDet.EmailAddress } } }, "EmailAddresses", true);

        public StatusDto DeleteUserEmailAddresses(DeleteUserMailboxEmailAddressDto mbxDet) =>
            Change(new ExchangeRecipientListDto { MailboxId = mbxDet.MailboxId, ExchangeRecipients = new List<ExchangeRecipientDto> { new ExchangeRecipientDto { EmailAddress = mbxDet.EmailAddress } } }, "EmailAddresses", false);

        /// <summary>The address becomes the primary one; it must be one of the mailbox's addresses.</summary>
        public StatusDto SetPrimaryEmailAddress(SetPrimaryEmailAddressDto mbxDet)
        {
            var (row, _, item) = Mailbox(mbxDet.MailboxId);
            if (!string.Equals(mbxDet.EmailAddress, row.EmailAddress, StringComparison.OrdinalIgnoreCase) && !item.Values("EmailAddresses").Contains(mbxDet.EmailAddress, StringComparer.OrdinalIgnoreCase))
            {
                return SkypeServerCommunication.Check(Fail(new StatusDto(), HttpStatusCode.BadRequest, mbxDet.EmailAddress + " is not an address of the mailbox"));
            }
            return Set(mbxDet.MailboxId, new Dictionary<string, string> { ["PrimaryEmailAddress"] = mbxDet.EmailAddress });
        }

        /// <summary>
        /// Each get/add/remove group maps to one multi-valued tenant property (SendOnBehalf,
        /// AcceptedSenders, RejectedSenders, FullAccess, SendAs); add and remove take the mailbox
        /// id from the DTO's MailboxId.
        /// </summary>
        public ExchangeRecipientListDto GetUserSendOnBehalfUsers(int mailboxId) => Recipients(mailboxId, "SendOnBehalf");
        public StatusDto AddUserSendOnBehalfUsers(ExchangeRecipientListDto mbxDet) => Change(mbxDet, "SendOnBehalf", true);
        public StatusDto RemoveUserSendOnBehalfUsers(ExchangeRecipientListDto mbxDet) => Change(mbxDet, "SendOnBehalf", false);
        public ExchangeRecipientListDto GetUserAcceptedSenders(int mailboxId) => Recipients(mailboxId, "AcceptedSenders");
        public StatusDto AddUserAcceptedSenders(ExchangeRecipientListDto mbxDet) => Change(mbxDet, "AcceptedSenders", true);
        public StatusDto RemoveUserAcceptedSenders(ExchangeRecipientListDto mbxDet) => Change(mbxDet, "AcceptedSenders", false);
        public ExchangeRecipientListDto GetUserRejectedSenders(int mailboxId) => Recipients(mailboxId, "RejectedSenders");
        public StatusDto AddUserRejectedSenders(ExchangeRecipientListDto mbxDet) => Change(mbxDet, "RejectedSenders", true);
        public StatusDto RemoveUserRejectedSenders(ExchangeRecipientListDto mbxDet) => Change(mbxDet, "RejectedSenders", false);
        public ExchangeRecipientListDto GetUserFullAccessPermission(int mailboxId) => Recipients(mailboxId, "FullAccess");
        public StatusDto AddUserFullAccessPermission(ExchangeRecipientListDto mbxDet) => Change(mbxDet, "FullAccess", true);
        public StatusDto RemoveUserFullAccessPermission(ExchangeRecipientListDto mbxDet) => Change(mbxDet, "FullAccess", false);
        public StatusDto AddUserSendAsPermission(ExchangeRecipientListDto mbxDet) => Change(mbxDet, "SendAs", true);
        public StatusDto RemoveUserSendAsPermission(ExchangeRecipientListDto mbxDet) => Change(mbxDet, "SendAs", false);
        public ExchangeRecipientListDto GetUserSendAsPermission(int mailboxId) => Recipients(mailboxId, "SendAs");

        public ExchangeMailboxForwardingDto GetUserForwardingAddress(int mailboxId) => Ok(Read<ExchangeMailboxForwardingDto>(mailboxId, "Forwarding", x => x.MailboxId = mailboxId));

        public StatusDto UpdateUserForwardingAddress(ExchangeMailboxForwardingDto mbxDet)
        {
            // IsForwardSet is derived from the address, overriding what the request sent: a null
            // or empty address saves forwarding as off.
            mbxDet.IsForwardSet = !string.IsNullOrEmpty(mbxDet.ForwardingAddress);
            return Save(mbxDet.MailboxId, "Forwarding", mbxDet);
        }

        public LitigationHoldSettingsDto GetMailboxLitigationHoldSettings(int mailboxId) => Ok(Read<LitigationHoldSettingsDto>(mailboxId, "LitigationHold", x => x.MailboxId = mailboxId));

        public LitigationHoldSettingsDto UpdateMailboxLitigationHoldSettings(LitigationHoldSettingsDto mbxlitigationHold)
        {
            // Returns the settings re-read after the save, not the input object.
            Save(mbxlitigationHold.MailboxId, "LitigationHold", mbxlitigationHold);
            return GetMailboxLitigationHoldSettings(mbxlitigationHold.MailboxId);
        }

        /// <summary>
        /// Only IsActivated and the policy name are saved; any other field of the request is
        /// dropped.
        /// </summary>
        public StatusDto UpdateO365MailboxASyncPolicy(UpdateMailboxASyncDto exgMailboxDetails) =>
            Save(exgMailboxDetails.MailboxId, "ActiveSync", new MailboxActiveSyncSettingsDto { IsActivated = exgMailboxDetails.IsActivated, ActiveSyncMailboxPolicy = exgMailboxDetails.ActiveSyncMailboxPolicy });

        /// <summary>
        /// No per-mailbox value is stamped, so MailboxId comes only from the saved JSON when it
        /// holds one.
        /// </summary>
        public MailboxActiveSyncSettingsDto GetO365MailboxASyncPolicy(GetExgMailboxASyncPolicyDto mbxASync) => Ok(Read<MailboxActiveSyncSettingsDto>(mbxASync.MailboxId, "ActiveSync", x => { }));

        /// <summary>Removes the mailbox from its tenant and its row.</summary>
        public StatusDto DeleteO365Mailbox(int exgMailboxId, int apiUserId)
        {
            var (row, org, _) = Mailbox(exgMailboxId);
            // The tenant object is removed first and its status goes through Check; the row is
            // deleted afterwards in its own scope.
            SkypeServerCommunication.Check(Office365Tenant.Run(Endpoints, org, new StatusDto(), o => o.RemoveObject(Office365Tenant.Item(org, Kind, row.EmailAddress))));
            using (var scope = new UnitOfWorkScope())
            {
                new UnitOfWork().Repository<O365Mailbox>().Delete(row);
                scope.Complete();
            }
            return Ok(new StatusDto());
        }

        public ExchangeRecipientListDto AddUserMailboxToList(ExchangeRecipientListDto model)
        {
            // The change status is not passed on; the caller gets the re-read membership list,
            // which shows whether the list was changed.
            Change(model, "Memberships", true);
            return GetAllListsOfUserMailbox(model.MailboxId);
        }

        public ExchangeRecipientListDto RemoveUserMailboxFromList(ExchangeRecipientListDto model)
        {
            Change(model, "Memberships", false);
            return GetAllListsOfUserMailbox(model.MailboxId);
        }

        /// <summary>
        /// Memberships are kept on the tenant as a multi-valued property listing the lists the
        /// mailbox belongs to.
        /// </summary>
        public ExchangeRecipientListDto GetAllListsOfUserMailbox(int mailboxId) => Recipients(mailboxId, "Memberships");
    }
}
