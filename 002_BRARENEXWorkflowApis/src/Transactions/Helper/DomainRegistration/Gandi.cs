/*
 * Adapts the shared domain-registration operations to a registrar reached over XML-RPC, through
 * the IGandi proxy built in the constructor from the settings' GandiUrl. Most public operations
 * first call Login on that one proxy with the settings' Username and Password. They then make the
 * registrar call or hand the proxy to a base-class helper. A failed login becomes FailedToLogin,
 * null, or a StatusDto with CanProceed false. Success is judged from the registrar's own status
 * text by substring or whole-word matches, and GetOrderStatus and DeleteContact skip the login
 * step.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Web.Http;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Helpers;
using BRARENEX.Workflow.Apis.Models.DomainRegistration;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.TransferedDomain;
using BRARENEX.Workflow.Apis.Transactions.Helper.DomainRegistration.Interfaces;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using CookComputing.XmlRpc;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BRARENEX.Workflow.Apis.Transactions.Helper.DomainRegistration
{
    /// <summary>
    /// Derives from DomainRegistrationBase, which receives the same settings and logger and
    /// supplies the registrar helpers called below, such as RegisterContactAtGandi, TryUpdate and
    /// SetupDnsOrWebServer, along with _mappingService.
    /// </summary>
    public class Gandi : DomainRegistrationBase
    {
        #region CTOR

        /// <summary>
        /// Supplies the login credentials for every call and is passed whole to base.TryUpdate.
        /// </summary>
        private readonly DomainRegistrationSettingsDto _settings;
        /// <summary>
        /// The XML-RPC proxy of the registrar at the settings' GandiUrl.
        /// </summary>
        private IGandi _gandi;
        /// <summary>
        /// Within this class it is written to only by DeleteContact.
        /// </summary>
        private IErrorLogTransaction _logger;
        public Gandi(DomainRegistrationSettingsDto settings, IErrorLogTransaction logger) : base(settings, logger)
        {
            _settings = settings;
            _logger = logger;
            // XmlRpcProxyGen.Create builds a runtime proxy for the IGandi interface, and its Url
            // has to be set before the first call, so it is assigned straight after creation.
            _gandi = XmlRpcProxyGen.Create<IGandi>();
            _gandi.Url = settings.GandiUrl;
        }
        #endregion
        private string GetGandiUrl(string server)
        {
            return String.Format("https://{0}", server);
        }
        /// <summary>
        /// Queries IsAvalaibleCompact with the name and 1. For example, "available" is returned as
        /// is, while "unavailable" or "pending" gives NotAvalaible, and a failed login gives
        /// FailedToLogin.
        /// </summary>
        public override string CheckDomain(DomainAvailabilityDto inputDto)
        {
            if (_gandi.Login(_settings.Username, _settings.Password))
            {
                string status = _gandi.IsAvalaibleCompact(inputDto.Name, 1);
                // The match is a case-insensitive substring test, so any status text containing
                // "available" but not "unavailable" counts as free. That text is returned as it came back rather than as
                // a fixed constant.
                if (!status.ToLower().Contains("available") || status.ToLower().Contains("unavailable"))
                {
                    return DomainRegistrationStatus.NotAvalaible;
                }
                else
                {
                    return status;
                }
            }
            return DomainRegistrationStatus.FailedToLogin;
        }

        /// <summary>
        /// Runs three steps in order: create a contact, register the domain against that contact's
        /// id, then create name-server hosts. The result is FailedToLogin, the contact-creation
        /// text when it lacks "new_id", NotAvalaible when the registration status is not accepted,
        /// or otherwise the registration status itself.
        /// </summary>
        public override string RegisterDomain(RegisteredDomainDto inputDto)
        {
            if (_gandi.Login(_settings.Username, _settings.Password))
            {
                int contactId = 0;
                // contactId is filled through ref by the base helper and is only relied on when
                // the returned text contains "new_id".
                string createContactStatus = base.RegisterContactAtGandi(inputDto.Contact, _gandi, ref contactId);
                if (createContactStatus.Contains("new_id"))
                {
                    global::Gandi.Api.Domain.Contact contact = new global::Gandi.Api.Domain.Contact();
                    contact.Handle = contact.Id = contactId;
                    contact.FirstName = inputDto.Contact.FName;
                    contact.LastName = inputDto.Contact.LName;
                    contact.Address = inputDto.Contact.Address1 + " " + inputDto.Contact.Address2;
                    contact.City = inputDto.Contact.City;
                    contact.Country = inputDto.Contact.Country;
                    contact.Email = inputDto.Contact.EmailAddress;
                    contact.PhoneNumber = inputDto.Contact.Phone;
                    // Only an exactly empty fax falls back to the phone number; a null fax is not
                    // equal to string.Empty, so it stays null.
                    contact.Fax = inputDto.Contact.Fax != string.Empty ? inputDto.Contact.Fax : inputDto.Contact.Phone;
                    contact.Zip = inputDto.Contact.PostalCode;
                    contact.OrganizationName = inputDto.Contact.Organization;
                    contact.Region = inputDto.Contact.StateProvince;
                    contact.State = inputDto.Contact.State;
                    contact.Owner = new global::Gandi.Api.Domain.ContactOwner();
                    if (inputDto.Contact.OwnerInfo != null)
                    {
                        contact.Owner = new global::Gandi.Api.Domain.ContactOwner();
                        contact.Owner.Country = inputDto.Contact.OwnerInfo.Country;
                        // DateTime.Parse reads the text with the current culture and throws
                        // FormatException on text it cannot parse, which nothing here catches.
                        contact.Owner.BirthDate = DateTime.Parse(inputDto.Contact.OwnerInfo.BirthDate);
                        contact.Owner.BirthCity = inputDto.Contact.OwnerInfo.BirthCity;
                        contact.Owner.BirthDepartment = inputDto.Contact.OwnerInfo.BirthDepartement;
                        contact.Owner.BirthCountry = inputDto.Contact.OwnerInfo.BirthCountry;
                    }
                    // The name and 1 are followed by twelve repetitions of contact.Id, so the one
                    // new contact fills every contact position of the registration.
                    string status = _gandi.CreateDomainCompact(inputDto.Name, 1, contact.Id, contact.Id, contact.Id, contact.Id, contact.Id, contact.Id
                        , contact.Id, contact.Id, contact.Id, contact.Id, contact.Id, contact.Id);
                    // A status containing "waiting" or the word "ok" counts as accepted, because
                    // registration can still be pending. Anything else is reported as
                    // NotAvalaible.
                    if (!status.ToLower().Contains("waiting") && !Regex.IsMatch(status, @"\bok\b", RegexOptions.IgnoreCase))
                    {
                        return DomainRegistrationStatus.NotAvalaible;
                    }
                    // Name servers are handled only once registration was accepted. Each entry is
                    // first created as a host, one at a time, and then the whole list goes with
                    // the domain name to the base's SetupDnsOrWebServer.
                    if (inputDto.NameServers != null && inputDto.NameServers.Any())
                    {
                        inputDto.NameServers.ForEach(a =>
                        {
                            var result = _gandi.NameserverHostCreate(a);
                        });
                        base.SetupDnsOrWebServer(inputDto.Name, inputDto.NameServers, _gandi, "zerx");
                    }

                    return status;
                }
                else
                {
                    return createContactStatus;
                }
            }
            return DomainRegistrationStatus.FailedToLogin;
        }


        /// <summary>
        /// Returns null rather than a status text when login fails, so callers have to test for
        /// null.
        /// </summary>
        public override DomainContactsDto GetWhoisInfo(DomainDto inputDto)
        {
            if (_gandi.Login(_settings.Username, _settings.Password))
            {
                return GetWhoisInfoAtGandi(inputDto.Name, _gandi);
            }
            return null;
        }

        public override string ChangeContacts(DomainDto inputDto)
        {
            if (_gandi.Login(_settings.Username, _settings.Password))
            {
                return UpdateWhoisInfo(inputDto, _gandi);
            }
            return DomainRegistrationStatus.FailedToLogin;
        }


        /// <summary>
        /// The ref parameter is passed on as an out argument, so after a successful login it holds
        /// whatever the helper assigns; after a failed login it keeps the caller's value.
        /// </summary>
        public override string GetDomainLockStatus(string domainName, ref bool isLocked)
        {
            if (_gandi.Login(_settings.Username, _settings.Password))
            {
                return base.GetDomainLockStatusAtGandi(domainName, _gandi, out isLocked);
            }
            return DomainRegistrationStatus.FailedToLogin;
        }

        public override string SetDomainLockStatus(DomainDto inputDto)
        {
            if (_gandi.Login(_settings.Username, _settings.Password))
            {
                return base.SetDomainLockStatusAtGandi(inputDto, _gandi);
            }
            return DomainRegistrationStatus.FailedToLogin;
        }

        /// <summary>
        /// Renews for inputDto.Period, and only when that status matches the word "ok" or contains
        /// "waiting" does it go on to auto-renew and name-server setup. A status matching neither
        /// is returned as it came back, not mapped to NotAvalaible.
        /// </summary>
        public override string RenewServices(DomainDto inputDto)
        {
            if (_gandi.Login(_settings.Username, _settings.Password))
            {
                string status = _gandi.RenewCompact(inputDto.Name, inputDto.Period);
                if (Regex.IsMatch(status, @"\bok\b", RegexOptions.IgnoreCase) || status.ToLower().Contains("waiting"))
                {
                    // Only a true AutoRenew triggers the call, so a false value never switches
                    // auto-renew off here, and when it runs its answer replaces the renewal status
                    // as the return value.
                    if (inputDto.AutoRenew)
                    {
                        status = _gandi.SetAutoRenew(inputDto.Name, inputDto.AutoRenew);
                    }
                    if (inputDto.NameServers != null && inputDto.NameServers.Any())
                    {
                        inputDto.NameServers.ForEach(a =>
                        {
                            var result = _gandi.NameserverHostCreate(a);
                        });
                        base.SetupDnsOrWebServer(inputDto.Name, inputDto.NameServers, _gandi, "zerx");
                    }
                }
                return status;
            }
            return DomainRegistrationStatus.FailedToLogin;
        }

        /// <summary>
        /// This override, like the others below that only return null, makes no registrar call, so
        /// callers get null instead of a status text.
        /// </summary>
        public override string ExtendDuration(DomainDto inputDto)
        {
            return null;
        }

        public override string ChangeNameServer(DomainDto inputDto)
        {
            return null;
        }

        public override TransferedDomainDto TransferDomain(DomainDto inputDto)
        {
            return null;
        }

        public override string GetAllDomainsUnderAnAccount(DomainDto inputDto)
        {
            return null;
        }

        /// <summary>
        /// Unlike the other registrar calls in this class, it queries the operation status by
        /// domain name without calling Login first.
        /// </summary>
        public override string GetOrderStatus(DomainDto inputDto)
        {
            return _gandi.GetOperationStatus(inputDto.Name);
        }

        public override DomainAuthInfoDto ResetAuthInfo(string domainName)
        {
            return null;
        }

        public override string EmailEppKeyToRegistrant(DomainDto inputDto)
        {
            return null;
        }

        public override DomainAuthInfoDto GetAuthInfo(string domainName)
        {
            return null;
        }

        /// <summary>
        /// Wraps one field and value in a single-pair JSON object and sends it as an
        /// UpdateNcContact update for the handle through the base TryUpdate. Success means the
        /// reply contains statusField, and status always ends holding that reply. Example: field
        /// "City" and info "Paris" give {"City":"Paris"}, since JsonConvert.ToString quotes and
        /// escapes each string.
        /// </summary>
        private bool TryUpdate(string handle, IGandi gandiContext, string info, string statusField, string field, ref string status)
        {
            status = string.Empty;
            var input = "{" + JsonConvert.ToString(field) + ":" + JsonConvert.ToString(info) + "}";
            status = base.TryUpdate(_settings, gandiContext, CommandType.UpdateNcContact, handle, input);
            if (status.Contains(statusField))
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// After login, the contact list comes from the base's GetContactsFromGandi; a failed login
        /// yields null.
        /// </summary>
        public override ContactsDto ListContacts(bool withDetails = false,
            PaginationDto input = null)
        {
            if (_gandi.Login(_settings.Username, _settings.Password))
            {
                return base.GetContactsFromGandi(_gandi);
            }
            return null;
        }

        /// <summary>
        /// Success is judged by the helper's text containing DomainRegistrationStatus.Success, and
        /// only then is handle set to contactId as decimal text, e.g. 12345 gives "12345". On any
        /// other outcome the handle is left unchanged and the text becomes the description.
        /// </summary>
        public override StatusDto CreateContact(DomainContactDto input, ref string handle)
        {
            if (_gandi.Login(_settings.Username, _settings.Password))
            {
                int contactId = 0;
                string createContactStatus = base.RegisterContactAtGandi(input, _gandi, ref contactId);
                if (createContactStatus.Contains(DomainRegistrationStatus.Success))
                {
                    handle = contactId.ToString();
                    return new StatusDto()
                    {
                        CanProceed = true,
                        Description = DomainRegistrationStatus.Success
                    };
                }
                else
                {
                    return new StatusDto()
                    {
                        CanProceed = false,
                        Description = createContactStatus
                    };
                }
            }
            return new StatusDto()
            {
                CanProceed = false,
                Description = DomainRegistrationStatus.FailedToLogin
            };

        }
        /// <summary>
        /// Needs a numeric handle and a contact that ContactInfo returns before anything is sent. A
        /// non-numeric handle or a null ContactInfo result gives InvalidDomainContactId, and the
        /// handle itself is never changed despite being ref.
        /// </summary>
        public override StatusDto UpdateContact(DomainContactDto input, ref string handle)
        {
            if (_gandi.Login(_settings.Username, _settings.Password))
            {
                int contactId = 0;
                if (int.TryParse(handle, out contactId))
                {
                    var gandiContact = _gandi.ContactInfo(contactId);
                    if (gandiContact != null)
                    {
                        // Sends the details as an update of the contact under its handle, by the
                        // names of the contact's fields. The answer is the contact as JSON, or the
                        // fault's message.
                        string gndiRes = base.TryUpdate(_settings, _gandi, CommandType.UpdateNcContact, handle, JsonConvert.SerializeObject(new
                        {
                            FirstName = input.FName, LastName = input.LName, Address = input.Address1, City = input.City, Region = input.StateProvince,
                            State = input.State, Zip = input.PostalCode, Country = input.Country ?? input.CountryAbbrevation, PhoneNumber = input.Phone,
                            Fax = input.Fax, Email = input.EmailAddress, OrganizationName = input.Organization
                        }));
                        // Any reply not starting with "{" is treated as a failure and returned as
                        // the description; otherwise the method falls through to Success.
                        if (!gndiRes.StartsWith("{"))
                        {
                            return new StatusDto()
                            {
                                CanProceed = false,
                                Description = gndiRes
                            };
                        }
                    }
                    else
                    {
                        return new StatusDto()
                        {
                            CanProceed = false,
                            Description = DomainRegistrationStatus.InvalidDomainContactId
                        };
                    }
                    return new StatusDto()
                    {
                        CanProceed = true,
                        Description = DomainRegistrationStatus.Success
                    };
                }
                else
                {
                    return new StatusDto()
                    {
                        CanProceed = false,
                        Description = DomainRegistrationStatus.InvalidDomainContactId
                    };
                }
            }
            return new StatusDto()
            {
                CanProceed = false,
                Description = DomainRegistrationStatus.FailedToLogin
            };
        }

        /// <summary>
        /// Int32.Parse throws on a non-numeric handle, where UpdateContact uses TryParse instead.
        /// The registrar's contact is mapped through _mappingService and FillRealNames, then
        /// CompanyNumber and CountryAbbrevation are overwritten with its OrganizationName and
        /// Country.
        /// </summary>
        public override DomainContactDto GetContactDetails(string handle)
        {
            if (_gandi.Login(_settings.Username, _settings.Password))
            {
                var info = _gandi.ContactInfo(Int32.Parse(handle));
                var domainContactDto = _mappingService.Map<DomainContactDto>(info);
                domainContactDto = FillRealNames(domainContactDto);
                domainContactDto.CompanyNumber = info.OrganizationName;
                domainContactDto.CountryAbbrevation = info.Country;
                return domainContactDto;
            }
            return null;
        }

        public override StatusDto DeleteContact(string handle)
        {
            // Only writes an error entry through the logger and returns null; nothing is sent to
            // the registrar.
            _logger.LogErrorToDatabase("Gandi delete contact", "No api for gandi delete was found", "", 0);
            return null;
        }

        /// <summary>
        /// Tests nothing beyond Login. Success reports GandiConstants.Success, while failure
        /// reports DomainRegistrationStatus.FailedToLogin.
        /// </summary>
        public override StatusDto CheckConnectivity()
        {
            string username = _settings.Username;
            string password = _settings.Password;
            if (_gandi.Login(username, password))
            {
                return new StatusDto { CanProceed = true, Description = GandiConstants.Success };
            }
            else
            {
                return new StatusDto { CanProceed = false, Description = DomainRegistrationStatus.FailedToLogin };
            }
        }


        public override string PurchaseService(DomainDto inputDto)
        {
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
    }
}
