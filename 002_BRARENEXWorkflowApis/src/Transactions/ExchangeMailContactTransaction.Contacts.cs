/*
 * Keeps an organization's mail contacts as ExchangeMailContact rows and mirrors changes to each
 * contact on the organization's Exchange server. Row loads a row or throws 404. Save and Remove
 * each commit in their own UnitOfWorkScope. Change and Read build the contact's Exchange identity
 * from the row through Contact and go through OrganizationExchange. A contact's addresses are held
 * as one semicolon-joined string, and its other settings as a JSON dictionary keyed by column
 * name, which ToDto reads back as integers. Writers that touch the server call it before saving,
 * so a refusal leaves the row as stored; AddExchangeMailContact instead saves first and removes
 * the row when the server refuses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Web.Http;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Exchange;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Enums;
using BRARENEX.DAL.Entities;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Workflow.Apis.Exceptions;
using BRARENEX.Workflow.Apis.Models;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Shared;
using Newtonsoft.Json;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The forms ExchangeMailContactController calls: a mail contact is an ExchangeMailContact row of
    /// its organization, the contact itself kept by its alias on the organization's Exchange server.
    /// </summary>
    public partial class ExchangeMailContactTransaction
    {
        /// <summary>The external address's kind in SetRecipientPrimaryEmailAddress (0: the primary address).</summary>
        private const int ExternalEmailType = 60;

        #region Rows and the Exchange server

        /// <summary>The contact's row; 404 when there is none.</summary>
        private static ExchangeMailContact Row(int mailContactId) =>
            new UnitOfWork().Repository<ExchangeMailContact>().FirstOrDefault(x => x.Id == mailContactId)
            ?? throw new HttpResponseException(HttpStatusCode.NotFound);

        /// <summary>
        /// A row with Id 0 is new and is added; any other row is updated. Both commit in this
        /// method's own scope, and the same instance is returned, so the caller reads the row's Id
        /// from it afterwards.
        /// </summary>
        private static ExchangeMailContact Save(ExchangeMailContact row)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var rows = new UnitOfWork().Repository<ExchangeMailContact>();
                if (row.Id == 0) rows.Add(row); else rows.Update(row);
                scope.Complete();
            }
            return row;
        }

        /// <summary>
        /// An id with no row, including 0, is passed over without error. This lets
        /// DeleteBulkMailContactWithParameters call it for a contact that was never recorded.
        /// </summary>
        private static void Remove(int mailContactId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var rows = new UnitOfWork().Repository<ExchangeMailContact>();
                var row = rows.FirstOrDefault(x => x.Id == mailContactId);
                if (row != null) rows.Delete(row);
                scope.Complete();
            }
        }

        /// <summary>
        /// The alias serves as both Identity and Alias, so the server finds the contact by its
        /// alias. A null organization gives a null OrganizationName instead of throwing.
        /// </summary>
        private static ExchangeContactSettingPDto Contact(ExchangeMailContact row, Organization org) => new ExchangeContactSettingPDto
        {
            OrganizationName = org?.SystemName, Identity = row.Alias, Alias = row.Alias, DisplayName = row.DisplayName, ExternalEmailAddress = row.ExternalEmailAddress
        };

        /// <summary>Runs the change on the contact's Exchange server; a refusal throws with the server's message.</summary>
        private void Change(ExchangeMailContact row, Func<IExchangeServerEndpoint, ExchangeContactSettingPDto, StatusPDto> change)
        {
            // A fresh StatusDto carries the answer. A result with Success false is turned into a
            // BusinessServiceException carrying the server's message, so callers after Change only
            // continue on success.
            var status = OrganizationExchange.Run(Endpoints, row.OrganizationId, new StatusDto(), (exchange, org) => change(exchange, Contact(row, org)));
            if (!status.Success)
            {
                throw new BusinessServiceException(status.Message);
            }
        }

        /// <summary>
        /// The organization is looked up once and used both to reach its server and to name the
        /// contact. Because T is a class, a null answer can come back, and Senders treats that as
        /// no answer.
        /// </summary>
        private T Read<T>(ExchangeMailContact row, Func<IExchangeServerEndpoint, ExchangeContactSettingPDto, T> read) where T : class
        {
            var org = OrganizationDirectory.Find(row.OrganizationId);
            return OrganizationExchange.Read(Endpoints, org, exchange => read(exchange, Contact(row, org)));
        }

        private static ExchangeMailContactDto ToDto(ExchangeMailContact row)
        {
            var settings = Settings(row);
            int? Setting(string column) => settings.TryGetValue(column, out var value) && int.TryParse(Convert.ToString(value), out var number) ? number : (int?)null;
            var domain = OrganizationExchangeDomain(row.OrganizationId);
            return OrganizationDirectory.Ok(new ExchangeMailContactDto
            {
                Id = row.Id, OrganizationId = row.OrganizationId, ContactName = row.Alias, DisplayName = row.DisplayName, FirstName = row.FirstName,
                LastName = row.LastName, Initials = row.Initials, ExternalEmailAddress = row.ExternalEmailAddress, PrimaryAddress = row.PrimaryAddress,
                EmailAddresses = Addresses(row).Select(x => new ExchangeTransactions.ContactEmailAddress { Address = x }).ToList(), IsDisabled = row.IsDisabled, CreatedBy = row.CreatedBy, CreatedDate = row.CreatedDate,
                RetentionPolicyId = Setting("HC_Exg_MessageRetention"), Archive = Setting("HCD_MailContactArchive"),
                MailContactSecurityGroupId = Setting("HCD_MailContactSecurityGroupId") ?? 0, IsExtEmailReq = Setting("HCD_MailContactExternalEmailAddressToUse"),
                IsExternalSenders = Setting("HCD_MailContactExternalEmailsCaption"), IsDonotForward = Setting("HCD_MailContactDonotForward"),
                Is_MailContact_Confidentiality_Enable = Setting("HCD_MailContactIs_MailContact_Confidentiality_Enable"),
                Hc_Exg_AlreadyTaggedPlanCheck = Setting("Hc_Exg_AlreadyTaggedPlanCheck") ?? 0, NonMimeChars = Setting("HCD_MailContactNonMimeChars"),
                UseTnef = Setting("HCD_MailContactUseTnef"), IsPurportedSendersDomain = Setting("HCD_MailContactIsPurportedSendersDomain"),
                SmtpDomain = row.PrimaryAddress?.Split('@').Last(), Domain = domain
            });
        }

        /// <summary>
        /// A null or empty Settings column yields an empty dictionary, so every lookup in ToDto
        /// simply misses instead of failing.
        /// </summary>
        private static Dictionary<string, object> Settings(ExchangeMailContact row) =>
            string.IsNullOrEmpty(row.Settings) ? new Dictionary<string, object>() : JsonConvert.DeserializeObject<Dictionary<string, object>>(row.Settings);

        private static List<string> Addresses(ExchangeMailContact row) =>
            (row.EmailAddresses ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList();

        /// <summary>The organization's first enabled accepted domain (a contact's address is made in it); null when it has none.</summary>
        private static string OrganizationExchangeDomain(int organizationId) =>
            new UnitOfWork().Repository<ExchangeMailDomain>().Where(x => x.OrganizationId == organizationId && x.IsEnabled && !x.IsOffice365).OrderBy(x => x.Id).Select(x => x.DomainName).FirstOrDefault();

        private static bool IsEmailAddress(string address)
        {
            try
            {
                return !string.IsNullOrWhiteSpace(address) && new MailAddress(address).Address == address.Trim() && address.Split('@').Last().Contains(".");
            }
            catch (FormatException)
            {
                // A string that MailAddress cannot parse counts as invalid instead of ending the
                // bulk check.
                return false;
            }
        }

        #endregion

        #region Add, list, details, delete

        /// <summary>
        /// A null organizationId becomes 0. An alias already present in the organization is refused
        /// before anything is written.
        /// </summary>
        public int? AddExchangeMailContact(int? organizationId, ApiUserContext apiUser, string contactName, string displayName, string failedServers, string confirmationUid, int apiUserId)
        {
            var orgId = organizationId.GetValueOrDefault();
            if (new UnitOfWork().Repository<ExchangeMailContact>().Any(x => x.OrganizationId == orgId && x.Alias == contactName))
            {
                throw new BusinessServiceException("The mail contact " + contactName + " already exists");
            }
            var domain = OrganizationExchangeDomain(orgId);
            var primary = domain == null ? null : contactName + "@" + domain;
            // The row is saved before the server call so it exists with its Id, and a display name
            // left empty falls back to the alias.
            var row = Save(new ExchangeMailContact
            {
                OrganizationId = orgId, Alias = contactName, DisplayName = string.IsNullOrEmpty(displayName) ? contactName : displayName,
                PrimaryAddress = primary, EmailAddresses = primary, CreatedBy = apiUserId, CreatedDate = DateTime.UtcNow
            });
            // The delegate always reports success, so only a failure reported by
            // OrganizationExchange.Run stops the add.
            var status = OrganizationExchange.Run(Endpoints, orgId, new StatusDto(), (exchange, org) =>
            {
                exchange.CreateContact(Contact(row, org));
                return new StatusPDto { IsSucceed = true };
            });
            if (!status.Success)
            {
                // The row saved above is removed again, so a contact the server refused leaves no
                // row behind.
                Remove(row.Id);
                throw new BusinessServiceException(status.Message);
            }
            return row.Id;
        }

        /// <summary>
        /// A null search becomes an empty one. An OrganizationId of 0 lists every organization's
        /// contacts. The organization filter runs in the database; the alias and display-name
        /// filters then run in memory as case-insensitive substring matches, where a null or empty
        /// text matches every contact.
        /// </summary>
        public ExchangeMailContactsDto GetMailContactsReport(ExchangeMailContactSearchDto searchDto)
        {
            searchDto = searchDto ?? new ExchangeMailContactSearchDto();
            var contacts = new UnitOfWork().Repository<ExchangeMailContact>().Where(x => searchDto.OrganizationId == 0 || x.OrganizationId == searchDto.OrganizationId).OrderBy(x => x.Id).ToList()
                .Where(x => (x.Alias ?? "").IndexOf(searchDto.ContactName ?? "", StringComparison.OrdinalIgnoreCase) >= 0
                    && (x.DisplayName ?? "").IndexOf(searchDto.DisplayName ?? "", StringComparison.OrdinalIgnoreCase) >= 0).ToList();
            // A PageSize of 0 or less puts every match on one page.
            var pageSize = searchDto.PageSize > 0 ? searchDto.PageSize : contacts.Count;
            // With 25 matches, PageSize 10 and PageNumber 3, this skips 20 and returns 5. A
            // PageNumber of 0 or 1 gives the first page.
            var page = contacts.Skip(Math.Max(0, searchDto.PageNumber - 1) * pageSize).Take(pageSize).Select(ToDto).ToList();
            return OrganizationDirectory.Ok(new ExchangeMailContactsDto(page, contacts.Count, searchDto.PageNumber, pageSize));
        }

        /// <summary>
        /// An unknown id is answered with 404 by Row before any mapping.
        /// </summary>
        public ExchangeMailContactDto GetMailContactDetails(int mailContactId, string columns) => ToDto(Row(mailContactId));

        /// <summary>The contact exists and the caller was given the right over its organization.</summary>
        public bool CheckMailContactOwnership(int mailContactId, bool conditionalApiUserId, int partnerId) =>
            conditionalApiUserId && new UnitOfWork().Repository<ExchangeMailContact>().Any(x => x.Id == mailContactId);

        /// <summary>The panel keeps no hold on a mail contact, so its deletion is always enabled.</summary>
        public bool GetDeleteEnableOnHoldPolicy(int mailContactId, int? organizationId, int recipientType) => true;

        /// <summary>
        /// Takes the same path as RemoveExchangeMailContact: the server first, then the row.
        /// </summary>
        public void DeleteMailContactWithParameters(int mailContactId, int apiUserId, bool isBulk)
        {
            RemoveExchangeMailContact(mailContactId, isBulk);
        }

        /// <summary>Deletes the contact from its Exchange server, then its row.</summary>
        public void RemoveExchangeMailContact(int mailContactId, bool isBulk)
        {
            // Row throws 404 before the server is asked. A refusal from the server throws inside
            // Change, so Remove is not reached and the row stays.
            Change(Row(mailContactId), (exchange, contact) => exchange.DeleteContact(contact));
            Remove(mailContactId);
        }

        /// <summary>Deletes the row of a contact that its Exchange server never made (none for id 0).</summary>
        public void DeleteBulkMailContactWithParameters(int mailContactId, bool isBulk) => Remove(mailContactId);

        #endregion

        #region Senders and addresses

        /// <summary>
        /// Read live from the contact's Exchange server, not from the row.
        /// </summary>
        public ExchangeRecipientListDto GetMailContactsAcceptedSendersList(int mailContactId, string columns) =>
            Senders(mailContactId, (exchange, contact) => exchange.GetMailContactAcceptedSenders(contact));

        /// <summary>
        /// Read live from the contact's Exchange server, just like the accepted list.
        /// </summary>
        public ExchangeRecipientListDto GetMailContactRejectedSendersList(int mailContactId, string columns) =>
            Senders(mailContactId, (exchange, contact) => exchange.GetMailContactRejectedSenders(contact));

        /// <summary>
        /// No answer from the server is an error. An answer with a null list becomes an empty
        /// recipient list, and both ContactId and RecipientId carry the contact's id.
        /// </summary>
        private ExchangeRecipientListDto Senders(int mailContactId, Func<IExchangeServerEndpoint, ExchangeContactSettingPDto, ExchangeRecipientListPDto> read)
        {
            var senders = Read(Row(mailContactId), read) ?? throw new BusinessServiceException("The contact's Exchange server did not answer");
            return OrganizationDirectory.Ok(new ExchangeRecipientListDto
            {
                ContactId = mailContactId, RecipientId = mailContactId,
                ExchangeRecipients = (senders.EmailAddresses ?? new List<string>()).Select(x => new ExchangeRecipientDto { EmailAddress = x }).ToList()
            });
        }

        /// <summary>
        /// isAccepted picks the accepted or the rejected list on the server. Nothing is written to
        /// the row.
        /// </summary>
        public void AddMailContactSenderRecipients(IList<ExchangeRecipientDto> recipients, int mailContactId, int connectorId, string connectorName, int apiUserId, int? blvId, bool isAccepted = true)
        {
            var senders = new ExchangeRecipientListPDto { EmailAddresses = recipients.Select(x => x.EmailAddress).ToList() };
            Change(Row(mailContactId), (exchange, contact) => isAccepted ? exchange.AddContactAcceptedSenders(contact, senders) : exchange.AddContactRejectedSenders(contact, senders));
        }

        /// <summary>
        /// Mirrors AddMailContactSenderRecipients, removing the addresses from the accepted or
        /// rejected list on the server only.
        /// </summary>
        public void RemoveMailContactSenderRecipients(int mailContactId, IList<ExchangeRecipientDto> recipients, int connectorId, string connectorName, int apiUserId, int? blvId, bool isAccepted = true)
        {
            var senders = new ExchangeRecipientListPDto { EmailAddresses = recipients.Select(x => x.EmailAddress).ToList() };
            Change(Row(mailContactId), (exchange, contact) => isAccepted ? exchange.RemoveContactAcceptedSenders(contact, senders) : exchange.RemoveContactRejectedSenders(contact, senders));
        }

        /// <summary>
        /// Both values come from the row as stored, not from the server.
        /// </summary>
        public RecipientEmailAddressesDto GetMailContactEmailAddressesList(int mailContactId, string columns)
        {
            var row = Row(mailContactId);
            return OrganizationDirectory.Ok(new RecipientEmailAddressesDto { PrimaryEmailAddress = row.PrimaryAddress, EmailAddresses = Addresses(row) });
        }

        /// <summary>Adds an address of the contact; one that another contact of the organization uses is refused.</summary>
        public void AddRecipientEmailAddress(int mailContactId, string emailAddress, int apiUserId)
        {
            var row = Row(mailContactId);
            // The organization's rows include this contact's own row, so an address it already has
            // is refused as well. The comparison ignores case.
            var rows = new UnitOfWork().Repository<ExchangeMailContact>().Where(x => x.OrganizationId == row.OrganizationId).ToList();
            if (rows.Any(x => Addresses(x).Contains(emailAddress, StringComparer.OrdinalIgnoreCase)))
            {
                throw new BusinessServiceException("The address is not added", new InvalidOperationException(emailAddress + " is Already used/mapped"));
            }
            // The new address is appended to the end of the list. Only the row changes; the server
            // is not told.
            row.EmailAddresses = string.Join(";", Addresses(row).Concat(new[] { emailAddress }));
            Save(row);
        }

        public void DeleteRecipientEmailAddress(int mailContactId, string emailAddress, int apiUserId)
        {
            var row = Row(mailContactId);
            // The primary address cannot be removed. The comparison ignores case.
            if (string.Equals(row.PrimaryAddress, emailAddress, StringComparison.OrdinalIgnoreCase))
            {
                throw new BusinessServiceException("The address is not deleted", new InvalidOperationException("Primary email can not delete"));
            }
            // Every case-insensitive match is dropped. An address not in the list leaves it
            // unchanged, but the row is still saved.
            row.EmailAddresses = string.Join(";", Addresses(row).Where(x => !string.Equals(x, emailAddress, StringComparison.OrdinalIgnoreCase)));
            Save(row);
        }

        /// <summary>The external address is handed on to the contact on its Exchange server; the primary one is one of its addresses.</summary>
        public void SetRecipientPrimaryEmailAddress(int mailContactId, string emailAddress, int apiUserId, int emailType)
        {
            var row = Row(mailContactId);
            // Only this emailType changes the external address on the server. Any other value sets
            // the primary address in the row alone.
            if (emailType == ExternalEmailType)
            {
                row.ExternalEmailAddress = emailAddress;
                // The server is changed before Save, so a refusal throws and the new external
                // address is never stored.
                Change(row, (exchange, contact) => exchange.UpdateContactGeneralSettings(contact, General(row, contact.Identity)));
            }
            else
            {
                row.PrimaryAddress = emailAddress;
                // The new primary address joins the address list when it is missing, so it keeps
                // being one of the contact's addresses.
                if (!Addresses(row).Contains(emailAddress, StringComparer.OrdinalIgnoreCase))
                {
                    row.EmailAddresses = string.Join(";", Addresses(row).Concat(new[] { emailAddress }));
                }
            }
            Save(row);
        }

        /// <summary>
        /// The external address travels as EmailAddress. The identity is the one Contact gave,
        /// which is the alias.
        /// </summary>
        private static ExchGeneralPropertiesPDto General(ExchangeMailContact row, string identity) => new ExchGeneralPropertiesPDto
        {
            Identity = identity, DisplayName = row.DisplayName, FirstName = row.FirstName, LastName = row.LastName, Alias = row.Alias, EmailAddress = row.ExternalEmailAddress
        };

        #endregion

        #region Settings

        public StatusDto UpdateMailContactDetails(ExchangeMailContactDto mailContact)
        {
            var row = Row(mailContact.Id);
            // Only the primary address is taken from the input, and a null keeps the current one.
            // Unlike SetRecipientPrimaryEmailAddress, this does not add it to the address list.
            row.PrimaryAddress = mailContact.PrimaryAddress ?? row.PrimaryAddress;
            Save(row);
            return OrganizationDirectory.Ok(new StatusDto());
        }

        /// <summary>Keeps the changed settings by column; the names and the external address go to the contact on its Exchange server.</summary>
        public void UpdateMailContactGeneralPropDetails(int mailContactId, int apiUserId, Dictionary<string, object> values)
        {
            var row = Row(mailContactId);
            // Every given value overwrites its key in the stored settings. Keys that were not
            // given keep their old values.
            var settings = Settings(row);
            foreach (var value in values)
            {
                settings[value.Key] = value.Value;
            }
            // A column absent from values leaves its field as it was.
            string Text(string column, string current) => values.TryGetValue(column, out var value) ? Convert.ToString(value) : current;
            row.FirstName = Text("HCD_MailContactFirstName", row.FirstName);
            row.LastName = Text("HCD_MailContactLastName", row.LastName);
            row.Initials = Text("HCD_MailContactInitials", row.Initials);
            row.ExternalEmailAddress = Text("HCD_MailContactEmail", row.ExternalEmailAddress);
            row.Settings = JsonConvert.SerializeObject(settings);
            // The server receives the names and the external address before Save, so a refusal
            // throws and none of the changes, including the settings, are stored.
            Change(row, (exchange, contact) => exchange.UpdateContactGeneralSettings(contact, General(row, contact.Identity)));
            Save(row);
        }

        public void UpdateMailContactLastUpdatedCol(int mailContactId, int apiUserId)
        {
            // Stores LastUpdatedBy and LastUpdated as settings through the general-properties
            // path, which also resends the names and the external address to the server.
            UpdateMailContactGeneralPropDetails(mailContactId, apiUserId, new Dictionary<string, object> { { "LastUpdatedBy", apiUserId }, { "LastUpdated", DateTime.UtcNow } });
        }

        /// <summary>The organization the settings are read for; null when none is named.</summary>
        public object GetUserOrgConf(int? organizationId) => organizationId == null ? null : OrganizationDirectory.Find(organizationId.Value);

        #endregion

        #region Enable and disable

        /// <summary>
        /// Any nonzero isDisabled counts disabled contacts, and 0 counts enabled ones.
        /// </summary>
        public int GetEnableMailContactsCount(int organizationId, int apiUserId, int isDisabled, int recipientType) =>
            new UnitOfWork().Repository<ExchangeMailContact>().Count(x => x.OrganizationId == organizationId && x.IsDisabled == (isDisabled != 0));

        /// <summary>The organization's mailboxes at the contact's address (a contact that became a mailbox).</summary>
        public int GetResourceExchangeMailboxCounts(int organizationId, int mailContactId)
        {
            // The organization comes from the contact's row, and a mailbox counts when its primary
            // SMTP address equals the contact's primary address exactly.
            var row = Row(mailContactId);
            return new UnitOfWork().Repository<ExgMailbox>().Count(x => x.OrganizationId == row.OrganizationId && x.PrimarySmtpAddress == row.PrimaryAddress);
        }

        public void UpdateMailContactDisabledStatus(int organizationId, int mailContactId, int apiUserId, int isEnabled)
        {
            var row = Row(mailContactId);
            // An isEnabled of 0 disables the contact, and any other value enables it. Only the
            // row's flag changes here.
            row.IsDisabled = isEnabled == 0;
            Save(row);
        }

        /// <summary>
        /// Gives the same answer as GetDisableUserMailContactDtls.
        /// </summary>
        public MailContactUserDetailsDto GetEnableUserMailContactDtls(int mailContactId, int teamsFlag) => UserDetails(Row(mailContactId));

        public MailContactUserDetailsDto GetDisableUserMailContactDtls(int mailContactId, int teamsFlag) => UserDetails(Row(mailContactId));

        /// <summary>The panel keeps no tiers (0) and a contact is a mail contact recipient.</summary>
        private static MailContactUserDetailsDto UserDetails(ExchangeMailContact row) =>
            new MailContactUserDetailsDto { UserPrincipalName = row.PrimaryAddress ?? row.ExternalEmailAddress, HC_Exg_ReceipientType_Id = (int)ExchnageMailTypes.MailContact };

        /// <summary>
        /// Only the server is changed; the row's IsDisabled flag is set by
        /// UpdateMailContactDisabledStatus.
        /// </summary>
        public void EnableMailContactQueueBlock(int mailContactId, int? organizationId, int recipientTypeId) =>
            Change(Row(mailContactId), (exchange, contact) => exchange.EnableContact(contact));

        /// <summary>
        /// Only the server is changed, like EnableMailContactQueueBlock.
        /// </summary>
        public void DisableMailContactQueueBlock(int mailContactId, int? organizationId, int recipientTypeId) =>
            Change(Row(mailContactId), (exchange, contact) => exchange.DisableContact(contact));

        #endregion

        #region Bulk

        /// <summary>
        /// Each contact can be added when it has a name and a valid external address, and its name is taken
        /// neither in the organization nor earlier in the list; the list can be sent when all can.
        /// </summary>
        public ExchangeBulkMailContactListDto CheckMailContactBulkFeasibility(List<ExchangeBulkMailContactDto> mailContacts)
        {
            mailContacts = mailContacts ?? new List<ExchangeBulkMailContactDto>();
            // The organization is taken from the first entry, and an empty list gives 0.
            var organizationId = mailContacts.Select(x => x.OrganizationId).FirstOrDefault();
            // Names compare without regard to case, so "Ann" is taken when "ann" exists.
            var taken = new HashSet<string>(new UnitOfWork().Repository<ExchangeMailContact>().Where(x => x.OrganizationId == organizationId).Select(x => x.Alias).ToList(), StringComparer.OrdinalIgnoreCase);
            foreach (var contact in mailContacts)
            {
                // The checks run in order, and the first failure becomes the message. taken.Add is
                // reached only when the name and address are valid, so an invalid entry does not
                // reserve its name. Given new entries "ann" and "ANN", the second is reported as
                // taken.
                contact.ErrorMsg = string.IsNullOrWhiteSpace(contact.Name) ? "The name is missing"
                    : !IsEmailAddress(contact.ExternalEmailAddress) ? "The external address " + contact.ExternalEmailAddress + " is not valid"
                    : !taken.Add(contact.Name) ? "The name " + contact.Name + " is taken" : null;
                contact.Feasible = contact.ErrorMsg == null;
                contact.Feasibility = contact.Feasible ? "Feasible" : "NotFeasible";
            }
            // An empty list can never be submitted, even though none of its entries failed.
            return OrganizationDirectory.Ok(new ExchangeBulkMailContactListDto
            {
                OrganizationId = organizationId, MailContacts = mailContacts, NotCreatedCount = mailContacts.Count(x => !x.Feasible),
                AllowSubmit = mailContacts.Count > 0 && mailContacts.All(x => x.Feasible)
            });
        }

        /// <summary>Tells the user on the dashboard how many contacts of the file were invalid.</summary>
        public void SetDashboardNotifer(int count, int organizationId, int apiUserId, int notifierType) =>
            Notify(apiUserId, "Mail contacts not added", count + " mail contacts of the file for organization " + organizationId + " were invalid");

        /// <summary>Whether the organization has an accepted domain for its contacts' addresses.</summary>
        public bool CheckforDefaultMC(int organizationId) => OrganizationExchangeDomain(organizationId) != null;

        /// <summary>
        /// The notification goes to the user of the current request.
        /// </summary>
        public void SendDashBoardNotifierActivityLogsBulk(SignalrActivityDto activity) =>
            Notify(ApisContext.UserId, activity.PortalName + ": " + activity.ActivityCode, "Mail contact " + activity.ItemId + " of " + activity.TargetItemValue + " was not added");

        /// <summary>
        /// Each notification commits in its own scope.
        /// </summary>
        private static void Notify(int userId, string title, string description)
        {
            using (var scope = new UnitOfWorkScope())
            {
                new UnitOfWork().Repository<Notification>().Add(new Notification { UserId = userId, Title = title, Description = description, CreatedDate = DateTime.UtcNow });
                scope.Complete();
            }
        }

        #endregion
    }
}
