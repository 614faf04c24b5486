using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Provisioning.Endpoints;
using BRARENEX.Workflow.Apis.Infrastructure.ExceptionHandling.Exceptions;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.ExchangeTransactions;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The steps the contact forms of IExchangeMailContactTransaction take: the organization policy, the
    /// contact read from its row, and the organization's Exchange server (its server holding the
    /// organization's role) as the endpoint of its sync host, shell and directory.
    /// </summary>
    public partial class ExchangeMailContactTransaction
    {
        /// <summary>The prefix of an organization's sync endpoints; the organization's system name follows it.</summary>
        private const string SyncEndpointPrefix = "Provisioning-Sync-";

        protected OrganizationPolicy Policy { get; } = new OrganizationPolicy();

        private readonly DatabaseFactory _databaseFactory = new DatabaseFactory();
        private readonly ExchangeEnrollment _exchangeEnrollment = new ExchangeEnrollment();
        private readonly ExchangeRecipientStep _exchangeRecipientTransaction = new ExchangeRecipientStep();

        private EndpointAffinity SelectEndpointsTransaction(string location) => new EndpointAffinity();

        private T SelectEndpoint<T>(int serverId, bool affinity = false) where T : RemoteEndpointPS, new() => new T { ServerId = serverId };

        private T SelectEndpoint<T>(bool affinity) where T : RemoteEndpointPS, new() => new T();

        private T SelectPreferedThenActiveEndpoint<T>(List<string> hosts, string local, bool affinity) where T : RemoteEndpointPS, new() =>
            new T { Ip = local ?? hosts.FirstOrDefault() };

        private int GetActiveSelectedServerForRoleId(string role, string exchangeOrgKey) =>
            SelectEndpointsTransaction(null).ResolveHostIdForEndpointsWithAffinity(exchangeOrgKey);

        /// <summary>The organization's directory is reached through its server; none holding its role is an error.</summary>
        private void ResolveLdapEndpointsViaTransactionScope(string exchangeOrgKey)
        {
            if (GetActiveSelectedServerForRoleId(null, exchangeOrgKey) == 0)
                throw new InvalidOperationException(OrganizationDirectory.NoServer);
        }

        /// <summary>The contact as its row keeps it, with its organization's key, OU and server.</summary>
        private ExchangeMailContactDto FetchExchangeMailContactFromDB(int contactId)
        {
            var row = new UnitOfWork().Repository<ExchangeMailContact>().FirstOrDefault(x => x.Id == contactId)
                ?? throw new NotAllowedException(new TransactionResponse { StatusCode = HttpStatusCode.NotFound, StatusText = "MailContactNotFound" });
            var contact = GetMailContactDetails(contactId, null);
            EnsureHierarchy(contact);
            contact.DistinguishedName = "CN=" + row.Alias + ",OU=" + contact.ExchangeOrgKey;
            return contact;
        }

        private ExchangeMailContactDto FetchContactFromActiveDirectory(int contactId)
        {
            var contact = FetchExchangeMailContactFromDB(contactId);
            SelectEndpoint<RemoteActiveDirectoryPS>(true).GetAdObjectProperties(contact, contact.SelectedServerId);
            return contact;
        }

        /// <summary>Carries out the contact's operation (Delete) on its server and its row.</summary>
        private StatusDto ApplyContactUpdatesFromActiveDirectory(ExchangeMailContactDto contact, int apiUserId, bool isDirectoryRead)
        {
            if (contact.OperationType == "Delete")
            {
                RemoveExchangeMailContact(contact.Id, false);
            }
            return new StatusDto { Status = "Success", StatusText = contact.OperationType, Success = true };
        }

        /// <summary>Fills in the organization's key (its system name), OU and Exchange server from its id.</summary>
        private void EnsureHierarchy(ExchangeMailContactDto contact)
        {
            var organization = OrganizationDirectory.Find(contact.OrganizationId.GetValueOrDefault());
            contact.ExchangeOrgKey = contact.ExchangeOrgKey ?? organization?.SystemName;
            contact.OUKey = contact.OUKey ?? organization?.OuPath;
            contact.SelectedServerId = contact.SelectedServerId == 0 ? GetActiveSelectedServerForRoleId(null, contact.ExchangeOrgKey) : contact.SelectedServerId;
        }

        private void EnsureHierarchy(ExchangeBulkMailContactListDto contacts)
        {
            contacts.ExchangeOrgKey = contacts.ExchangeOrgKey ?? OrganizationDirectory.Find(contacts.OrganizationId)?.SystemName;
        }

        private void EnsureHierarchy(ExchangeBulkMailContactDto contact)
        {
            contact.ExchangeOrgKey = contact.ExchangeOrgKey ?? OrganizationDirectory.Find(contact.OrganizationId)?.SystemName;
        }

        private TransactionResponse GetTransactionResponse(TransactionResponseStatus status, string detail) =>
            new TransactionResponse { StatusCode = HttpStatusCode.BadGateway, Status = status.ToString(), StatusText = detail };

        /// <summary>Writes the attributes; when the directory denies it, takes the other way.</summary>
        private void HandleAttributesWriteAccessDenial(Action write, Action whenDenied)
        {
            try
            {
                write();
            }
            catch (UnauthorizedAccessException)
            {
                whenDenied();
            }
        }

        /// <summary>Null when the licence lets the resource be added; else the refusal.</summary>
        private TransactionResponse CheckDailyAndTotalLimitationForResource(int subscriptionId, DAL.ActionType action, string resource, int daily, int total) =>
            new ResolveLicenseTransaction(_licenseTransaction).CheckWhetherResourceCanAllowed(subscriptionId, (int)action, 0, null, null, resource, true, total)
                ? null : new TransactionResponse { StatusCode = HttpStatusCode.NotFound, StatusText = "LicenseQuotaValidationFailed" };
    }
}
