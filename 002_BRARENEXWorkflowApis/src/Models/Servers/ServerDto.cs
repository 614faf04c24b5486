using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Models.Servers
{
    /// <summary>
    /// A server row as the transactions hand it on (mapped from the Server entity); the credential
    /// list holds the credentials the lookup kept.
    /// </summary>
    public class ServerDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Ip { get; set; }
        public string InternalIpAddress { get; set; }
        public string ExternalIpAddress { get; set; }
        public string Domain { get; set; }
        public bool IsRemotePowerShellEnabled { get; set; }
        public string VendorBindingName { get; set; }
        /// <summary>The name the server has on its host (the scheduled services read it); its recorded name when unset.</summary>
        public string ActualName { get => _actualName ?? Name; set => _actualName = value; }
        private string _actualName;

        /// <summary>The vendor binding, by its name.</summary>
        public BindingDto VendorBinding => VendorBindingName == null ? null : new BindingDto { Name = VendorBindingName };

        public List<ServerCredentialDto> ServerCredential { get; set; }

        /// <summary>The user the server belongs to: the server rows hold no owner, so none (0).</summary>
        public int OwnerId => 0;

        /// <summary>The port of the server's remote shell when it is not the panel's default: the server rows hold none, so the default applies.</summary>
        public int? RemotePowerShellPort => null;

        // The server's licence as LicenseTransaction reads and keeps it (the IsLicensedGuidChanged
        // field is passed by reference). No website of another product's is recorded: WebSites is empty.
        public string IPAddress => Ip;
        public bool IsLicensedGuidChanged;
        public string LicenseGuid { get; set; }
        public string ServerGuid { get; set; }
        public string GroupGuid { get; set; }
        public string ServerPassword { get; set; }
        public string ApiKey { get; set; }
        public string HardwareId { get; set; }
        public bool IsClickAndInstallLicense { get; set; }
        public bool IsActive { get; set; }
        public string ServerMessage { get; set; }
        public string FingerPrintData { get; set; }
        public double FingerPrintMatchedPercentage { get; set; }
        public int WorkflowWebSiteId { get; set; }
        public readonly List<BindingDto> WebSites = new List<BindingDto>();
    }

    /// <summary>The licence data of a server the licence service answered for.</summary>
    public class ServerSyncDataDto
    {
        public int ServerId { get; set; }
        public string LicenseKey { get; set; }
        public string LicensedFeatures { get; set; }
        public System.DateTime LastModifiedDate { get; set; }
        public System.DateTime? ExpirationDate { get; set; }
        public bool IsDisabled { get; set; }
        public int StatusCode { get; set; }
        public string Message { get; set; }
    }

    public class ServerCredentialDto
    {
        public int Id { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool IsRemotePowerShellEnabled { get; set; }
        public BindingDto Binding { get; set; }
    }

    public class BindingDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
