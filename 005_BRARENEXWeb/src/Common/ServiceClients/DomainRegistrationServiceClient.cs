/*
 * Bridges the web site's domain pages to the API's domain-registration, domain-registrant and
 * domain-tlds routes. Most methods above the region return typed models from CallApi. Those inside
 * it return APIOperationResult from CallOperation and often rebuild the page model as an anonymous
 * object with the names the route takes, e.g. NewEppCode sent as Password. A few region methods
 * chain two calls: they look a registrant or domain up by name, take the first match and call
 * again with its id. Imports split multi-line text into trimmed, non-empty lines.
 */
using System.Linq;
using BRARENEX.Common.Helpers;
using BRARENEX.Web.Models.Shared;
using BRARENEX.Web.Models.RegisteredDomains;
using BRARENEX.Web.Models.DomainRegistrant;
using BRARENEX.Web.Models.Common;
using BRARENEX.Web.Models.DomainTLDs;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// Each method forwards to one route of the API's domain-registration controller through CallApi
    /// ("VERB route", its {0}, {1} taken by the route values).
    /// </summary>
    public class DomainRegistrationServiceClient : ServiceClientBase
    {
        public RegisteredDomainsModel GetAllRegisteredDomains(RegisteredDomainSearchModel searchModel)
        {
            // Only this search passes false as a third CallApi argument; the other typed calls in
            // this class leave it out.
            return CallApi<RegisteredDomainsModel>("GET domain-registration", searchModel, false);
        }

        public RegisteredDomainModel GetRegisteredDomainetail(int domainId)
        {
            return CallApi<RegisteredDomainModel>("GET domain-registration/{0}", domainId);
        }

        public DomainAvailabilityReturnModel CheckDomainAvailability(string domainName)
        {
            // The name goes into the route as given; no TLD is appended here, unlike
            // CheckRegisteredDomain below.
            return CallApi<DomainAvailabilityReturnModel>("GET domain-registration/check-availabilty/{0}", domainName);
        }

        public RegisteredDomainModel RegisterDomain(RegisteredDomainModel domainModel)
        {
            return CallApi<RegisteredDomainModel>("POST domain-registration", domainModel);
        }

        public StatusModel ChangePassword(DomainChangePasswordModel inputModel)
        {
            // RegistrationId fills the route's {0} while the whole model is also sent as data; the
            // other PUTs taking a model here follow the same pattern.
            return CallApi<StatusModel>("PUT domain-registration/{0}/change-password", inputModel, inputModel.RegistrationId);
        }

        public StatusModel ChangeNameServers(DomainNameServerModel inputModel)
        {
            return CallApi<StatusModel>("PUT domain-registration/{0}/change-nameservers", inputModel, inputModel.RegistrationId);
        }

        public StatusModel ChangeDomainLockStatus(DomainLockStatusModel inputModel)
        {
            return CallApi<StatusModel>("PUT domain-registration/{0}/change-lock", inputModel, inputModel.RegistrationId);
        }

        public StatusModel EmailEPPCode(int registrationId)
        {
            return CallApi<StatusModel>("PUT domain-registration/{0}/email-eppcode", registrationId);
        }

        public StatusModel DeleteRegisteredDomain(int registrationId)
        {
            return CallApi<StatusModel>("DELETE domain-registration/{0}", registrationId);
        }

        public StatusModel RenewDomain(DomainRenewModel inputModel)
        {
            return CallApi<StatusModel>("PUT domain-registration/{0}/domain-renew", inputModel, inputModel.RegistrationId);
        }

        public DomainContactsModel GetWhoisDetail(int domainId)
        {
            return CallApi<DomainContactsModel>("GET domain-registration/{0}/whois-contact", domainId);
        }

        /// <summary>
        /// One of the calls above the region that returns the raw APIOperationResult from
        /// CallOperation instead of a typed model.
        /// </summary>
        public APIOperationResult AddDomain(AddDomainModel domainModel)
        {
            return CallOperation("POST domain-registration/add-domain", domainModel);
        }

        public StatusModel AdministrativeContact(DomainContactModel inputModel)
        {
            return CallApi<StatusModel>("PUT domain-registration/{0}/administrative-contact", inputModel, inputModel.RegistrationId);
        }

        public StatusModel TechnicalContact(DomainContactModel inputModel)
        {
            return CallApi<StatusModel>("PUT domain-registration/{0}/technical-contact", inputModel, inputModel.RegistrationId);
        }

        public StatusModel RegistrantContact(DomainContactModel inputModel)
        {
            return CallApi<StatusModel>("PUT domain-registration/{0}/registrant-contact", inputModel, inputModel.RegistrationId);
        }

        public StatusModel BillContact(DomainContactModel inputModel)
        {
            return CallApi<StatusModel>("PUT domain-registration/{0}/bill-contact", inputModel, inputModel.RegistrationId);
        }

        public DomainRegistrantExistenceModel CheckRegistrantExistence(DomainRegistrantExistenceModel input)
        {
            // A GET carrying a model: the model goes to CallApi as the call's data, and the answer
            // comes back in the same model type.
            return CallApi<DomainRegistrantExistenceModel>("GET domain-registration/registrant/existence", input);
        }

        public DomainAuthInfoModel GetAuthInfo(int registeredDomainId)
        {
            return CallApi<DomainAuthInfoModel>("GET domain-registration/{0}/auth-info", registeredDomainId);
        }
        public DomainAuthInfoModel ResetAuthInfo(int registeredDomainId)
        {
            return CallApi<DomainAuthInfoModel>("PUT domain-registration/{0}/auth-info/reset", registeredDomainId);
        }

        /// <summary>
        /// Here the id comes as its own argument rather than from the model, and fills the route's
        /// {0}.
        /// </summary>
        public StatusModel VerifyAuthInfo(int registeredDomainId, DomainAuthInfoModel input)
        {
            return CallApi<StatusModel>("PUT domain-registration/{0}/auth-info/verify", input, registeredDomainId);
        }

        public ContactsModel GetAllContacts(string registrantName, DomainContactSearchModel input)
        {
            // The route's {0} is a registrant name, not a numeric id, so contacts are addressed
            // per registrant.
            return CallApi<ContactsModel>("GET domain-registration/{0}/contact", input, registrantName);
        }

        public ContactsModel GetAllContactsWithDetails( DomainContactSearchModel input)
        {
            return CallApi<ContactsModel>("GET domain-registration/{0}/contacts-with-details", input, input.RegistrantName);
        }

        public DomainContactModel GetContactDetails(string handle, string registrantName, DomainContactSearchModel input)
        {
            // Route values go in order: registrantName fills {0} and handle fills {1}.
            return CallApi<DomainContactModel>("GET domain-registration/{0}/contact/{1}", input, registrantName, handle);
        }

        public ContactCreationResultModel CreateContact(DomainContactModel input)
        {
            // Contacts are created and updated under RegistrantAccount, a different field from the
            // RegistrantName the lookups above use.
            return CallApi<ContactCreationResultModel>("POST domain-registration/{0}/contact", input, input.RegistrantAccount);
        }

        public ContactCreationResultModel UpdateContact(DomainContactModel input)
        {
            return CallApi<ContactCreationResultModel>("PUT domain-registration/{0}/contact", input, input.RegistrantAccount);
        }

        public StatusModel DeleteContact(string handle, string registrantName, DomainContactSearchModel input)
        {
            return CallApi<StatusModel>("DELETE domain-registration/{0}/contact/{1}", input, registrantName, handle);
        }

        public StatusModel CopyContact(CopyContactModel input)
        {
            return CallApi<StatusModel>("POST domain-registration/{0}/contact/copy", input, input.RegistrantName);
        }

        public StatusModel CheckConnectivity(ConnectivityModel input)
        {
            // No route value: the connectivity model is the only thing passed.
            return CallApi<StatusModel>("PUT domain-registration/reflex/connectivity", input);
        }

        public StatusModel MigrateDomains(int registrantId, MigrateRegisteredDomainsModel input)
        {
            return CallApi<StatusModel>("PUT domain-registration/{0}/migrate", input, registrantId);
        }

        public StatusModel MigrateContacts(int registrantId, MigrateDomainRegistrationContactModel input)
        {
            return CallApi<StatusModel>("PUT domain-registration/{0}/contacts/migrate", input, registrantId);
        }

        #region Calls of the domain pages

        public APIOperationResult GetRegisteredDomains(RegisteredDomainSearchModel searchModel)
        {
            // Only these four fields are sent, with CurrentPage renamed to Page, so other members
            // of the search model never reach the API.
            return CallOperation("GET domain-registration", new { searchModel.DomainName, searchModel.OwnerId, Page = searchModel.CurrentPage, searchModel.PageSize });
        }

        /// <summary>The name under the TopLevelDomain (unless it ends with it already).</summary>
        public APIOperationResult CheckRegisteredDomain(CheckDomainModel inputModel)
        {
            // Trimming spaces and one leading dot makes ".com", " com " and "com" all give "com";
            // a null TLD becomes empty and adds nothing.
            var tld = (inputModel.TopLevelDomain ?? "").Trim().TrimStart('.');
            var name = (inputModel.DomainName ?? "").Trim();
            // Example: "example" with TLD ".com" becomes "example.com", while "Example.COM" with
            // TLD "com" stays as it is because the suffix check ignores case.
            if (tld.Length > 0 && !name.EndsWith("." + tld, System.StringComparison.OrdinalIgnoreCase))
            {
                name += "." + tld;
            }
            return CallOperation("GET domain-registration/check-availabilty/{0}", name);
        }

        public APIOperationResult GetDomainInfo(DomainRegisterModel inputModel)
        {
            // Both GetDomainInfo overloads send only DomainRegistrationId, whichever page model
            // they get.
            return CallOperation("GET domain-registration/{0}", inputModel.DomainRegistrationId);
        }

        public APIOperationResult GetDomainInfo(DomainRegistrationContactModel inputModel)
        {
            return CallOperation("GET domain-registration/{0}", inputModel.DomainRegistrationId);
        }

        public APIOperationResult ChangePassword(DomainRegisterModel inputModel)
        {
            // DomainRegistrationId is sent as RegistrationId and NewEppCode as Password; the id
            // also fills {0}.
            return CallOperation("PUT domain-registration/{0}/change-password", new { RegistrationId = inputModel.DomainRegistrationId, Password = inputModel.NewEppCode }, inputModel.DomainRegistrationId);
        }

        public APIOperationResult ChangeDomainNameServers(DomainNameServerModel inputModel)
        {
            // NameServer1 goes as PNameServer and NameServer2 as SNameServer; no further name
            // servers are sent.
            return CallOperation("PUT domain-registration/{0}/change-nameservers", new { inputModel.RegistrationId, PNameServer = inputModel.NameServer1, SNameServer = inputModel.NameServer2 }, inputModel.RegistrationId);
        }

        public APIOperationResult UpdateDomainLockStatus(DomainRegisterModel inputModel)
        {
            return CallOperation("PUT domain-registration/{0}/change-lock", new { RegistrationId = inputModel.DomainRegistrationId, inputModel.LockStatus }, inputModel.DomainRegistrationId);
        }

        public APIOperationResult EmailEPPCode(DomainRegisterModel inputModel)
        {
            // With null data, the id in the route is the whole request.
            return CallOperation("PUT domain-registration/{0}/email-eppcode", null, inputModel.DomainRegistrationId);
        }

        public APIOperationResult DomainDelete(DomainRegisterModel inputModel)
        {
            return CallOperation("DELETE domain-registration/{0}", null, inputModel.DomainRegistrationId);
        }

        public APIOperationResult DomainRenew(DomainRenewModel inputModel)
        {
            // The model's Period is sent under the name RegisterDuration.
            return CallOperation("PUT domain-registration/{0}/domain-renew", new { inputModel.RegistrationId, RegisterDuration = inputModel.Period }, inputModel.RegistrationId);
        }

        public APIOperationResult GetWhoisDetails(DomainRegistrationContactModel inputModel)
        {
            return CallOperation("GET domain-registration/{0}/whois-contact", null, inputModel.DomainRegistrationId);
        }

        public APIOperationResult GetDomainContacts(DomainRegistrationContactModel inputModel)
        {
            // Contacts come from the same whois-contact route, so both methods give the same
            // result.
            return GetWhoisDetails(inputModel);
        }

        public APIOperationResult ChangeRegistrantContact(DomainContactModel inputModel)
        {
            // The full contact model is sent here, unlike most region calls that send a reduced
            // object.
            return CallOperation("PUT domain-registration/{0}/registrant-contact", inputModel, inputModel.RegistrationId);
        }

        public APIOperationResult ChangeAdministrativeContact(DomainContactModel inputModel)
        {
            return CallOperation("PUT domain-registration/{0}/administrative-contact", inputModel, inputModel.RegistrationId);
        }

        public APIOperationResult ChangeTechnicalContact(DomainContactModel inputModel)
        {
            return CallOperation("PUT domain-registration/{0}/technical-contact", inputModel, inputModel.RegistrationId);
        }

        public APIOperationResult ChangeBillingContact(DomainContactModel inputModel)
        {
            return CallOperation("PUT domain-registration/{0}/bill-contact", inputModel, inputModel.RegistrationId);
        }

        public APIOperationResult ResetDomainAuthInfo(DomainRegistrationContactModel inputModel)
        {
            return CallOperation("PUT domain-registration/{0}/auth-info/reset", null, inputModel.DomainRegistrationId);
        }

        public APIOperationResult VerifyDomainAuthInfo(DomainRegistrationContactModel inputModel)
        {
            // The id goes twice: in the route and as DomainId in the body next to AuthInfo.
            return CallOperation("PUT domain-registration/{0}/auth-info/verify", new { DomainId = inputModel.DomainRegistrationId, inputModel.AuthInfo }, inputModel.DomainRegistrationId);
        }

        /// <summary>The TLDs of the registrant of that name.</summary>
        public APIOperationResult GetDomainTldsByRegistrantName(DomainTLDSearchModel searchModel)
        {
            // The registrant is found by passing its name as the DomainName filter; the first
            // registrant returned is used.
            var registrants = CallOperation("GET domain-registrant", new { DomainName = searchModel.RegistrantName });
            var registrant = registrants.GetDataSetResult<BRARENEX.Web.Models.DomainRegistrants.DomainRegistrantModel>().DataList.FirstOrDefault();
            // With no match, the lookup's own result is returned unchanged instead of TLDs;
            // otherwise the TLDs come with prices for that registrant's id.
            return registrant == null ? registrants : CallOperation("GET domain-tlds", new { RegistrantId = registrant.Id, IncludePrices = true });
        }

        /// <summary>The contacts (with their details) made at the registrant named in Handle.</summary>
        public APIOperationResult GetAllGandiContacts(DomainContactSearchModel searchModel)
        {
            // Handle wins over RegistrantName when both are set, so Handle names the registrant
            // here, not a contact; TldId and paging go as data.
            return CallOperation("GET domain-registration/{0}/contacts-with-details", new { searchModel.TldId, Page = searchModel.CurrentPage, searchModel.PageSize }, searchModel.Handle ?? searchModel.RegistrantName);
        }

        public APIOperationResult GetGandiContact(DomainContactSearchModel searchModel)
        {
            // ContactId fills {1}, the contact part of the route.
            return CallOperation("GET domain-registration/{0}/contact/{1}", null, searchModel.Handle ?? searchModel.RegistrantName, searchModel.ContactId);
        }

        public APIOperationResult AddGandiContact(DomainContactModel inputModel)
        {
            return CallOperation("POST domain-registration/{0}/contact", inputModel, inputModel.RegistrantAccount);
        }

        public APIOperationResult DeleteGandiContact(DomainContactModel inputModel)
        {
            // Here the registrant comes only from Handle, with no fallback to a registrant name.
            return CallOperation("DELETE domain-registration/{0}/contact/{1}", null, inputModel.Handle, inputModel.ContactId);
        }

        public APIOperationResult CopyGandiContact(CopyContactModel inputModel)
        {
            // Names shift between models: ContactId is sent as Handle and NewContactId as
            // NewHandle, while the model's Handle fills the route as the registrant.
            return CallOperation("POST domain-registration/{0}/contact/copy", new { inputModel.ExistingTldId, Handle = inputModel.ContactId, NewHandle = inputModel.NewContactId }, inputModel.Handle);
        }

        /// <summary>The TLD that a recorded domain is under.</summary>
        public APIOperationResult GetUserDomainTldId(DomainRegisterCheckModel inputModel)
        {
            // The search is by name, then only an exact, case-sensitive match is kept; any other
            // names the search returns are ignored.
            var domains = CallOperation("GET domain-registration", new { DomainName = inputModel.Domain });
            var domain = domains.GetDataSetResult<RegisteredDomainModel>().DataList.FirstOrDefault(d => d.DomainName == inputModel.Domain);
            // A found domain gives a JObject with TLDId and TLDName as Data; none gives a failed
            // result naming the domain.
            return domain == null ? APIOperationResult.Failed(inputModel.Domain + " is not recorded.") : new APIOperationResult { Data = new Newtonsoft.Json.Linq.JObject { ["TLDId"] = domain.TLDId, ["TLDName"] = domain.TLDName } };
        }

        /// <summary>Records the domains of the lines of RecordsData (their registrars hold them).</summary>
        public APIOperationResult ImportDomains(ImportDomainsModel inputModel)
        {
            // Each non-empty line is posted to add-domain on its own; errors from all lines are
            // gathered in one result.
            return Each(inputModel.RecordsData, name => CallOperation("POST domain-registration/add-domain", new { DomainName = name }));
        }

        /// <summary>Records the contact handles of the lines of RecordsData for the registrant named in Registrant.</summary>
        public APIOperationResult ImportGandiContact(ImportDomainsModel inputModel)
        {
            var registrant = CallOperation("GET domain-registrant", new { DomainName = inputModel.Registrant })
                .GetDataSetResult<BRARENEX.Web.Models.DomainRegistrants.DomainRegistrantModel>().DataList.FirstOrDefault();
            if (registrant == null)
            {
                return APIOperationResult.Failed("No registrant named " + inputModel.Registrant + ".");
            }
            // Splitting on newline and trimming also drops the carriage return of CRLF text; blank
            // lines are skipped, so "h1\r\n\r\nh2" gives two handles.
            var handles = (inputModel.RecordsData ?? "").Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToList();
            // One migrate call sends all handles at once, with TldId wrapped as a one-item
            // RegisteredDomains list, under the registrant's id.
            return CallOperation("PUT domain-registration/{0}/contacts/migrate", new { RegisteredDomains = new[] { new { Identity = inputModel.TldId } }, Contacts = handles }, registrant.Id);
        }

        private static APIOperationResult Each(string lines, System.Func<string, APIOperationResult> call)
        {
            // The result collects only ErrorList entries; each call's Data is dropped, so empty
            // input yields a result with no errors.
            var result = new APIOperationResult();
            foreach (var line in (lines ?? "").Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0))
            {
                // A failing line does not stop the loop: later lines still get their call.
                result.ErrorList.AddRange(call(line).ErrorList);
            }
            return result;
        }

        #endregion
    }
}
