/*
 * Declares the licence-service operations and implements them as blocking HTTP calls. Each call
 * sends its input as a JSON POST and deserializes the reply with Newtonsoft.Json. The base address
 * is read from appSettings on every call and the operation name is appended as is, so the setting
 * must end where an operation name can follow. HTTP failures surface as the WebException that
 * WebClient throws, and there is no retry.
 */
using System.Configuration;
using System.Net;
using System.Text;
using BRARENEX.Workflow.Apis.Models.License;
using BRARENEX.Workflow.Apis.Models.Servers;
using Newtonsoft.Json;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>The licence service, as LicenseTransaction calls it.</summary>
    public interface ILicenseEndpoint
    {
        LicenseDto GenerateLicenseKey(LicenseDto licenseDto);
        LicenseDto ActivateLicense(LicenseDto licenseDto);
        LicenseDto DeactivateLicense(LicenseDto licenseDto);
        LicenseDto GetLicenseStatus(string licenseGuid);
        LicenseDto CheckServerLicenseStatus(string serverGuid, string licenseGuid);
        LicenseDto UpgradeLicense(LicenseDto licenseDto);
        ClickAppStatusDto GetClickAndInstallAppsStatus(ServerDto serverInfo);
    }

    /// <summary>
    /// The licence service reached over HTTP: each call POSTs its input as JSON to
    /// {LicenseServiceUrl}{operation} (appSetting LicenseServiceUrl) and reads the JSON answer.
    /// </summary>
    public class LicenseEndpoint : ILicenseEndpoint
    {
        /// <summary>
        /// UploadString without a method argument sends a POST. Setting the encoding to UTF-8 makes
        /// the request body and the reply text UTF-8.
        /// </summary>
        private static T Call<T>(string operation, object input)
        {
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                return JsonConvert.DeserializeObject<T>(client.UploadString(ConfigurationManager.AppSettings["LicenseServiceUrl"] + operation, JsonConvert.SerializeObject(input)));
            }
        }

        public LicenseDto GenerateLicenseKey(LicenseDto licenseDto) => Call<LicenseDto>("generate", licenseDto);
        public LicenseDto ActivateLicense(LicenseDto licenseDto) => Call<LicenseDto>("activate", licenseDto);
        public LicenseDto DeactivateLicense(LicenseDto licenseDto) => Call<LicenseDto>("deactivate", licenseDto);
        /// <summary>
        /// The body is an anonymous object holding the licence as Guid.
        /// </summary>
        public LicenseDto GetLicenseStatus(string licenseGuid) => Call<LicenseDto>("status", new { Guid = licenseGuid });
        public LicenseDto CheckServerLicenseStatus(string serverGuid, string licenseGuid) => Call<LicenseDto>("check", new { ServerGuid = serverGuid, Guid = licenseGuid });
        public LicenseDto UpgradeLicense(LicenseDto licenseDto) => Call<LicenseDto>("upgrade", licenseDto);
        /// <summary>
        /// The server's Ip goes in the ServerGuid field. A null serverInfo sends a null ServerGuid.
        /// </summary>
        public ClickAppStatusDto GetClickAndInstallAppsStatus(ServerDto serverInfo) => Call<ClickAppStatusDto>("click-and-install-apps", new { ServerGuid = serverInfo?.Ip });
    }
}
