/*
 * Manages Office 365 mail contacts by pairing a local O365MailContact row with an object on the
 * organization's tenant, keyed by the contact's external address. Reads look the row up by id,
 * then fetch the tenant object through Office365Tenant.List and take properties or value lists
 * from it. Writes go through OnContact, which turns a missing row into a 404 before any tenant
 * call. Creating and deleting change the tenant first and touch the row only after that call
 * succeeds, each inside its own UnitOfWorkScope that is completed explicitly. Sender lists and
 * addresses are edited as add or remove deltas through Office365Tenant.ChangeValues, not replaced
 * whole.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.Common.Provisioning.Dtos.Office365;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The external contacts of the Office 365 organizations: an O365MailContact row names the
    /// contact, and the tenant keeps it (by its external address) with its senders, addresses and
    /// settings.
    /// </summary>
    public class Office365MailContactTransaction : TransactionBase, IOffice365MailContactTransaction
    {
        /// <summary>
        /// Message for every 404 this class returns, including when a delete is refused by the
        /// visibility check.
        /// </summary>
        public const string ContactNotFound = "mail contact not found";
        /// <summary>
        /// Object kind passed to every Office365Tenant call here, so each lookup and change targets
        /// mail-contact objects.
        /// </summary>
        private const string Kind = Office365Kinds.MailContact;

        /// <summary>
        /// Assigned by the caller after construction; every method that reaches the tenant reads
        /// it, so it must be set before those calls.
        /// </summary>
        public IEndpointsTransaction Endpoints { get; set; }

        public Office365MailContactTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>
        /// Opens a fresh UnitOfWork for each call and yields null when no row has the id; callers
        /// test for null to produce the 404.
        /// </summary>
        private static O365MailContact Row(int contactId) => new UnitOfWork().Repository<O365MailContact>().FirstOrDefault(x => x.Id == contactId);

        /// <summary>
        /// Maps only the stored columns, with the row's EmailAddress becoming ExternalEmailAddress;
        /// FirstName and LastName are not kept in the row and are filled from the tenant object
        /// where a caller needs them.
        /// </summary>
        private static O365MailContactDto ToDto(O365MailContact row) => new O365MailContactDto
        {
            MailContactId = row.Id, OrganizationId = row.OrganizationId, OwnerId = row.OwnerId, DisplayName = row.DisplayName, ExternalEmailAddress = row.EmailAddress
        };

        /// <summary>Runs the change on the contact's tenant object; 404 when there is no contact.</summary>
        private StatusDto OnContact(int contactId, Func<O365MailContact, Organization, StatusDto> change)
        {
            var row = Row(contactId);
            // The organization comes from the row, so the change always runs against the contact's
            // own tenant, never one named by the request.
            return row == null ? Fail(new StatusDto(), HttpStatusCode.NotFound, ContactNotFound) : change(row, Find(row.OrganizationId));
        }

        /// <summary>
        /// Each dictionary key is a tenant property name; the contact is identified by its stored
        /// external address, and a missing row ends in OnContact's 404 before any tenant call.
        /// </summary>
        private StatusDto Set(int contactId, Dictionary<string, string> properties) =>
            OnContact(contactId, (row, org) => Office365Tenant.Run(Endpoints, org, new StatusDto(), o => o.UpdateObject(Office365Tenant.Item(org, Kind, row.EmailAddress, properties))));

        /// <summary>
        /// The addresses are added to or removed from the named multi-valued property, for example
        /// "AcceptedSenders", depending on add.
        /// </summary>
        private StatusDto Change(int contactId, string property, IEnumerable<string> addresses, bool add) =>
            OnContact(contactId, (row, org) => Office365Tenant.ChangeValues(Endpoints, org, Kind, row.EmailAddress, property, addresses, add));

        /// <summary>
        /// Takes the first tenant object listed under the contact's address; FirstOrDefault yields
        /// null when the list is empty.
        /// </summary>
        private Office365ObjectPDto Item(O365MailContact row) => Office365Tenant.List(Endpoints, Find(row.OrganizationId), Kind, row.EmailAddress).FirstOrDefault();

        private ExchangeRecipientListDto Recipients(int contactId, string property)
        {
            var row = Row(contactId);
            // Example: for contact 7 whose tenant object holds ["a@x", "b@y"], the result has
            // RecipientId 7 and two recipients; for an unknown id the status is 404 with an empty
            // list, so callers never receive a null list.
            return row == null
                ? Fail(new ExchangeRecipientListDto { ExchangeRecipients = new List<ExchangeRecipientDto>() }, HttpStatusCode.NotFound, ContactNotFound)
                : Ok(new ExchangeRecipientListDto { RecipientId = contactId, ExchangeRecipients = Item(row).Values(property).Select(x => new ExchangeRecipientDto { EmailAddress = x }).ToList() });
        }

        /// <summary>
        /// A null recipient list counts as empty, so a request with no recipients sends an empty
        /// set instead of failing here.
        /// </summary>
        private static IEnumerable<string> Addresses(ExchangeRecipientListDto contactDet) => (contactDet.ExchangeRecipients ?? new List<ExchangeRecipientDto>()).Select(x => x.EmailAddress);

        /// <summary>Adds the contact to the tenant of the organization, then records it.</summary>
        public O365MailContactDto AddO365MailContact(O365MailContactDto mailContactDto)
        {
            var org = Find(mailContactDto.OrganizationId);
            // The organization must pass Office365Tenant.Visible for the calling API user before
            // anything is sent to the tenant.
            if (!Office365Tenant.Visible(org, mailContactDto.ApiUserId))
            {
                return Fail(mailContactDto, HttpStatusCode.NotFound, Office365Tenant.NotOffice365);
            }
            // Run returns a status of the request DTO's own type; the tenant object is keyed by
            // ExternalEmailAddress, and FirstName and LastName are kept only on the tenant.
            var added = Office365Tenant.Run(Endpoints, org, mailContactDto, o => o.AddObject(Office365Tenant.Item(org, Kind, mailContactDto.ExternalEmailAddress, new Dictionary<string, string>
            {
                ["DisplayName"] = mailContactDto.DisplayName, ["FirstName"] = mailContactDto.FirstName, ["LastName"] = mailContactDto.LastName
            })));
            if (!added.Success)
            {
                return added;
            }
            // The row is written only after the tenant holds the object, and its OrganizationId
            // and OwnerId come from the organization, not from the request.
            using (var scope = new UnitOfWorkScope())
            {
                var row = new UnitOfWork().Repository<O365MailContact>().Add(new O365MailContact { OrganizationId = org.Id, OwnerId = org.OwnerId, DisplayName = mailContactDto.DisplayName, EmailAddress = mailContactDto.ExternalEmailAddress });
                scope.Complete();
                return Ok(ToDto(row));
            }
        }

        public O365MailContactsDto GetAllO365MailContacts(O365MailContactSearchDto searchDetails)
        {
            var contacts = new UnitOfWork().Repository<O365MailContact>().Where(x => searchDetails.OrganizationId == 0 || x.OrganizationId == searchDetails.OrganizationId).ToList()
                .Where(x => string.IsNullOrEmpty(searchDetails.SearchTerm) || (x.DisplayName + " " + x.EmailAddress).IndexOf(searchDetails.SearchTerm, StringComparison.OrdinalIgnoreCase) >= 0)
                .Select(ToDto).ToList();
            return Ok(new O365MailContactsDto { MailContacts = contacts, TotalRecords = contacts.Count });
        }

        public O365MailContactDto GetO365MailContactDetails(int contactId)
        {
            var row = Row(contactId);
            if (row == null)
            {
                // The 404 result still carries the requested id.
                return Fail(new O365MailContactDto { MailContactId = contactId }, HttpStatusCode.NotFound, ContactNotFound);
            }
            var dto = ToDto(row);
            // FirstName and LastName live only on the tenant object, so every details call makes a
            // tenant lookup.
            var item = Item(row);
            dto.FirstName = item.Property("FirstName");
            dto.LastName = item.Property("LastName");
            return Ok(dto);
        }

        /// <summary>
        /// Accepted and rejected senders are kept on the tenant under "AcceptedSenders" and
        /// "RejectedSenders"; the add and remove methods take the contact id from RecipientId.
        /// </summary>
        public ExchangeRecipientListDto GetMailContactAcceptedSenders(int contactId) => Recipients(contactId, "AcceptedSenders");

        public StatusDto AddContactAcceptedSenders(ExchangeRecipientListDto contactDet) => Change(contactDet.RecipientId, "AcceptedSenders", Addresses(contactDet), true);

        public StatusDto RemoveContactAcceptedSenders(ExchangeRecipientListDto contactDet) => Change(contactDet.RecipientId, "AcceptedSenders", Addresses(contactDet), false);

        public ExchangeRecipientListDto GetMailContactRejectedSenders(int contactId) => Recipients(contactId, "RejectedSenders");

        public StatusDto AddContactRejectedSenders(ExchangeRecipientListDto contactDet) => Change(contactDet.RecipientId, "RejectedSenders", Addresses(contactDet), true);

        public StatusDto RemoveContactRejectedSenders(ExchangeRecipientListDto contactDet) => Change(contactDet.RecipientId, "RejectedSenders", Addresses(contactDet), false);

        public RecipientEmailAddressesDto GetContactEmailAddresses(int contactId)
        {
            var row = Row(contactId);
            if (row == null)
            {
                return Fail(new RecipientEmailAddressesDto(), HttpStatusCode.NotFound, ContactNotFound);
            }
            var item = Item(row);
            // When the tenant has no PrimaryEmailAddress, the row's address is reported as
            // primary.
            return Ok(new RecipientEmailAddressesDto { PrimaryEmailAddress = item.Property("PrimaryEmailAddress") ?? row.EmailAddress, EmailAddresses = item.Values("EmailAddresses") });
        }

        public StatusDto AddContactEmailAddress(AddRecipientEmailAddressDto contactDet)
        {
            // The address is added first; only when that succeeds and it is flagged primary does a
            // second tenant call set PrimaryEmailAddress, and a failure there leaves the address
            // added.
            var added = Change(contactDet.RecipientId, "EmailAddresses", new[] { contactDet.email }, true);
            return added.Success && contactDet.isPrimaryEmailAddress ? Set(contactDet.RecipientId, new Dictionary<string, string> { ["PrimaryEmailAddress"] = contactDet.email }) : added;
        }

        public StatusDto RemoveContactEmailAddress(DeleteRecipientEmailAddressDto contactDet) => Change(contactDet.RecipientId, "EmailAddresses", new[] { contactDet.email }, false);

        /// <summary>
        /// Reuses the add path, so making an address primary also adds it to EmailAddresses first.
        /// </summary>
        public StatusDto SetContactPrimaryEmailAddress(SetRecipientPrimaryEmailAddressDto contactDet) =>
            AddContactEmailAddress(new AddRecipientEmailAddressDto { RecipientId = contactDet.RecipientId, email = contactDet.email, isPrimaryEmailAddress = true });

        /// <summary>The address mail to the contact is sent to.</summary>
        public StatusDto SetContactExternalEmailAddress(SetRecipientPrimaryEmailAddressDto contactDet) =>
            Set(contactDet.RecipientId, new Dictionary<string, string> { ["ExternalEmailAddress"] = contactDet.email });

        public StatusDto DeleteMailContact(int contactId, int apiUserId)
        {
            var row = Row(contactId);
            // org is null when the row is missing, and the visibility check then decides with no
            // organization; any refusal is reported as contact-not-found, not as a permission
            // error.
            var org = row == null ? null : Find(row.OrganizationId);
            if (!Office365Tenant.Visible(org, apiUserId))
            {
                return Fail(new StatusDto(), HttpStatusCode.NotFound, ContactNotFound);
            }
            // The tenant object is removed first; when that fails its status is returned and the
            // row is kept.
            var removed = Office365Tenant.Run(Endpoints, org, new StatusDto(), o => o.RemoveObject(Office365Tenant.Item(org, Kind, row.EmailAddress)));
            if (!removed.Success)
            {
                return removed;
            }
            using (var scope = new UnitOfWorkScope())
            {
                new UnitOfWork().Repository<O365MailContact>().Delete(row);
                scope.Complete();
            }
            return Ok(new StatusDto());
        }

        public ExchangeMailContactGeneralPropertiesDto GetMailContactGeneralSettings(int contactId)
        {
            var row = Row(contactId);
            if (row == null)
            {
                return Fail(new ExchangeMailContactGeneralPropertiesDto { MailContactId = contactId }, HttpStatusCode.NotFound, ContactNotFound);
            }
            var item = Item(row);
            // Every general field is read from the tenant object, not the row, so a DisplayName
            // changed on the tenant shows here even if the row holds the old one.
            return Ok(new ExchangeMailContactGeneralPropertiesDto
            {
                MailContactId = contactId, DisplayName = item.Property("DisplayName"), FirstName = item.Property("FirstName"), LastName = item.Property("LastName"), Company = item.Property("Company")
            });
        }

        /// <summary>
        /// Writes the four general fields to the tenant only; the row's DisplayName is not changed
        /// here.
        /// </summary>
        public StatusDto UpdateMailContactGeneralSettings(ExchangeMailContactGeneralPropertiesDto mailContactSettings) => Set(mailContactSettings.MailContactId, new Dictionary<string, string>
        {
            ["DisplayName"] = mailContactSettings.DisplayName, ["FirstName"] = mailContactSettings.FirstName, ["LastName"] = mailContactSettings.LastName, ["Company"] = mailContactSettings.Company
        });

        public ExchangeMailContactAdvancedPropertiesDto GetMailContactAdvanceedSettings(int contactId)
        {
            var row = Row(contactId);
            if (row == null)
            {
                return Fail(new ExchangeMailContactAdvancedPropertiesDto { MailContactId = contactId }, HttpStatusCode.NotFound, ContactNotFound);
            }
            var item = Item(row);
            // Booleans are kept on the tenant as strings and count as true only when exactly
            // "True" (bool.ToString()); null, empty or "true" in lower case all read as false.
            return Ok(new ExchangeMailContactAdvancedPropertiesDto
            {
                MailContactId = contactId, HideFromAddressList = item.Property("HideFromAddressList") == true.ToString(), RequireSenderAuthentication = item.Property("RequireSenderAuthentication") == true.ToString()
            });
        }

        /// <summary>
        /// bool.ToString() gives "True" or "False", the exact form the getter compares against.
        /// </summary>
        public StatusDto UpdateMailContactAdvancedSettings(ExchangeMailContactAdvancedPropertiesDto mailContactSettings) => Set(mailContactSettings.MailContactId, new Dictionary<string, string>
        {
            ["HideFromAddressList"] = mailContactSettings.HideFromAddressList.ToString(), ["RequireSenderAuthentication"] = mailContactSettings.RequireSenderAuthentication.ToString()
        });
    }
}
