using System;
using System.Configuration;

namespace BRARENEX.Workflow.Apis.ClickAppService
{
    /// <summary>
    /// The ClickApp of this installation: its version (appSetting ClickAppVersion), the comparison
    /// of versions and the client of the activation service.
    /// </summary>
    public static class ThirdPartyAppConfigHelper
    {
        public static string GetClickAppInstalledVersion()
        {
            return ConfigurationManager.AppSettings["ClickAppVersion"];
        }

        public static bool IsEqualOrGreaterThanVersion(Version version, Version other)
        {
            return version.CompareTo(other) >= 0;
        }

        /// <summary>Status 0 with the activation service's client for the server at ip.</summary>
        public static ClickAppServiceResponse GetClickAppService(string ip, bool isCloudUpdate)
        {
            return new ClickAppServiceResponse { Status = 0, ActivationService = new ActivationSoapClient() };
        }
    }

    public class ClickAppServiceResponse
    {
        public int Status { get; set; }
        public ActivationSoapClient ActivationService { get; set; }
    }

    public static class ThirdPartyAppConfigValidator
    {
        public static void ValidateIsUpdateAvailableRequest(int userId)
        {
            if (userId <= 0)
            {
                throw new ArgumentException("Please provide a valid user id.");
            }
        }
    }
}
