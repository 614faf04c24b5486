/*
 * Supplies the helpers the Exchange contact transactions rely on: a response type and exception
 * for refused steps, a wrapper for server command results, address parsing, and a permission check
 * on organizations. It also finds the servers behind an organization's endpoints, checks the
 * licence and offers a thin database scope. ExchangeMailContactSteps turns contact operations into
 * calls on the organization's Exchange server endpoint. It finds the organization by the contact's
 * ExchangeOrgKey, its system name, and sends reads through OrganizationExchange.Read and changes
 * through OrganizationExchange.Run. Panel DTOs are mapped to the endpoint's DTOs on the way out
 * and back on the way in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Exchange;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.License;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions;
using BRARENEX.Workflow.Apis.Transactions.ExchangeTransactions;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Infrastructure.ExceptionHandling.Exceptions
{
    /// <summary>The answer a refused or failed transaction step gives.</summary>
    public class TransactionResponse
    {
        public HttpStatusCode StatusCode { get; set; }
        public string Status { get; set; }
        public string StatusText { get; set; }
        public string TempUserAuthenticationCode { get; set; }
    }

    public enum TransactionResponseStatus
    {
        LdapError
    }

    /// <summary>A step the user or the organization is not allowed, with the answer it gives.</summary>
    public class NotAllowedException : Exception
    {
        /// <summary>
        /// The response's StatusText becomes the exception message, so the response must not be
        /// null.
        /// </summary>
        public NotAllowedException(TransactionResponse response) : base(response.StatusText)
        {
            Response = response;
        }

        public TransactionResponse Response { get; }
    }
}

namespace BRARENEX.Workflow.Apis.Transactions.ExchangeTransactions
{
    /// <summary>
    /// Passed to OrganizationPolicy, whose checks come out the same for every action.
    /// </summary>
    public enum PolicyAction
    {
        MailContactCreate,
        MailContactView,
        MailContactEdit,
        MailContactDelete,
        MailContactManageSMTPAddresses
    }

    /// <summary>How a step on the organization's Exchange server ended.</summary>
    public class ExchangeResults
    {
        public bool Success { get; set; }
        public ExchangeRemoteCommandResults Results { get; set; }
        public string Error { get; set; }

        /// <summary>
        /// Success comes only from Result being Success; Error is copied whatever the result.
        /// </summary>
        public static ExchangeResults Create(RemoteCommandResult result) =>
            new ExchangeResults { Results = result.Result, Success = result.Result == ExchangeRemoteCommandResults.Success, Error = result.Error };
    }

    /// <summary>The processing states a contact step reports.</summary>
    public static class RemoteExchangeProcessingResults
    {
        public const string None = "None";
        public const string DoneEsh = "DoneEsh";
    }

    /// <summary>An address of a contact: its own, or the external one mail to it goes to.</summary>
    public class ContactEmailAddress
    {
        public string Address { get; set; }
        public string ExternalEmailAddress { get; set; }

        /// <summary>
        /// The contact's own address wins; the external one is used only when Address is null, so
        /// an empty Address is still returned.
        /// </summary>
        public string GetString() => Address ?? ExternalEmailAddress;
    }

    /// <summary>An address's parts.</summary>
    public class EmailAddressParts
    {
        public string User { get; set; }
        public string Domain { get; set; }
    }

    public static class EmailAddressExtensions
    {
        /// <summary>The address's user and domain (the whole text is the user when it has no '@').</summary>
        public static EmailAddressParts Parse(this string address)
        {
            var at = address.LastIndexOf('@');
            return new EmailAddressParts { User = at < 0 ? address : address.Substring(0, at), Domain = at < 0 ? null : address.Substring(at + 1) };
        }
    }

    public class SearchedExchangeMailContactsV2
    {
        /// <summary>
        /// Starts as an empty list, so callers can add to it without a null check.
        /// </summary>
        public List<ExchangeMailContactDto> ExchangeMContact { get; set; } = new List<ExchangeMailContactDto>();
        public int TotalCount { get; set; }
    }

    public class ExchangeBulkMailContactDtoListV2
    {
        /// <summary>
        /// Starts empty, like ExchangeMContact.
        /// </summary>
        public List<ExchangeBulkMailContactDto> MailContacts { get; set; } = new List<ExchangeBulkMailContactDto>();
    }

    /// <summary>The organization policy: the user may act in the organization it belongs to, owns, or hosts.</summary>
    public class OrganizationPolicy
    {
        /// <summary>
        /// Built with a null logger; each policy instance has its own.
        /// </summary>
        private readonly IUserPermissionsTransaction _permissions = new UserPermissionsTransaction(null, nameof(OrganizationPolicy));

        /// <summary>
        /// A missing organization is refused; otherwise the user needs Exchange View rights,
        /// checked as conditional rights on the organization's id.
        /// </summary>
        private bool Allowed(int userId, Organization organization) =>
            organization != null && _permissions.CheckConditionalRights(organization.Id, 0, userId, Global.Modules.Exchange, Global.Permissions.View, null);

        /// <summary>
        /// Only the organization whose SystemName equals exchangeOrgKey decides; a key that matches
        /// none gives false.
        /// </summary>
        public bool IsAllowed(PolicyAction action, string emailAddress, string exchangeOrgKey, int userId) =>
            Allowed(userId, new UnitOfWork().Repository<Organization>().FirstOrDefault(x => x.SystemName == exchangeOrgKey));

        /// <summary>
        /// Checks the user of the current request, taken from ApisContext.
        /// </summary>
        public bool IsAllowed(PolicyAction action, int contactId) => IsAllowed(action, contactId, ApisContext.UserId);

        public bool IsAllowed(PolicyAction action, int contactId, int userId)
        {
            // A contact id with no row gives false before any permission check; otherwise the
            // contact's organization is found through OrganizationDirectory.
            var contact = new UnitOfWork().Repository<ExchangeMailContact>().FirstOrDefault(x => x.Id == contactId);
            return contact != null && Allowed(userId, OrganizationDirectory.Find(contact.OrganizationId));
        }

        public bool IsAllowed(PolicyAction action, int contactId, int userId, int apiUserId) => IsAllowed(action, contactId, userId);

        /// <summary>By the contact's distinguished name (CN=alias,OU=organization).</summary>
        public bool IsAllowed(PolicyAction action, string distinguishedName, int userId, int apiUserId) =>
            IsAllowed(action, null, (distinguishedName ?? "").Split(',').Select(x => x.Trim()).FirstOrDefault(x => x.StartsWith("OU="))?.Substring(3), userId);
    }

    /// <summary>The servers the organizations' endpoints are on: an organization's is the server holding its role.</summary>
    public class EndpointAffinity
    {
        /// <summary>The id of the server of the organization the key ends with (prefix and system name); 0 when none.</summary>
        public int ResolveHostIdForEndpointsWithAffinity(string key) => Servers(key).Select(x => x.Id).FirstOrDefault();

        /// <summary>The addresses of the organization's servers, the one it has affinity with first.</summary>
        public List<string> ResolveHostsToEndpointsAffinity(string prefix, string key) => Servers(key).Select(x => x.Ip).ToList();

        /// <summary>
        /// Both public methods use this list, so a key that matches no organization gives host id 0
        /// and an empty address list.
        /// </summary>
        private static List<Server> Servers(string key)
        {
            var uow = new UnitOfWork();
            // All organizations are loaded, and the first whose non-empty SystemName ends the key
            // is taken, so key "pre-org1" matches system name "org1".
            var organization = uow.Repository<Organization>().ToList().FirstOrDefault(x => !string.IsNullOrEmpty(x.SystemName) && (key ?? "").EndsWith(x.SystemName));
            if (organization == null) return new List<Server>();
            // The servers are those whose ServerRoleSetting rows name the organization's server
            // role.
            var ids = uow.Repository<ServerRoleSetting>().Where(x => x.ServerRoleId == organization.ServerRoleId).Select(x => x.ServerId).ToList();
            return uow.Repository<Server>().Where(x => ids.Contains(x.Id)).ToList();
        }
    }

    /// <summary>Asks the licence service whether the product may add a resource (it refuses unless the installation is licensed).</summary>
    public class ResolveLicenseTransaction
    {
        /// <summary>
        /// May be null, and then every check below refuses.
        /// </summary>
        private readonly ILicenseTransaction _license;

        public ResolveLicenseTransaction(ILicenseTransaction license)
        {
            _license = license;
        }

        public bool CheckWhetherResourceCanAllowed(int subscriptionId, int action, int userType, string emailAddress, string exchangeOrgKey, string resource, bool isIncrement, int count)
        {
            // Uses the GroupGuid of the first server that has one; only an HTTP 200 answer from
            // CheckServerLisenceStatus allows the resource.
            var guid = new UnitOfWork().Repository<Server>().Select(x => x.GroupGuid).FirstOrDefault(x => x != null);
            return _license != null && _license.CheckServerLisenceStatus(new CheckLicenseDto { ServerGroupGuid = guid }).StatusCode == System.Net.HttpStatusCode.OK;
        }
    }

    /// <summary>The database scope the transaction records mail addresses in.</summary>
    public class DatabaseFactory
    {
        /// <summary>
        /// Each call opens a new scope, which the caller disposes to finish it.
        /// </summary>
        public DatabaseScope Get() => new DatabaseScope();
    }

    public class DatabaseScope : IDisposable
    {
        /// <summary>
        /// The scope is opened when the DatabaseScope is created.
        /// </summary>
        private readonly UnitOfWorkScope _scope = new UnitOfWorkScope();

        public DatabaseRepository<T> Repository<T>() where T : BRARENEX.DAL.Core.Base.BusinessBaseObject, new() => new DatabaseRepository<T>();

        public void Dispose()
        {
            // Complete is called on every dispose, including when a using block is left by an
            // exception.
            _scope.Complete();
            _scope.Dispose();
        }
    }

    public class DatabaseRepository<T> where T : BRARENEX.DAL.Core.Base.BusinessBaseObject, new()
    {
        /// <summary>
        /// Each repository wraps its own new UnitOfWork.
        /// </summary>
        private readonly Repository<T> _rows = new UnitOfWork().Repository<T>();

        /// <summary>
        /// The results are read with ToList, so the filter runs once, when Get is called.
        /// </summary>
        public IEnumerable<T> Get(System.Linq.Expressions.Expression<Func<T, bool>> filter) => _rows.Where(filter).ToList();

        public void Insert(IEnumerable<T> rows)
        {
            // Rows are added one at a time, in the order given.
            foreach (var row in rows)
            {
                _rows.Add(row);
            }
        }

        public void Insert(T row) => _rows.Add(row);

        public void Update(T row) => _rows.Update(row);

        public void Delete(T row)
        {
            // A null row is ignored and not passed to the repository.
            if (row != null) _rows.Delete(row);
        }
    }

    /// <summary>The organizations' Exchange enrollments; the panel keeps none (their contacts are counted from their rows).</summary>
    public class ExchangeEnrollment
    {
        /// <summary>
        /// Always null, since no enrollment is kept.
        /// </summary>
        public BRARENEX.DAL.Exchange GetCurrentExchange(string exchangeOrgKey) => null;

        public void UpdateExchange(BRARENEX.DAL.Exchange exchange)
        {
        }
    }

    /// <summary>The recipient step's server.</summary>
    public class ExchangeRecipientStep
    {
        public int SelectedServerId { get; set; }
    }

    /// <summary>
    /// The work on a mail contact that reaches its organization's Exchange server (the organization by
    /// the contact's ExchangeOrgKey, its system name).
    /// </summary>
    public static class ExchangeMailContactSteps
    {
        /// <summary>
        /// One endpoints transaction shared by every call of this static class.
        /// </summary>
        private static readonly IEndpointsTransaction Endpoints = new EndpointsTransaction();

        /// <summary>
        /// Looked up again on every call; an unknown key gives null.
        /// </summary>
        private static Organization Organization(string exchangeOrgKey) => new UnitOfWork().Repository<Organization>().FirstOrDefault(x => x.SystemName == exchangeOrgKey);

        /// <summary>
        /// The contact name serves as both identity and alias, and a given address replaces the
        /// external one: Contact(c, "x@y") sends "x@y" as ExternalEmailAddress.
        /// </summary>
        private static ExchangeContactSettingPDto Contact(ExchangeMailContactDto contact, string address = null) => new ExchangeContactSettingPDto
        {
            OrganizationName = contact.ExchangeOrgKey, Identity = contact.ContactName, Alias = contact.ContactName, DisplayName = contact.DisplayName,
            ExternalEmailAddress = address ?? contact.ExternalEmailAddress
        };

        /// <summary>
        /// The organization found by key, possibly null, is passed to OrganizationExchange.Read.
        /// </summary>
        private static T Read<T>(ExchangeMailContactDto contact, Func<IExchangeServerEndpoint, T> read) where T : class =>
            OrganizationExchange.Read(Endpoints, Organization(contact.ExchangeOrgKey), read);

        private static T Run<T>(ExchangeMailContactDto contact, T status, Func<IExchangeServerEndpoint, StatusPDto> change) where T : StatusDto
        {
            var organization = Organization(contact.ExchangeOrgKey);
            // An unknown organization is passed on as id 0. The callback's organization argument
            // is dropped, and status is the object Run returns.
            return OrganizationExchange.Run(Endpoints, organization?.Id ?? 0, status, (exchange, org) => change(exchange));
        }

        /// <summary>
        /// Only each recipient's address is sent; a null list sends none.
        /// </summary>
        private static ExchangeRecipientListPDto Senders(ExchangeRecipientListDto list) =>
            new ExchangeRecipientListPDto { EmailAddresses = (list.ExchangeRecipients ?? new List<ExchangeRecipientDto>()).Select(x => x.EmailAddress).ToList() };

        /// <summary>
        /// Success shows only whether the server returned a list; a null answer gives Success false
        /// and no recipients.
        /// </summary>
        private static ExchangeRecipientListDto Recipients(ExchangeRecipientListPDto senders) => new ExchangeRecipientListDto
        {
            Success = senders != null, ExchangeRecipients = (senders?.EmailAddresses ?? new List<string>()).Select(x => new ExchangeRecipientDto { EmailAddress = x }).ToList()
        };

        /// <summary>The directory step runs: the contact's organization is served by its Exchange server's directory.</summary>
        public static void RunESHOnly(this ExchangeMailContactDto contact, Action step) => step();

        /// <summary>
        /// Copies through the JSON round trip below, so only members that serialise survive.
        /// </summary>
        public static ExchangeMailContactDto Clone(this ExchangeMailContactDto contact) => (ExchangeMailContactDto)contact.MemberwiseCopy();

        /// <summary>
        /// Copies only Status, StatusText, Success and Message.
        /// </summary>
        public static StatusDto Clone(this StatusDto status) => new StatusDto { Status = status.Status, StatusText = status.StatusText, Success = status.Success, Message = status.Message };

        /// <summary>
        /// Serialises the value and deserialises it to its runtime type, so the copy shares no
        /// references with the original.
        /// </summary>
        private static object MemberwiseCopy(this object value) =>
            Newtonsoft.Json.JsonConvert.DeserializeObject(Newtonsoft.Json.JsonConvert.SerializeObject(value), value.GetType());

        public static ExchangeRecipientListDto SMSGetMailContactAcceptedSenders(this ExchangeMailContactDto contact) =>
            Recipients(Read(contact, exchange => exchange.GetMailContactAcceptedSenders(Contact(contact))));

        public static ExchangeRecipientListDto SMSGetMailContactRejectedSenders(this ExchangeMailContactDto contact) =>
            Recipients(Read(contact, exchange => exchange.GetMailContactRejectedSenders(Contact(contact))));

        public static StatusDto SMSAddContactAcceptedSenders(this ExchangeMailContactDto contact, ExchangeRecipientListDto senders, bool validateHostId) =>
            Run(contact, new StatusDto(), exchange => exchange.AddContactAcceptedSenders(Contact(contact), Senders(senders)));

        public static StatusDto SMSRemoveContactAcceptedSenders(this ExchangeMailContactDto contact, ExchangeRecipientListDto senders, bool validateHostId) =>
            Run(contact, new StatusDto(), exchange => exchange.RemoveContactAcceptedSenders(Contact(contact), Senders(senders)));

        public static StatusDto SMSAddContactRejectedSenders(this ExchangeMailContactDto contact, ExchangeRecipientListDto senders, bool validateHostId) =>
            Run(contact, new StatusDto(), exchange => exchange.AddContactRejectedSenders(Contact(contact), Senders(senders)));

        public static StatusDto SMSRemoveContactRejectedSenders(this ExchangeMailContactDto contact, ExchangeRecipientListDto senders, bool validateHostId) =>
            Run(contact, new StatusDto(), exchange => exchange.RemoveContactRejectedSenders(Contact(contact), Senders(senders)));

        public static RecipientEmailAddressesDto SMSGetContactEmailAddresses(this ExchangeMailContactDto contact)
        {
            // A null answer from the server gives Success false with null addresses.
            var addresses = Read(contact, exchange => exchange.GetContactEmailAddresses(Contact(contact)));
            return new RecipientEmailAddressesDto { Success = addresses != null, PrimaryEmailAddress = addresses?.PrimaryEmailAddress, EmailAddresses = addresses?.EmailAddresses };
        }

        /// <summary>
        /// The new address goes to the server in the ExternalEmailAddress field of the endpoint
        /// DTO.
        /// </summary>
        public static StatusDto SMSAddContactEmailAddress(this ExchangeMailContactDto contact, AddRecipientEmailAddressDto address, bool validateHostId) =>
            Run(contact, new StatusDto(), exchange => exchange.AddContactEmailAddress(Contact(contact, address.email)));

        public static StatusDto SMSRemoveContactEmailAddress(this ExchangeMailContactDto contact, DeleteRecipientEmailAddressDto address, bool validateHostId) =>
            Run(contact, new StatusDto(), exchange => exchange.RemoveContactEmailAddress(Contact(contact, address.email)));

        /// <summary>
        /// Like the add case, the address travels as the DTO's ExternalEmailAddress.
        /// </summary>
        public static StatusDto SMSSetContactPrimaryEmailAddress(this ExchangeMailContactDto contact, SetRecipientPrimaryEmailAddressDto address, bool validateHostId) =>
            Run(contact, new StatusDto(), exchange => exchange.SetContactPrimaryEmailAddress(Contact(contact, address.email)));

        /// <summary>
        /// The external address is changed through the general-settings call, with the new address
        /// as EmailAddress.
        /// </summary>
        public static StatusDto SMSSetSetContactExternalEmailAddress(this ExchangeMailContactDto contact, SetRecipientPrimaryEmailAddressDto address, bool validateHostId) =>
            Run(contact, new StatusDto(), exchange => exchange.UpdateContactGeneralSettings(Contact(contact), General(contact, address.email)));

        /// <summary>
        /// Names and alias come from the contact; when no address is given, the contact's current
        /// external address is sent.
        /// </summary>
        private static ExchGeneralPropertiesPDto General(ExchangeMailContactDto contact, string externalAddress) => new ExchGeneralPropertiesPDto
        {
            Identity = contact.ContactName, DisplayName = contact.DisplayName, FirstName = contact.FirstName, LastName = contact.LastName, Alias = contact.ContactName,
            EmailAddress = externalAddress ?? contact.ExternalEmailAddress
        };

        public static ExchangeMailContactGeneralPropertiesDto UpdateContactGeneralSettings(this ExchangeMailContactDto contact, ExchangeMailContactGeneralPropertiesDto settings, bool validateHostId)
        {
            // Settings left null keep the contact's values. The contact is changed in place before
            // the call, so the caller sees the new names even when the server step fails.
            contact.DisplayName = settings.DisplayName ?? contact.DisplayName;
            contact.FirstName = settings.FirstName ?? contact.FirstName;
            contact.LastName = settings.LastName ?? contact.LastName;
            var status = Run(contact, new StatusDto(), exchange => exchange.UpdateContactGeneralSettings(Contact(contact), General(contact, settings.EmailId)));
            // The outcome is written into settings as "Success" or "Fail", with the message as
            // StatusText, and the same settings object is returned.
            settings.StatusDto = new StatusDto { Status = status.Success ? "Success" : "Fail", StatusText = status.Message, Success = status.Success };
            return settings;
        }

        public static ExchangeMailContactAdvancedPropertiesDto UpdateContactAdvancedSettings(this ExchangeMailContactDto contact, ExchangeMailContactAdvancedPropertiesDto settings, bool validateHostId, bool attributesWritable)
        {
            var status = Run(contact, new StatusDto(), exchange => exchange.UpdateContactAdvancedSettings(Contact(contact), new ExchAdvancePropertiesPDto()));
            // As with the general settings, the status is copied into settings, which is then
            // returned.
            settings.StatusDto = new StatusDto { Status = status.Success ? "Success" : "Fail", StatusText = status.Message, Success = status.Success };
            return settings;
        }
    }
}
