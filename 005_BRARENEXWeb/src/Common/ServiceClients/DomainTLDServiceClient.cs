/*
 * Connects the web site's TLD screens to the API's domain-tlds routes, and for registering or
 * transferring a domain to domain-registration and transfer-domain. Methods before the region
 * return typed models from CallApi. Those in the region return APIOperationResult from
 * CallOperation, ask for prices with IncludePrices, and may filter the answer or reshape the page
 * model before sending.
 */
using System.Linq;
using BRARENEX.Web.Models.Common;
using BRARENEX.Common.Helpers;
using BRARENEX.Web.Models.Shared;
using BRARENEX.Web.Models.DomainTLDs;
using BRARENEX.Web.Models.RegisteredDomains;

namespace BRARENEX.Web.Common.ServiceClients
{
    public class DomainTLDServiceClient : ServiceClientBase
    {
        public DomainTLDsModel GetAllDomainTLD(DomainTLDSearchModel searchModel)
        {
            return CallApi<DomainTLDsModel>("GET domain-tlds", searchModel, false);
        }

        public DomainTLDModel GetDomainDomainTLDDetail(int Id)
        {
            return CallApi<DomainTLDModel>("GET domain-tlds/{0}", Id);
        }

        public DomainTLDModel AddTLD(DomainTLDModel inputModel)
        {
            return CallApi<DomainTLDModel>("POST domain-tlds", inputModel);
        }

        public StatusModel UpdateTLD(DomainTLDModel tldDetail)
        {
            return CallApi<StatusModel>("PUT domain-tlds/{0}", tldDetail, tldDetail.TLDId);
        }

        public StatusModel DeleteTLD(int tldId)
        {
            return CallApi<StatusModel>("DELETE domain-tlds/{0}", tldId);
        }

        public DomainTLDPricesModel GetTLDAllPrices(DomainTLDSearchModel searchModel)
        {
            return CallApi<DomainTLDPricesModel>("GET domain-tlds/prices", searchModel, false);
        }

        public StatusModel MigrateTlds(int registrantId, MigrateRegisteredDomainsModel input)
        {
            return CallApi<StatusModel>("PUT domain-tlds/{0}/migrate", input, registrantId);
        }

        #region Calls of the domain pages

        public APIOperationResult GetAllTLDs(DomainTLDSearchModel searchModel)
        {
            // A leading dot is dropped from the filter, so ".net" and "net" search alike; a null
            // TopLevelDomain sends null.
            return CallOperation("GET domain-tlds", new { TLDName = searchModel.TopLevelDomain?.TrimStart('.'), IncludePrices = true });
        }

        public APIOperationResult GetDomainTldsResources(DomainTLDSearchModel searchModel)
        {
            var result = CallOperation("GET domain-tlds", new { IncludePrices = true });
            // Filtering happens only when formats were given and the answer's Data is a JSON
            // array; otherwise the full list goes back as is.
            if (searchModel.DomainFormats != null && searchModel.DomainFormats.Count > 0 && result.Data is Newtonsoft.Json.Linq.JArray tlds)
            {
                // A TLD is kept only when DomainFormats contains its TLDName.
                result.Data = new Newtonsoft.Json.Linq.JArray(tlds.Where(t => searchModel.DomainFormats.Contains((string)t["TLDName"])));
            }
            return result;
        }

        public APIOperationResult GetDomainTldInfo(DomainTLDIdModel inputModel)
        {
            return CallOperation("GET domain-tlds/{0}", inputModel.DomainTLDId);
        }

        /// <summary>The TLD's prices (its Prices list).</summary>
        public APIOperationResult GetDomainTldPricing(DomainTLDSearchModel searchModel)
        {
            // The same details route as GetDomainTldInfo; the prices come inside that single TLD
            // answer.
            return CallOperation("GET domain-tlds/{0}", searchModel.DomainTLDId);
        }

        /// <summary>Registers SecondLevelDomain (or DomainName) under the TLD.</summary>
        public APIOperationResult DomainRegistration(RegisteredDomainModel inputModel)
        {
            // SecondLevelDomain is preferred over DomainName, and a period of zero or less becomes
            // one year.
            return CallOperation("POST domain-registration", new
            {
                DomainName = inputModel.SecondLevelDomain ?? inputModel.DomainName,
                inputModel.TLDId,
                Years = inputModel.RegistrationPeriod > 0 ? inputModel.RegistrationPeriod : 1,
                inputModel.RegistrantContactId
            });
        }

        /// <summary>Transfers the domain in with its EPP code, at the registrant DomainRegId.</summary>
        public APIOperationResult DomainRegistrationEPP(RegisteredDomainModel inputModel)
        {
            // Unlike DomainRegistration, the TLD is appended here: "example" with ".org" gives
            // "example.org". This suffix check is case-sensitive.
            var name = inputModel.SecondLevelDomain ?? inputModel.DomainName;
            var tld = (inputModel.TopLevelDomain ?? "").TrimStart('.');
            return CallOperation("POST transfer-domain", new
            {
                DomainName = tld.Length > 0 && !name.EndsWith("." + tld) ? name + "." + tld : name,
                RegistrantId = inputModel.DomainRegId,
                AuthInfo = inputModel.EPPCode,
                Years = inputModel.RegistrationPeriod > 0 ? inputModel.RegistrationPeriod : 1
            });
        }

        #endregion
    }
}
