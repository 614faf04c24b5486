/*
 * Wraps the registrar's XML-RPC calls for contacts, a domain's contacts, name servers and transfer
 * lock, and contact updates sent as JSON. Every call sends ApiKey, which is the password of the
 * settings, except TryUpdate, which takes its settings as an argument. Most calls go through Call,
 * which turns a completed call into DomainRegistrationStatus.Success and an
 * InvalidOperationException into its message, so callers get a status string instead of an
 * exception. Replies come back as XmlRpcStruct tables and object arrays, which are cast to their
 * expected shapes before they are mapped into DTOs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using AutoMapper;
using BRARENEX.Common.Constants;
using BRARENEX.Workflow.Apis.Models.DomainRegistration;
using BRARENEX.Workflow.Apis.Transactions.Helper.DomainRegistration.Interfaces;
using CookComputing.XmlRpc;
using Newtonsoft.Json;

namespace BRARENEX.Workflow.Apis.Transactions.Helper.DomainRegistration
{
    /// <summary>The commands that a registrar helper sends as an update.</summary>
    public enum CommandType
    {
        UpdateNcContact
    }

    /// <summary>
    /// The helpers that the Gandi registrar calls on its base: contacts, WHOIS, lock and name servers
    /// through the registrar's XML-RPC proxy. The API key of the calls is the registrant's password.
    /// </summary>
    public abstract partial class DomainRegistrationBase
    {
        protected DomainRegistrationSettingsDto Settings { get; }

        /// <summary>
        /// Uses the instance's Mapper when one is set and otherwise the static AutoMapper instance.
        /// </summary>
        protected IMapper _mappingService => Mapper ?? AutoMapper.Mapper.Instance;

        /// <summary>
        /// This is null when Settings is null, and the calls below then send a null key.
        /// </summary>
        private string ApiKey => Settings?.Password;

        /// <summary>Creates the contact at the registrar; its answer, with the new id in contactId.</summary>
        protected string RegisterContactAtGandi(DomainContactDto contact, IGandi gandi, ref int contactId)
        {
            // A contact without owner details still sends the owner and birth arguments, with the
            // default values of an empty DTO.
            var owner = contact.OwnerInfo ?? new ContactOwnerInfoDto();
            var status = gandi.CreateContact(contact.FName, contact.LName, contact.Address1, contact.City, contact.StateProvince, contact.State,
                contact.PostalCode, contact.Country ?? contact.CountryAbbrevation, contact.Phone, contact.Fax, contact.EmailAddress, contact.Organization,
                owner.Country, owner.BirthDate, owner.BirthCity, owner.BirthDepartement, owner.BirthCountry);
            // Takes the first run of digits after new_id in the reply: a reply containing new_id:
            // 4821 sets contactId to 4821. With no match, contactId keeps the caller's value. A
            // digit run too large for an int makes int.Parse throw OverflowException.
            var id = Regex.Match(status ?? "", @"new_id\D*(\d+)");
            if (id.Success)
            {
                contactId = int.Parse(id.Groups[1].Value);
            }
            return status ?? "";
        }

        /// <summary>Points the domain at its name servers; the registrar's answer, or its fault.</summary>
        protected string SetupDnsOrWebServer(string domainName, List<string> nameServers, IGandi gandi, string server)
        {
            return Call(() => gandi.SetDomainNameServers(ApiKey, domainName, nameServers.ToArray()));
        }

        protected DomainContactsDto GetWhoisInfoAtGandi(string domainName, IGandi gandi)
        {
            XmlRpcStruct info;
            // Only InvalidOperationException becomes a reply that carries the message and leaves
            // Success false; other exceptions reach the caller.
            try
            {
                info = (XmlRpcStruct)gandi.DomainInfo(ApiKey, domainName);
            }
            catch (InvalidOperationException e)
            {
                return new DomainContactsDto { DomainName = domainName, Message = e.Message };
            }
            // A missing nameservers entry gives an empty list, so all three name server slots
            // below are null. A fourth or later server is dropped.
            var nameServers = ((object[])info["nameservers"] ?? new object[0]).Cast<string>().ToList();
            var contacts = (XmlRpcStruct)info["contacts"] ?? new XmlRpcStruct();
            // A role that is absent from the reply, or is not a struct, gives a null contact;
            // otherwise Handle and ContactId both hold the same handle string.
            DomainContactDto Contact(string role) => contacts[role] is XmlRpcStruct c ? new DomainContactDto { Handle = c["handle"]?.ToString(), ContactId = c["handle"]?.ToString() } : null;
            // The expiry date is written in the round-trip format o only when the reply holds a
            // DateTime, and is null otherwise. The creation date is passed on as whatever its
            // ToString gives.
            return new DomainContactsDto
            {
                Success = true,
                DomainName = domainName,
                RegistrantContact = Contact("owner"),
                AdministrativeContact = Contact("admin"),
                TechnicalContact = Contact("tech"),
                BillContact = Contact("bill"),
                PNameServer = nameServers.ElementAtOrDefault(0),
                SNameServer = nameServers.ElementAtOrDefault(1),
                TNameServer = nameServers.ElementAtOrDefault(2),
                RegistrationDate = info["date_registry_creation"]?.ToString(),
                ExpirationDate = (info["date_registry_end"] as DateTime?)?.ToString("o")
            };
        }

        /// <summary>Sets the domain's contacts (the handles that inputDto.Contacts gives).</summary>
        protected string UpdateWhoisInfo(DomainDto inputDto, IGandi gandi)
        {
            var contacts = new XmlRpcStruct();
            // Roles whose contact is null or has an empty handle are left out, so they are not
            // sent. With no handles at all, an empty struct is sent.
            void Add(string role, DomainContactDto contact)
            {
                if (!string.IsNullOrEmpty(contact?.Handle))
                {
                    contacts[role] = contact.Handle;
                }
            }
            Add("owner", inputDto.Contacts?.RegistrantContact);
            Add("admin", inputDto.Contacts?.AdministrativeContact);
            Add("tech", inputDto.Contacts?.TechnicalContact);
            Add("bill", inputDto.Contacts?.BillContact);
            return Call(() => gandi.SetDomainContacts(ApiKey, inputDto.Name, contacts));
        }

        protected string GetDomainLockStatusAtGandi(string domainName, IGandi gandi, out bool isLocked)
        {
            var locked = false;
            // The lambda stores the lock state in the captured local and returns it boxed for
            // Call. The domain counts as locked when its status list holds
            // clientTransferProhibited. If Call catches a fault, locked stays false and the fault
            // message is returned.
            var status = Call(() => locked = ((object[])((XmlRpcStruct)gandi.DomainInfo(ApiKey, domainName))["status"]).Contains("clientTransferProhibited"));
            isLocked = locked;
            return status;
        }

        protected string SetDomainLockStatusAtGandi(DomainDto inputDto, IGandi gandi)
        {
            return Call(() => inputDto.Lock ? gandi.LockDomain(ApiKey, inputDto.Name) : gandi.UnlockDomain(ApiKey, inputDto.Name));
        }

        /// <summary>Sends a contact update (input: a JSON object of the fields to change); the answer as JSON, or the fault.</summary>
        protected string TryUpdate(DomainRegistrationSettingsDto settings, IGandi gandi, CommandType command, string handle, string input)
        {
            var fields = new XmlRpcStruct();
            // The input must be a JSON object with string values, for example {"city":"X"}; each
            // pair becomes one field of the struct.
            foreach (var field in JsonConvert.DeserializeObject<Dictionary<string, string>>(input))
            {
                fields[field.Key] = field.Value;
            }
            try
            {
                return JsonConvert.SerializeObject(gandi.UpdateContact(settings.Password, handle, fields));
            }
            catch (InvalidOperationException e)
            {
                return e.Message;
            }
        }

        protected ContactsDto GetContactsFromGandi(IGandi gandi)
        {
            // Every listed entry must be a struct with a handle. This call is not wrapped in Call,
            // so a fault reaches the caller.
            var handles = ((object[])gandi.ContactList(ApiKey)).Cast<XmlRpcStruct>().Select(c => c["handle"].ToString()).ToList();
            return new ContactsDto { Success = true, Contacts = handles, TotalRecords = handles.Count };
        }

        /// <summary>The full name, given and family names of the contact from its first and last names.</summary>
        protected DomainContactDto FillRealNames(DomainContactDto contact)
        {
            contact.Given = contact.FName;
            contact.Family = contact.LName;
            // Trimming drops the space when a name is missing: FName Ana with a null LName gives
            // Ana. The same instance is changed and returned.
            contact.FullName = (contact.FName + " " + contact.LName).Trim();
            return contact;
        }

        private static string Call(Func<object> call)
        {
            try
            {
                // The return value is discarded; only an InvalidOperationException changes the
                // status.
                call();
                return DomainRegistrationStatus.Success;
            }
            catch (InvalidOperationException e)
            {
                return e.Message;
            }
        }
    }
}
