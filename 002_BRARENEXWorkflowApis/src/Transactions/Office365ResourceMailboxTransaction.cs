/*
 * Manages room and equipment mailboxes for Office 365 organizations. Each one pairs a database
 * O365Mailbox row, which has a non-null ResourceType, with the tenant object stored under the
 * mailbox's email address. Every per-mailbox operation starts in Mailbox, which loads the row, its
 * organization through Find and the tenant object, and sends a not-found status through
 * SkypeServerCommunication.Check. Delegates and the three booking-policy user lists are
 * multi-valued properties of the tenant object: Change writes them and Values reads them. Policy
 * settings are kept on the tenant as one JSON string property. Advanced properties are handed to
 * the user-mailbox transaction once the resource lookup has succeeded.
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
using Newtonsoft.Json;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The resource mailboxes (rooms and equipment) of the Office 365 organizations: an O365Mailbox
    /// row of no user, with its ResourceType, whose mailbox the tenant keeps (by its address) with
    /// its delegates, the users of its booking policies and its policy settings. What it shares with
    /// a user's mailbox goes through Office365MailboxTransaction. A refused change is thrown as the
    /// request's answer.
    /// </summary>
    public class Office365ResourceMailboxTransaction : TransactionBase, IOffice365ResourceMailboxTransaction
    {
        /// <summary>
        /// Message returned with a 400 status by AddO365ResourceMailbox when the address's domain
        /// does not belong to the organization.
        /// </summary>
        public const string NotOnDomain = "the address is not on a domain of the organization";
        /// <summary>
        /// In the tenant, resource mailboxes use the same object kind as other mailboxes and are
        /// keyed by address; the two are told apart by ResourceType.
        /// </summary>
        private const string Kind = Office365Kinds.Mailbox;

        /// <summary>
        /// Passed to every Office365Tenant call, so it must be assigned before any method runs.
        /// </summary>
        public IEndpointsTransaction Endpoints { get; set; }
        /// <summary>
        /// Used only by UpdateResourceMailboxAdvancedProperties.
        /// </summary>
        public IOffice365MailboxTransaction MailboxTransaction { get; set; }

        public Office365ResourceMailboxTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>The resource mailbox's row, its organization and its tenant object; 404 (thrown) when there is none.</summary>
        private (O365Mailbox, Organization, Office365ObjectPDto) Mailbox(int mailboxId)
        {
            // The ResourceType filter makes the id of an ordinary user mailbox count as not found
            // here.
            var row = new UnitOfWork().Repository<O365Mailbox>().FirstOrDefault(x => x.Id == mailboxId && x.ResourceType != null);
            // Each step yields null when the one before found nothing, so a missing row,
            // organization or tenant object all end in the same 404.
            var org = row == null ? null : Find(row.OrganizationId);
            // Looks the tenant object up by the row's address and uses only the first match.
            var item = org == null ? null : Office365Tenant.List(Endpoints, org, Kind, row.EmailAddress).FirstOrDefault();
            if (item == null)
            {
                // The tuple is returned right after this call, and callers read Item3 without a
                // null check, so they depend on the not-found case leaving through Check.
                SkypeServerCommunication.Check(Fail(new StatusDto(), HttpStatusCode.NotFound, Office365MailboxTransaction.MailboxNotFound));
            }
            return (row, org, item);
        }

        private StatusDto Change(ExchangeRecipientListDto mbxDet, string property, bool add)
        {
            // Only the row and organization are used, but the full lookup still runs, so an
            // unknown id fails with 404 before anything on the tenant is changed.
            var (row, org, _) = Mailbox(mbxDet.MailboxId);
            // A null recipient list becomes an empty one, and only the recipients' addresses are
            // sent. The add flag chooses adding or removing in ChangeValues, and the resulting
            // status goes through Check.
            return SkypeServerCommunication.Check(Office365Tenant.ChangeValues(Endpoints, org, Kind, row.EmailAddress, property, (mbxDet.ExchangeRecipients ?? new List<ExchangeRecipientDto>()).Select(x => x.EmailAddress), add));
        }

        /// <summary>
        /// Turns each value of the named tenant property into one PolicyUserDto holding that
        /// address.
        /// </summary>
        private PolicyUserListDto PolicyUsers(int mailboxId, string property) =>
            Ok(new PolicyUserListDto { PolicyUsers = Mailbox(mailboxId).Item3.Values(property).Select(x => new PolicyUserDto { EmailAddress = x }).ToList() });

        private static O365ResourceMailboxDto ToDto(O365Mailbox row) => new O365ResourceMailboxDto
        {
            MailboxId = row.Id, OrganizationId = row.OrganizationId, EmailAddress = row.EmailAddress, DisplayName = row.DisplayName, ResourceType = row.ResourceType
        };

        /// <summary>Makes the mailbox on the tenant and keeps its row; the address must be on the organization's default domain or one of its mail domains.</summary>
        public O365ResourceMailboxDto AddO365ResourceMailbox(O365ResourceMailboxDto exgMailboxDetails)
        {
            // An unknown organization falls into the same 400 as a foreign domain, not a 404.
            var org = Find(exgMailboxDetails.OrganizationId);
            var domain = exgMailboxDetails.EmailAddress.Split('@').Last();
            var rows = new UnitOfWork().Repository<O365Mailbox>();
            // The default domain is compared without regard to case. The mail-domain lookup uses
            // plain equality in the query and counts only domains of this organization that are
            // flagged IsOffice365.
            if (org == null || !(string.Equals(domain, org.DefaultDomain, StringComparison.OrdinalIgnoreCase)
                || new UnitOfWork().Repository<ExchangeMailDomain>().Any(x => x.OrganizationId == org.Id && x.IsOffice365 && x.DomainName == domain)))
            {
                return SkypeServerCommunication.Check(Fail(exgMailboxDetails, HttpStatusCode.BadRequest, NotOnDomain));
            }
            // The duplicate check covers every organization, not just this one, and runs before
            // the tenant call, so nothing is created on a conflict.
            if (rows.Any(x => x.EmailAddress == exgMailboxDetails.EmailAddress))
            {
                return SkypeServerCommunication.Check(Fail(exgMailboxDetails, HttpStatusCode.Conflict, "mailbox " + exgMailboxDetails.EmailAddress + " already exists"));
            }
            // A missing ResourceType makes a room; the same value is sent to the tenant and stored
            // in the row.
            var type = exgMailboxDetails.ResourceType ?? "Room";
            // The tenant object is created first. If the tenant refuses, Check ends the request
            // before any row is written.
            SkypeServerCommunication.Check(Office365Tenant.Run(Endpoints, org, new StatusDto(), o => o.AddObject(Office365Tenant.Item(org, Kind, exgMailboxDetails.EmailAddress,
                new Dictionary<string, string> { ["DisplayName"] = exgMailboxDetails.DisplayName, ["ResourceType"] = type }))));
            using (var scope = new UnitOfWorkScope())
            {
                // The returned DTO is built from the row that the repository added.
                var row = rows.Add(new O365Mailbox { OrganizationId = org.Id, EmailAddress = exgMailboxDetails.EmailAddress, DisplayName = exgMailboxDetails.DisplayName, ResourceType = type });
                scope.Complete();
                return Ok(ToDto(row));
            }
        }

        /// <summary>
        /// Goes through Mailbox, so a row whose mailbox is missing from the tenant is still
        /// reported as not found.
        /// </summary>
        public O365ResourceMailboxDto GetResourceMailboxDetails(int exgMailboxId) => Ok(ToDto(Mailbox(exgMailboxId).Item1));

        public O365ResourceMailboxesDto GetAllO365ResourceMailboxes(O365ResourceMailboxSearchDto searchDetails)
        {
            // An OrganizationId of 0 means all organizations. The organization filter and the
            // ordering by address run in the query. The search term is applied in memory to
            // display name and address joined by a space, without regard to case; for example,
            // "conf" matches the DisplayName "Conference A".
            var mailboxes = new UnitOfWork().Repository<O365Mailbox>().Where(x => x.ResourceType != null && (searchDetails.OrganizationId == 0 || x.OrganizationId == searchDetails.OrganizationId)).OrderBy(x => x.EmailAddress).ToList()
                .Where(x => string.IsNullOrEmpty(searchDetails.SearchTerm) || (x.DisplayName + " " + x.EmailAddress).IndexOf(searchDetails.SearchTerm, StringComparison.OrdinalIgnoreCase) >= 0)
                .Select(ToDto).ToList();
            // TotalRecords counts the list after the search term has been applied; there is no
            // paging.
            return Ok(new O365ResourceMailboxesDto { ResourceMailboxes = mailboxes, TotalRecords = mailboxes.Count });
        }

        public StatusDto AddDelegatesForResourceMailbox(ExchangeRecipientListDto mbxDet) => Change(mbxDet, "Delegates", true);

        public ResourceDelegateListDto GetDelegatesForResourceMailbox(int mailboxId)
        {
            // Delegates are read straight from the tenant object, not from the database.
            var delegates = Mailbox(mailboxId).Item3.Values("Delegates").Select(x => new ResourceDelegateDto { EmailAddress = x }).ToList();
            return Ok(new ResourceDelegateListDto { ExchangeRecipients = delegates, RecordCount = delegates.Count });
        }

        public StatusDto RemoveDelegatesForResourceMailbox(ExchangeRecipientListDto mbxDet) => Change(mbxDet, "Delegates", false);

        /// <summary>
        /// The three booking-policy lists are the tenant properties BookInPolicy, RequestInPolicy
        /// and RequestOutOfPolicy, each with add, read and remove through the same helpers.
        /// </summary>
        public StatusDto AddResourceMailboxBookInPolicyRequest(ExchangeRecipientListDto mbxDet) => Change(mbxDet, "BookInPolicy", true);
        public PolicyUserListDto GetResourceMailboxBookInPolicyUsers(int mailboxId) => PolicyUsers(mailboxId, "BookInPolicy");
        public StatusDto RemoveResourceMailboxBookInPolicyUsers(ExchangeRecipientListDto mbxDet) => Change(mbxDet, "BookInPolicy", false);

        public StatusDto AddResourceMailboxRequestInPolicyUsers(ExchangeRecipientListDto mbxDet) => Change(mbxDet, "RequestInPolicy", true);
        public PolicyUserListDto GetResourceMailboxRequestInPolicyUsers(int mailboxId) => PolicyUsers(mailboxId, "RequestInPolicy");
        public StatusDto RemoveResourceMailboxRequestInPolicyUsers(ExchangeRecipientListDto mbxDet) => Change(mbxDet, "RequestInPolicy", false);

        public StatusDto AddResourceMailboxOutPolicyUsers(ExchangeRecipientListDto mbxDet) => Change(mbxDet, "RequestOutOfPolicy", true);
        public PolicyUserListDto GetResourceMailboxOutPolicyUsers(int mailboxId) => PolicyUsers(mailboxId, "RequestOutOfPolicy");
        public StatusDto RemoveResourceMailboxOutPolicyUsers(ExchangeRecipientListDto mbxDet) => Change(mbxDet, "RequestOutOfPolicy", false);

        /// <summary>Keeps the booking policy settings on the tenant as they were set.</summary>
        public StatusDto UpdateResourceMaiboxPolicySettings(ResourceMailboxPropertiesDto mbxProperties)
        {
            // The lookup supplies the address and turns an unknown id into a 404 before the tenant
            // is changed.
            var (row, org, _) = Mailbox(mbxProperties.MailboxId);
            // The whole DTO, MailboxId included, is serialized into the single Policy string.
            return SkypeServerCommunication.Check(Office365Tenant.Run(Endpoints, org, new StatusDto(), o => o.UpdateObject(Office365Tenant.Item(org, Kind, row.EmailAddress,
                new Dictionary<string, string> { ["Policy"] = JsonConvert.SerializeObject(mbxProperties) }))));
        }

        /// <summary>The booking policy settings as they were last set (their defaults when they never were).</summary>
        public ResourceMailboxPropertiesDto GetResourceMaiboxPolicySettings(int mailboxId)
        {
            var json = Mailbox(mailboxId).Item3.Property("Policy");
            // A missing or empty Policy property gives a new DTO with its default values.
            var settings = string.IsNullOrEmpty(json) ? new ResourceMailboxPropertiesDto() : JsonConvert.DeserializeObject<ResourceMailboxPropertiesDto>(json);
            // Overwrites the stored MailboxId with the requested id, so the answer always names
            // the mailbox that was asked for.
            settings.MailboxId = mailboxId;
            return Ok(settings);
        }

        public UserMailboxAdvancedPropertiesDto UpdateResourceMailboxAdvancedProperties(UserMailboxAdvancedPropertiesDto mailboxAdvancedProperties)
        {
            // The result is discarded. The call only makes sure a resource mailbox with this id
            // exists on the tenant before the shared mailbox transaction is called.
            Mailbox(mailboxAdvancedProperties.MailboxId);
            return MailboxTransaction.UpdateUserMailboxAdvancedProperties(mailboxAdvancedProperties);
        }
    }
}
