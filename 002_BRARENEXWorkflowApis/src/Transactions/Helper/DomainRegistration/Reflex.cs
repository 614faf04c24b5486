/*
 * Adapts the domain-registration operations of DomainRegistrationBase to a .za registry client,
 * which the constructor builds and initialises from the host, port and credentials in the
 * settings. Most operations follow the same path. They copy the needed fields of the input DTO
 * into a client DTO, make one client call, and turn its outcome into a reply through Status or
 * Result. Those helpers return the Success text or whatever the client's ErrorMsg holds at that
 * moment, so they are called straight after the call they report on. Contacts move between the two
 * DTO shapes through the two ToContact overloads, and operations with no registry counterpart
 * return null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Helpers;
using BRARENEX.DAL;
using BRARENEX.Workflow.Apis.Models.DomainRegistration;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.TransferedDomain;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using Newtonsoft.Json;
using System.Net.Http;
using Za = ZARegistry.Dtos;
using ContactDto = BRARENEX.Workflow.Apis.Models.DomainRegistration.DomainContactDto;
using ContactsOfDomainDto = BRARENEX.Workflow.Apis.Models.DomainRegistration.DomainContactsDto;

namespace BRARENEX.Workflow.Apis.Transactions.Helper.DomainRegistration
{
    /// <summary>
    /// Adapter for the ZA registry through 006's IZARegistryClient. The string operations answer
    /// DomainRegistrationStatus.Success or the registry's message; the Enom-only operations
    /// (purchase, privacy, WPPS, orders, account listing) have no .za command and answer null.
    /// </summary>
    public class Reflex : DomainRegistrationBase
    {
        /// <summary>
        /// Logger is also handed to the base constructor; this copy is kept for the adapter's own
        /// use.
        /// </summary>
        IErrorLogTransaction _logger;
        /// <summary>
        /// One client per adapter instance: every override and every ErrorMsg read goes through
        /// this object, so its state is shared by all calls made on this adapter.
        /// </summary>
        ZARegistry.Interfaces.IZARegistryClient _zaRegistryClient;

        public Reflex(Models.DomainRegistration.DomainRegistrationSettingsDto settings, IErrorLogTransaction logger) : base(settings, logger)
        {
            _logger = logger;
            _zaRegistryClient = new ZARegistry.ZARegistryClient();

            // Host, port, username and password all come from the ZACoZA settings.
            var s = new ZARegistry.Settings()
            {
                EppDomain = settings.ZACoZAHost,
                EppPort = settings.ZACoZAPort,
                Username = settings.ZACoZAUsername,
                Password = settings.ZACoZAPassword
            };

            // Init runs in the constructor, so the client is set up before any override below uses
            // it.
            _zaRegistryClient.Init(s);
        }

        public override string CheckDomain(DomainAvailabilityDto inputDto)
        {
            // True gives Available; false can mean taken or a failed check, so a non-null ErrorMsg
            // is returned as is and NotAvalaible is used only when it is null.
            return _zaRegistryClient.CheckDomainAvailability(inputDto.Name) ? DomainRegistrationStatus.Available
                : _zaRegistryClient.ErrorMsg ?? DomainRegistrationStatus.NotAvalaible;
        }
        public override string RegisterDomain(RegisteredDomainDto inputDto)
        {
            // The four contact IDs are passed through unchanged as registry handles; Years becomes
            // RegistrationPeriod.
            return Status(_zaRegistryClient.RegisterDomain(new Za.RegisterDomainDto
            {
                DomainName = inputDto.DomainName,
                RegistrationPeriod = inputDto.Years,
                RegistrantContactId = inputDto.RegistrantContactId,
                AdminContactId = inputDto.AdminContactId,
                TechContactId = inputDto.TechContactId,
                BillContactId = inputDto.BillContactId,
                NameServers = inputDto.NameServers
            }));
        }

        public override ContactsOfDomainDto GetWhoisInfo(DomainDto inputDto)
        {
            // A null password is sent as an empty string, so the client never receives null here.
            var info = _zaRegistryClient.GetDomainInfo(inputDto.Name, true, inputDto.Password ?? "");
            if (!info.IsSuccess)
            {
                return new ContactsOfDomainDto { DomainName = inputDto.Name, Message = _zaRegistryClient.ErrorMsg };
            }
            // A null contact list becomes an empty one, so each Find below yields null rather than
            // throwing.
            var contacts = (info.Contacts ?? new List<Za.DomainContactDto>()).Select(ToContact).ToList();
            // Role IDs are matched against the converted Handle values; an ID with no match leaves
            // that role null, and duplicate handles resolve to the first.
            ContactDto Find(string id) => contacts.FirstOrDefault(c => c.Handle == id);
            return new ContactsOfDomainDto
            {
                Success = true,
                DomainName = inputDto.Name,
                RegistrantContact = Find(info.RegistrantContactId),
                AdministrativeContact = Find(info.AdminContactId),
                TechnicalContact = Find(info.TechContactId),
                BillContact = Find(info.BillContactId),
                PNameServer = info.PNameServer,
                SNameServer = info.SNameServer,
                TNameServer = info.TNameServer,
                RegistrationDate = info.RegistrationDate,
                ExpirationDate = info.ExpirationDate,
                RegistrationYear = info.RegistrationYear,
                ExpirationYear = info.ExpirationYear,
                Contacts = contacts
            };
        }

        public override string ChangeContacts(DomainDto inputDto)
        {
            // Each missing contact role, or missing Contacts object, sends a null ID for that role
            // through the null-conditional chain.
            return Status(_zaRegistryClient.UpdateDomainContacts(new Za.DomainContactsDto
            {
                DomainName = inputDto.Name,
                RegistrantContactId = inputDto.Contacts?.RegistrantContact?.Handle,
                AdminContactId = inputDto.Contacts?.AdministrativeContact?.Handle,
                TechContactId = inputDto.Contacts?.TechnicalContact?.Handle,
                BillContactId = inputDto.Contacts?.BillContact?.Handle
            }));
        }

        public override string GetDomainLockStatus(string domainName, ref bool isLocked)
        {
            var status = _zaRegistryClient.GetDomainLockStatus(domainName);
            // isLocked is assigned even when IsSuccess is false, so the returned status decides
            // whether the flag means anything.
            isLocked = status.IsLocked;
            return Status(status.IsSuccess);
        }

        public override string SetDomainLockStatus(DomainDto inputDto)
        {
            return Status(_zaRegistryClient.SetDomainLockStatus(new Za.DomainLockDto { DomainName = inputDto.Name, LockDomain = inputDto.Lock }));
        }

        public override string RenewServices(DomainDto inputDto)
        {
            // Period is sent as the renewal period; the reply is the Success text or the client's
            // error.
            return Status(_zaRegistryClient.RenewDomain(new Za.DomainRenewDto { DomainName = inputDto.Name, RenewPeriod = inputDto.Period }));
        }

        public override string ExtendDuration(DomainDto inputDto)
        {
            // Extension and renewal use the same registry command, so both share one conversion
            // and one status.
            return RenewServices(inputDto);
        }

        public override string ChangeNameServer(DomainDto inputDto)
        {
            return Status(_zaRegistryClient.UpdateDomainNameServers(new Za.DomainNameServersDto { DomainName = inputDto.Name, NameServers = inputDto.NameServers }));
        }

        public override TransferedDomainDto TransferDomain(DomainDto inputDto)
        {
            // Only DomainName and RegistrationPeriod are set; the password is passed separately as
            // the transfer secret.
            var result = _zaRegistryClient.TransferDomain(new Za.RegisterDomainDto { DomainName = inputDto.Name, RegistrationPeriod = inputDto.Period }, inputDto.Password);
            // On success Status carries the registry's TransferStatus and Message is the Success
            // text; on failure Status is null and Message is ErrorMsg.
            return new TransferedDomainDto
            {
                DomainName = inputDto.Name,
                Success = result.IsSuccess,
                Status = result.IsSuccess ? result.TransferStatus : null,
                Message = result.IsSuccess ? DomainRegistrationStatus.Success : _zaRegistryClient.ErrorMsg
            };
        }

        public override DomainAuthInfoDto ResetAuthInfo(string domainName)
        {
            // The registry client reads the transfer secret but has no command that changes it.
            return new DomainAuthInfoDto { DomainName = domainName, Success = false, Message = "The .za registry client cannot reset the EPP code." };
        }

        public override DomainAuthInfoDto GetAuthInfo(string domainName)
        {
            var info = _zaRegistryClient.GetAuthInfo(domainName);
            // Message is null on success and ErrorMsg on failure, while AuthInfo is copied in both
            // cases.
            return new DomainAuthInfoDto { DomainName = domainName, AuthInfo = info.AuthInfo, Success = info.IsSuccess, Message = info.IsSuccess ? null : _zaRegistryClient.ErrorMsg };
        }

        public override string EmailEppKeyToRegistrant(DomainDto inputDto)
        {
            // The EPP code that the caller mails to the registrant.
            var info = _zaRegistryClient.GetAuthInfo(inputDto.Name);
            // Returns the code itself rather than a status text; failure gives null, and ErrorMsg
            // is not passed on.
            return info.IsSuccess ? info.AuthInfo : null;
        }

        public override StatusDto CheckConnectivity()
        {
            return Result(_zaRegistryClient.CheckConnectivity());
        }

        public override StatusDto CreateContact(ContactDto input, ref string handle)
        {
            // handle only fills ContactId and is never written back, so the caller's variable
            // keeps its value.
            return Result(_zaRegistryClient.CreateContact(ToContact(input, handle)));
        }

        public override StatusDto UpdateContact(ContactDto input, ref string handle)
        {
            return Result(_zaRegistryClient.UpdateContact(ToContact(input, handle)));
        }

        public override ContactDto GetContactDetails(string handle)
        {
            var contact = _zaRegistryClient.GetContactInfo(handle);
            // A null reply maps to null; any converted contact is marked Success.
            return contact == null ? null : ToContact(contact);
        }

        public override StatusDto DeleteContact(string handle)
        {
            return Result(_zaRegistryClient.DeleteContact(handle));
        }

        public override string PurchaseService(DomainDto inputDto)
        {
            // Null here means no registry counterpart and is distinct from every status string the
            // other overrides return.
            return null;
        }

        public override string EnableEnomPrivacy(DomainDto inputDto)
        {
            return null;
        }

        public override string SetDomainPassword(DomainDto inputDto)
        {
            return null;
        }

        public override string GetWPPSInfo(DomainDto inputDto)
        {
            return null;
        }

        public override string GetAllDomainsUnderAnAccount(DomainDto inputDto)
        {
            return null;
        }

        public override string GetOrderStatus(DomainDto inputDto)
        {
            return null;
        }

        /// <summary>
        /// EPP has no command that lists a registrar's contacts: null, the caller lists those it
        /// keeps.
        /// </summary>
        public override ContactsDto ListContacts(bool withDetails = false, PaginationDto input = null)
        {
            return null;
        }

        private string Status(bool done)
        {
            // Shared by every string-returning operation, e.g. a failed renewal returns the
            // client's ErrorMsg text, which may itself be null.
            return done ? DomainRegistrationStatus.Success : _zaRegistryClient.ErrorMsg;
        }

        private StatusDto Result(bool done)
        {
            // Success mirrors the flag and Message comes from Status, so Result(false) gives
            // Success false with ErrorMsg as the message.
            return new StatusDto { Success = done, Message = Status(done) };
        }

        private static Za.DomainContactDto ToContact(ContactDto input, string handle)
        {
            // Each target field takes the first of two alternatives that is non-null. With
            // FullName null, FName "Jo" and LName null, the name is "Jo " trimmed to "Jo". With
            // all three null it becomes an empty string. Only Address1 is mapped to Street.
            return new Za.DomainContactDto
            {
                ContactId = handle,
                Name = input.FullName ?? (input.FName + " " + input.LName).Trim(),
                Organization = input.Organization ?? input.CompanyName,
                Street = input.Address1,
                City = input.City,
                Province = input.StateProvince ?? input.State,
                PostalCode = input.PostalCode ?? input.Zip,
                CountryCode = input.CountryAbbrevation ?? input.Country,
                Phone = input.Phone ?? input.Telephone,
                Fax = input.Fax,
                Email = input.EmailAddress
            };
        }

        private static ContactDto ToContact(Za.DomainContactDto contact)
        {
            // The registry ID fills both Handle and ContactId, so Find in GetWhoisInfo can match
            // on Handle; the name arrives only as FullName, leaving FName and LName unset.
            return new ContactDto
            {
                Handle = contact.ContactId,
                ContactId = contact.ContactId,
                FullName = contact.Name,
                Organization = contact.Organization,
                Address1 = contact.Street,
                City = contact.City,
                StateProvince = contact.Province,
                PostalCode = contact.PostalCode,
                CountryAbbrevation = contact.CountryCode,
                Phone = contact.Phone,
                Fax = contact.Fax,
                EmailAddress = contact.Email,
                Success = true
            };
        }
    }
}
