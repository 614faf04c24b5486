/*
 * Keeps a local record of registered domains and routes each domain operation to the registrar of
 * the registrant that sells its TLD. A TLD is found from the domain's suffix, its registrant from
 * the TLD, and the registrar object from the registrant through
 * DomainRegistrantsTransaction.RegistrarOf. Registration and every change are sent to the
 * registrar first, and the RegisteredDomains row is written only when the registrar's status is
 * accepted. Reads such as details, whois and EPP codes ask the registrar and fall back to the
 * stored row when it gives nothing. Contact work is handed to DomainRegistrantsTransaction, and
 * migration feeds file lines through the same add paths.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using BRARENEX.Common.Constants;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.DomainRegistrants;
using BRARENEX.Workflow.Apis.Models.DomainRegistration;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Helper.DomainRegistration;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using static BRARENEX.Workflow.Apis.Transactions.DomainRegistrantsTransaction;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Domain registration through the registrars (DomainRegistrationFactory): a domain is checked
    /// and registered at the registrar of its TLD's registrant, and recorded in RegisteredDomains;
    /// its name servers, lock, term, contacts and EPP code are read and changed at that registrar,
    /// the record following. The registry holds the live state of a domain.
    /// </summary>
    public partial class DomainRegistrationTransaction : TransactionBase, IDomainRegistrationTransaction
    {
        /// <summary>
        /// Backing field for the lazily created contacts transaction; a value given through the
        /// setter replaces it.
        /// </summary>
        private IDomainRegistrantsTransaction _domainRegistrantsTransaction;

        public DomainRegistrationTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public IDomainRegistrantsTransaction DomainRegistrantsTransaction
        {
            // The first get builds an instance with this transaction's logger and keeps it, so
            // later gets and ManageContact share one object.
            get { return _domainRegistrantsTransaction = _domainRegistrantsTransaction ?? new DomainRegistrantsTransaction(_logger, nameof(DomainRegistrantsTransaction)); }
            set { _domainRegistrantsTransaction = value; }
        }

        /// <summary>
        /// Nothing here creates this helper; when it is left null, EmailEPPCode reports the mail as
        /// not sent.
        /// </summary>
        public IEmailHelperTransaction EmailHelperTransaction { get; set; }

        #region Registrations

        public RegisteredDomainsDto GetAllRegisteredDomains(RegisteredDomainSearchDto searchDto)
        {
            return GetAllRegisteredDomains(searchDto, null);
        }

        /// <summary>
        /// A null search becomes an empty one, so every record is listed. OwnerId filters only when
        /// above zero, and DomainName is a substring match.
        /// </summary>
        public RegisteredDomainsDto GetAllRegisteredDomains(RegisteredDomainSearchDto searchDto, string baseUrl)
        {
            searchDto = searchDto ?? new RegisteredDomainSearchDto();
            return Read(uow =>
            {
                var query = uow.Repository<RegisteredDomains>().AsQueryable();
                if (searchDto.OwnerId > 0)
                {
                    query = query.Where(x => x.UserId == searchDto.OwnerId);
                }
                if (!string.IsNullOrEmpty(searchDto.DomainName))
                {
                    query = query.Where(x => x.DomainName.Contains(searchDto.DomainName));
                }
                // TotalRecords counts the whole filtered query before Page cuts it, so it is the
                // full match count. ToList runs the paged query before ToDto, which then makes its
                // TLD and registrant lookups row by row in the same unit of work.
                return new RegisteredDomainsDto
                {
                    Success = true,
                    TotalRecords = query.Count(),
                    RegisteredDomains = Page(query.OrderBy(x => x.DomainName), searchDto).ToList().Select(x => ToDto(uow, x)).ToList()
                };
            });
        }

        public DomainAvailabilityReturnDto CheckDomain(DomainAvailabilityDto inputDto)
        {
            return CheckDomainAvailability(inputDto.Name);
        }

        /// <summary>Free when the registrar of the name's TLD says so; a name recorded here is taken.</summary>
        public DomainAvailabilityReturnDto CheckDomainAvailability(string domainName)
        {
            var result = new DomainAvailabilityReturnDto { DomainName = domainName };
            // TldOf returns null when no active TLD ends the name, and then the registrar is never
            // asked.
            var tld = TldOf(domainName);
            if (tld == null)
            {
                result.Message = "No registrant sells the TLD of " + domainName + ".";
                return result;
            }
            // The local record is checked before the registrar. A recorded name returns Success
            // true with DomailAvailability left false, and no registrar call is made.
            if (Read(uow => uow.Repository<RegisteredDomains>().Any(x => x.DomainName == domainName)))
            {
                result.Success = true;
                result.Message = domainName + " is already registered.";
                return result;
            }
            // RegistrarOfTld always fills error, so the message is set whichever reason left the
            // registrar null.
            var registrar = RegistrarOfTld(tld, out var error);
            if (registrar == null)
            {
                result.Message = error;
                return result;
            }
            var status = registrar.CheckDomain(new DomainAvailabilityDto { Name = domainName, TLDId = tld.Id });
            result.Success = true;
            // Only the exact Available constant counts as free. Any other status text from the
            // registrar becomes the message as it stands.
            result.DomailAvailability = status == DomainRegistrationStatus.Available;
            result.Message = result.DomailAvailability ? domainName + " is available." : status;
            return result;
        }

        public ProcessResultDto RegisterDomain(RegisteredDomainDto inputDto)
        {
            // A bare name gets the TLD of TLDId appended; for example "shop" with a TLDId whose
            // name is "co.za" becomes "shop.co.za", while "shop.co.za" stays as given.
            var name = DomainNameOf(inputDto.DomainName, inputDto.TLDId);
            // An explicit TLDId wins over the suffix lookup. Get may return an inactive TLD, and
            // the IsActive test below rejects it.
            var tld = inputDto.TLDId > 0 ? Read(uow => uow.Repository<DomainTLDs>().Get(inputDto.TLDId)) : TldOf(name);
            if (tld == null || !tld.IsActive)
            {
                return Failed("No registrant sells the TLD of " + name + ".");
            }
            if (Read(uow => uow.Repository<RegisteredDomains>().Any(x => x.DomainName == name)))
            {
                return Failed(name + " is already registered.");
            }
            var registrar = RegistrarOfTld(tld, out var error);
            if (registrar == null)
            {
                return Failed(error);
            }
            // The full name is written back into the dto because the dto itself is what the
            // registrar receives.
            inputDto.DomainName = name;
            var status = registrar.RegisterDomain(inputDto);
            // Accepted takes the success constant, or the pending and ok forms of one registrar
            // type. A null status fails with the fallback text.
            if (!Accepted(registrar, status))
            {
                return Failed(status ?? "The registrar cannot register domains.");
            }
            // When the request names no user, the current API user owns the domain and is also its
            // creator.
            var userId = inputDto.UserId > 0 ? inputDto.UserId : ApisContext.UserId;
            // Expiry is now plus Years, so Years of 2 gives two years from this moment, and 0
            // makes expiry equal registration. Name servers are stored comma-joined, and ToDto
            // splits them back.
            var row = Write(uow => uow.Repository<RegisteredDomains>().Add(new RegisteredDomains
            {
                DomainName = name,
                DomainTLDsId = tld.Id,
                DomainRegistrantId = tld.DomainRegistrantId,
                UserId = userId,
                Status = "Registered",
                RegistrationDate = DateTime.UtcNow,
                ExpirationDate = DateTime.UtcNow.AddYears(inputDto.Years),
                NameServers = string.Join(",", inputDto.NameServers ?? new List<string>()),
                RegistrantContactId = inputDto.RegistrantContactId,
                AdminContactId = inputDto.AdminContactId,
                TechContactId = inputDto.TechContactId,
                BillContactId = inputDto.BillContactId,
                CreatedBy = userId
            }));
            // The new row is turned into a dto in a fresh read so that the TLD and registrant
            // names are resolved.
            return new ProcessResultDto { IsSucceed = true, Result = Read(uow => ToDto(uow, row)) };
        }

        public RegisteredDomainDto GetRegisteredDomainDetails(int registrationId)
        {
            var row = Registration(registrationId);
            if (row == null)
            {
                // A missing record yields a dto with Code "404" instead of null.
                return new RegisteredDomainDto { Id = registrationId, Code = "404", Message = "registered domain not found" };
            }
            // The dto starts from the stored row, so when the registrar is missing or whois fails
            // the caller still gets the record's values plus a message.
            var dto = Read(uow => ToDto(uow, row));
            var registrar = RegistrarOfRegistration(row, out var error);
            var info = registrar?.GetWhoisInfo(new DomainDto { Name = row.DomainName });
            // A null registrar gives a null info, and the message then falls back to the
            // resolver's error text.
            if (info?.Success != true)
            {
                dto.Message = info?.Message ?? error;
                return dto;
            }
            var locked = false;
            // The lock state comes back through the ref argument; the returned status is ignored.
            registrar.GetDomainLockStatus(row.DomainName, ref locked);
            dto.IsLocked = locked;
            // Up to three name server slots are read from whois, and empty (null) slots are
            // dropped.
            dto.NameServers = new[] { info.PNameServer, info.SNameServer, info.TNameServer }.Where(x => x != null).ToList();
            // Handles reported by the registrar take precedence; the stored handle is kept only
            // where the registrar gives no contact.
            dto.RegistrantContactId = info.RegistrantContact?.Handle ?? dto.RegistrantContactId;
            dto.AdminContactId = info.AdministrativeContact?.Handle ?? dto.AdminContactId;
            dto.TechContactId = info.TechnicalContact?.Handle ?? dto.TechContactId;
            dto.BillContactId = info.BillContact?.Handle ?? dto.BillContactId;
            // The expiry is replaced only when the registrar's text parses; otherwise the stored
            // expiry stays.
            if (DateTime.TryParse(info.ExpirationDate, null, System.Globalization.DateTimeStyles.AdjustToUniversal, out var expires))
            {
                dto.ExpirationDate = expires;
            }
            return dto;
        }

        /// <summary>The domain when the registrant's registrar holds it and it is not recorded here yet.</summary>
        public DomainRegistrationDto GetRegisteredDomainByName(string registrantName, string domainName)
        {
            var registrant = Read(uow => uow.Repository<DomainRegistrants>().FirstOrDefault(x => x.Name == registrantName));
            // Null both for an unknown registrant name and for a domain already recorded, so
            // callers only see importable domains.
            if (registrant == null || Read(uow => uow.Repository<RegisteredDomains>().Any(x => x.DomainName == domainName)))
            {
                return null;
            }
            var info = RegistrantsRegistrar(registrant)?.GetWhoisInfo(new DomainDto { Name = domainName });
            // Only a successful whois at the registrar counts as holding the domain; nothing is
            // written here.
            return info?.Success == true ? new DomainRegistrationDto { DomainName = domainName, NewStatus = "Registered" } : null;
        }

        /// <summary>Records a domain that its registrar already holds (no registration is made).</summary>
        public ProcessResultDto AddDomain(AddRegisteredDomainDto inputDto)
        {
            // The name is used as given, so it must already carry its TLD for TldOf to match.
            var name = inputDto.DomainName;
            var tld = TldOf(name);
            if (tld == null)
            {
                return Failed("No registrant sells the TLD of " + name + ".");
            }
            if (Read(uow => uow.Repository<RegisteredDomains>().Any(x => x.DomainName == name)))
            {
                return Failed(name + " is already recorded.");
            }
            var registrar = RegistrarOfTld(tld, out var error);
            // A null registrar skips whois, and the failure then reports the resolver's error
            // text.
            var info = registrar?.GetWhoisInfo(new DomainDto { Name = name });
            if (info?.Success != true)
            {
                return Failed(info?.Message ?? error);
            }
            // The parse results are not checked; a date that fails to parse leaves DateTime's
            // default value in the record.
            DateTime.TryParse(info.ExpirationDate, null, System.Globalization.DateTimeStyles.AdjustToUniversal, out var expires);
            DateTime.TryParse(info.RegistrationDate, null, System.Globalization.DateTimeStyles.AdjustToUniversal, out var registered);
            // The owner falls back to the API user when no user is given, while CreatedBy is
            // always the API user.
            var userId = inputDto.UserId > 0 ? inputDto.UserId : inputDto.ApiUserId;
            var row = Write(uow => uow.Repository<RegisteredDomains>().Add(new RegisteredDomains
            {
                DomainName = name,
                DomainTLDsId = tld.Id,
                DomainRegistrantId = tld.DomainRegistrantId,
                UserId = userId,
                Status = "Registered",
                RegistrationDate = registered,
                ExpirationDate = expires,
                NameServers = string.Join(",", new[] { info.PNameServer, info.SNameServer, info.TNameServer }.Where(x => x != null)),
                RegistrantContactId = info.RegistrantContact?.Handle,
                AdminContactId = info.AdministrativeContact?.Handle,
                TechContactId = info.TechnicalContact?.Handle,
                BillContactId = info.BillContact?.Handle,
                CreatedBy = inputDto.ApiUserId
            }));
            // The new id is also written into the input dto, besides being returned as Result.
            inputDto.RegistrationId = row.Id;
            return new ProcessResultDto { IsSucceed = true, Result = row.Id };
        }

        public ProcessResultDto AddRegisteredDomain(AddRegisteredDomainDto inputDto)
        {
            return AddDomain(inputDto);
        }

        public StatusDto DeleteRegisteredDomain(int registrationId, int apiUserId)
        {
            return DeleteRegisteredDomain(registrationId);
        }

        /// <summary>Removes the record of the domain (the registry keeps the domain until it expires).</summary>
        public StatusDto DeleteRegisteredDomain(int registrationId)
        {
            // Returns null when no record exists. Only the local row is removed, and the registrar
            // is not called.
            return Write(uow =>
            {
                var row = uow.Repository<RegisteredDomains>().Get(registrationId);
                if (row == null)
                {
                    return null;
                }
                uow.Repository<RegisteredDomains>().Delete(row);
                return Status(HttpStatusCode.OK, row.DomainName + " is deleted.");
            });
        }

        #endregion

        #region Changes at the registrar

        public StatusDto ChangeNameServers(int registrationId, DomainNameServersDto inputDto)
        {
            // Only the primary and secondary servers are sent; blank ones are dropped, so two
            // blanks send an empty list.
            var nameServers = new[] { inputDto.PNameServer, inputDto.SNameServer }.Where(x => !string.IsNullOrWhiteSpace(x)).ToList();
            // The registration is read again inside the lambda; Change has already returned null
            // when it is missing. The comma-joined list is stored only after the registrar accepts
            // it.
            return Change(registrationId, registrar => registrar.ChangeNameServer(new DomainDto { Name = Registration(registrationId).DomainName, NameServers = nameServers }),
                row => row.NameServers = string.Join(",", nameServers));
        }

        public StatusDto ChangeNameServer(DomainNameServersDto inputDto)
        {
            return ChangeNameServers(inputDto.RegistrationId, inputDto);
        }

        /// <summary>LockStatus "Locked" (or true) locks the domain; "Unlocked" (or false) unlocks it.</summary>
        public StatusDto ChangeDomainLockStatus(int registrationId, DomainLockStatusDto inputDto)
        {
            // A null LockStatus becomes empty text, which matches neither list and gives
            // BadRequest.
            var value = inputDto.LockStatus?.Trim() ?? "";
            // Matching ignores case and surrounding spaces, so " unlock " unlocks and "TRUE"
            // locks; anything else is rejected before the registrar is called.
            var locked = value.Equals("Locked", StringComparison.OrdinalIgnoreCase) || value.Equals("Lock", StringComparison.OrdinalIgnoreCase) || value.Equals("true", StringComparison.OrdinalIgnoreCase);
            if (!locked && !new[] { "Unlocked", "Unlock", "false" }.Contains(value, StringComparer.OrdinalIgnoreCase))
            {
                return Status(HttpStatusCode.BadRequest, "LockStatus is Locked or Unlocked.");
            }
            // IsLocked is recorded only when the registrar accepts the lock change.
            return Change(registrationId, registrar => registrar.SetDomainLockStatus(new DomainDto { Name = Registration(registrationId).DomainName, Lock = locked }),
                row => row.IsLocked = locked);
        }

        public StatusDto SetDomainLockStatus(DomainLockStatusDto inputDto)
        {
            return ChangeDomainLockStatus(inputDto.RegistrationId, inputDto);
        }

        public StatusDto RenewDomain(int registrationId, DomainRenewDto inputDto)
        {
            // A duration of zero or less renews for one year.
            var years = inputDto.RegisterDuration > 0 ? inputDto.RegisterDuration : 1;
            // The stored expiry is pushed on from its own value, not from now; a renewal of 2
            // years moves it exactly two years past the previous expiry.
            return Change(registrationId, registrar => registrar.RenewServices(new DomainDto { Name = Registration(registrationId).DomainName, Period = years }),
                row => row.ExpirationDate = row.ExpirationDate.AddYears(years));
        }

        public StatusDto ExtendDuration(DomainRenewDto inputDto)
        {
            return RenewDomain(inputDto.RegistrationId, inputDto);
        }

        public StatusDto ChangePassword(int registrationId, DomainChangePasswordDto inputDto)
        {
            // The password is passed only to the registrar; the empty record action means Change
            // updates the row with no field changed.
            return Change(registrationId, registrar => registrar.SetDomainPassword(new DomainDto { Name = Registration(registrationId).DomainName, Password = inputDto.Password }), row => { });
        }

        public DomainChangePasswordDto SetDomainPassword(DomainChangePasswordDto inputDto)
        {
            // A missing record makes Change return null, which becomes Success false with a null
            // Message.
            var status = ChangePassword(inputDto.RegistrationId, inputDto);
            inputDto.Success = status?.Success == true;
            inputDto.Message = status?.Message;
            return inputDto;
        }

        public DomainContactsDto GetWhoIsDetails(int registrationId)
        {
            var row = Registration(registrationId);
            // The registrar is null when either the record or its registrant is missing.
            var registrar = row == null ? null : RegistrarOfRegistration(row, out _);
            var info = registrar?.GetWhoisInfo(new DomainDto { Name = row.DomainName });
            if (info != null)
            {
                // The whois result is stamped with the registration id and the registrant's name
                // so callers can tie it to the record.
                info.RegistrationId = registrationId;
                info.RegistrantName = Read(uow => uow.Repository<DomainRegistrants>().Get(row.DomainRegistrantId)?.Name);
            }
            return info;
        }

        public DomainContactsDto GetWhoisInfo(DomainDto inputDto)
        {
            // The name must match a recorded domain exactly; otherwise null is returned and the
            // registrar is not asked.
            var row = Read(uow => uow.Repository<RegisteredDomains>().FirstOrDefault(x => x.DomainName == inputDto.Name));
            return row == null ? null : GetWhoIsDetails(row.Id);
        }

        public DomainContactDto ManageAdministrativeContact(int registrationId, DomainContactDto inputDto)
        {
            // The type strings here must match the cases in ManageContact's two switches; any
            // other string falls to the registrant contact.
            return ManageContact(registrationId, inputDto, "admin");
        }

        public DomainContactDto ManageTechnicalContact(int registrationId, DomainContactDto inputDto)
        {
            return ManageContact(registrationId, inputDto, "tech");
        }

        public DomainContactDto ManageRegistrantContact(int registrationId, DomainContactDto inputDto)
        {
            return ManageContact(registrationId, inputDto, "registrant");
        }

        public DomainContactDto ManageBillContact(int registrationId, DomainContactDto inputDto)
        {
            return ManageContact(registrationId, inputDto, "billing");
        }

        public StatusDto ChangeContacts(DomainContactDto inputDto)
        {
            // A null ContactType means registrant, and so does any unknown value through the
            // switches' default branches. A missing record gives null.
            var contact = ManageContact(inputDto.RegistrationId, inputDto, inputDto.ContactType ?? "registrant");
            return contact == null ? null : new StatusDto { Success = contact.Success, Code = contact.Code, Message = contact.Message };
        }

        public DomainAuthInfoDto GetAuthInfo(int registeredDomainId)
        {
            var row = Registration(registeredDomainId);
            var registrar = row == null ? null : RegistrarOfRegistration(row, out _);
            // DomainId is set so the returned code can be tied to the record.
            var info = registrar?.GetAuthInfo(row.DomainName);
            if (info != null)
            {
                info.DomainId = registeredDomainId;
            }
            return info;
        }

        public DomainAuthInfoDto ResetAuthInfo(int registeredDomainId)
        {
            var row = Registration(registeredDomainId);
            var registrar = row == null ? null : RegistrarOfRegistration(row, out _);
            var info = registrar?.ResetAuthInfo(row.DomainName);
            if (info != null)
            {
                info.DomainId = registeredDomainId;
            }
            return info;
        }

        public StatusDto VerifyAuthInfo(DomainAuthInfoDto input)
        {
            return VerifyAuthInfo(input.DomainId, input);
        }

        public StatusDto VerifyAuthInfo(int registeredDomainId, DomainAuthInfoDto input)
        {
            // The current EPP code is fetched from the registrar; null comes back when there is no
            // record or no registrar.
            var info = GetAuthInfo(registeredDomainId);
            if (info == null)
            {
                return null;
            }
            // Codes must be equal including case, and a failed registrar read gives BadRequest
            // even when both codes are null.
            var valid = info.Success && info.AuthInfo == input.AuthInfo;
            return Status(valid ? HttpStatusCode.OK : HttpStatusCode.BadRequest, valid ? "The EPP code is valid." : "The EPP code is not valid.");
        }

        /// <summary>Mails the EPP code to the user that holds the domain (mail template "DomainEppCode").</summary>
        public StatusDto EmailEPPCode(int registrationId)
        {
            var row = Registration(registrationId);
            var registrar = row == null ? null : RegistrarOfRegistration(row, out _);
            if (registrar == null)
            {
                return null;
            }
            // The registrar supplies the code, and null from it becomes a BadRequest naming the
            // domain.
            var code = registrar.EmailEppKeyToRegistrant(new DomainDto { Name = row.DomainName });
            if (code == null)
            {
                return Status(HttpStatusCode.BadRequest, "The registrar gives no EPP code for " + row.DomainName + ".");
            }
            // The code is mailed through the "DomainEppCode" template to the record's owner; a
            // null helper or a false return gives InternalServerError.
            var sent = EmailHelperTransaction?.SendEmail("DomainEppCode", row.UserId, new { row.DomainName, EppCode = code }) == true;
            return Status(sent ? HttpStatusCode.OK : HttpStatusCode.InternalServerError, sent ? "The EPP code of " + row.DomainName + " is mailed." : "The EPP code mail could not be sent.");
        }

        public StatusDto EmailEppKeyToRegistrant(int registrationId)
        {
            return EmailEPPCode(registrationId);
        }

        public StatusDto CheckConnectivity(ConnectivityDto input)
        {
            DomainRegistrationBase registrar;
            string error = null;
            // A positive RegistrantId uses that stored registrant's registrar; otherwise a
            // registrar is built from the host, port and credentials in the request.
            if (input.RegistrantId > 0)
            {
                var registrant = Read(uow => uow.Repository<DomainRegistrants>().Get(input.RegistrantId));
                registrar = registrant == null ? null : RegistrantsRegistrar(registrant);
            }
            else
            {
                // The factory key and settings type are fixed here, so only that registrar kind
                // can be tested with ad hoc credentials.
                registrar = DomainRegistrationFactory.Create(RegistrantConstants.Reflex, new DomainRegistrationSettingsDto
                {
                    ZACoZAHost = input.Host, ZACoZAPort = input.Port, ZACoZAUsername = input.Username, ZACoZAPassword = input.Password
                }, _logger);
            }
            // A null registrar, from an unknown registrant or a null factory result, gives
            // NotFound.
            return registrar?.CheckConnectivity() ?? Status(HttpStatusCode.NotFound, error ?? "registrant not found");
        }

        public DomainRegistrantExistenceDto CheckRegistrantExistence(DomainRegistrantExistenceDto input)
        {
            var registrant = Read(uow => uow.Repository<DomainRegistrants>().FirstOrDefault(x => x.Name == input.RegistrantName));
            // Configured requires both the registrant and at least one configuration row for it;
            // Success only reports that the registrant exists.
            input.Configured = registrant != null && Read(uow => uow.Repository<DomainRegistrantConfiguration>().Any(x => x.DomainRegistrantId == registrant.Id));
            input.Success = registrant != null;
            return input;
        }

        #endregion

        #region Registrar operations by domain (Enom's and the transfer)

        public DomainDto GetDomainLockStatus(DomainDto inputDto)
        {
            // The lock state is written into the input dto through the ref argument, and ByName
            // sets Success and Message from the returned status.
            return ByName(inputDto, (registrar, name) =>
            {
                var locked = false;
                var status = registrar.GetDomainLockStatus(name, ref locked);
                inputDto.Lock = locked;
                return status;
            });
        }

        public DomainDto RenewServices(DomainDto inputDto)
        {
            // These pass the whole input dto to the registrar; ByName only supplies the registrar
            // of the recorded domain with that exact name.
            return ByName(inputDto, (registrar, name) => registrar.RenewServices(inputDto));
        }

        public DomainDto GetOrderStatus(DomainDto inputDto)
        {
            return ByName(inputDto, (registrar, name) => registrar.GetOrderStatus(inputDto));
        }

        public DomainDto PurchaseService(DomainDto inputDto)
        {
            return ByName(inputDto, (registrar, name) => registrar.PurchaseService(inputDto));
        }

        public DomainDto EnableEnomPrivacy(DomainDto inputDto)
        {
            return ByName(inputDto, (registrar, name) => registrar.EnableEnomPrivacy(inputDto));
        }

        public DomainDto GetWPPSInfo(DomainDto inputDto)
        {
            return ByName(inputDto, (registrar, name) => registrar.GetWPPSInfo(inputDto));
        }

        public DomainDto GetAllDomainsUnderAnAccount(DomainDto inputDto)
        {
            return ByName(inputDto, (registrar, name) => registrar.GetAllDomainsUnderAnAccount(inputDto));
        }

        /// <summary>Transfers the domain in at the registrar of its TLD, with its EPP code in Password.</summary>
        public DomainDto TransferDomain(DomainDto inputDto)
        {
            // The TLD is found from the name alone, since a domain being transferred in has no
            // record. A successful transfer is not recorded here.
            var tld = TldOf(inputDto.Name);
            var registrar = tld == null ? null : RegistrarOfTld(tld, out _);
            var result = registrar?.TransferDomain(inputDto);
            inputDto.Success = result?.Success == true;
            // When no registrar exists, or it returns no message, the message says no registrant
            // sells the TLD.
            inputDto.Message = result?.Message ?? "No registrant sells the TLD of " + inputDto.Name + ".";
            return inputDto;
        }

        #endregion

        #region Contacts of a registrant

        public ContactCreationResultDto CreateContact(int ownerId, int registrantId, string registrantName, DomainContactDto inputDto, int addedBy)
        {
            // The contact work is done by the registrants transaction under the registrant's name,
            // and ContactResult maps its result.
            return ContactResult(DomainRegistrantsTransaction.CreateContact(registrantName, inputDto));
        }

        public ContactCreationResultDto UpdateContact(int ownerId, int registrantId, string registrantName, DomainContactDto inputDto, int modifiedBy)
        {
            return ContactResult(DomainRegistrantsTransaction.UpdateContact(registrantName, inputDto));
        }

        public DomainContactDto GetContactDetails(int ownerId, int registrantId, string registrantName, int tldId, string handle)
        {
            // The cast with as gives null when the result is not a DomainContactDto.
            return DomainRegistrantsTransaction.GetContactsDetails(registrantName, handle).Result as DomainContactDto;
        }

        public ContactsDto GetContactsList(int ownerId, int registrantId, string registrantName, int tldId, bool withDetails = false, PaginationDto input = null)
        {
            // A null pagination gives page and page size 0, and those values go to the contacts
            // search as they are.
            var search = new DomainContactSearchDto { TldId = tldId, Page = input?.Page ?? 0, PageSize = input?.PageSize ?? 0 };
            return (withDetails ? DomainRegistrantsTransaction.GetAllContactsWithDetails(registrantName, search) : DomainRegistrantsTransaction.GetAllContacts(registrantName, search)).Result as ContactsDto;
        }

        public StatusDto DeleteContact(int ownerId, int registrantId, string registrantName, int tldId, string handle, int deletedBy)
        {
            return ContactResult(DomainRegistrantsTransaction.DeleteContact(registrantName, handle));
        }

        public StatusDto CopyContact(int ownerId, int registrantId, string registrantName, CopyContactDto input, int addedBy)
        {
            return ContactResult(DomainRegistrantsTransaction.CopyContact(registrantName, input));
        }

        #endregion

        #region Migration

        /// <summary>Records the domains of a file (one name a line, first field) that the registrant's registrar holds.</summary>
        public void MigrateDomains(string fileName, int domainRegId, string domainRegistrar, int userId, int apiUserId)
        {
            // Each line's first comma field is trimmed, and lines without a dot, such as blanks or
            // headers, are skipped. Every name goes through AddDomain, so recorded names and names
            // unknown to the registrar are skipped and results are discarded.
            foreach (var name in File.ReadAllLines(fileName).Select(l => l.Split(',')[0].Trim()).Where(n => n.Contains(".")))
            {
                AddDomain(new AddRegisteredDomainDto { DomainName = name, RegistrantId = domainRegId, UserId = userId, ApiUserId = apiUserId });
            }
        }

        /// <summary>Records the contact handles of a file (first field) for the registrant of the TLD.</summary>
        public void MigrateContacts(string fileName, int tldId, int userId, int apiUserId)
        {
            // Blank handles are dropped; no RegistrantId is set, so the registrant is taken from
            // the TLD.
            MigrateRegisteredDomainContacts(new MigrateDomainRegistrationContactsInputDto
            {
                DomainTldId = tldId,
                AddedBy = apiUserId,
                Contacts = File.ReadAllLines(fileName).Select(l => l.Split(',')[0].Trim()).Where(h => h.Length > 0).ToList()
            });
        }

        /// <summary>Moves a recorded domain of the registrant to its TLD named first in tlds.</summary>
        public ProcessResultDto MigrateRegisteredDomain(string registrantName, string domainName, List<string> tlds)
        {
            // Only the first TLD is used, with a leading dot stripped, so ".co.za" is looked up as
            // "co.za".
            var tldName = tlds?.FirstOrDefault()?.TrimStart('.');
            return Write(uow =>
            {
                var registrant = uow.Repository<DomainRegistrants>().FirstOrDefault(x => x.Name == registrantName);
                // The record must belong to the named registrant; the same name held for another
                // registrant is not found.
                var row = registrant == null ? null : uow.Repository<RegisteredDomains>().FirstOrDefault(x => x.DomainRegistrantId == registrant.Id && x.DomainName == domainName);
                var tld = uow.Repository<DomainTLDs>().FirstOrDefault(x => x.TLDName == tldName);
                if (row == null || tld == null)
                {
                    return Failed(row == null ? domainName + " is not recorded for " + registrantName + "." : "No TLD " + tldName + ".");
                }
                // Only the TLD id changes; the domain name and registrant on the row stay as they
                // were.
                row.DomainTLDsId = tld.Id;
                uow.Repository<RegisteredDomains>().Update(row);
                return new ProcessResultDto { IsSucceed = true, Result = row.Id };
            });
        }

        /// <summary>Records contact handles for the registrant (or the registrant of the TLD).</summary>
        public ProcessResultDto MigrateRegisteredDomainContacts(MigrateDomainRegistrationContactsInputDto input)
        {
            // An explicit registrant id wins; otherwise the TLD's registrant is used, and a
            // missing TLD gives 0 and a failure.
            var registrantId = input.RegistrantId > 0 ? input.RegistrantId : Read(uow => uow.Repository<DomainTLDs>().Get(input.DomainTldId)?.DomainRegistrantId ?? 0);
            if (registrantId == 0)
            {
                return Failed("registrant not found");
            }
            Write(uow =>
            {
                // A handle already stored for this registrant is skipped, so running a migration
                // again adds nothing twice.
                foreach (var handle in input.Contacts ?? new List<string>())
                {
                    if (!uow.Repository<RegDomainContacts>().Any(x => x.DomainRegistrantId == registrantId && x.Handle == handle))
                    {
                        uow.Repository<RegDomainContacts>().Add(new RegDomainContacts { DomainRegistrantId = registrantId, Handle = handle, UserId = input.OwnerId, CreatedBy = input.AddedBy });
                    }
                }
                // The Write lambda must return a value, and this one is ignored.
                return 0;
            });
            return new ProcessResultDto { IsSucceed = true };
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Each call opens its own read, so rows returned here are detached from any later Write.
        /// </summary>
        private static RegisteredDomains Registration(int registrationId)
        {
            return Read(uow => uow.Repository<RegisteredDomains>().Get(registrationId));
        }

        /// <summary>The active TLD that ends the name, the longest first (co.za before za).</summary>
        private static DomainTLDs TldOf(string domainName)
        {
            // A null name becomes empty text and then matches no TLD.
            var name = (domainName ?? "").ToLowerInvariant();
            // All active TLDs are loaded and matched in memory. The dot before the suffix stops
            // "fooza" matching "za", and the longest match wins, so "shop.co.za" picks "co.za"
            // over "za".
            return Read(uow => uow.Repository<DomainTLDs>().Where(x => x.IsActive).ToList())
                .Where(x => name.EndsWith("." + x.TLDName.ToLowerInvariant())).OrderByDescending(x => x.TLDName.Length).FirstOrDefault();
        }

        private static string DomainNameOf(string name, int tldId)
        {
            var tld = tldId > 0 ? Read(uow => uow.Repository<DomainTLDs>().Get(tldId)) : null;
            // The suffix test ignores case, so "Shop.CO.ZA" with TLD "co.za" is kept as given
            // instead of gaining a second suffix.
            return tld != null && !name.EndsWith("." + tld.TLDName, StringComparison.OrdinalIgnoreCase) ? name + "." + tld.TLDName : name;
        }

        private DomainRegistrationBase RegistrarOfTld(DomainTLDs tld, out string error)
        {
            var registrant = Read(uow => uow.Repository<DomainRegistrants>().Get(tld.DomainRegistrantId));
            // error is always set. The inactive text applies when the registrant is missing or
            // inactive; otherwise the unsupported text covers a null from RegistrantsRegistrar.
            error = registrant == null || !registrant.IsActive ? "The registrant of " + tld.TLDName + " is not active."
                : "The registrar of " + registrant.Name + " is not supported here.";
            return registrant == null || !registrant.IsActive ? null : RegistrantsRegistrar(registrant);
        }

        private DomainRegistrationBase RegistrarOfRegistration(RegisteredDomains row, out string error)
        {
            // Unlike RegistrarOfTld, the registrant's IsActive flag is not checked here; a missing
            // registrant gives null.
            var registrant = Read(uow => uow.Repository<DomainRegistrants>().Get(row.DomainRegistrantId));
            error = "The registrar of " + (registrant?.Name ?? "the domain") + " is not supported here.";
            return registrant == null ? null : RegistrantsRegistrar(registrant);
        }

        private DomainRegistrationBase RegistrantsRegistrar(DomainRegistrants registrant)
        {
            // The global-qualified name is needed because this class's own property named
            // DomainRegistrantsTransaction hides the type of the same name.
            return global::BRARENEX.Workflow.Apis.Transactions.DomainRegistrantsTransaction.RegistrarOf(registrant, _logger);
        }

        /// <summary>Gandi answers the registry's own state of an operation: ok, or waiting while it is pending.</summary>
        private static bool Accepted(DomainRegistrationBase registrar, string status)
        {
            // && binds before ||: the success constant is enough, or for the registrar type tested
            // here a non-null status holding the word "ok" or containing "waiting". The word
            // boundary means "OK, pending" is accepted but "token" is not.
            return status == DomainRegistrationStatus.Success || registrar is Helper.DomainRegistration.Gandi && status != null && (Regex.IsMatch(status, @"\bok\b", RegexOptions.IgnoreCase) || status.ToLower().Contains("waiting"));
        }

        /// <summary>Runs a change at the registrar of the registration and records it; null when there is no registration.</summary>
        private StatusDto Change(int registrationId, Func<DomainRegistrationBase, string> change, Action<RegisteredDomains> record)
        {
            // Null, not a status, when there is no record; callers such as ManageContact and
            // SetDomainPassword rely on this.
            var row = Registration(registrationId);
            if (row == null)
            {
                return null;
            }
            var registrar = RegistrarOfRegistration(row, out var error);
            // With no registrar the resolver's error becomes the status; a registrar that returns
            // null for the operation gives the fallback text.
            var status = registrar == null ? error : change(registrar) ?? "The registrar does not offer this operation.";
            // A rejected status comes back as BadRequest and the record is left unchanged.
            if (registrar == null || !Accepted(registrar, status))
            {
                return Status(HttpStatusCode.BadRequest, status);
            }
            // The record action mutates the row read earlier, and Update writes it through a new
            // unit of work.
            Write(uow =>
            {
                record(row);
                uow.Repository<RegisteredDomains>().Update(row);
                return row;
            });
            // The registrar's status text follows the domain name in the OK message.
            return Status(HttpStatusCode.OK, row.DomainName + ": " + status);
        }

        /// <summary>
        /// Creates the contact at the registrar (or changes it when its handle is known there) and
        /// makes it the domain's contact of the given type.
        /// </summary>
        private DomainContactDto ManageContact(int registrationId, DomainContactDto inputDto, string type)
        {
            // Null when either the registration or its registrant is missing; the registrar is not
            // called.
            var row = Registration(registrationId);
            var registrant = row == null ? null : Read(uow => uow.Repository<DomainRegistrants>().Get(row.DomainRegistrantId));
            if (registrant == null)
            {
                return null;
            }
            // ContactId is used as the handle when no Handle is given.
            inputDto.Handle = inputDto.Handle ?? inputDto.ContactId;
            // A handle already stored for this registrant is updated at the registrar; otherwise a
            // new contact is created.
            var known = inputDto.Handle != null && Read(uow => uow.Repository<RegDomainContacts>().Any(x => x.DomainRegistrantId == registrant.Id && x.Handle == inputDto.Handle));
            var saved = known ? DomainRegistrantsTransaction.UpdateContact(registrant.Name, inputDto) : DomainRegistrantsTransaction.CreateContact(registrant.Name, inputDto);
            // A failed save returns the input with Code "400" and the saved result's exception
            // text; the domain is not changed.
            if (!saved.IsSucceed)
            {
                inputDto.Code = "400";
                inputDto.Message = saved.Exception;
                return inputDto;
            }
            // The handle comes from the save result, so a newly created contact's handle is what
            // gets attached and recorded.
            inputDto.Handle = (string)saved.Result;
            // Only the slot for the given type is filled, so the registrar is sent one contact
            // change.
            var contacts = new DomainContactsDto();
            switch (type)
            {
                case "admin": contacts.AdministrativeContact = inputDto; break;
                case "tech": contacts.TechnicalContact = inputDto; break;
                case "billing": contacts.BillContact = inputDto; break;
                default: contacts.RegistrantContact = inputDto; break;
            }
            // Change sends the contact set to the registrar and, only if it is accepted, stores
            // the new handle in the matching column of the record.
            var status = Change(registrationId, registrar => registrar.ChangeContacts(new DomainDto { Name = row.DomainName, Contacts = contacts }), r =>
            {
                switch (type)
                {
                    case "admin": r.AdminContactId = inputDto.Handle; break;
                    case "tech": r.TechContactId = inputDto.Handle; break;
                    case "billing": r.BillContactId = inputDto.Handle; break;
                    default: r.RegistrantContactId = inputDto.Handle; break;
                }
            });
            // Change re-reads the registration, which was found above, and its status is copied
            // onto the returned contact.
            inputDto.Success = status.Success;
            inputDto.Code = status.Code;
            inputDto.Message = status.Message;
            return inputDto;
        }

        private DomainDto ByName(DomainDto inputDto, Func<DomainRegistrationBase, string, string> operation)
        {
            // The domain is found by exact name among recorded domains, and the record's name is
            // what the operation receives.
            var row = Read(uow => uow.Repository<RegisteredDomains>().FirstOrDefault(x => x.DomainName == inputDto.Name));
            var registrar = row == null ? null : RegistrarOfRegistration(row, out _);
            var status = registrar == null ? "registered domain not found" : operation(registrar, row.DomainName) ?? "The registrar does not offer this operation.";
            // Success needs exactly the success constant here, unlike Change, which also takes the
            // pending forms through Accepted.
            inputDto.Success = status == DomainRegistrationStatus.Success;
            inputDto.Message = status;
            return inputDto;
        }

        private static ContactCreationResultDto ContactResult(ProcessResultDto result)
        {
            // Handle is null when the result is not a string, as with deletes and copies.
            return new ContactCreationResultDto { Success = result.IsSucceed, Handle = result.Result as string, Message = result.Exception };
        }

        private static RegisteredDomainDto ToDto(UnitOfWork uow, RegisteredDomains row)
        {
            // Runs inside the caller's unit of work and makes two lookups per row; a null or empty
            // name server text gives an empty list, since empty entries are removed.
            return new RegisteredDomainDto
            {
                Id = row.Id,
                DomainName = row.DomainName,
                TLDId = row.DomainTLDsId,
                TLDName = uow.Repository<DomainTLDs>().Get(row.DomainTLDsId)?.TLDName,
                RegistrantId = row.DomainRegistrantId,
                RegistrantName = uow.Repository<DomainRegistrants>().Get(row.DomainRegistrantId)?.Name,
                UserId = row.UserId,
                Status = row.Status,
                RegistrationDate = row.RegistrationDate,
                ExpirationDate = row.ExpirationDate,
                IsLocked = row.IsLocked,
                NameServers = (row.NameServers ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList(),
                RegistrantContactId = row.RegistrantContactId,
                AdminContactId = row.AdminContactId,
                TechContactId = row.TechContactId,
                BillContactId = row.BillContactId,
                Success = true
            };
        }

        #endregion
    }
}
