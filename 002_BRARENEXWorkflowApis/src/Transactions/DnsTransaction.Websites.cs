using System.Linq;
using BRARENEX.Common.Provisioning.Dtos.WebServer;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Dns;
using BRARENEX.Workflow.Apis.Models.Website;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>What WebsitesController asks of the DNS transaction for a website.</summary>
    public partial class DnsTransaction
    {
        /// <summary>The panel links no DNS record to a website: none.</summary>
        public DomainsDnsDto GetDomainsDns(int dnsId) => null;

        /// <summary>
        /// The certificate request (CSR) the web server of the user's website of that common name
        /// makes for it; null when the user has no such website.
        /// </summary>
        public CsrResultDto GetCsrResultFromWsWillSubmitForm(string commonName, int userId)
        {
            var uow = new UnitOfWork();
            var ownerId = uow.Repository<User>().Where(x => x.Id == userId).Select(x => x.OwnerId).FirstOrDefault();
            var website = uow.Repository<Website>().FirstOrDefault(x => x.DomainName == commonName && x.OwnerId == ownerId && !x.LogicallyDeleted);
            if (website == null)
                return null;
            using (var webServer = Endpoints.GetWebServerEndpoint(website.ServerId))
            {
                var csr = webServer.CreateCsr(new GenerateCsrPDto { SiteName = website.DisplayName, CommonName = commonName });
                return csr?.Csr == null ? Status(new CsrResultDto { CommonName = commonName }, System.Net.HttpStatusCode.BadGateway, "the web server made no certificate request")
                    : Status(new CsrResultDto { CommonName = commonName, Csr = csr.Csr }, System.Net.HttpStatusCode.OK, null);
            }
        }
    }
}
