/*
 * Serves registered-domain requests: it lists and reads stored registrations, creates their
 * database records, and forwards lock, renewal, purchase, privacy, password, name-server and
 * contact operations to Process.Domain.Transactions.DomainRegistrationTransaction. Most operations
 * follow the same sequence. They load the RegisteredDomains row and its first linked registrant,
 * and fetch a DomainRegistrationSettingsDto through the Endpoints collaborator. They read several
 * enabled, non-deleted RecurringDurations rows and fill the settings sub-objects from them,
 * falling back to fixed values where a row is missing. They then build the full domain name by
 * appending a TLD suffix, call the process layer through an out parameter, and store the settings
 * back as XML metadata. The three collaborator properties are created lazily and share
 * UnitOfWorkScope, and two CSV readers at the end feed migrated domains and contacts through the
 * same services.
 */
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Provisioning.Endpoints;
using BRARENEX.Provisioning.Endpoints.Constants;
using BRARENEX.Provisioning.Sync;
using BRARENEX.Workflow.Apis.Models.DomainRegistrants;
using BRARENEX.Workflow.Apis.Models.DomainRegistration;
using BRARENEX.Workflow.Apis.Models.MailingList;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Process.Constants;
using BRARENEX.Workflow.Process.DataAccess.Interfaces.DomainRegistration;
using BRARENEX.Workflow.Process.Domain.Interfaces;
using BRARENEX.Workflow.Process.Domens.Interfaces;
using BRARENEX.Workflow.Process.NameSpaces;
using BRARENEX.Workflow.Process.NameSpaces.Constants;
using Microsoft.VisualBasic.FileIO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Holds no state of its own apart from the three lazily created collaborators. Every public
    /// method reads and writes through DayRep, and most of them need the given registration id to
    /// exist, because the loaded RegisteredDomains row is used without a null check.
    /// </summary>
    public class DomainRegistrationTransaction : ServicesBaseTransaction, IDomainRegistrationTransaction
    {
        #region Initialize

        /// <summary>
        /// Backing fields for the lazy properties below. Each stays null until its property is
        /// first read or until a caller assigns a replacement through the setter.
        /// </summary>
        private IPaymentTransaction _paymentTransaction;
        private IDomainRegistrantsTransaction _domainRegistrantsTransaction;
        private IEndpointsTransaction _endpoint;

        public IPaymentTransaction PaymentTransaction
        {
            get
            {
                // The first read builds a PaymentTransaction over the current UnitOfWorkScope and
                // caches it, and later reads return that same instance. Assigning null through the
                // setter makes the next read build a fresh one.
                return _paymentTransaction = _paymentTransaction ?? new PaymentTransaction(UnitOfWorkScope);
            }
            set
            {
                _paymentTransaction = value;
            }
        }

        /// <summary>
        /// Used by GetRegistrantByDomainId and by RegisterDomain for the registrant and auth-info
        /// upserts, so replacing it through the setter changes where all registrant data in this
        /// class comes from.
        /// </summary>
        public IDomainRegistrantsTransaction DomainRegistrantsTransaction
        {
            get
            {
                // Same lazy caching as PaymentTransaction: it is built once per instance with
                // UnitOfWorkScope unless a value was injected first.
                return _domainRegistrantsTransaction = _domainRegistrantsTransaction ?? new DomainRegistrantsTransaction(UnitOfWorkScope);
            }
            set
            {
                _domainRegistrantsTransaction = value;
            }
        }

        /// <summary>
        /// The endpoint collaborator. GetDomainSettings reads provider settings through it, and
        /// RegisterDomain and MigrateDomains pass it on for synchronisation and replication.
        /// </summary>
        public IEndpointsTransaction Endpoints
        {
            get
            {
                // Built on first use over UnitOfWorkScope. A mock can be injected through the
                // setter before any settings lookup runs.
                return _endpoint = _endpoint ?? new EndpointsTransaction(UnitOfWorkScope);
            }
            set
            {
                _endpoint = value;
            }
        }

        /// <summary>
        /// Asks the endpoint layer for the detail record of one endpoint, module and context,
        /// always with Ordering 1. It then lets the ConvertToSpecifiedProvider extension, keyed by
        /// the endpoint id, turn that detail into a provider-specific object. The explicit cast
        /// throws InvalidCastException if the conversion yields a type other than
        /// DomainRegistrationSettingsDto. Callers then overwrite parts of DomainContexts on the
        /// returned object before sending it on.
        /// </summary>
        private DomainRegistrationSettingsDto GetDomainSettings(int endpointId, int domainModuleId, int domainRegistrationSettingsMachineId)
        {
            var domainNameServersInfo = Endpoints.GetData(new Models.Shared.DetailsEndpointInputDto() { EndpointId = endpointId, DomainModuleId = domainModuleId, EndpointContextId = domainRegistrationSettingsMachineId, Ordering = 1 }).Details;
            // The conversion is selected by endpointId, so passing a provider id such as
            // DomainRegistrarLookup.Enom is what makes the result a registration settings object.
            var domainSettings = (DomainRegistrationSettingsDto)endpointId.ConvertToSpecifiedProvider(domainNameServersInfo);

            return domainSettings;
        }

        /// <summary>
        /// Loads every registrant linked to the registration for that user and keeps only the
        /// first. When none are linked it returns null, and the callers that read Contact from the
        /// result rely on at least one being present.
        /// </summary>
        private DomainRegistrantDto GetRegistrantByDomainId(int domainRegId, int userId)
        {
            var registrants = DomainRegistrantsTransaction.GetAllDomainRegistrants(domainRegId, userId);

            return registrants.Details.DomainRegistrants.FirstOrDefault();
        }

        /// <summary>
        /// Matches on TelephoneCode, not on any country id, so an input of 44 finds the first
        /// country whose dialling code is 44. It returns null when nothing matches.
        /// </summary>
        private Country GetCountryByCountryCode(int countryCode)
        {
            return DayRep.GetAll<Country>().FirstOrDefault(i => i.TelephoneCode == countryCode);
        }

        /// <summary>
        /// Loads all states into memory and does a case-insensitive substring match on StateName,
        /// so the input "york" matches the first state whose upper-cased name contains "YORK". It
        /// returns that state's acronym, or the input unchanged when no state matches.
        /// </summary>
        private string GetProvinceState(string stateName)
        {
            var state = DayRep.GetAll<State>().ToList().FirstOrDefault(i => i.StateName.ToUpper().Contains(stateName.ToUpper()));

            return state?.StateAcronym ?? stateName;
        }

        private State GetState(string stateName, int countryId)
        {
            // Unlike GetProvinceState, this is an exact, case-sensitive comparison against
            // StateAcronym, limited to one country. It returns null when there is no match.
            var state = DayRep.GetAll<State>(i => i.CountryId == countryId).ToList().FirstOrDefault(i => i.StateAcronym == stateName);

            return state;
        }

        /// <summary>
        /// Returns the DomainTLDs row with that id, or null. Several callers compare its TLDName
        /// with the EmailDomain enum text to pick a different identifier for the registrant.
        /// </summary>
        private DomainTLDs GetTldName(int tldId)
        {
            var tld = DayRep.GetAll<DomainTLDs>().FirstOrDefault(i => i.TLDId == tldId);

            return tld;
        }

        /// <summary>
        /// Primary-key lookup returning null for an unknown id. Only GetRegisteredDomainDetails
        /// checks for that null; the other public methods dereference the result immediately.
        /// </summary>
        private RegisteredDomains GetRegisteredDomain(int registrationId)
        {
            return DayRep.GetAll<RegisteredDomains>().FirstOrDefault(i => i.RegisteredDomainsId == registrationId);
        }

        #endregion

        /// <summary>
        /// Builds one page of registrations. It filters by user and optionally by registrant,
        /// orders and pages the rows, and then builds each row's DTO with its registrant, dates,
        /// status and a renewal description. A single message template is attached to the whole
        /// page.
        /// </summary>
        public RegisteredDomainsDto GetAllRegisteredDomains(RegisteredDomainSearchDto searchDto)
        {
            var result = new RegisteredDomainsDto() { RegisteredDomains = new List<RegisteredDomainDto>() };
            // A UserId of 0 acts as a wildcard and returns registrations of all users; any other
            // value restricts the rows to that user.
            var registeredDomains = DayRep.GetAll<RegisteredDomains>(i => (searchDto.UserId == 0 || i.UserId == searchDto.UserId)
            ).AllEntries();

            // The registrant filter applies only for positive ids. It keeps a domain when any of
            // its ItemDomainRegistrants links points at that registrant, so a domain shared by
            // several registrants is still returned.
            if (searchDto.DomainRegistrantId > 0)
            {
                registeredDomains = registeredDomains.Where(i => i.ItemDomainRegistrants.Any(x => x.DomainRegistrantsId == searchDto.DomainRegistrantId));
            }

            // Sorting happens before paging so that the page boundaries follow the requested order
            // rather than storage order.
            registeredDomains = registeredDomains.OrderActively(searchDto);

            // Paging runs after both filters, so the pagination metadata counts only the filtered
            // registrations.
            var pageResult = registeredDomains.GetPagedResult(searchDto.Pagination);

            foreach (var registration in pageResult.Data)
            {
                RegisteredDomainDto currentRegistration = new RegisteredDomainDto()
                {
                    Details = new DomainDetailsDto(),
                    Registrant = GetRegistrantByDomainId(registration.RegisteredDomainsId, registration.UserId)
                };

                // The renewal description is looked up per row, using that row's EnumProvidersId,
                // so domains from different providers can show different texts.
                var recurringForRegisteredDomainProcess = DayRep.GetAll<RecurringDurations>(i => i.EnumProvidersId == registration.EnumProvidersId
                                                          && i.RecurringProcessId == DomainRegistrationSettingsMachenism.Renewal
                                                          && i.EnumContextsId == DomainContexts.RegisteredDomainDetails
                                                          && i.IsEnabled
                                                          && !i.IsDeleted)
                                                          .ToList()
                                                          .FirstOrDefault();

                // Only the English entry is used; other languages in RecurringData are ignored.
                var description = recurringForRegisteredDomainProcess?.RecurringData.ToList().FirstOrDefault(i => i.LanguageCode == "EN");

                // DescriptionContextId is set only when a renewal configuration exists. It falls
                // back to 0 when that configuration has no English entry, and it keeps its default
                // when no configuration exists at all.
                if (recurringForRegisteredDomainProcess != null)
                    currentRegistration.Details.DescriptionContextId = description?.RecurringDataId ?? 0;

                currentRegistration.Id = registration.RegisteredDomainsId;
                // When no renewal configuration exists, the literal "Description" is shown as a
                // placeholder; otherwise the English text is used.
                currentRegistration.Details.Context = new PairValuesDto() { Id = registration.RegisteredDomainsId, Value = recurringForRegisteredDomainProcess == null ? "Description" : description.Data };
                currentRegistration.Details.Name = registration.DomainName;
                // ExpirationDate is nullable, so a registration without one yields a null string
                // instead of a formatted date.
                currentRegistration.Details.ExpirationDate = registration.ExpirationDate?.DateTime.ToStandardString();
                // The numeric status is cast to DomainStatus and shown together with the enum's
                // description text. For example, a stored IsPendingPurchase value becomes that
                // member's id plus its description attribute.
                currentRegistration.Registrant.Status = new PairValuesDto() { Id = registration.Status, Value = EnumHelper.GetDescription((DomainStatus)registration.Status) };
                currentRegistration.Details.OrderDate = registration.CreateDate.DateTime.ToStandardString();

                result.RegisteredDomains.Add(currentRegistration);
            }

            // One template for the whole result, chosen only by the Recurrings.Load process and
            // not by provider, so every page gets the same message.
            var emailTemplate = DayRep.GetAll<RecurringDurations>(i => i.IsEnabled
                                && !i.IsDeleted
                                && i.RecurringProcessId == Recurrings.Load).ToList().FirstOrDefault();

            var description2 = emailTemplate != null ? emailTemplate.RecurringData.ToList().FirstOrDefault(i => i.LanguageCode == "EN") : null;

            // Falls back to id 0 and the text "Messages" when no template or no English entry
            // exists.
            result.Messages = new PairValuesDto() { Id = description2?.RecurringDataId ?? 0, Value = description2?.Data ?? "Messages" };

            result.Pagination = pageResult.Pagination;

            return result;
        }

        /// <summary>
        /// Returns the details view of one registration. An unknown id yields an almost empty DTO
        /// with Status set to DomainStatus.NotExists. Details beyond the description context are
        /// filled only for registrations whose provider is DomainRegistrarLookup.Enom.
        /// </summary>
        public RegisteredDomainDto GetRegisteredDomainDetails(int registrationId)
        {
            #region Initialization

            // The Status field keeps this NotExists text on every path through this method; the
            // stored domain status is placed on Registrant.Status instead.
            var transactionResult = new RegisteredDomainDto() { Details = new DomainDetailsDto(), Status = DomainStatus.NotExists.ToString() };
            // Converts the enum member to its name and back, which gives the same Date member. The
            // result is used only to obtain the namespace id that orders the domain notes.
            var domainNotesNamespace = NameSpace_DomainNote.Date.ToString().GetEnumValue<NameSpace_DomainNote>();

            var registeredDomain = GetRegisteredDomain(registrationId);

            if (registeredDomain == null)
            {
                return transactionResult;
            }

            // Loaded before the provider switch, but it is assigned to the result only inside the
            // Enom branch.
            var registrant = GetRegistrantByDomainId(registeredDomain.RegisteredDomainsId, registeredDomain.UserId);

            // The same renewal description lookup as in GetAllRegisteredDomains, keyed by this
            // domain's provider.
            var recurringForRegisteredDomainProcess1 = DayRep.GetAll<RecurringDurations>(i => i.EnumProvidersId == registeredDomain.EnumProvidersId
                                                      && i.RecurringProcessId == DomainRegistrationSettingsMachenism.Renewal
                                                      && i.EnumContextsId == DomainContexts.RegisteredDomainDetails
                                                      && i.IsEnabled
                                                      && !i.IsDeleted)
                                                      .ToList()
                                                      .FirstOrDefault();

            var description1 = recurringForRegisteredDomainProcess1?.RecurringData.ToList().FirstOrDefault(i => i.LanguageCode == "EN");

            if (recurringForRegisteredDomainProcess1 != null)
                transactionResult.Details.DescriptionContextId = description1?.RecurringDataId ?? 0;

            transactionResult.Details.Context = new PairValuesDto()
            {
                Id = registeredDomain.RegisteredDomainsId,
                Value = recurringForRegisteredDomainProcess1 == null ? "Description" : description1.Data
            };

            // Settings are fetched with the domain's own EnumProvidersId, so the endpoint
            // conversion matches that provider.
            var domainSettings = GetDomainSettings(registeredDomain.EnumProvidersId, DomainModules.DomainRegistrationSettings, DomainRegistrationSettingsMachineIds.DomainContextSettings);
            // Notes are ordered by the Date namespace id and the first one is taken. If a note
            // exists, its DomainName replaces the stored name when the lock status is queried.
            var domainNote = DayRep.GetAll<DomainNote>(i => i.RegisteredDomainsId == registeredDomain.RegisteredDomainsId).AllEntries()
                .OrderActively(new OrderingDto() { Ordering = domainNotesNamespace.GetNamespaceId<NameSpace_DomainNote>(NameSpace_DomainNote.Date) })
                .FirstOrDefault();

            var domainName = domainNote?.DomainName ?? registeredDomain.DomainName;

            #endregion

            // Only the settings and the name go to the process layer. The name here has no TLD
            // suffix appended, unlike the other process calls in this class.
            var input = new DomainDto { DomainContexts = domainSettings, DomainName = domainName };

            // Only the Enom provider is handled. Any other provider falls through to default and
            // returns just the description context set above.
            switch (registeredDomain.EnumProvidersId)
            {
                case DomainRegistrarLookup.Enom:

                    #region Enom

                    #region Initialization

                    // A fresh process-layer instance is created for every call; it is not cached
                    // like the collaborator properties.
                    var domain = new Process.Domain.Transactions.DomainRegistrationTransaction();
                    DomainDto output;

                    #endregion

                    // The lock status is fetched first, but its output is read only at the end of
                    // this branch, where the lock flags are set.
                    domain.GetDomainLockStatus(input, out output);

                    #region Registered Domain

                    transactionResult.Details.Name = registeredDomain.DomainName;
                    transactionResult.Details.ExpirationDate = registeredDomain.ExpirationDate?.DateTime.ToStandardString();
                    // The registrant object loaded earlier is reused, so setting its Status here
                    // also changes that loaded object.
                    transactionResult.Registrant = registrant;
                    transactionResult.Registrant.Status = new PairValuesDto() { Id = registeredDomain.Status, Value = EnumHelper.GetDescription((DomainStatus)registeredDomain.Status) };
                    transactionResult.Details.OrderDate = registeredDomain.CreateDate.DateTime.ToStandardString();

                    #endregion

                    #region Result

                    #region Three Years Process

                    // Finds the enabled free-e-mail sub-domain configuration for this provider
                    // that has an enabled child item whose NameSpaceId equals the domain's
                    // DurationInYear. A domain stored with DurationInYear 3, for instance, picks
                    // the first row with an item numbered 3.
                    var recurringForRegisteredDomainProcess2 = DayRep.GetAll<RecurringDurations>(i => i.EnumProvidersId == registeredDomain.EnumProvidersId
                                                              && i.RecurringProcessId == RecurringProcess.DomainRegistrationProcess
                                                              && i.EnumContextsId == DomainContexts.FreeEmailSubDomain
                                                              && i.IsEnabled
                                                              && !i.IsDeleted)
                                                              .ToList()
                                                              .FirstOrDefault(i => i.ItemRecurringDurations.Any(xi => xi.IsEnabled
                                                                                   && !xi.IsDeleted
                                                                                   && xi.NameSpaceId == registeredDomain.DurationInYear));

                    // The same name round-trip as for the notes namespace. It yields the
                    // IsConfigured member, whose namespace id selects the child item that holds
                    // the configured flag.
                    var isConfiguredNamespace = NameSpace_RecurringDurations.IsConfigured.ToString().GetEnumValue<NameSpace_RecurringDurations>();

                    // The English entry of the three-year configuration, used only for the context
                    // id below.
                    var description2 = recurringForRegisteredDomainProcess2?.RecurringData.ToList().FirstOrDefault(i => i.LanguageCode == "EN");

                    if (recurringForRegisteredDomainProcess2 != null)
                        transactionResult.Details.ThreeDescriptionContextId = description2?.RecurringDataId ?? 0;

                    // Id is the configuration's RecurringDataId, or 0 when there is no
                    // configuration; Value is its English text, or "Value" when the configuration
                    // is absent.
                    transactionResult.Details.ThreeYearsProcess = new PairValuesDto()
                    {
                        Id = recurringForRegisteredDomainProcess2?.RecurringDataId ?? 0,
                        Value = recurringForRegisteredDomainProcess2?.RecurringData.ToList()
                        .FirstOrDefault(i => i.LanguageCode == "EN").Data ?? "Value"
                    };

                    // Value is the data of the child item marked by the IsConfigured namespace id.
                    // The placeholder "Value" is used when no three-year configuration exists.
                    transactionResult.Details.ThreeYearsIsConfigured = new PairValuesDto()
                    {
                        Id = 0,
                        Value = recurringForRegisteredDomainProcess2?.ItemRecurringDurations
                        .FirstOrDefault(i => i.NameSpaceId == isConfiguredNamespace.GetNamespaceId<NameSpace_RecurringDurations>(NameSpace_RecurringDurations.IsConfigured)).Data ?? "Value"
                    };

                    #endregion

                    #region Purchase
                    // The purchase configuration is always read for the Enom provider. Inside this
                    // branch that equals the domain's own provider.
                    var purchase = DayRep.GetAll<RecurringDurations>(i => i.EnumProvidersId == DomainRegistrarLookup.Enom
                                                         && i.RecurringProcessId == RecurringProcess.Purchase
                                                         && i.EnumContextsId == DomainContexts.Purchase
                                                         && !i.IsDeleted
                                                         && i.IsEnabled).ToList().FirstOrDefault();

                    var ePurchases = NameSpace_DomainPurchase.WPPSInfo.ToString().GetEnumValue<NameSpace_DomainPurchase>();

                    // Every step is null-guarded, and the item's data is lower-cased, so "True"
                    // becomes "true". A missing configuration, item or data yields "true".
                    transactionResult.Details.WPPS = new PairValuesDto()
                    {
                        Id = purchase?.RecurringDurationsId ?? 0,
                        Value = purchase?.ItemRecurringDurations?.FirstOrDefault(i => i.NameSpaceId == ePurchases.GetNamespaceId<NameSpace_DomainPurchase>(ePurchases))?.Data?.ToLower() ?? "true"
                    };

                    #endregion

                    #endregion

                    #region Lock Unlock Flag
                    // A null IsLocked from the provider is treated as unlocked.
                    transactionResult.Details.LockUnlockFlag = (bool)(output.IsLocked ?? false);
                    // Permission is derived from the type of the first entry in EnomErrors. It is
                    // true only when that entry reports NotAuthorized.
                    transactionResult.Details.LockUnlockFlagPermission = output.EnomErrors[0].Type == EnomErrorType.NotAuthorized;
                    #endregion

                    break;

                #endregion

                default:
                    break;
            }
            return transactionResult;
        }

        /// <summary>
        /// Removes one registration and its related rows in a fixed order. The registrant id is
        /// read from ItemDomainRegistrants inside the second delete, so that delete must run before
        /// the link rows themselves are removed. Only the first linked registrant is deleted, and
        /// the status returned is true whatever the deletes affected.
        /// </summary>
        public StatusDto DeleteRegisteredDomain(int registrationId, int apiUserId)
        {
            DayRep.Delete<RegisteredDomains>(i => i.RegisteredDomainsId == registrationId);
            DayRep.Delete<DomainRegistrants>(i => i.DomainRegistrantsId == DayRep.GetAll<ItemDomainRegistrants>(x => x.RegisteredDomainsId == registrationId).Select(x => x.DomainRegistrantsId).FirstOrDefault());
            DayRep.Delete<ItemDomainRegistrants>(i => i.RegisteredDomainsId == registrationId);
            DayRep.Delete<DomainRegistrationDetails>(i => i.RegisteredDomainsId == registrationId);

            return new StatusDto() { Status = true };
        }

        /// <summary>
        /// Creates the database records for a new registration: the RegisteredDomains row, a
        /// DomainRegistrants row, the link between them and a DomainRegistrationDetails row. All
        /// four writes run inside one UnitOfWorkScope, and Complete is reached only after all of
        /// them, so an exception in any insert leaves the scope uncompleted.
        /// </summary>
        public AddRegisteredDomainDto AddDomain(AddRegisteredDomainDto inputDto)
        {
            #region Initialization

            var transactionResult = new AddRegisteredDomainDto();

            // The registrant's Contact must be set, because its Id, Name and IsValidatedByIcann
            // values are read throughout the method.
            var registrant = inputDto.Registrant;

            #endregion

            using (var scope = new UnitOfWorkScope())
            {
                #region Add Registered Domain

                // The new registration starts as IsPendingPurchase with auto-renew on. Its expiry
                // is today plus 365 days per year of ThreeYearsProcess.Id, ignoring leap days, so
                // an Id of 3 gives 1095 days. The EPP key is a new GUID with hyphens removed,
                // which is 32 hexadecimal characters.
                var registeredDomain = DayRep.Add(new RegisteredDomains
                {
                    UserId = inputDto.ApiUserId,
                    DomainName = inputDto.Details.Name,
                    TLDId = inputDto.TLDId,
                    DurationInYear = inputDto.Details.ThreeYearsProcess.Id,
                    ExpirationDate = DateTime.UtcNow.Date.AddDays(inputDto.Details.ThreeYearsProcess.Id * 365),
                    NumberOfPhaseRealized = 0,
                    IsAutoRenew = true,
                    EppKey = Guid.NewGuid().ToString().Replace("-", ""),
                    EnumProvidersId = inputDto.EnumProvidersId,
                    EndpointsId = inputDto.EndpointsId,
                    AddedBy = inputDto.ApiUserId,
                    IsProcessingComplete = false,
                    Status = (int)DomainStatus.IsPendingPurchase,
                    ParentRegisteredDomainsId = null
                });

                // The generated key is read from the entity returned by Add, so the insert must
                // assign it before the link and details rows are written.
                inputDto.Details.RegisteredDomainsId = registeredDomain.RegisteredDomainsId;

                var domainRegistrant = DayRep.Add(new DomainRegistrants
                {
                    RegistrantId = registrant.Contact.Id,
                    RegistrantName = registrant.Name,
                    AddedByUserId = inputDto.ApiUserId
                });

                // This link row is what GetRegistrantByDomainId, the registrant filter in the
                // listing and DeleteRegisteredDomain follow later.
                DayRep.Add(new ItemDomainRegistrants() { DomainRegistrantsId = domainRegistrant.DomainRegistrantsId, RegisteredDomainsId = registeredDomain.RegisteredDomainsId, AddedBy = inputDto.ApiUserId });

                #endregion

                // A null validation flag is normalised to false on the caller's contact object
                // before the details row is saved, so the details row never stores null here.
                if (registrant.Contact.IsValidatedByIcann == null)
                {
                    registrant.Contact.IsValidatedByIcann = false;
                }

                // The result of the two-argument Add is assigned back to inputDto, and the id
                // copied into the result after the scope closes is read from that returned object.
                inputDto = (DayRep.Add(new DomainRegistrationDetails()
                {
                    RegistrantContactId = registrant.Contact.Id,
                    RegisteredDomainsId = inputDto.Details.RegisteredDomainsId,
                    IsValidatedByIcann = registrant.Contact.IsValidatedByIcann,
                    RegistrationDateTime = DateTime.UtcNow,
                    IsWPPSInfoEnabled = false,
                    IsPrivateDomain = inputDto.Details.IsPrivateDomain ?? false,
                    IsAutoRenewLocked = inputDto.Details.IsAutoRenewLocked ?? false
                }, inputDto));

                // Completing the scope is the last step inside the using block. An exception
                // earlier in the block skips it, and the scope is then disposed without being
                // completed.
                scope.Complete();
            }

            transactionResult.Details.RegisteredDomainsId = inputDto.Details.RegisteredDomainsId;

            return transactionResult;
        }

        /// <summary>
        /// Checks whether a name is free with the registrar. It builds the full name from the bare
        /// name and the TLD suffix, and attaches the context settings and the credential settings.
        /// Process errors are mapped to an unavailable answer carrying a readable message.
        /// </summary>
        public DomainAvailabilityReturnDto CheckDomain(DomainAvailabilityDto inputDto)
        {
            #region Initialization

            // TLDs with an entry in AdequateDomainTLDs use that suffix in place of the DomainTLDs
            // name.
            var tld = DayRep.GetAll<AdequateDomainTLDs>(i => i.TLDId == inputDto.Details.TLDId).AllEntries().FirstOrDefault();

            // Two separate settings objects come from the same endpoint and module, one for the
            // domain context and one for the provider credentials, differing only in the machine
            // id.
            inputDto.DomainContexts = GetDomainSettings(DomainRegistrarLookup.Enom, DomainModules.DomainRegistrationSettings, DomainRegistrationSettingsMachineIds.DomainContextSettings);
            inputDto.ProviderCredentials = GetDomainSettings(DomainRegistrarLookup.Enom, DomainModules.DomainRegistrationSettings, DomainRegistrationSettingsMachineIds.ProviderContextCredentials);

            if (tld != null)
            {
                // The suffix is appended to the caller's own DTO, so with a bare name "shop" and
                // suffix ".net" the DomainAvailabilityDto returned later holds "shop.net".
                inputDto.Details.Name = inputDto.Details.Name + tld.AdequateDomainTLD;
            }
            else
            {
                // Without an override the plain TLD name from DomainTLDs is appended instead.
                var domainTLD = DayRep.GetAll<DomainTLDs>().FirstOrDefault(i => i.TLDId == inputDto.Details.TLDId);

                inputDto.Details.Name = inputDto.Details.Name + domainTLD.TLDName;
            }

            #endregion

            var domain = new Process.Domain.Transactions.DomainRegistrationTransaction();
            DomainDto output;

            domain.CheckDomain(inputDto, out output);

            // When errors are present, only the first one is reported. Its enum value's
            // CustomAttribute description becomes the message, and availability is false; hook
            // parameters are passed through in both outcomes.
            if (output.EnomErrors.Count > 0)
            {
                return new DomainAvailabilityReturnDto() { DomailAvailability = false, Message = output.EnomErrors[0].Type.GetAttributeOfType<CustomAttribute>().Description, HookParameters = output.HookParameters };
            }

            // On success the modified input travels back with the answer, so callers get the fully
            // qualified name that was checked.
            return new DomainAvailabilityReturnDto() { DomainAvailabilityDto = inputDto, DomailAvailability = output.IsAvailable, Message = output.DomainContexts.Description, UiResponse = output.UiResponse, HookParameters = output.HookParameters };
        }

        /// <summary>
        /// Registers a new domain. It assembles provider settings from several configuration rows
        /// and creates the local records through AddDomain. It then normalises the name, upserts
        /// the registrant and its auth key, and calls the registrar. On a normal response it saves
        /// the settings metadata and synchronises the registration; a UI response ends the call
        /// early.
        /// </summary>
        public RegisteredDomainDto RegisterDomain(RegisteredDomainDto inputDto)
        {
            #region Initialization

            var transactionResult = new RegisteredDomainDto();
            var registrant = inputDto.Registrant;

            // The TLD row decides later whether the registrant is identified by the contact's
            // UserId or by its Id.
            var currentTld = GetTldName(inputDto.TLDId);
            var tld = DayRep.GetAll<AdequateDomainTLDs>(i => i.TLDId == inputDto.TLDId).AllEntries().FirstOrDefault();

            // The main registration settings row must have an enabled child item whose NameSpaceId
            // equals the requested number of years. This row is dereferenced without a guard when
            // the settings are built, so it has to exist.
            var recurringForDomainRegistrationSettingsProcess = DayRep.GetAll<RecurringDurations>(i => i.EnumProvidersId == DomainRegistrarLookup.Enom
                                                          && i.RecurringProcessId == DomainRegistrationSettingsMachenism.Register
                                                          && i.EnumContextsId == DomainContexts.DomainRegistrationSettings
                                                          && !i.IsDeleted
                                                          && i.IsEnabled).ToList().FirstOrDefault(i => i.ItemRecurringDurations.Any(xi => xi.IsEnabled
                                                                && !xi.IsDeleted
                                                                && xi.NameSpaceId == inputDto.Details.ThreeYearsProcess.Id));

            // The name-server configuration is optional; every field built from it below has a
            // fixed fallback when no row carries an item numbered 2.
            var recurringForDomainNameServerContextsProcess = DayRep.GetAll<RecurringDurations>(i => i.EnumProvidersId == DomainRegistrarLookup.Enom
                                                          && i.RecurringProcessId == DomainRegistrationSettingsMachenism.Register
                                                          && i.EnumContextsId == DomainContexts.DomainRegistrationSettings
                                                          && !i.IsDeleted
                                                          && i.IsEnabled)
                                                          .ToList()
                                                          .FirstOrDefault(i => i.ItemRecurringDurations.Any(xi => xi.IsEnabled
                                                          && !xi.IsDeleted && xi.NameSpaceId == 2));

            // The contact configuration is matched by a child item whose NameSpaceId equals the
            // registrant's contact id.
            var contactContexts = DayRep.GetAll<RecurringDurations>(i => i.EnumProvidersId == DomainRegistrarLookup.Enom
                                                      && i.RecurringProcessId == DomainRegistrationSettingsMachenism.Register
                                                      && i.EnumContextsId == DomainContexts.Contact
                                                      && !i.IsDeleted
                                                      && i.IsEnabled)
                                                      .ToList()
                                                      .FirstOrDefault(i => i.ItemRecurringDurations.Any(xi => xi.IsEnabled
                                                                           && !xi.IsDeleted && xi.NameSpaceId == inputDto.Registrant.Contact.Id));

            // The default-context row, recognised by a child item numbered 5, supplies the default
            // privacy choice.
            var defaultContext = DayRep.GetAll<RecurringDurations>(i => i.EnumProvidersId == DomainRegistrarLookup.Enom
                                                         && i.RecurringProcessId == DomainRegistrationSettingsMachenism.Register
                                                         && i.EnumContextsId == DomainContexts.DomainRegistrationSettings
                                                         && !i.IsDeleted
                                                         && i.IsEnabled).ToList().FirstOrDefault(i => i.ItemRecurringDurations.Any
                                                         (x => x.IsEnabled
                                                               && !x.IsDeleted
                                                               && x.NameSpaceId == 5));

            bool isPrivateDomain = false;

            // Boolean.Parse accepts only "true" or "false" in any letter case and throws on
            // anything else, so item 49 must hold one of those words whenever this row exists.
            if (defaultContext?.ItemRecurringDurations != null)
                isPrivateDomain = Boolean.Parse(defaultContext.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 49).Data);

            // Id, Value and the credential fields come from numbered child items of the settings
            // row. Each FirstOrDefault(...).Data assumes that item is present.
            var domainSettings = new DomainRegistrationSettingsDto()
            {
                Id = recurringForDomainRegistrationSettingsProcess.RecurringDurationsId,
                Value = recurringForDomainRegistrationSettingsProcess.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 20).Data,

                DomainCredentials = new DomainRegistrationProviderCredentialsDto()
                {
                    RecurringContextId = recurringForDomainRegistrationSettingsProcess.EnumContextsId,
                    RealmEnumId = recurringForDomainRegistrationSettingsProcess.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 16).Data,
                    UserName = recurringForDomainRegistrationSettingsProcess.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 17).Data,
                    Password = recurringForDomainRegistrationSettingsProcess.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 18).Data
                },

                DomainContexts = new DomainRegistrationContextsProcessDto()
                {
                    RecurringContextId = recurringForDomainRegistrationSettingsProcess.EnumContextsId,
                    DomainRegistrationProcessNameSpaceId = Convert.ToInt32(recurringForDomainRegistrationSettingsProcess.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 19).Data),
                    Is3YearsProcess = inputDto.Details.ThreeYearsProcess.Id == 3,

                    DomainAuthInfo = new DomainAuthInfoDto()
                    {
                        EppKey = Guid.NewGuid().ToString().Replace("-", ""),
                        RegistrantId = currentTld.TLDName == NameSpace_DomainRegistration.EmailDomain.GetEnumValue<NameSpace_DomainRegistration>().ToString() ? registrant.Contact.UserId.ToString() : registrant.Contact.Id.ToString(),
                        AuthExpire = recurringForDomainRegistrationSettingsProcess.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 21).Data
                    },

                    DomainNameServersContexts = new DomainNameServersContextsDto()
                    {
                        NumberOfAllowableNameServers = recurringForDomainNameServerContextsProcess == null ? "2" : recurringForDomainNameServerContextsProcess.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 25).Data,
                        RecurringDurationId = recurringForDomainNameServerContextsProcess?.RecurringDurationsId ?? 3,
                        RecurringDurationInYear = recurringForDomainNameServerContextsProcess?.DurationInYear ?? 2,
                        CurrentRecurringDurationInYear = Convert.ToInt32(recurringForDomainNameServerContextsProcess?.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 23).Data ?? "2"),
                        EnumContextId = recurringForDomainNameServerContextsProcess?.EnumContextsId ?? 1,
                        FieldLable = recurringForDomainNameServerContextsProcess?.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 24).Data ?? "Number Of Nameservers",
                    },

                    Contact = new DomainRegistrationContactsProcessDto()
                    {
                        RecurringContextId = contactContexts?.EnumContextsId ?? 1,
                        IsWPPSInfoEnabled = Convert.ToBoolean(contactContexts?.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 42).Data ?? "true")
                    },

                    IsPrivateDomain = !inputDto.Details.IsPrivateDomain.HasValue ? isPrivateDomain : inputDto.Details.IsPrivateDomain.Value
                }
            };

            #endregion

            // The using block disposes the domain service on every exit, including the early
            // return after a UI response.
            using (DomainRegistrationDomainSrl domainService = new DomainRegistrationDomainSrl())
            {
                // AddDomain completes its own scope before the registrar is contacted, so the
                // local records with status IsPendingPurchase exist even if the registration call
                // does not succeed.
                var addDomainResult = AddDomain(new AddRegisteredDomainDto()
                {
                    Transactions = inputDto.Transactions,
                    Details = inputDto.Details,
                    TLDId = inputDto.TLDId,
                    DurationInYear = inputDto.Details.ThreeYearsProcess.Id,
                    ExpirationDate = DateTime.UtcNow.Date.AddDays(inputDto.Details.ThreeYearsProcess.Id * 365),
                    NumberOfPhaseRealized = 0,
                    IsAutoRenew = true,
                    EppKey = Guid.NewGuid().ToString().Replace("-", ""),
                    EnumProvidersId = DomainRegistrarLookup.Enom,
                    EndpointsId = inputDto.EndpointsId,
                    ApiUserId = inputDto.ApiUserId,
                    IsProcessingComplete = false,
                    ParentRegisteredDomainsId = null,
                    Registrant = inputDto.Registrant
                });

                // The new id is copied onto the request, because the DayRep.Update call and the
                // registrar call below both read it from there.
                inputDto.Details.RegisteredDomainsId = addDomainResult.Details.RegisteredDomainsId;

                // With an AdequateDomainTLDs suffix the name is first stripped of that suffix and
                // then given it once. "shop.net" with suffix ".net" therefore becomes "shop" and
                // then "shop.net" again, instead of "shop.net.net".
                if (tld != null)
                {
                    if (inputDto.Details.Name.EndsWith(tld.AdequateDomainTLD))
                    {
                        inputDto.Details.Name = inputDto.Details.Name.Replace(tld.AdequateDomainTLD, string.Empty);
                    }

                    inputDto.Details.Name = inputDto.Details.Name + tld.AdequateDomainTLD;
                }
                else
                {
                    // Without an override the DomainTLDs name is appended directly, with no
                    // stripping step.
                    var domainTLD = DayRep.GetAll<DomainTLDs>().FirstOrDefault(i => i.TLDId == inputDto.Details.TLDId);
                    inputDto.Details.Name = inputDto.Details.Name + domainTLD.TLDName;
                }

                var contacts = registrant.Contact;

                // A missing fax is replaced by an empty number that carries the phone's country
                // code, so a fax object is always passed on. This changes the caller's contact
                // object.
                if (contacts.Fax == null)
                {
                    contacts.Fax = new ContactFax() { FormattedNumber = new ContactPhone() { FormattedNumber = "", CountryCode = contacts.Phone.CountryCode } };
                }

                // The ternary binds around the whole concatenation: the e-mail domain TLD uses
                // only UserId, while other TLDs get Id, an underscore and the full name. Contact
                // 42 named Ana Lee becomes "42_Ana Lee".
                var updatedRegistrant = DomainRegistrantsTransaction.UpsertRegistrant(new DomainRegistrantDto
                {
                    Name = currentTld.TLDName == NameSpace_DomainRegistration.EmailDomain.GetEnumValue<NameSpace_DomainRegistration>().ToString() ? contacts.UserId.ToString() : contacts.Id.ToString() + "_" + contacts.FirstName + " " + contacts.LastName,
                    Contact = contacts
                }, inputDto.ApiUserId);

                // The id returned by the upsert replaces the registrant contact id on the
                // AddDomain result.
                addDomainResult.Details.RegistrantContactId = updatedRegistrant.Result.Contact.Id;

                // Persists the changed request DTO, whose name now carries the TLD suffix.
                DayRep.Update(inputDto);

                #region Purchase Processes

                #region Purchase

                // The purchase configuration id becomes RegistrationRecurringContext below, with
                // "11" as the text used when none exists.
                var recurringForPurchaseProcess = DayRep.GetAll<RecurringDurations>(i => i.EnumProvidersId == DomainRegistrarLookup.Enom
                                                     && i.RecurringProcessId == RecurringProcess.Purchase
                                                     && i.EnumContextsId == DomainContexts.Purchase
                                                     && !i.IsDeleted
                                                     && i.IsEnabled).ToList().FirstOrDefault();

                #endregion

                #region PurchaseService

                // The purchase service is taken from a registration settings row that has an item
                // numbered 13.
                var recurringForPurchaseServiceProcess = DayRep.GetAll<RecurringDurations>(i => i.EnumProvidersId == DomainRegistrarLookup.Enom
                                                          && i.RecurringProcessId == DomainRegistrationSettingsMachenism.Register
                                                          && i.EnumContextsId == DomainContexts.DomainRegistrationSettings
                                                          && !i.IsDeleted
                                                          && i.IsEnabled).ToList().FirstOrDefault(i => i.ItemRecurringDurations.Any(xi => xi.IsEnabled
                                                                           && !xi.IsDeleted && xi.NameSpaceId == 13));

                // The service id is the integer text of child item 65, or 25 when the row or item
                // is missing. It is cast to NameSpace_DomainPurchase and then back to int for the
                // request.
                var eNameSpaces = (NameSpace_DomainPurchase)Convert.ToInt32(recurringForPurchaseServiceProcess?.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 65).Data ?? "25");

                var purchaseService = new PurchaseServiceResult()
                {
                    ProviderServiceId = (int)eNameSpaces
                };

                #endregion

                #endregion

                var statusDto = new StatusDto() { Status = addDomainResult.Details != null };

                var currentRegistration = statusDto;

                // Marks the in-memory AddDomain result as pending purchase; this string is not
                // written back through DayRep here.
                addDomainResult.Details.Status = "IsPendingPurchase";

                // Stores the EPP key held in the settings object, so the locally kept auth key
                // equals the one sent to the registrar in DomainAuthInfo.
                var registration = DomainRegistrantsTransaction.UpsertDomainAuthInfo(new DomainAuthInfoDto() { RegisteredDomainId = addDomainResult.Details.RegisteredDomainsId, NewEppKey = domainSettings.DomainContexts.DomainAuthInfo.EppKey });

                // The registrar receives the suffixed name, the full settings and contact, the
                // purchase service, a fixed count of two name servers and the resolved privacy
                // choice.
                var registerDomainResult = domainService.RegisterDomain(new DomainDto()
                {
                    Transactions = inputDto.Transactions,
                    ApiUserId = inputDto.ApiUserId,
                    RegisteredDomainsId = inputDto.Details.RegisteredDomainsId,
                    DomainName = inputDto.Details.Name,
                    DurationInYear = inputDto.Details.ThreeYearsProcess.Id,
                    DomainContexts = domainSettings,
                    DomainSettings = domainSettings.Value,
                    ParentTransactions = inputDto.ParentTransactions,
                    RegistrationRecurringContext = recurringForPurchaseProcess == null ? "11" : recurringForPurchaseProcess.RecurringDurationsId.ToString(),
                    NumberOfNameServers = 2,
                    SetPurchaseServiceDto = purchaseService,
                    Contact = registrant.Contact,
                    IsPrivateDomain = domainSettings.DomainContexts.IsPrivateDomain
                });

                // A non-null UiResponse ends the call early with only the TLD id in the result.
                // The metadata update and the synchronisation below are skipped, while the records
                // created by AddDomain remain.
                if (registerDomainResult.UiResponse != null)
                {
                    transactionResult.TLDId = registerDomainResult.TLDId;

                    return transactionResult;
                }

                // Only the in-memory auth-info result is flagged as successful.
                if (registration != null)
                {
                    registration.IsSuccess = true;
                }

                // The backticks are not date format specifiers, so when the registrar returns no
                // order date the current UTC time appears with literal backticks between day,
                // month, year, hour and minute.
                if (registerDomainResult.OrderDate == null)
                    registerDomainResult.OrderDate = DateTime.UtcNow.ToString("dd` MMM` yyyy HH` mm");

                transactionResult.Details.OrderDate = registerDomainResult.OrderDate;

                // The registrar's status is copied onto the request before it is handed to the
                // synchronisation step.
                inputDto.Status = registerDomainResult.Status;

                // The final settings, including the new EPP key, are serialised to XML and stored
                // against the main registration settings row.
                DayRep.Update(new RecurringDurationMetaData { RecurringDurationsId = recurringForDomainRegistrationSettingsProcess.RecurringDurationsId, MetaData = Xml.XmlSerialization.Serialize(domainSettings) });

                #region Sync and Finalize

                // Synchronisation runs last, after the local records, the auth key and the
                // metadata are in place, and it receives the updated request.
                SyncContext.UpsertProviderDomainRegistration(Endpoints, inputDto);

                #endregion
            }

            transactionResult.Details.RegisteredDomainsId = inputDto.Details.RegisteredDomainsId;

            return transactionResult;
        }

        /// <summary>
        /// Reads the registrar's lock state for a stored registration. It takes the name, contact
        /// and settings from the database, overwrites them on the caller's DTO, appends the TLD
        /// suffix and returns the process output as it is.
        /// </summary>
        public DomainDto GetDomainLockStatus(DomainDto inputDto)
        {
            #region Initialization

            var registeredDomain = GetRegisteredDomain(inputDto.RegisteredDomainsId);

            var registrant = GetRegistrantByDomainId(registeredDomain.RegisteredDomainsId, registeredDomain.UserId);

            var domainSettings = GetDomainSettings(DomainRegistrarLookup.Enom, DomainModules.DomainRegistrationSettings, DomainRegistrationSettingsMachineIds.DomainContextSettings);

            // Whatever name the caller passed is replaced by the stored one, so only
            // RegisteredDomainsId from the input matters.
            inputDto.DomainName = registeredDomain.DomainName;

            inputDto.Contact = registrant.Contact;

            inputDto.DomainContexts = domainSettings;

            var tld = DayRep.GetAll<AdequateDomainTLDs>(i => i.TLDId == registeredDomain.TLDId).AllEntries().FirstOrDefault();

            // The suffix rule used throughout: an AdequateDomainTLDs entry wins, otherwise the
            // DomainTLDs name is appended.
            if (tld != null)
            {
                inputDto.DomainName = inputDto.DomainName + tld.AdequateDomainTLD;
            }
            else
            {
                var domainTLD = DayRep.GetAll<DomainTLDs>().FirstOrDefault(i => i.TLDId == registeredDomain.TLDId);

                inputDto.DomainName = inputDto.DomainName + domainTLD.TLDName;
            }

            #endregion

            var domain = new Process.Domain.Transactions.DomainRegistrationTransaction();
            DomainDto output;

            // The process layer fills output through the out parameter, and that object is
            // returned directly.
            domain.GetDomainLockStatus(inputDto, out output);

            return output;
        }

        /// <summary>
        /// Sets the registrar lock on or off, then writes a domain log entry with the Locked or
        /// Unlocked namespace id. The response carries the resulting IsLocked value and the process
        /// description.
        /// </summary>
        public StatusDto SetDomainLockStatus(DomainLockStatusDto inputDto)
        {
            // The name round-trip yields the Cities member. Its GetNamespaceId call then supplies
            // the log status ids for Locked and Unlocked.
            var citiesEnum = NameSpace_Logs.Cities.ToString().GetEnumValue<NameSpace_Logs>();

            #region Initialization

            var registeredDomain = GetRegisteredDomain(inputDto.RegisteredDomainsId);

            var registrant = GetRegistrantByDomainId(registeredDomain.RegisteredDomainsId, registeredDomain.UserId);

            var domainSettings = GetDomainSettings(DomainRegistrarLookup.Enom, DomainModules.DomainRegistrationSettings, DomainRegistrationSettingsMachineIds.DomainContextSettings);

            // The requested state goes into IsLocked; name, contact and settings come from the
            // stored registration.
            var input = new DomainDto() { IsLocked = inputDto.IsDomainLockEnabled, DomainName = registeredDomain.DomainName, Contact = registrant.Contact, DomainContexts = domainSettings };

            var tld = DayRep.GetAll<AdequateDomainTLDs>(i => i.TLDId == registeredDomain.TLDId).AllEntries().FirstOrDefault();

            if (tld != null)
            {
                input.DomainName = input.DomainName + tld.AdequateDomainTLD;
            }
            else
            {
                var domainTLD = DayRep.GetAll<DomainTLDs>().FirstOrDefault(i => i.TLDId == registeredDomain.TLDId);

                input.DomainName = input.DomainName + domainTLD.TLDName;
            }
            #endregion

            var domain = new Process.Domain.Transactions.DomainRegistrationTransaction();
            DomainDto output;

            domain.SetDomainLockStatus(input, out output);

            // The log records the requested state, and IsSuccess is written as true whatever the
            // registrar output was.
            if (inputDto.IsDomainLockEnabled)
            {
                SyncContext.UpsertDomainLog(new DomainLog()
                {
                    DomainName = input.DomainName,
                    RegisteredDomainsId = inputDto.RegisteredDomainsId,
                    CurrentRegistrationStatus = citiesEnum.GetNamespaceId<NameSpace_Logs>(NameSpace_Logs.Locked),
                    EventDateTime = DateTime.UtcNow,
                    ProviderName = RegistrarType.Name,
                    IsSuccess = true
                });
            }
            else
            {
                SyncContext.UpsertDomainLog(new DomainLog()
                {
                    DomainName = input.DomainName,
                    RegisteredDomainsId = inputDto.RegisteredDomainsId,
                    CurrentRegistrationStatus = citiesEnum.GetNamespaceId<NameSpace_Logs>(NameSpace_Logs.Unlocked),
                    EventDateTime = DateTime.UtcNow,
                    ProviderName = RegistrarType.Name,
                    IsSuccess = true
                });
            }

            // The status reflects the lock state reported back by the process layer, not the state
            // that was requested.
            return new StatusDto() { Status = output.IsLocked, Message = output.DomainContexts.Description };
        }

        /// <summary>
        /// Renews a registration or lists renewable domains. It rebuilds the name-server, contact
        /// and privacy settings from Renewal configuration rows and sends the stored name and
        /// contact. A list result is passed back untouched; otherwise a COMPLETED renewal extends
        /// the stored expiry and saves the settings metadata.
        /// </summary>
        public DomainDto RenewServices(DomainDto inputDto)
        {
            #region Initialitation

            var transactionResult = new DomainDto();
            var currentDate = DateTime.UtcNow;

            var registeredDomain = GetRegisteredDomain(inputDto.RegisteredDomainsId);

            var registrant = GetRegistrantByDomainId(registeredDomain.RegisteredDomainsId, registeredDomain.UserId);

            var domainSettings = GetDomainSettings(DomainRegistrarLookup.Enom, DomainModules.DomainRegistrationSettings, DomainRegistrationSettingsMachineIds.DomainContextSettings);

            // Renewal name-server settings, found by a child item numbered 2; the fixed defaults
            // apply when no row matches.
            var recurringForDomainNameServerContextsProcess = DayRep.GetAll<RecurringDurations>(i => i.EnumProvidersId == DomainRegistrarLookup.Enom
                                                          && i.RecurringProcessId == DomainRegistrationSettingsMachenism.Renewal
                                                          && i.EnumContextsId == DomainContexts.DomainRegistrationSettings
                                                          && !i.IsDeleted
                                                          && i.IsEnabled)
                                                          .ToList()
                                                          .FirstOrDefault(i => i.ItemRecurringDurations.Any(xi => xi.IsEnabled
                                                          && !xi.IsDeleted && xi.NameSpaceId == 2));


            // The contact configuration is matched against the stored registrant's contact id, not
            // against anything in the request.
            var contactContexts = DayRep.GetAll<RecurringDurations>(i => i.EnumProvidersId == DomainRegistrarLookup.Enom
                                                      && i.RecurringProcessId == DomainRegistrationSettingsMachenism.Renewal
                                                      && i.EnumContextsId == DomainContexts.Contact
                                                      && !i.IsDeleted
                                                      && i.IsEnabled)
                                                      .ToList()
                                                      .FirstOrDefault(i => i.ItemRecurringDurations.Any(xi => xi.IsEnabled
                                                                           && !xi.IsDeleted && xi.NameSpaceId == registrant.Contact.Id));

            // The privacy default still comes from the Register process row, not a Renewal one.
            var defaultContext = DayRep.GetAll<RecurringDurations>(i => i.EnumProvidersId == DomainRegistrarLookup.Enom
                                                     && i.RecurringProcessId == DomainRegistrationSettingsMachenism.Register
                                                     && i.EnumContextsId == DomainContexts.DomainRegistrationSettings
                                                     && !i.IsDeleted
                                                     && i.IsEnabled).ToList().FirstOrDefault(i => i.ItemRecurringDurations.Any
                                                     (x => x.IsEnabled
                                                           && !x.IsDeleted
                                                           && x.NameSpaceId == 5));

            bool isPrivateDomain = false;

            if (defaultContext?.ItemRecurringDurations != null)
                isPrivateDomain = Boolean.Parse(defaultContext.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 49).Data);

            domainSettings.DomainContexts.DomainNameServersContexts = new DomainNameServersContextsDto()
            {
                NumberOfAllowableNameServers = recurringForDomainNameServerContextsProcess == null ? "2" : recurringForDomainNameServerContextsProcess.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 25).Data,
                RecurringDurationId = recurringForDomainNameServerContextsProcess?.RecurringDurationsId ?? 3,
                RecurringDurationInYear = recurringForDomainNameServerContextsProcess?.DurationInYear ?? 2,
                CurrentRecurringDurationInYear = Convert.ToInt32(recurringForDomainNameServerContextsProcess?.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 23).Data ?? "2"),
                EnumContextId = recurringForDomainNameServerContextsProcess?.EnumContextsId ?? 1,
                FieldLable = recurringForDomainNameServerContextsProcess?.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 24).Data ?? "Number Of Nameservers",
            };


            domainSettings.DomainContexts.Contact = new DomainRegistrationContactsProcessDto()
            {
                RecurringContextId = contactContexts?.EnumContextsId ?? 1,
                IsWPPSInfoEnabled = Convert.ToBoolean(contactContexts?.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 42).Data ?? "true")
            };

            // Unlike RegisterDomain, the request cannot override privacy here; only the configured
            // default is used.
            domainSettings.DomainContexts.IsPrivateDomain = isPrivateDomain;

            inputDto.DomainContexts = domainSettings;

            inputDto.DomainName = registeredDomain.DomainName;

            inputDto.TLDId = registeredDomain.TLDId;

            inputDto.Contact = registrant.Contact;

            var tld = DayRep.GetAll<AdequateDomainTLDs>(i => i.TLDId == registeredDomain.TLDId).AllEntries().FirstOrDefault();

            if (tld != null)
            {
                inputDto.DomainName = inputDto.DomainName + tld.AdequateDomainTLD;
            }
            else
            {
                var domainTLD = DayRep.GetAll<DomainTLDs>().FirstOrDefault(i => i.TLDId == registeredDomain.TLDId);

                inputDto.DomainName = inputDto.DomainName + domainTLD.TLDName;
            }

            #endregion

            #region Flow

            var domain = new Process.Domain.Transactions.DomainRegistrationTransaction();
            DomainDto output;

            domain.RenewServices(inputDto, out output);

            // When the process layer returns a renewable-domains list, that output is returned
            // untouched and no local data changes.
            if (!(output.RenewableDomainsList is null))
            {
                transactionResult = output;
            }
            else
            {
                // NewExpirationDate is set to the current UTC time text using the same backtick
                // pattern, replacing whatever the process layer returned.
                output.NewExpirationDate = DateTime.UtcNow.ToString("dd` MMM` yyyy HH` mm");

                // Only the exact text "COMPLETED" triggers the local update.
                if (output.Status == "COMPLETED")
                {
                    // The stored expiry grows by 365 days per purchased year: 2 years add 730
                    // days. A null stored expiry stays null.
                    var result = DayRep.Update(new RegisteredDomains
                    {
                        ExpirationDate = registeredDomain.ExpirationDate?.DateTime.AddDays(output.PurchaseYears * 365)
                    }, registeredDomain);

                    // The metadata is stored under the Id of the endpoint settings object, not
                    // under a configuration row id as the other methods do.
                    DayRep.Update(new RecurringDurationMetaData { RecurringDurationsId = domainSettings.Id, MetaData = Xml.XmlSerialization.Serialize(domainSettings) });
                }

                transactionResult = output;
            }

            #endregion

            return transactionResult;
        }

        /// <summary>
        /// Queries the registrar's order status for a stored registration. The local status becomes
        /// the Success or the Error namespace id of NameSpace_DomainPurchase depending on the first
        /// process error, and that change is saved before the output is returned.
        /// </summary>
        public DomainDto GetOrderStatus(DomainDto inputDto)
        {
            // The name round-trip gives the Success member, whose GetNamespaceId call yields both
            // status ids used below.
            var domainPurchaseNameSpace = NameSpace_DomainPurchase.Success.ToString().GetEnumValue<NameSpace_DomainPurchase>();

            var registeredDomain = GetRegisteredDomain(inputDto.RegisteredDomainsId);

            var registrant = GetRegistrantByDomainId(registeredDomain.RegisteredDomainsId, registeredDomain.UserId);

            inputDto.DomainName = registeredDomain.DomainName;

            inputDto.Contact = registrant.Contact;

            var domainSettings = GetDomainSettings(DomainRegistrarLookup.Enom, DomainModules.DomainRegistrationSettings, DomainRegistrationSettingsMachineIds.DomainContextSettings);

            inputDto.DomainContexts = domainSettings;

            var tld = DayRep.GetAll<AdequateDomainTLDs>(i => i.TLDId == registeredDomain.TLDId).AllEntries().FirstOrDefault();

            if (tld != null)
            {
                inputDto.DomainName = inputDto.DomainName + tld.AdequateDomainTLD;
            }
            else
            {
                var domainTLD = DayRep.GetAll<DomainTLDs>().FirstOrDefault(i => i.TLDId == registeredDomain.TLDId);

                inputDto.DomainName = inputDto.DomainName + domainTLD.TLDName;
            }

            var domain = new Process.Domain.Transactions.DomainRegistrationTransaction();
            DomainDto output;

            domain.GetOrderStatus(inputDto, out output);

            // Only an error type of None in the first EnomErrors entry counts as success.
            if (output.EnomErrors[0].Type == EnomErrorType.None)
            {
                registeredDomain.Status = domainPurchaseNameSpace.GetNamespaceId<NameSpace_DomainPurchase>(NameSpace_DomainPurchase.Success);
            }
            else
            {
                registeredDomain.Status = domainPurchaseNameSpace.GetNamespaceId<NameSpace_DomainPurchase>(NameSpace_DomainPurchase.Error);
            }

            // Saves the changed status on the loaded entity.
            DayRep.Update(registeredDomain);

            return output;
        }

        /// <summary>
        /// Requests the IDProtect purchase service for a stored registration. Settings are rebuilt
        /// from Renewal and Purchase configuration rows, the metadata is saved, and prices are
        /// zeroed when the process layer reports any error. ExtendDuration calls this method with
        /// only RegisteredDomainsId taken into account.
        /// </summary>
        public DomainDto PurchaseService(DomainDto inputDto)
        {
            var transactionResult = new DomainDto();

            var registeredDomain = GetRegisteredDomain(inputDto.RegisteredDomainsId);

            var registrant = GetRegistrantByDomainId(registeredDomain.RegisteredDomainsId, registeredDomain.UserId);

            var domainSettings = GetDomainSettings(DomainRegistrarLookup.Enom, DomainModules.DomainRegistrationSettings, DomainRegistrationSettingsMachineIds.DomainContextSettings);

            var recurringForDomainNameServerContextsProcess = DayRep.GetAll<RecurringDurations>(i => i.EnumProvidersId == DomainRegistrarLookup.Enom
                                                          && i.RecurringProcessId == DomainRegistrationSettingsMachenism.Renewal
                                                          && i.EnumContextsId == DomainContexts.DomainRegistrationSettings
                                                          && !i.IsDeleted
                                                          && i.IsEnabled)
                                                          .ToList()
                                                          .FirstOrDefault(i => i.ItemRecurringDurations.Any(xi => xi.IsEnabled
                                                          && !xi.IsDeleted && xi.NameSpaceId == 2));

            // The contact configuration here comes from the Purchase process, while the
            // name-server row still comes from Renewal.
            var contactContexts = DayRep.GetAll<RecurringDurations>(i => i.EnumProvidersId == DomainRegistrarLookup.Enom
                                                      && i.RecurringProcessId == DomainRegistrationSettingsMachenism.Purchase
                                                      && i.EnumContextsId == DomainContexts.Contact
                                                      && !i.IsDeleted
                                                      && i.IsEnabled)
                                                      .ToList()
                                                      .FirstOrDefault(i => i.ItemRecurringDurations.Any(xi => xi.IsEnabled
                                                                           && !xi.IsDeleted && xi.NameSpaceId == registrant.Contact.Id));

            // The privacy default row is also taken from the Purchase process here, unlike most
            // other methods, which use Register.
            var defaultContext = DayRep.GetAll<RecurringDurations>(i => i.EnumProvidersId == DomainRegistrarLookup.Enom
                                                     && i.RecurringProcessId == DomainRegistrationSettingsMachenism.Purchase
                                                     && i.EnumContextsId == DomainContexts.DomainRegistrationSettings
                                                     && !i.IsDeleted
                                                     && i.IsEnabled).ToList().FirstOrDefault(i => i.ItemRecurringDurations.Any
                                                     (x => x.IsEnabled
                                                           && !x.IsDeleted
                                                           && x.NameSpaceId == 5));

            var currentTld = GetTldName(registeredDomain.TLDId);

            var recurringForPurchaseProcess = DayRep.GetAll<RecurringDurations>(i => i.EnumProvidersId == DomainRegistrarLookup.Enom
                                                     && i.RecurringProcessId == RecurringProcess.Purchase
                                                     && i.EnumContextsId == DomainContexts.Purchase
                                                     && !i.IsDeleted
                                                     && i.IsEnabled).ToList().FirstOrDefault();

            // The service is always IDProtect, whatever SetPurchaseServiceDto the caller supplied.
            var purchaseService = new PurchaseServiceResult()
            {
                ProviderServiceId = (int)NameSpace_DomainPurchase.IDProtect
            };

            var isPrivateDomain = false;

            if (defaultContext?.ItemRecurringDurations != null)
                isPrivateDomain = Boolean.Parse(defaultContext.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 49).Data);

            domainSettings.DomainContexts.DomainNameServersContexts = new DomainNameServersContextsDto()
            {
                NumberOfAllowableNameServers = recurringForDomainNameServerContextsProcess == null ? "2" : recurringForDomainNameServerContextsProcess.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 25).Data,
                RecurringDurationId = recurringForDomainNameServerContextsProcess?.RecurringDurationsId ?? 3,
                RecurringDurationInYear = recurringForDomainNameServerContextsProcess?.DurationInYear ?? 2,
                CurrentRecurringDurationInYear = Convert.ToInt32(recurringForDomainNameServerContextsProcess?.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 23).Data ?? "2"),
                EnumContextId = recurringForDomainNameServerContextsProcess?.EnumContextsId ?? 1,
                FieldLable = recurringForDomainNameServerContextsProcess?.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 24).Data ?? "Number Of Nameservers",
            };

            domainSettings.DomainContexts.Contact = new DomainRegistrationContactsProcessDto()
            {
                RecurringContextId = contactContexts?.EnumContextsId ?? 1,
                IsWPPSInfoEnabled = Convert.ToBoolean(contactContexts?.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 42).Data ?? "true")
            };

            domainSettings.DomainContexts.IsPrivateDomain = isPrivateDomain;

            // The caller's DTO receives the settings, but the registrar is called with the
            // separately built input below.
            inputDto.DomainContexts = domainSettings;

            var input = new DomainDto
            {
                DomainContexts = domainSettings,
                DomainName = registeredDomain.DomainName,
                Contact = registrant.Contact,
                TLDId = registeredDomain.TLDId,
                SetPurchaseServiceDto = purchaseService,
                RegistrationRecurringContext = recurringForPurchaseProcess?.RecurringDurationsId.ToString() ?? "10"
            };

            var tld = DayRep.GetAll<AdequateDomainTLDs>(i => i.TLDId == registeredDomain.TLDId).AllEntries().FirstOrDefault();

            if (tld != null)
            {
                input.DomainName = input.DomainName + tld.AdequateDomainTLD;
            }
            else
            {
                var domainTLD = DayRep.GetAll<DomainTLDs>().FirstOrDefault(i => i.TLDId == registeredDomain.TLDId);

                input.DomainName = input.DomainName + domainTLD.TLDName;
            }

            var domain = new Process.Domain.Transactions.DomainRegistrationTransaction();
            DomainDto output;

            domain.PurchaseService(input, out output);

            // The settings metadata is saved whatever the outcome. It is stored against the
            // name-server configuration row, which therefore has to exist.
            DayRep.Update(new RecurringDurationMetaData { RecurringDurationsId = recurringForDomainNameServerContextsProcess.RecurringDurationsId, MetaData = Xml.XmlSerialization.Serialize(domainSettings) });

            // Any process error zeroes both prices on the returned service result, so callers
            // never see a price for a failed purchase.
            if (output.EnomErrors.Count > 0)
            {
                output.PurchaseServiceResult.PriceAfterDiscount = 0;
                output.PurchaseServiceResult.PriceBeforeDiscount = 0;
            }

            transactionResult = output;

            return transactionResult;
        }

        /// <summary>
        /// Orders the PrivateDomain purchase service for a stored registration. It rebuilds the
        /// settings as the other Renewal-based methods do, fills the caller's DTO directly and
        /// sends it to the process layer, saves the metadata, and stamps the registration id onto
        /// the returned details.
        /// </summary>
        public DomainDto EnableEnomPrivacy(DomainDto inputDto)
        {
            #region Initialization

            var transactionResult = new DomainDto();

            var registeredDomain = GetRegisteredDomain(inputDto.RegisteredDomainsId);

            var registrant = GetRegistrantByDomainId(registeredDomain.RegisteredDomainsId, registeredDomain.UserId);

            var domainSettings = GetDomainSettings(DomainRegistrarLookup.Enom, DomainModules.DomainRegistrationSettings, DomainRegistrationSettingsMachineIds.DomainContextSettings);

            var recurringForDomainNameServerContextsProcess = DayRep.GetAll<RecurringDurations>(i => i.EnumProvidersId == DomainRegistrarLookup.Enom
                                                          && i.RecurringProcessId == DomainRegistrationSettingsMachenism.Renewal
                                                          && i.EnumContextsId == DomainContexts.DomainRegistrationSettings
                                                          && !i.IsDeleted
                                                          && i.IsEnabled)
                                                          .ToList()
                                                          .FirstOrDefault(i => i.ItemRecurringDurations.Any(xi => xi.IsEnabled
                                                          && !xi.IsDeleted && xi.NameSpaceId == 2));

            var contactContexts = DayRep.GetAll<RecurringDurations>(i => i.EnumProvidersId == DomainRegistrarLookup.Enom
                                                      && i.RecurringProcessId == DomainRegistrationSettingsMachenism.Renewal
                                                      && i.EnumContextsId == DomainContexts.Contact
                                                      && !i.IsDeleted
                                                      && i.IsEnabled)
                                                      .ToList()
                                                      .FirstOrDefault(i => i.ItemRecurringDurations.Any(xi => xi.IsEnabled
                                                                            && !xi.IsDeleted && xi.NameSpaceId == registrant.Contact.Id));

            var defaultContext = DayRep.GetAll<RecurringDurations>(i => i.EnumProvidersId == DomainRegistrarLookup.Enom
                                                     && i.RecurringProcessId == DomainRegistrationSettingsMachenism.Register
                                                     && i.EnumContextsId == DomainContexts.DomainRegistrationSettings
                                                     && !i.IsDeleted
                                                     && i.IsEnabled).ToList().FirstOrDefault(i => i.ItemRecurringDurations.Any
                                                     (x => x.IsEnabled
                                                           && !x.IsDeleted
                                                           && x.NameSpaceId == 5));

            var currentTld = GetTldName(registeredDomain.TLDId);

            var recurringForPurchaseProcess = DayRep.GetAll<RecurringDurations>(i => i.EnumProvidersId == DomainRegistrarLookup.Enom
                                                     && i.RecurringProcessId == RecurringProcess.Purchase
                                                     && i.EnumContextsId == DomainContexts.Purchase
                                                     && !i.IsDeleted
                                                     && i.IsEnabled).ToList().FirstOrDefault();

            #region Purchase Services Initialization

            // The service id is fixed to PrivateDomain and is not read from configuration.
            var purchaseService = new PurchaseServiceResult()
            {
                ProviderServiceId = (int)NameSpace_DomainPurchase.PrivateDomain
            };

            #endregion

            var isPrivateDomain = false;

            if (defaultContext?.ItemRecurringDurations != null)
                isPrivateDomain = Boolean.Parse(defaultContext.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 49).Data);

            domainSettings.DomainContexts.DomainNameServersContexts = new DomainNameServersContextsDto()
            {
                NumberOfAllowableNameServers = recurringForDomainNameServerContextsProcess == null ? "2" : recurringForDomainNameServerContextsProcess.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 25).Data,
                RecurringDurationId = recurringForDomainNameServerContextsProcess?.RecurringDurationsId ?? 3,
                RecurringDurationInYear = recurringForDomainNameServerContextsProcess?.DurationInYear ?? 2,
                CurrentRecurringDurationInYear = Convert.ToInt32(recurringForDomainNameServerContextsProcess?.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 23).Data ?? "2"),
                EnumContextId = recurringForDomainNameServerContextsProcess?.EnumContextsId ?? 1,
                FieldLable = recurringForDomainNameServerContextsProcess?.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 24).Data ?? "Number Of Nameservers",
            };

            domainSettings.DomainContexts.Contact = new DomainRegistrationContactsProcessDto()
            {
                RecurringContextId = contactContexts?.EnumContextsId ?? 1,
                IsWPPSInfoEnabled = Convert.ToBoolean(contactContexts?.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 42).Data ?? "true")
            };

            domainSettings.DomainContexts.IsPrivateDomain = isPrivateDomain;

            // The caller's DTO is overwritten with stored data before the call, so only its
            // RegisteredDomainsId and any fields not set here come from the caller.
            inputDto.Contact = registrant.Contact;
            inputDto.DomainName = registeredDomain.DomainName;
            inputDto.DomainContexts = domainSettings;
            inputDto.TLDId = registeredDomain.TLDId;
            inputDto.SetPurchaseServiceDto = purchaseService;
            inputDto.RegistrationRecurringContext = recurringForPurchaseProcess == null ? "11" : recurringForPurchaseProcess.RecurringDurationsId.ToString();

            var tld = DayRep.GetAll<AdequateDomainTLDs>(i => i.TLDId == registeredDomain.TLDId).AllEntries().FirstOrDefault();

            if (tld != null)
            {
                inputDto.DomainName = inputDto.DomainName + tld.AdequateDomainTLD;
            }
            else
            {
                var domainTLD = DayRep.GetAll<DomainTLDs>().FirstOrDefault(i => i.TLDId == registeredDomain.TLDId);

                inputDto.DomainName = inputDto.DomainName + domainTLD.TLDName;
            }

            #endregion

            var domain = new Process.Domain.Transactions.DomainRegistrationTransaction();
            DomainDto output;

            // Unlike PurchaseService, the caller's own DTO, rather than a new one, is what the
            // process layer receives.
            domain.EnableEnomPrivacy(inputDto, out output);

            DayRep.Update(new RecurringDurationMetaData { RecurringDurationsId = recurringForDomainNameServerContextsProcess.RecurringDurationsId, MetaData = Xml.XmlSerialization.Serialize(domainSettings) });

            transactionResult = output;

            // The returned details carry the registration id from the request.
            transactionResult.Details.RegisteredDomainsId = inputDto.RegisteredDomainsId;

            return transactionResult;
        }

        /// <summary>
        /// Sends a new domain password to the registrar with the stored name, contact and the
        /// rebuilt settings, and saves the settings metadata. The process output is not inspected:
        /// the returned DTO is built from the request and carries the new password in Message.
        /// </summary>
        public DomainChangePasswordDto SetDomainPassword(DomainChangePasswordDto inputDto)
        {
            #region Initialization

            var transactionResult = new DomainChangePasswordDto();

            var registeredDomain = GetRegisteredDomain(inputDto.RegisteredDomainsId);

            var registrant = GetRegistrantByDomainId(registeredDomain.RegisteredDomainsId, registeredDomain.UserId);

            var domainSettings = GetDomainSettings(DomainRegistrarLookup.Enom, DomainModules.DomainRegistrationSettings, DomainRegistrationSettingsMachineIds.DomainContextSettings);

            var recurringForDomainNameServerContextsProcess = DayRep.GetAll<RecurringDurations>(i => i.EnumProvidersId == DomainRegistrarLookup.Enom
                                                          && i.RecurringProcessId == DomainRegistrationSettingsMachenism.Renewal
                                                          && i.EnumContextsId == DomainContexts.DomainRegistrationSettings
                                                          && !i.IsDeleted
                                                          && i.IsEnabled)
                                                          .ToList()
                                                          .FirstOrDefault(i => i.ItemRecurringDurations.Any(xi => xi.IsEnabled
                                                          && !xi.IsDeleted && xi.NameSpaceId == 2));

            var contactContexts = DayRep.GetAll<RecurringDurations>(i => i.EnumProvidersId == DomainRegistrarLookup.Enom
                                                      && i.RecurringProcessId == DomainRegistrationSettingsMachenism.Renewal
                                                      && i.EnumContextsId == DomainContexts.Contact
                                                      && !i.IsDeleted
                                                      && i.IsEnabled)
                                                      .ToList()
                                                      .FirstOrDefault(i => i.ItemRecurringDurations.Any(xi => xi.IsEnabled
                                                                           && !xi.IsDeleted && xi.NameSpaceId == registrant.Contact.Id));

            var defaultContext = DayRep.GetAll<RecurringDurations>(i => i.EnumProvidersId == DomainRegistrarLookup.Enom
                                                     && i.RecurringProcessId == DomainRegistrationSettingsMachenism.Register
                                                     && i.EnumContextsId == DomainContexts.DomainRegistrationSettings
                                                     && !i.IsDeleted
                                                     && i.IsEnabled).ToList().FirstOrDefault(i => i.ItemRecurringDurations.Any
                                                     (x => x.IsEnabled
                                                           && !x.IsDeleted
                                                           && x.NameSpaceId == 5));

            var currentTld = GetTldName(registeredDomain.TLDId);

            var isPrivateDomain = false;

            if (defaultContext?.ItemRecurringDurations != null)
                isPrivateDomain = Boolean.Parse(defaultContext.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 49).Data);

            domainSettings.DomainContexts.DomainNameServersContexts = new DomainNameServersContextsDto()
            {
                NumberOfAllowableNameServers = recurringForDomainNameServerContextsProcess == null ? "2" : recurringForDomainNameServerContextsProcess.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 25).Data,
                RecurringDurationId = recurringForDomainNameServerContextsProcess?.RecurringDurationsId ?? 3,
                RecurringDurationInYear = recurringForDomainNameServerContextsProcess?.DurationInYear ?? 2,
                CurrentRecurringDurationInYear = Convert.ToInt32(recurringForDomainNameServerContextsProcess?.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 23).Data ?? "2"),
                EnumContextId = recurringForDomainNameServerContextsProcess?.EnumContextsId ?? 1,
                FieldLable = recurringForDomainNameServerContextsProcess?.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 24).Data ?? "Number Of Nameservers",
            };

            domainSettings.DomainContexts.Contact = new DomainRegistrationContactsProcessDto()
            {
                RecurringContextId = contactContexts?.EnumContextsId ?? 1,
                IsWPPSInfoEnabled = Convert.ToBoolean(contactContexts?.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 42).Data ?? "true")
            };

            domainSettings.DomainContexts.IsPrivateDomain = isPrivateDomain;

            var tld = DayRep.GetAll<AdequateDomainTLDs>(i => i.TLDId == registeredDomain.TLDId).AllEntries().FirstOrDefault();

            // Only the password comes from the request; everything else is taken from the stored
            // registration and configuration.
            var input = new DomainDto() { DomainContexts = domainSettings, Password = inputDto.NewPassword, DomainName = registeredDomain.DomainName, Contact = registrant.Contact };

            if (tld != null)
            {
                input.DomainName = input.DomainName + tld.AdequateDomainTLD;
            }
            else
            {
                var domainTLD = DayRep.GetAll<DomainTLDs>().FirstOrDefault(i => i.TLDId == registeredDomain.TLDId);

                input.DomainName = input.DomainName + domainTLD.TLDName;
            }

            #endregion

            var domain = new Process.Domain.Transactions.DomainRegistrationTransaction();
            DomainDto output;

            domain.SetDomainPassword(input, out output);

            DayRep.Update(new RecurringDurationMetaData { RecurringDurationsId = recurringForDomainNameServerContextsProcess.RecurringDurationsId, MetaData = Xml.XmlSerialization.Serialize(domainSettings) });

            transactionResult = new DomainChangePasswordDto
            {
                Message = inputDto.NewPassword
            };

            return transactionResult;
        }

        /// <summary>
        /// Replaces a domain's name servers. It wraps the caller's DomainNameServersDto in a
        /// DomainDto with the stored name, contact and rebuilt settings, and reports success unless
        /// the process returns FAILED.
        /// </summary>
        public StatusDto ChangeNameServer(DomainNameServersDto inputDto)
        {
            var result = new StatusDto();

            #region Initialization

            var registeredDomain = GetRegisteredDomain(inputDto.RegisteredDomainsId);

            var registrant = GetRegistrantByDomainId(registeredDomain.RegisteredDomainsId, registeredDomain.UserId);

            var domainSettings = GetDomainSettings(DomainRegistrarLookup.Enom, DomainModules.DomainRegistrationSettings, DomainRegistrationSettingsMachineIds.DomainContextSettings);

            // This lookup finds the name-server configuration through a child item whose Data is
            // "Number Of Nameservers", not through NameSpaceId 2 as in the other methods.
            var recurringForDomainNameServerContextsProcess = DayRep.GetAll<RecurringDurations>(i => i.EnumProvidersId == DomainRegistrarLookup.Enom
                                                          && i.RecurringProcessId == DomainRegistrationSettingsMachenism.Renewal
                                                          && i.EnumContextsId == DomainContexts.DomainRegistrationSettings
                                                          && !i.IsDeleted
                                                          && i.IsEnabled)
                                                          .ToList()
                                                          .FirstOrDefault(i => i.ItemRecurringDurations.Any(xi => xi.IsEnabled
                                                          && !xi.IsDeleted && xi.Data == "Number Of Nameservers"));

            var contactContexts = DayRep.GetAll<RecurringDurations>(i => i.EnumProvidersId == DomainRegistrarLookup.Enom
                                                      && i.RecurringProcessId == DomainRegistrationSettingsMachenism.Renewal
                                                      && i.EnumContextsId == DomainContexts.Contact
                                                      && !i.IsDeleted
                                                      && i.IsEnabled)
                                                      .ToList()
                                                      .FirstOrDefault(i => i.ItemRecurringDurations.Any(xi => xi.IsEnabled
                                                                           && !xi.IsDeleted && xi.NameSpaceId == registrant.Contact.Id));

            var defaultContext = DayRep.GetAll<RecurringDurations>(i => i.EnumProvidersId == DomainRegistrarLookup.Enom
                                                     && i.RecurringProcessId == DomainRegistrationSettingsMachenism.Register
                                                     && i.EnumContextsId == DomainContexts.DomainRegistrationSettings
                                                     && !i.IsDeleted
                                                     && i.IsEnabled).ToList().FirstOrDefault(i => i.ItemRecurringDurations.Any
                                                     (x => x.IsEnabled
                                                           && !x.IsDeleted
                                                           && x.NameSpaceId == 5));

            var currentTld = GetTldName(registeredDomain.TLDId);

            var recurringForPurchaseProcess = DayRep.GetAll<RecurringDurations>(i => i.EnumProvidersId == DomainRegistrarLookup.Enom
                                                     && i.RecurringProcessId == RecurringProcess.Purchase
                                                     && i.EnumContextsId == DomainContexts.Purchase
                                                     && !i.IsDeleted
                                                     && i.IsEnabled).ToList().FirstOrDefault();

            // The metadata is saved before the sub-objects below are replaced, so the stored XML
            // holds the settings as loaded from the endpoint. It needs the name-server row to
            // exist.
            DayRep.Update(new RecurringDurationMetaData { RecurringDurationsId = recurringForDomainNameServerContextsProcess.RecurringDurationsId, MetaData = Xml.XmlSerialization.Serialize(domainSettings) });

            var isPrivateDomain = false;

            if (defaultContext?.ItemRecurringDurations != null)
                isPrivateDomain = Boolean.Parse(defaultContext.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 49).Data);

            domainSettings.DomainContexts.DomainNameServersContexts = new DomainNameServersContextsDto()
            {
                NumberOfAllowableNameServers = recurringForDomainNameServerContextsProcess == null ? "2" : recurringForDomainNameServerContextsProcess.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 25).Data,
                RecurringDurationId = recurringForDomainNameServerContextsProcess?.RecurringDurationsId ?? 3,
                RecurringDurationInYear = recurringForDomainNameServerContextsProcess?.DurationInYear ?? 2,
                CurrentRecurringDurationInYear = Convert.ToInt32(recurringForDomainNameServerContextsProcess?.ItemRecurringDurations?.FirstOrDefault(i => i.NameSpaceId == 23)?.Data ?? "2"),
                EnumContextId = recurringForDomainNameServerContextsProcess?.EnumContextsId ?? 1,
                FieldLable = recurringForDomainNameServerContextsProcess?.ItemRecurringDurations?.FirstOrDefault(i => i.NameSpaceId == 24).Data ?? "Number Of Nameservers",
            };

            domainSettings.DomainContexts.Contact = new DomainRegistrationContactsProcessDto()
            {
                RecurringContextId = contactContexts?.EnumContextsId ?? 1,
                IsWPPSInfoEnabled = Convert.ToBoolean(contactContexts?.ItemRecurringDurations?.FirstOrDefault(i => i.NameSpaceId == 42)?.Data ?? "true")
            };

            domainSettings.DomainContexts.IsPrivateDomain = isPrivateDomain;

            inputDto.DomainContexts = domainSettings;

            var tld = DayRep.GetAll<AdequateDomainTLDs>(i => i.TLDId == registeredDomain.TLDId).AllEntries().FirstOrDefault();

            var domainName = registeredDomain.DomainName;

            if (tld != null)
            {
                domainName = domainName + tld.AdequateDomainTLD;
            }
            else
            {
                var domainTLD = DayRep.GetAll<DomainTLDs>().FirstOrDefault(i => i.TLDId == registeredDomain.TLDId);

                domainName = domainName + domainTLD.TLDName;
            }

            #endregion

            var domain = new Process.Domain.Transactions.DomainRegistrationTransaction();
            DomainDto output;
            // The request DTO travels inside the process DTO, so the registrar reads the new
            // server list from DomainNameServersDto.
            var nameServersDomainTransaction = new DomainDto()
            {
                DomainNameServersDto = inputDto,
                DomainName = domainName,
                Contact = registrant.Contact,
                DomainContexts = domainSettings,
                RegisteredDomainsId = registeredDomain.RegisteredDomainsId
            };
            domain.ChangeNameServer(nameServersDomainTransaction, out output);

            #region Set Status

            // Any status other than exactly "FAILED", including null, counts as success.
            result.Status = output.Status != "FAILED";

            #endregion

            return result;
        }

        /// <summary>
        /// Reads WPPS information for a stored registration. It builds the same settings as
        /// ChangeNameServer, fills the caller's DTO with the stored name, contact and suffix, and
        /// returns the process output stamped with the registration id.
        /// </summary>
        public DomainDto GetWPPSInfo(DomainDto inputDto)
        {
            #region Initialization

            var registeredDomain = GetRegisteredDomain(inputDto.RegisteredDomainsId);

            var registrant = GetRegistrantByDomainId(registeredDomain.RegisteredDomainsId, registeredDomain.UserId);

            var domainSettings = GetDomainSettings(DomainRegistrarLookup.Enom, DomainModules.DomainRegistrationSettings, DomainRegistrationSettingsMachineIds.DomainContextSettings);

            var recurringForDomainNameServerContextsProcess = DayRep.GetAll<RecurringDurations>(i => i.EnumProvidersId == DomainRegistrarLookup.Enom
                                                          && i.RecurringProcessId == DomainRegistrationSettingsMachenism.Renewal
                                                          && i.EnumContextsId == DomainContexts.DomainRegistrationSettings
                                                          && !i.IsDeleted
                                                          && i.IsEnabled)
                                                          .ToList()
                                                          .FirstOrDefault(i => i.ItemRecurringDurations.Any(xi => xi.IsEnabled
                                                          && !xi.IsDeleted && xi.Data == "Number Of Nameservers"));

            var contactContexts = DayRep.GetAll<RecurringDurations>(i => i.EnumProvidersId == DomainRegistrarLookup.Enom
                                                      && i.RecurringProcessId == DomainRegistrationSettingsMachenism.Renewal
                                                      && i.EnumContextsId == DomainContexts.Contact
                                                      && !i.IsDeleted
                                                      && i.IsEnabled)
                                                      .ToList()
                                                      .FirstOrDefault(i => i.ItemRecurringDurations.Any(xi => xi.IsEnabled
                                                                           && !xi.IsDeleted && xi.NameSpaceId == registrant.Contact.Id));

            var defaultContext = DayRep.GetAll<RecurringDurations>(i => i.EnumProvidersId == DomainRegistrarLookup.Enom
                                                     && i.RecurringProcessId == DomainRegistrationSettingsMachenism.Register
                                                     && i.EnumContextsId == DomainContexts.DomainRegistrationSettings
                                                     && !i.IsDeleted
                                                     && i.IsEnabled).ToList().FirstOrDefault(i => i.ItemRecurringDurations.Any
                                                     (x => x.IsEnabled
                                                           && !x.IsDeleted
                                                           && x.NameSpaceId == 5));

            var currentTld = GetTldName(registeredDomain.TLDId);

            var recurringForPurchaseProcess = DayRep.GetAll<RecurringDurations>(i => i.EnumProvidersId == DomainRegistrarLookup.Enom
                                                     && i.RecurringProcessId == RecurringProcess.Purchase
                                                     && i.EnumContextsId == DomainContexts.Purchase
                                                     && !i.IsDeleted
                                                     && i.IsEnabled).ToList().FirstOrDefault();

            // As in ChangeNameServer, the metadata is saved before the settings are modified, so
            // it records the endpoint settings as loaded.
            DayRep.Update(new RecurringDurationMetaData { RecurringDurationsId = recurringForDomainNameServerContextsProcess.RecurringDurationsId, MetaData = Xml.XmlSerialization.Serialize(domainSettings) });

            var isPrivateDomain = false;

            if (defaultContext?.ItemRecurringDurations != null)
                isPrivateDomain = Boolean.Parse(defaultContext.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 49).Data);

            domainSettings.DomainContexts.DomainNameServersContexts = new DomainNameServersContextsDto()
            {
                NumberOfAllowableNameServers = recurringForDomainNameServerContextsProcess == null ? "2" : recurringForDomainNameServerContextsProcess.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 25).Data,
                RecurringDurationId = recurringForDomainNameServerContextsProcess?.RecurringDurationsId ?? 3,
                RecurringDurationInYear = recurringForDomainNameServerContextsProcess?.DurationInYear ?? 2,
                CurrentRecurringDurationInYear = Convert.ToInt32(recurringForDomainNameServerContextsProcess?.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 23).Data ?? "2"),
                EnumContextId = recurringForDomainNameServerContextsProcess?.EnumContextsId ?? 1,
                FieldLable = recurringForDomainNameServerContextsProcess?.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 24).Data ?? "Number Of Nameservers",
            };

            domainSettings.DomainContexts.Contact = new DomainRegistrationContactsProcessDto()
            {
                RecurringContextId = contactContexts?.EnumContextsId ?? 1,
                IsWPPSInfoEnabled = Convert.ToBoolean(contactContexts?.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 42).Data ?? "true")
            };

            domainSettings.DomainContexts.IsPrivateDomain = isPrivateDomain;

            inputDto.DomainContexts = domainSettings;

            var tld = DayRep.GetAll<AdequateDomainTLDs>(i => i.TLDId == registeredDomain.TLDId).AllEntries().FirstOrDefault();

            inputDto.DomainName = registeredDomain.DomainName;

            inputDto.Contact = registrant.Contact;

            if (tld != null)
            {
                inputDto.DomainName = inputDto.DomainName + tld.AdequateDomainTLD;
            }
            else
            {
                var domainTLD = DayRep.GetAll<DomainTLDs>().FirstOrDefault(i => i.TLDId == registeredDomain.TLDId);

                inputDto.DomainName = inputDto.DomainName + domainTLD.TLDName;
            }

            #endregion

            var domain = new Process.Domain.Transactions.DomainRegistrationTransaction();
            DomainDto output;

            domain.GetWPPSInfo(inputDto, out output);

            // The registration id is copied onto the returned details so the caller can match the
            // answer to its request.
            output.Details.RegisteredDomainsId = inputDto.RegisteredDomainsId;

            return output;
        }

        public DomainDto TransferDomain(DomainDto inputDto)
        {
            var transactionResult = new DomainDto();

            return transactionResult;
        }

        public DomainContactsDto GetWhoisInfo(DomainDto inputDto)
        {
            var transactionResult = new DomainContactsDto();

            return transactionResult;
        }

        public DomainDto GetAllDomainsUnderAnAccount(DomainDto inputDto)
        {
            var transactionResult = new DomainDto();

            return transactionResult;
        }

        /// <summary>
        /// Sends the stored EPP key to the registrant using an e-mail template. It then replaces
        /// entries in the mail result that match the user-name namespace id with the contact's
        /// UName for the e-mail domain TLD, or with the contact's Email otherwise.
        /// </summary>
        public StatusDto EmailEppKeyToRegistrant(int registrationId)
        {
            #region Initialization

            var registeredDomain = GetRegisteredDomain(registrationId);

            var currentTld = GetTldName(registeredDomain.TLDId);

            var registrant = GetRegistrantByDomainId(registeredDomain.RegisteredDomainsId, registeredDomain.UserId);

            // The name round-trip yields the UserName member, whose namespace id marks the message
            // entries to be replaced below.
            var userNamespace = NameSpace_RegisteredDomainMeta.UserName.ToString().GetEnumValue<NameSpace_RegisteredDomainMeta>();
            // The template is chosen only by the EppKeyToOwner process; the first enabled,
            // non-deleted row is used.
            var emailTemplate = DayRep.GetAll<RecurringDurations>(i => i.IsEnabled
                                && !i.IsDeleted
                                && i.RecurringProcessId == Recurrings.EppKeyToOwner).ToList().FirstOrDefault();

            var description = emailTemplate?.RecurringData.ToList().FirstOrDefault(i => i.LanguageCode == "EN");

            #endregion

            MessageQueue mailResult;

            // The mailing service is disposed as soon as the mail has been queued, before the
            // result is post-processed.
            using (var domainService = new DomainMailingListEmailSrl())
            {
                mailResult = domainService.SendEmail(new List<Parameters>()
                {
                    new Parameters {Key = "EPP_KEY", Value = registeredDomain.EppKey },
                    new Parameters {Key = "USER_NAME", Value = registrant.Contact.UName },
                    new Parameters {Key = "DOMAIN_NAME", Value = registeredDomain.DomainName }
                }, emailTemplate == null ? 205 : description.RecurringDataId);
            }

            foreach (var message in mailResult.ReturnMessage)
            {
                // The TLD decides which contact field replaces the user-name marker: UName for the
                // e-mail domain TLD, Email for all others.
                if (currentTld.TLDName == NameSpace_DomainRegistration.EmailDomain.GetEnumValue<NameSpace_DomainRegistration>().ToString())
                {
                    if (message.Value == userNamespace.GetNamespaceId<NameSpace_RegisteredDomainMeta>(NameSpace_RegisteredDomainMeta.UserName))
                    {
                        message.Value = registrant.Contact.UName;
                    }
                }
                else
                {
                    if (message.Value == userNamespace.GetNamespaceId<NameSpace_RegisteredDomainMeta>(NameSpace_RegisteredDomainMeta.UserName))
                    {
                        message.Value = registrant.Contact.Email;
                    }
                }
            }

            // The message is the value of the second ReturnMessage entry, or an empty string when
            // the list is null.
            return new StatusDto() { Status = mailResult.Status, Message = mailResult.ReturnMessage == null ? string.Empty : mailResult.ReturnMessage[1].Value };
        }

        /// <summary>
        /// Updates a domain's contacts at the registrar. It wraps the caller's contact DTO with the
        /// stored name, contact and rebuilt settings, saves the settings metadata before modifying
        /// them, and reports the process's IsSuccess.
        /// </summary>
        public StatusDto ChangeContacts(DomainContactDto inputDto)
        {
            #region Initialization

            var registeredDomain = GetRegisteredDomain(inputDto.RegisteredDomainsId);

            var registrant = GetRegistrantByDomainId(registeredDomain.RegisteredDomainsId, registeredDomain.UserId);

            var domainSettings = GetDomainSettings(DomainRegistrarLookup.Enom, DomainModules.DomainRegistrationSettings, DomainRegistrationSettingsMachineIds.DomainContextSettings);

            var recurringForDomainNameServerContextsProcess = DayRep.GetAll<RecurringDurations>(i => i.EnumProvidersId == DomainRegistrarLookup.Enom
                                                          && i.RecurringProcessId == DomainRegistrationSettingsMachenism.Renewal
                                                          && i.EnumContextsId == DomainContexts.DomainRegistrationSettings
                                                          && !i.IsDeleted
                                                          && i.IsEnabled)
                                                          .ToList()
                                                          .FirstOrDefault(i => i.ItemRecurringDurations.Any(xi => xi.IsEnabled
                                                          && !xi.IsDeleted && xi.NameSpaceId == 2));

            var contactContexts = DayRep.GetAll<RecurringDurations>(i => i.EnumProvidersId == DomainRegistrarLookup.Enom
                                                      && i.RecurringProcessId == DomainRegistrationSettingsMachenism.Renewal
                                                      && i.EnumContextsId == DomainContexts.Contact
                                                      && !i.IsDeleted
                                                      && i.IsEnabled)
                                                      .ToList()
                                                      .FirstOrDefault(i => i.ItemRecurringDurations.Any(xi => xi.IsEnabled
                                                                           && !xi.IsDeleted && xi.NameSpaceId == registrant.Contact.Id));

            var defaultContext = DayRep.GetAll<RecurringDurations>(i => i.EnumProvidersId == DomainRegistrarLookup.Enom
                                                     && i.RecurringProcessId == DomainRegistrationSettingsMachenism.Register
                                                     && i.EnumContextsId == DomainContexts.DomainRegistrationSettings
                                                     && !i.IsDeleted
                                                     && i.IsEnabled).ToList().FirstOrDefault(i => i.ItemRecurringDurations.Any
                                                     (x => x.IsEnabled
                                                           && !x.IsDeleted
                                                           && x.NameSpaceId == 5));

            var currentTld = GetTldName(registeredDomain.TLDId);

            var recurringForPurchaseProcess = DayRep.GetAll<RecurringDurations>(i => i.EnumProvidersId == DomainRegistrarLookup.Enom
                                                     && i.RecurringProcessId == RecurringProcess.Purchase
                                                     && i.EnumContextsId == DomainContexts.Purchase
                                                     && !i.IsDeleted
                                                     && i.IsEnabled).ToList().FirstOrDefault();

            // The metadata saved here is the endpoint settings as loaded, stored against the
            // name-server row, which has to exist.
            DayRep.Update(new RecurringDurationMetaData { RecurringDurationsId = recurringForDomainNameServerContextsProcess.RecurringDurationsId, MetaData = Xml.XmlSerialization.Serialize(domainSettings) });

            var isPrivateDomain = false;

            if (defaultContext?.ItemRecurringDurations != null)
                isPrivateDomain = Boolean.Parse(defaultContext.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 49).Data);

            domainSettings.DomainContexts.DomainNameServersContexts = new DomainNameServersContextsDto()
            {
                NumberOfAllowableNameServers = recurringForDomainNameServerContextsProcess == null ? "2" : recurringForDomainNameServerContextsProcess.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 25).Data,
                RecurringDurationId = recurringForDomainNameServerContextsProcess?.RecurringDurationsId ?? 3,
                RecurringDurationInYear = recurringForDomainNameServerContextsProcess?.DurationInYear ?? 2,
                CurrentRecurringDurationInYear = Convert.ToInt32(recurringForDomainNameServerContextsProcess?.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 23).Data ?? "2"),
                EnumContextId = recurringForDomainNameServerContextsProcess?.EnumContextsId ?? 1,
                FieldLable = recurringForDomainNameServerContextsProcess?.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 24).Data ?? "Number Of Nameservers",
            };

            domainSettings.DomainContexts.Contact = new DomainRegistrationContactsProcessDto()
            {
                RecurringContextId = contactContexts?.EnumContextsId ?? 1,
                IsWPPSInfoEnabled = Convert.ToBoolean(contactContexts?.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 42).Data ?? "true")
            };

            domainSettings.DomainContexts.IsPrivateDomain = isPrivateDomain;

            inputDto.DomainContexts = domainSettings;

            var tld = DayRep.GetAll<AdequateDomainTLDs>(i => i.TLDId == registeredDomain.TLDId).AllEntries().FirstOrDefault();

            var domainName = registeredDomain.DomainName;

            if (tld != null)
            {
                domainName = domainName + tld.AdequateDomainTLD;
            }
            else
            {
                var domainTLD = DayRep.GetAll<DomainTLDs>().FirstOrDefault(i => i.TLDId == registeredDomain.TLDId);

                domainName = domainName + domainTLD.TLDName;
            }

            #endregion

            var domain = new Process.Domain.Transactions.DomainRegistrationTransaction();
            DomainDto output;

            // The caller's DomainContactDto goes as ContactPerDomain, while Contact carries the
            // currently stored registrant contact.
            var contactsDomainTransaction = new DomainDto()
            {
                ContactPerDomain = inputDto,
                DomainName = domainName,
                Contact = registrant.Contact,
                DomainContexts = domainSettings,
                RegisteredDomainsId = registeredDomain.RegisteredDomainsId
            };

            domain.ChangeContacts(contactsDomainTransaction, out output);

            // The id is stamped onto the output, but only IsSuccess reaches the caller.
            output.Details.RegisteredDomainsId = contactsDomainTransaction.RegisteredDomainsId;

            return new StatusDto() { Status = output.IsSuccess };
        }

        /// <summary>
        /// Extends a registration in two steps. It first renews it for the requested years and
        /// total through the process layer, then runs PurchaseService for the same registration and
        /// saves the settings metadata. Only the renewal's IsSuccess is returned; the purchase
        /// result is discarded.
        /// </summary>
        public StatusDto ExtendDuration(DomainRenewDto inputDto)
        {
            #region Initialization

            var registeredDomain = GetRegisteredDomain(inputDto.RegisteredDomainId);

            var registrant = GetRegistrantByDomainId(registeredDomain.RegisteredDomainsId, registeredDomain.UserId);

            var domainSettings = GetDomainSettings(DomainRegistrarLookup.Enom, DomainModules.DomainRegistrationSettings, DomainRegistrationSettingsMachineIds.DomainContextSettings);
            var recurringForPurchaseProcess = DayRep.GetAll<RecurringDurations>(i => i.EnumProvidersId == DomainRegistrarLookup.Enom
                                             && i.RecurringProcessId == RecurringProcess.Purchase
                                             && i.EnumContextsId == DomainContexts.Purchase
                                             && !i.IsDeleted
                                             && i.IsEnabled).ToList().FirstOrDefault();

            var domain = new Process.Domain.Transactions.DomainRegistrationTransaction();
            DomainDto output;

            var input = new DomainDto()
            {
                PurchaseYears = Convert.ToInt32(inputDto.Years),
                DomainName = registeredDomain.DomainName,
                DomainContexts = domainSettings,
                OrderAmount = inputDto.Total,
                RegistrationRecurringContext = recurringForPurchaseProcess == null ? "11" : recurringForPurchaseProcess.RecurringDurationsId.ToString(),
                Contact = registrant.Contact,
                RegisteredDomainsId = registeredDomain.RegisteredDomainsId,
                Services = RegistrarType.Name
            };

            var tld = DayRep.GetAll<AdequateDomainTLDs>(i => i.TLDId == registeredDomain.TLDId).AllEntries().FirstOrDefault();

            if (tld != null)
            {
                input.DomainName = input.DomainName + tld.AdequateDomainTLD;
            }
            else
            {
                var domainTLD = DayRep.GetAll<DomainTLDs>().FirstOrDefault(i => i.TLDId == registeredDomain.TLDId);

                input.DomainName = input.DomainName + domainTLD.TLDName;
            }

            #endregion

            #region Renew Service

            // The renewal reuses the RenewServices call of the process layer, but none of the
            // local expiry handling in this class's RenewServices runs here.
            domain.RenewServices(input, out output);

            #endregion

            #region Purchase Service

            var tempResult = new DomainDto();

            var recurringForDomainNameServerContextsProcess = DayRep.GetAll<RecurringDurations>(i => i.EnumProvidersId == DomainRegistrarLookup.Enom
                                                          && i.RecurringProcessId == DomainRegistrationSettingsMachenism.Renewal
                                                          && i.EnumContextsId == DomainContexts.DomainRegistrationSettings
                                                          && i.IsEnabled
                                                          && !i.IsDeleted)
                                                          .ToList()
                                                          .FirstOrDefault(i => i.ItemRecurringDurations.Any(xi => xi.IsEnabled
                                                          && !xi.IsDeleted && xi.NameSpaceId == 2));

            var contactContexts = DayRep.GetAll<RecurringDurations>(i => i.EnumProvidersId == DomainRegistrarLookup.Enom
                                                      && i.RecurringProcessId == DomainRegistrationSettingsMachenism.Purchase
                                                      && i.EnumContextsId == DomainContexts.Contact
                                                      && !i.IsDeleted
                                                      && i.IsEnabled)
                                                      .ToList()
                                                      .FirstOrDefault(i => i.ItemRecurringDurations.Any(xi => xi.IsEnabled
                                                                           && !xi.IsDeleted && xi.NameSpaceId == registrant.Contact.Id));

            // These name-server and contact settings change the domainSettings object that is
            // serialised at the end of the method.
            domainSettings.DomainContexts.DomainNameServersContexts = new DomainNameServersContextsDto()
            {
                NumberOfAllowableNameServers = recurringForDomainNameServerContextsProcess == null ? "2" : recurringForDomainNameServerContextsProcess.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 25).Data,
                RecurringDurationId = recurringForDomainNameServerContextsProcess?.RecurringDurationsId ?? 3,
                RecurringDurationInYear = recurringForDomainNameServerContextsProcess?.DurationInYear ?? 2,
                CurrentRecurringDurationInYear = Convert.ToInt32(recurringForDomainNameServerContextsProcess?.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 23).Data ?? "2"),
                EnumContextId = recurringForDomainNameServerContextsProcess?.EnumContextsId ?? 1,
                FieldLable = recurringForDomainNameServerContextsProcess?.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 24).Data ?? "Number Of Nameservers",
            };

            domainSettings.DomainContexts.Contact = new DomainRegistrationContactsProcessDto()
            {
                RecurringContextId = contactContexts?.EnumContextsId ?? 1,
                IsWPPSInfoEnabled = Convert.ToBoolean(contactContexts?.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 42).Data ?? "true")
            };

            // The purchase service comes from a DomainPurchaseSettings row with an item numbered
            // 13. Child item 65 gives the service id, or 25 when missing.
            var recurringForPurchaseServiceProcess = DayRep.GetAll<RecurringDurations>(i => i.EnumProvidersId == DomainRegistrarLookup.Enom
                                                      && i.RecurringProcessId == RecurringProcess.Purchase
                                                      && i.EnumContextsId == DomainContexts.DomainPurchaseSettings
                                                      && i.IsEnabled
                                                      && !i.IsDeleted)
                                                      .ToList()
                                                      .FirstOrDefault(i => i.ItemRecurringDurations.Any(xi => xi.IsEnabled
                                                      && !xi.IsDeleted && xi.NameSpaceId == 13));

            var domainPurchaseNameSpaceId = Convert.ToInt32(recurringForPurchaseServiceProcess?.ItemRecurringDurations.FirstOrDefault(i => i.NameSpaceId == 65).Data ?? "25");

            var providerServiceId = (NameSpace_DomainPurchase)domainPurchaseNameSpaceId;

            var purchaseService = new PurchaseServiceResult()
            {
                ProviderServiceId = (int)providerServiceId
            };

            tempResult = new DomainDto { DomainContexts = domainSettings, SetPurchaseServiceDto = purchaseService, RegisteredDomainsId = inputDto.RegisteredDomainId };

            // PurchaseService reloads the registration by RegisteredDomainsId and builds its own
            // settings and service, and its return value is not kept.
            PurchaseService(tempResult);
            #endregion

            // This save is stored against the Renewal name-server row, which must exist.
            DayRep.Update(new RecurringDurationMetaData { RecurringDurationsId = recurringForDomainNameServerContextsProcess.RecurringDurationsId, MetaData = Xml.XmlSerialization.Serialize(domainSettings) });

            return new StatusDto() { Status = output.IsSuccess };
        }

        public ContactCreationResultDto CreateContact(int ownerId, int registrantId, string registrantName, DomainContactDto inputDto, int addedBy)
        {
            var result = new ContactCreationResultDto();

            return result;
        }

        public ContactCreationResultDto UpdateContact(int ownerId, int registrantId, string registrantName, DomainContactDto inputDto, int modifiedBy)
        {
            var result = new ContactCreationResultDto();

            return result;
        }

        public DomainContactDto GetContactDetails(int ownerId, int registrantId, string registrantName, int tldId, string handle)
        {
            var result = new DomainContactDto();

            return result;
        }

        public ContactsDto GetContactsList(int ownerId, int registrantId, string registrantName, int tldId, bool withDetails = false, PaginationDto input = null)
        {
            var result = new ContactsDto { Contacts = new List<DomainContactDto>() };

            return result;
        }

        public StatusDto DeleteContact(int ownerId, int registrantId, string registrantName, int tldId, string handle, int deletedBy)
        {
            var result = new StatusDto();

            return result;
        }

        public StatusDto CopyContact(int ownerId, int registrantId, string registrantName, CopyContactDto input, int addedBy)
        {
            var result = new StatusDto();

            return result;
        }

        /// <summary>
        /// Returns the stored EPP key, or an empty string when the registration or its key is
        /// missing.
        /// </summary>
        public DomainAuthInfoDto GetAuthInfo(int registeredDomainId)
        {
            var registeredDomain = DayRep.GetAll<RegisteredDomains>(x => x.RegisteredDomainsId == registeredDomainId).AllEntries().FirstOrDefault()?.EppKey ?? "";

            return new DomainAuthInfoDto()
            {
                RegisteredDomainId = registeredDomainId,
                EppKey = registeredDomain
            };
        }

        public DomainAuthInfoDto ResetAuthInfo(int registeredDomainId)
        {
            // A new 32-character key made from a GUID without hyphens.
            var newEppKey = Guid.NewGuid().ToString().Replace("-", "");

            // Writes only the EppKey onto the existing registration. The new key is returned
            // whether or not a row was found.
            DayRep.Update(DayRep.GetAll<RegisteredDomains>(x => x.RegisteredDomainsId == registeredDomainId).AllEntries().FirstOrDefault(), new RegisteredDomains() { EppKey = newEppKey });

            return new DomainAuthInfoDto()
            {
                RegisteredDomainId = registeredDomainId,
                EppKey = newEppKey
            };
        }

        public StatusDto VerifyAuthInfo(DomainAuthInfoDto input)
        {
            // True only when a registration with exactly that id also holds exactly that key; an
            // unknown id or a different key gives false.
            return new StatusDto()
            {
                Status = DayRep.GetAll<RegisteredDomains>(i => i.EppKey == input.EppKey && i.RegisteredDomainsId == input.RegisteredDomainId).AllEntries().Any()
            };
        }

        public StatusDto CheckConnectivity(ConnectivityDto input)
        {
            var result = new StatusDto() { Status = true };

            return result;
        }

        /// <summary>
        /// Imports domains from a comma-delimited file read with TextFieldParser. Column 1 holds
        /// the domain name, column 2 an expiry date and column 3 a status. Each row whose name
        /// contains a known TLD is checked with the registrar service and, unless its status is
        /// "NEW", registered and then replicated through Endpoints, with credential usage reported
        /// afterwards.
        /// </summary>
        public void MigrateDomains(string fileName, int domainRegId, string domainRegistrar, int userId, int apiUserId)
        {
            var transactionResult = new DomainDto();
            TextFieldParser parser = new TextFieldParser(fileName);
            parser.TextFieldType = FieldType.Delimited;
            parser.SetDelimiters(",");
            // The first ReadFields before the loop consumes the header row, so the loop starts at
            // the first data row.
            parser.ReadFields();
            int counter = 1;
            var domainRegistrationDomainSrl = new DomainRegistrationDomainSrl();
            // The valid TLD list is fetched once and reused for every row.
            var validTlds = domainRegistrationDomainSrl.GetTldList();
            int totalDomainCount = 0;

            // Every migrated domain is attributed to owner 0 with the fixed user name "OwnerName".
            var ownerName = "OwnerName";
            var owner = 0;

            while (!parser.EndOfData)
            {
                string[] fields = parser.ReadFields();
                counter++;
                if (counter == 1)
                    continue;

                if (fields.Length == 0)
                    break;

                // A row qualifies when its name contains any listed TLD name, so "shop.net" passes
                // when ".net" is in the list. Other rows are skipped.
                if (validTlds.Any(x => fields[1].Contains(x.TLDName)))
                {
                    var requestDto = new DomainDto()
                    {
                        ApiUserId = apiUserId,
                        DomainName = fields[1],
                        Services = domainRegistrar,
                        OwnerTransaction = new OwnerTransaction { OwnerId = owner, UserName = ownerName, IsUserCreated = true },
                        Transactions = new Transactions { Services = RegistrarType.Name, Module = DomainBuyAndRegister.Name, Context = DomainBuyAndRegister.Registration, Method = DomainBuyAndRegister.Registration },
                        OwnerId = owner,
                        ExpirationDate = DateTime.Parse(fields[2]),
                        DomainStatus = fields[3]
                    };

                    // A new registration service is created for every row.
                    var domainRegistrationTransaction = new DomainRegistrationDomainSrl();
                    var limitControl = true;

                    if (limitControl == false)
                        break;
                    switch (domainRegistrar)
                    {
                        // Only the literal registrar "Enom" is processed; for any other name each
                        // row ends in the default branch and nothing is registered.
                        case "Enom":

                            var checkDomainResult = domainRegistrationTransaction.CheckDomain(requestDto);
                            // A hook parameter DomainExists with value "0", or a plain available
                            // answer, both lead to registration. Rows with status "NEW" are not
                            // registered in either case.
                            if (checkDomainResult.HookParameters.Any(x => x.Key == "DomainExists" && x.Value == "0"))
                            {
                                if (requestDto.DomainStatus != "NEW")
                                    transactionResult = domainRegistrationTransaction.RegisterDomain(requestDto);
                            }
                            else if (checkDomainResult.DomailAvailability == true)
                            {
                                if (requestDto.DomainStatus != "NEW")
                                    transactionResult = domainRegistrationTransaction.RegisterDomain(requestDto);
                            }
                            else
                            {
                                // Unavailable domains are counted in totalDomainCount and skipped
                                // without replication.
                                transactionResult = null;
                                totalDomainCount++;
                                continue;
                            }

                            if (transactionResult != null && limitControl)
                            {
                                transactionResult.OwnerId = owner;
                                transactionResult.UserId = userId;
                                // Owner and user ids are stamped onto the registration result
                                // before it is replicated.
                                Endpoints.ReplicateRegistery(transactionResult);
                                // The usage report decides limitControl after each registered row.
                                limitControl = domainRegistrationTransaction.ReportCredentialUsage(owner, apiUserId, requestDto);
                            }
                            else
                            {
                                limitControl = !limitControl;
                            }

                            break;
                        default:

                            break;
                    }

                }
                else
                {
                    counter--;
                    continue;
                }
            }

            // The parser is closed only after the loop finishes normally.
            parser.Close();
        }

        /// <summary>
        /// Imports contacts from a comma-delimited file. The header row is discarded, each data row
        /// becomes a DomainContactDto and is passed to CreateContact with owner 0, and successes
        /// are counted. For the e-mail domain TLD the name is left blank; otherwise column 0
        /// supplies it.
        /// </summary>
        public void MigrateContacts(string fileName, int tldId, int userId, int apiUserId)
        {
            TextFieldParser parser = new TextFieldParser(fileName);
            parser.TextFieldType = FieldType.Delimited;
            parser.SetDelimiters(",");
            // This read consumes the header row before the loop starts.
            parser.ReadFields();
            int counter = 1;

            int totalContactCount = 0;

            // The TLD is resolved once from tldId and must exist, because its TLDName is compared
            // on every row.
            var tld = GetTldName(tldId);
            var owner = 0;

            while (!parser.EndOfData)
            {
                string[] fields = parser.ReadFields();
                counter++;
                if (counter == 1)
                    continue;

                if (fields.Length == 0)
                    break;

                DomainContactDto contacts;

                // The e-mail domain TLD gets a contact with an empty name; every other TLD uses
                // the first column as the name.
                if (tld.TLDName == NameSpace_DomainRegistration.EmailDomain.GetEnumValue<NameSpace_DomainRegistration>().ToString())
                {
                    contacts = new DomainContactDto()
                    {
                        Name = "",
                    };
                }
                else
                {
                    contacts = new DomainContactDto()
                    {
                        Name = fields[0],
                    };
                }

                var limitControl = true;

                if (limitControl == false)
                    break;

                // The contact is created with registrant id 0, the row's name and the API user as
                // the adding user.
                var createResult = CreateContact(owner, 0, contacts.Name, contacts, apiUserId);

                if (createResult.Status == true)
                {
                    totalContactCount++;
                }
                else
                {
                    limitControl = !limitControl;
                }
            }

            // Closes the file once every row has been read.
            parser.Close();
        }
    }
}
