/*
 * Commands mail contacts on a managed server's Exchange agent and reads them back. Each shell
 * class resolves its server's address from Ip, or from ServerId through the Server table, gets an
 * Exchange endpoint for that address, and maps an ExchangeMailContactDto into the contact settings
 * the endpoint takes. RemoteExchangePS makes, changes and switches contacts on or off. The two
 * directory classes read one contact back or list and page an organization's contacts, setting
 * ServerId from the host id before each call. EndpointSelector builds a shell of the type an
 * EndpointSpecification records, and Endpoint<T>.Create fills that specification in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Exchange;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Transactions;
using BRARENEX.Workflow.Apis.Transactions.ExchangeTransactions;

namespace BRARENEX.Provisioning.Endpoints
{
    /// <summary>
    /// A managed server's remote shell as the mail-contact transaction reaches it: the server (by id or
    /// address) whose Exchange agent it commands through the Exchange endpoint.
    /// </summary>
    public abstract class RemoteEndpointPS
    {
        public int ServerId { get; set; }
        public string Ip { get; set; }

        protected IExchangeServerEndpoint Exchange()
        {
            // Ip wins over ServerId when it is set. Otherwise the address is read from the Server
            // table, and an id with no row, or a row with a null address, throws instead of
            // reaching the endpoint with no address. Every call opens a fresh unit of work and a
            // fresh endpoint.
            var ip = Ip ?? new UnitOfWork().Repository<Server>().Where(x => x.Id == ServerId).Select(x => x.Ip).FirstOrDefault()
                ?? throw new InvalidOperationException("Server " + ServerId + " is not recorded");
            return new EndpointsTransaction().GetExchangeServerEndpoint(ip);
        }

        /// <summary>
        /// A null status counts as a failure, so a missing answer never reads as success.
        /// </summary>
        protected static ExchangeRemoteCommandResults Result(StatusPDto status) =>
            status != null && status.IsSucceed ? ExchangeRemoteCommandResults.Success : ExchangeRemoteCommandResults.Fail;

        /// <summary>
        /// ContactName serves both as the identity the server finds the contact by and as its
        /// alias.
        /// </summary>
        protected static ExchangeContactSettingPDto Contact(ExchangeMailContactDto contact) => new ExchangeContactSettingPDto
        {
            OrganizationName = contact.ExchangeOrgKey, Identity = contact.ContactName, Alias = contact.ContactName, DisplayName = contact.DisplayName,
            ExternalEmailAddress = contact.ExternalEmailAddress
        };
    }

    /// <summary>Exchange's shell: mail contacts made, changed, turned on and off.</summary>
    public class RemoteExchangePS : RemoteEndpointPS
    {
        /// <summary>
        /// Creation is judged only by whether the endpoint returned anything: any non-null answer
        /// is success.
        /// </summary>
        public ExchangeRemoteCommandResults NewMailContact(ExchangeMailContactDto contact) =>
            Exchange().CreateContact(Contact(contact)) != null ? ExchangeRemoteCommandResults.Success : ExchangeRemoteCommandResults.Fail;

        /// <summary>
        /// The contact is found by the original's name and keeps that name as identity and alias.
        /// Only the display name, first and last name and external address come from the new
        /// values.
        /// </summary>
        public ExchangeRemoteCommandResults UpdateMailContact(ExchangeMailContactDto contact, ExchangeMailContactDto original) =>
            Result(Exchange().UpdateContactGeneralSettings(Contact(original), new ExchGeneralPropertiesPDto
            {
                Identity = original.ContactName, Alias = original.ContactName, DisplayName = contact.DisplayName, FirstName = contact.FirstName,
                LastName = contact.LastName, EmailAddress = contact.ExternalEmailAddress
            }));

        public ExchangeRemoteCommandResults DisableMailUserExchangePowerShell(ExchangeMailContactDto contact) => Result(Exchange().DisableContact(Contact(contact)));

        public ExchangeRemoteCommandResults EnableMailUserExchangePowerShell(ExchangeMailContactDto contact) => Result(Exchange().EnableContact(Contact(contact)));

        /// <summary>
        /// The command names no organization, so it makes no contact: it answers, address by address,
        /// whether the address is one a contact can be made for.
        /// </summary>
        public ExchangeRemoteCommandResults BulkMailContactAdd(string[] addresses, bool checkActiveDirectory, out ExchangeBulkMailContactDtoListV2 contacts)
        {
            // Each address gets its own entry with its own result, so the caller sees which ones
            // failed. An entry succeeds only when its address passes Valid.
            contacts = new ExchangeBulkMailContactDtoListV2
            {
                MailContacts = addresses.Select(address => new ExchangeBulkMailContactDto
                {
                    ExternalEmailAddress = address,
                    ExchangeResult = new ExchangeResults { Results = Valid(address) ? ExchangeRemoteCommandResults.Success : ExchangeRemoteCommandResults.Fail, Success = Valid(address) }
                }).ToList()
            };
            // The call as a whole succeeds only when every address does. An empty array yields
            // Success, since All holds over no items.
            return contacts.MailContacts.All(x => x.ExchangeResult.Success) ? ExchangeRemoteCommandResults.Success : ExchangeRemoteCommandResults.Fail;
        }

        private static bool Valid(string address)
        {
            try
            {
                // The parsed address must equal the input exactly. Text with a display name around
                // the address parses, but Address holds only the bare address, so the comparison
                // fails and the input is refused.
                return new MailAddress(address).Address == address;
            }
            catch (FormatException)
            {
                // Text that MailAddress cannot parse counts as invalid rather than ending the
                // whole bulk check.
                return false;
            }
        }
    }

    /// <summary>The directory's shell: a contact's properties as its organization's server keeps them.</summary>
    public class RemoteActiveDirectoryPS : RemoteEndpointPS
    {
        public void GetAdObjectProperties(ExchangeMailContactDto contact, int hostId)
        {
            // The host id chooses the server, unless Ip was already set on this instance, since
            // Exchange() prefers Ip.
            ServerId = hostId;
            var properties = Exchange().GetContactGeneralSettings(Contact(contact));
            // The display name is always taken from the server, even when it is null. The other
            // fields keep the caller's values where the server returns none.
            contact.DisplayName = properties.DisplayName;
            contact.FirstName = properties.FirstName ?? contact.FirstName;
            contact.LastName = properties.LastName ?? contact.LastName;
            contact.ExternalEmailAddress = properties.EmailAddress ?? contact.ExternalEmailAddress;
        }
    }

    /// <summary>The directory with Exchange: an organization's contacts as its server lists them.</summary>
    public class RemoteActiveDirectoryWithExchangePS : RemoteEndpointPS
    {
        public SearchedExchangeMailContactsV2 SMSGetAllMailContacts(ExchangeMailContactSearchDto search, int hostId)
        {
            ServerId = hostId;
            // All of the organization's contacts are fetched and filtered here by a
            // case-insensitive substring match on alias and display name. A null or empty search
            // term matches every contact, because IndexOf of an empty string is 0.
            var contacts = Exchange().GetContacts(new ExchangeContactSettingPDto { OrganizationName = search.ExchangeOrgKey }).Contacts
                .Where(x => (x.Alias ?? "").IndexOf(search.ContactName ?? "", StringComparison.OrdinalIgnoreCase) >= 0
                    && (x.DisplayName ?? "").IndexOf(search.DisplayName ?? "", StringComparison.OrdinalIgnoreCase) >= 0).ToList();
            // A PageSize of zero or less puts every match on one page.
            var size = search.PageSize > 0 ? search.PageSize : contacts.Count;
            return new SearchedExchangeMailContactsV2
            {
                TotalCount = contacts.Count,
                ExchangeMContact = contacts.Skip(Math.Max(0, search.PageNumber - 1) * size).Take(size).Select(x => new ExchangeMailContactDto
                {
                    ContactName = x.Alias, DisplayName = x.DisplayName, FirstName = x.FirstName, LastName = x.LastName, ExternalEmailAddress = x.EmailAddress
                }).ToList()
            };
        }
    }

    /// <summary>The directory's shell of an organization's sync endpoint; it keeps no thumbnail photos of contacts.</summary>
    public class ActiveDirectoryEndpointPS : RemoteEndpointPS
    {
        public enum PropertyOne
        {
            Thumbnailphoto
        }

        public void SetProperty(string distinguishedName, PropertyOne property, byte[] value)
        {
            throw new NotSupportedException("The organization's directory keeps no " + property + " of a mail contact");
        }
    }

    /// <summary>Picks the endpoint a specification names.</summary>
    public static class EndpointSelector
    {
        /// <summary>
        /// The type needs a public parameterless constructor, as Activator.CreateInstance requires.
        /// </summary>
        public static object GetEndpoint(Specifications.EndpointSpecification specification) =>
            Activator.CreateInstance(specification.EndpointType);
    }
}

namespace BRARENEX.Provisioning.Endpoints.Specifications
{
    public class EndpointSpecification
    {
        public Type EndpointType { get; set; }
        public string[] Keys { get; set; }
    }

    /// <summary>A specification of an endpoint of type T, by its keys.</summary>
    public static class Endpoint<T>
    {
        /// <summary>
        /// The endpoint type is fixed by T, and the keys are stored as given.
        /// </summary>
        public static EndpointSpecification Create(string[] keys) => new EndpointSpecification { EndpointType = typeof(T), Keys = keys };
    }
}
