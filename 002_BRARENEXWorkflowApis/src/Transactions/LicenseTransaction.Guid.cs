using System;
using System.Linq;
using BRARENEX.DAL.Core;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// What LicenseTransaction's bodies call and its first-commit file lacks: the constructor the
    /// container calls, the panel's data (DbContext: the servers' rows through Repository&lt;Server&gt;(),
    /// its writes kept at SaveChanges), a server's licence GUID and the date the licence service gives a
    /// licence; and the forms other transactions call.
    /// </summary>
    public partial class LicenseTransaction
    {
        public LicenseTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        private UnitOfWork _dbContext;

        private UnitOfWork DbContext => _dbContext ?? (_dbContext = new UnitOfWork());

        /// <summary>
        /// The licence GUID the server of the IP holds (the one given when it holds none);
        /// changed tells whether the given one differs from it.
        /// </summary>
        private string GetLicenseGuid(string guid, string serverIp, ref bool changed)
        {
            var held = ServerInfoTransaction.GetServerInformation(serverIp)?.LicenseGuid;
            if (string.IsNullOrEmpty(held))
            {
                return guid;
            }
            changed = held != guid;
            return held;
        }

        /// <summary>When the licence service made the licence of the GUID; null when it does not say.</summary>
        private DateTime? GetLicenseCreatedDate(string licenseGuid, bool refresh)
        {
            var license = Endpoints.LicenseEndpoint.GetLicenseStatus(licenseGuid);
            return license != null && license.StatusCode == 200 ? license.CreatedDate : null;
        }

        /// <summary>The panel keeps a product's use by organization: the organization's id (0 when none has the name).</summary>
        public int GetResourceSubscriptionId(string exchangeOrgKey, string resource) =>
            new UnitOfWork().Repository<BRARENEX.DAL.Entities.Organization>().Where(x => x.SystemName == exchangeOrgKey).Select(x => x.Id).FirstOrDefault();

        /// <summary>The licence service counts the use itself; the panel writes it to its log.</summary>
        public void IncrementResourceUtilizationCounter(int subscriptionId, int action, string details, string resource, int count) =>
            BRARENEX.Common.Logging.Logger.Info("Licence use: " + resource + " +" + count + " for subscription " + subscriptionId);
    }
}
