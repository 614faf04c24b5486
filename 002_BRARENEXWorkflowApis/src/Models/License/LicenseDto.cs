using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace BRARENEX.Workflow.Apis.Models.License
{
    /// <summary>A licence key of a server as the licence service answers it.</summary>
    public class LicenseDto
    {
        [Required]
        public string LicenseKey { get; set; }
        public int ServerId { get; set; }
        public string Guid { get; set; }
        public string ServerGuid { get; set; }
        public string Key { get; set; }
        public string HardwareId { get; set; }
        public int Type { get; set; }
        public bool? IsClickAndInstallAppsEnabled { get; set; }
        public DateTime? ExpirationDate { get; set; }
        public bool IsActive { get; set; }
        public bool IsExpired { get; set; }
        public List<string> Features { get; set; }
        public int IsBlocked { get; set; }
        public string FingerPrintStatus { get; set; }
        public int Status { get; set; }
        public int StatusCode { get; set; }
        public string Message { get; set; }

        // What LicenseTransaction sends and reads: the server's group and keys, and the service's answer.
        public string GroupKey { get; set; }
        public string GroupGuid { get; set; }
        public string hashGid { get; set; }
        public string Password { get; set; }
        public bool serverLicense { get; set; }
        public LicenseDto License { get; set; }
        public string Exception { get; set; }
        public DateTime? ExpireDate { get; set; }
        public DateTime? CreatedDate { get; set; }
        public string FingerPrint { get; set; }
        public double TotalMatch { get; set; }
    }

    /// <summary>A server's licence state as its server reports it.</summary>
    public class CheckLicenseDto
    {
        public string ServerGroupGuid { get; set; }
        public int? ServerStatus { get; set; }
        public string ServerMessage { get; set; }
    }

    /// <summary>Whether the licence allows the click-and-install apps.</summary>
    public class ClickAppStatusDto
    {
        public bool IsEnabled { get; set; }
        public int StatusCode { get; set; }
        public string Message { get; set; }
    }
}
