/*
 * Calls the API's license routes for one server: reading, deactivating and upgrading put the
 * server id in the route, while setting a key POSTs the whole model as the body. Each method is a
 * single GetDetails call, and nothing is kept between calls.
 */
using BRARENEX.Web.Models.License;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Common.ServiceClients
{
    public class LicenseServiceClient : ServiceClientBase
    {
        public LicenseModel SetLicenseKey(LicenseModel licenseModel)
        {
            return
                GetDetails<LicensesModel, LicenseModel>("POST license", licenseModel);
        }

        public StatusModel DeActivateLicense(int serverId)
        {
            return
               GetDetails<LicensesModel, StatusModel>("PUT license/" + serverId + "/deactivate");
        }

        public LicenseModel GetLicenseDetail(int serverId)
        {
            return
                GetDetails<LicenseDetailModel, LicenseModel>("GET license/" + serverId);
        }

        public StatusModel UpgradeLicense(int serverId)
        {
            return
              GetDetails<LicensesModel, StatusModel>("PUT license/" + serverId + "/upgrade");
        }
    }
}
