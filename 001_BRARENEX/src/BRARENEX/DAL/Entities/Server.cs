using System;
using System.Collections.Generic;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A managed server and the credentials the panel reaches it with.
    /// </summary>
    public class Server : BusinessBaseObject
    {
        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>The name the server has on its host: its recorded name (the scheduled services read it).</summary>
        public string ActualName => Name;
        public string Ip { get; set; }
        public string InternalIpAddress { get; set; }
        public string ExternalIpAddress { get; set; }
        public string Domain { get; set; }
        public string VendorBindingName { get; set; }
        public bool IsRemotePowerShellEnabled { get; set; }
        public List<ServerCredential> ServerCredential { get; set; }

        // The server's licence: its GUIDs, key and features as the licence service gave them.
        public string LicenseGuid { get; set; }
        public bool IsLicensedGuidChanged { get; set; }
        public string ServerGuid { get; set; }
        public string GroupGuid { get; set; }
        public string GroupId { get; set; }
        public bool LicenseStatus { get; set; }
        public bool IsClickAndInstallLicense { get; set; }
        public string LicenseKey { get; set; }
        public string LicensedFeatures { get; set; }
        public string HardwareId { get; set; }
        public string ServerMessage { get; set; }
        public string ApiKey { get; set; }
        public bool IsActive { get; set; }
        public string FingerPrintData { get; set; }
        public double FingerPrintMatchedPercentage { get; set; }
        public int WorkflowWebSiteId { get; set; }

        /// <summary>The password the licence service knows the server by: its first credential's.</summary>
        public string ServerPassword => ServerCredential?.Count > 0 ? ServerCredential[0].Password : null;
    }
}
