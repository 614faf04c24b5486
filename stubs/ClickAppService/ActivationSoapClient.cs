// Stand-in for the ClickApp activation service (outside: the vendor's licence, serial-activation
// and ClickApps SOAP service, whose generated client ActivationSoap.cs names) and for the ClickApp's
// local side that ThirdPartyAppTransaction asks (its activation record on this server). Compiled
// into the API. It is a licence service: every call answers refused, it makes, validates and
// accepts no serial or key, so the licence check stays in force.
using System;
using System.Globalization;
using System.Threading.Tasks;
using BRARENEX.Common.Logging;

namespace BRARENEX.Workflow.Apis.ClickAppService
{
    /// <summary>The service's answer (of a serial's check, its state): IsSuccess false and the reason when it refuses.</summary>
    public class HCResponse
    {
        public bool IsSuccess { get; set; }
        public string ResponseMessage { get; set; }
        public bool IsSerialValid { get; set; }
        public bool IsActive { get; set; }
        public bool IsExpired { get; set; }
        public DateTime? ExpirationDate { get; set; }
    }

    public enum SerialStatus
    {
        NotValided,
        Valided,
        SerialIdExpired
    }

    /// <summary>This installation's activation record: the serial it was activated with and its state.</summary>
    public class ActivationSerial
    {
        public string ActivationCode { get; set; }
        public SerialStatus Status { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public string CountryCode { get; set; }
    }

    /// <summary>
    /// The ClickApp's side on this server: it asks the activation service about a serial and keeps
    /// the installation's activation record, which only an activation the service accepted would
    /// give (none here).
    /// </summary>
    public class ClickAppActivationService
    {
        private static ActivationSerial _activationSerial;

        public HCResponse CheckIsSerialKeyExpiredOrInvalid(string serial)
        {
            return new ActivationSoapClient().GetSerialKeyInfo(serial, Environment.MachineName, new Random().Next().ToString());
        }

        public ActivationSerial GetActivationSerial() => _activationSerial;

        public void UpdateActivationSerial(ActivationSerial serial) => _activationSerial = serial;

        /// <summary>Whether this server holds an activated ClickApp installation.</summary>
        public bool CheckInstallationExistence() => _activationSerial != null;

        public string GetClientsCountryCode() => RegionInfo.CurrentRegion.TwoLetterISORegionName;

        public void CreateUndefinedUpdateLog() => Logger.Info("ClickApp: the activation service gave no answer about the serial.");
    }

    public static class ServiceLocator
    {
        public static ClickAppActivationService ClickAppService { get; } = new ClickAppActivationService();
    }

    public class ActivationSoapClient : ActivationSoap
    {
        public const string RefusedMessage = "The activation service refuses: this installation holds no licence.";

        private static HCResponse Refused() => new HCResponse { IsSuccess = false, ResponseMessage = RefusedMessage };

        public HCResponse ActivateSerial(string SerialKey, string SystemHash, string SystemName, string RandomNumber, string BuildReleaseDate, string ContactName, string ContactCompany, string ContactEmail, string ContactPhone, string ContactCountry) => Refused();
        public Task<HCResponse> ActivateSerialAsync(string SerialKey, string SystemHash, string SystemName, string RandomNumber, string BuildReleaseDate, string ContactName, string ContactCompany, string ContactEmail, string ContactPhone, string ContactCountry) => Task.FromResult(Refused());
        public HCResponse ActivateSerialKey(string SerialKey, string SystemHash, string SystemName, string RandomNumber, string BuildReleaseDate, string ContactName, string ContactCompany, string ContactEmail, string ContactPhone, string ContactCountry, System.Xml.XmlNode OptionalParam) => Refused();
        public Task<HCResponse> ActivateSerialKeyAsync(string SerialKey, string SystemHash, string SystemName, string RandomNumber, string BuildReleaseDate, string ContactName, string ContactCompany, string ContactEmail, string ContactPhone, string ContactCountry, System.Xml.XmlNode OptionalParam) => Task.FromResult(Refused());
        public HCResponse Deactivate(string SerialKey, string SystemHash, string RandomNumber) => Refused();
        public Task<HCResponse> DeactivateAsync(string SerialKey, string SystemHash, string RandomNumber) => Task.FromResult(Refused());
        public HCResponse GetSerialKeyInfo(string SerialKey, string SystemHash, string RandomNumber) => Refused();
        public Task<HCResponse> GetSerialKeyInfoAsync(string SerialKey, string SystemHash, string RandomNumber) => Task.FromResult(Refused());
        public HCResponse ValidateSSUP(string SerialKey, string SystemHash, string BuildReleaseDate, string RandomNumber) => Refused();
        public Task<HCResponse> ValidateSSUPAsync(string SerialKey, string SystemHash, string BuildReleaseDate, string RandomNumber) => Task.FromResult(Refused());
        public HCResponse GetHostMessages(string SerialKey, string SystemName, string SystemHash, string Email, string RandomNumber) => Refused();
        public Task<HCResponse> GetHostMessagesAsync(string SerialKey, string SystemName, string SystemHash, string Email, string RandomNumber) => Task.FromResult(Refused());
        public HCResponse GetHostMessagesEx(string RandomNumber) => Refused();
        public Task<HCResponse> GetHostMessagesExAsync(string RandomNumber) => Task.FromResult(Refused());
        public HCResponse SubmitSPLAReport(string SerialKey, string SystemHash, string SystemName, string RandomNumber, string ServiceType, System.Xml.XmlNode ReportParam) => Refused();
        public Task<HCResponse> SubmitSPLAReportAsync(string SerialKey, string SystemHash, string SystemName, string RandomNumber, string ServiceType, System.Xml.XmlNode ReportParam) => Task.FromResult(Refused());
        public HCResponse GetClickApps(string RandomNumber) => Refused();
        public Task<HCResponse> GetClickAppsAsync(string RandomNumber) => Task.FromResult(Refused());
        public HCResponse GetUtility(string RandomNumber, string UtilityName) => Refused();
        public Task<HCResponse> GetUtilityAsync(string RandomNumber, string UtilityName) => Task.FromResult(Refused());
        public HCResponse GetProducts(string RandomNumber, int ProductType) => Refused();
        public Task<HCResponse> GetProductsAsync(string RandomNumber, int ProductType) => Task.FromResult(Refused());
    }
}
