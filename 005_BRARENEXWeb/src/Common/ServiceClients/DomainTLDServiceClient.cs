using BRARENEX.Web.Common.WebUtilities;
using BRARENEX.Common.Helpers;
using BRARENEX.Web.Models.Shared;
using BRARENEX.Web.Models.DomainTLDs;
using BRARENEX.Web.Models.RegisteredDomains;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// Each method maps one-to-one onto an api/DomainTLD route and adds no logic of its own.
    /// </summary>
    public class DomainTLDServiceClient : ServiceClientBase
    {
        /// <summary>
        /// The search calls here pass the same trailing false that the domain list calls use.
        /// </summary>
        public DomainTLDsModel GetAllDomainTLD(DomainTLDSearchModel searchModel)
        {
            return CallApi<DomainTLDsModel>("api/DomainTLD/GetAllDomainTLD", searchModel, false);
        }

        public DomainTLDModel GetDomainDomainTLDDetail(int Id)
        {
            return CallApi<DomainTLDModel>("api/DomainTLD/GetDomainDomainTLDDetail", Id);
        }

        public DomainTLDModel AddTLD(DomainTLDModel inputModel)
        {
            return CallApi<DomainTLDModel>("api/DomainTLD/AddTLD", inputModel);
        }

        public StatusModel UpdateTLD(DomainTLDModel tldDetail)
        {
            return CallApi<StatusModel>("api/DomainTLD/UpdateTLD", tldDetail);
        }

        public StatusModel DeleteTLD(int tldId)
        {
            return CallApi<StatusModel>("api/DomainTLD/DeleteTLD", tldId);
        }

        /// <summary>
        /// This takes the same search model as GetAllDomainTLD but returns price rows instead of
        /// TLD rows.
        /// </summary>
        public DomainTLDPricesModel GetTLDAllPrices(DomainTLDSearchModel searchModel)
        {
            return CallApi<DomainTLDPricesModel>("api/DomainTLD/GetTLDAllPrices", searchModel, false);
        }

        /// <summary>
        /// This reuses MigrateRegisteredDomainsModel from the domain client, so changing that model
        /// affects both migrations.
        /// </summary>
        public StatusModel MigrateTlds(int registrantId, MigrateRegisteredDomainsModel input)
        {
            return CallApi<StatusModel>("api/DomainTLD/MigrateTlds", input, registrantId);
        }
    }
}
