// Stand-in for the product-licence settings that ThirdPartyAppsConfController reads (another
// product's licence library, not served here), compiled into BRARENEX.Web. The licence is the
// licence service's (stubs/Licensing), which refuses every key: this installation holds no product
// licence key, so there is none to decrypt and the answer is always empty; no key is made.
using System.Configuration;

namespace BRARENEX.Web
{
    public static class ApplicationSettings
    {
        /// <summary>The installation's product licence key for the product and company, decrypted: empty, as none is held.</summary>
        public static string DecryptProductLicenseKey(string productId, string companyId, string licenseProductId)
        {
            return "";
        }
    }

    /// <summary>The product and company this installation runs as (appSettings Product and Company).</summary>
    public static class PracticeSettings
    {
        public static string s_ProductId => ConfigurationManager.AppSettings["Product"];

        public static string s_CompanyId => ConfigurationManager.AppSettings["Company"];
    }
}
