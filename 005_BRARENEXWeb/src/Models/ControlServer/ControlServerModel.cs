namespace BRARENEX.Web.Models.ControlServer
{
    using Attributes.Validation;
    using Attributes.Validation.Enums;
    using Shared;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    
    /// <summary>
    /// Model for Control Server
    /// </summary>
    public class ControlServerModel : TemplateModel
    {
        #region Properties
        /// <summary>
        /// Gets or sets User Name
        /// </summary>
        [LocalizedRequired("control-server", "JS5")]
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets Server Id
        /// </summary>
        public int ServerId { get; set; }

        /// <summary>
        /// Gets or sets Control Server Id
        /// </summary>
        public int ControlServerId { get; set; }

        /// <summary>
        /// Gets or sets Control Server Name
        /// </summary>
        public string ControlServerName { get; set; }

        /// <summary>
        /// Gets or sets System Name
        /// </summary>
        public string SystemName { get; set; }

        /// <summary>
        /// Gets or sets Friendly Name
        /// </summary>
        public string FriendlyName { get; set; }

        /// <summary>
        /// Gets or sets Control Server IP
        /// </summary>
        [LocalizedRequired("control-server", "JS8")]
        public string ControlServerIP { get; set; }

        /// <summary>
        /// Gets or sets Domain Name
        /// </summary>
        public string DomainName { get; set; }

        /// <summary>
        /// Gets or sets Control Server URL
        /// </summary>
        [LocalizedRequired("control-server", "JS6")]
        public string Url { get; set; }

        /// <summary>
        /// Gets or sets User Id
        /// </summary>
        public int UserId { get; set; }

        /// <summary>
        /// Has no validation attribute; binds false when the posted form omits it.
        /// </summary>
        public Boolean ForAllProvisioningServers { get; set; }

        /// <summary>
        /// Bound like the other flags and set to false when absent from the request.
        /// </summary>
        public Boolean IsAnyServerConfigured { get; set; }

        /// <summary>
        /// Stands apart from ForAllProvisioningServers; the model enforces no link between the two
        /// flags.
        /// </summary>
        public Boolean IsAllProvisioningServerConfigured { get; set; }

        /// <summary>
        /// Gets or sets Is General
        /// </summary>
        public bool IsGeneral { get; set; }
        /// <summary>
        /// Gets or sets Is Hidden
        /// </summary>
        public bool IsHidden { get; set; }
        /// <summary>
        /// Gets or sets Api User Id
        /// </summary>
        public int ApiUserId { get; set; }

        /// <summary>
        /// Gets or sets Servers list
        /// </summary>
        public IList<int> ServersList { get; set; }

        /// <summary>
        /// Gets or sets Provisioning Server Id
        /// </summary>
        public int ProvisioningServerId { get; set; }
        /// <summary>
        /// Gets or sets Provisioning Server Ip
        /// </summary>
        public string ProvisioningServerIp { get; set; }
        /// <summary>
        /// Gets or sets Provisioning Server Name
        /// </summary>
        public string ProvisioningServerName { get; set; }
        /// <summary>
        /// Gets or sets Manage Server Display Name
        /// </summary>
        public string ManageServerDisplayName { get; set; }
        /// <summary>
        /// Gets or sets Task Name
        /// </summary>
        public string TaskName { get; set; }
        /// <summary>
        /// Gets or sets Task Status
        /// </summary>
        public bool TaskStatus { get; set; }
        /// <summary>
        /// Gets or sets Start Time
        /// </summary>
        public DateTime StartTime { get; set; }
        /// <summary>
        /// Gets or sets Interval
        /// </summary>
        public string Interval { get; set; }
        /// <summary>
        /// Gets or sets New Task Status
        /// </summary>
        public bool NewTaskStatus { get; set; }
        /// <summary>
        /// Gets or sets Is Ad Group Auth Enabled
        /// </summary>
        public bool IsAdGroupAuthEnabled { get; set; }

        /// <summary>
        /// Gets or sets Ad User Name
        /// </summary>
        [RequiredIf("IsAdGroupAuthEnabled", Operator.EqualTo, true, "control-server", "AdUserNameReq")]
        public string AdUserName { get; set; }

        /// <summary>
        /// Gets or sets Ad User Password
        /// </summary>
        [RequiredIf("IsAdGroupAuthEnabled", Operator.EqualTo, true, "control-server", "AdUserPasswordReq"), UIHint("Password")]
        public string AdUserPassword { get; set; }
        /// <summary>
        /// Gets Server Display Name
        /// </summary>
        public string ServerDisplayName
        {
            // Picks the first non-blank of FriendlyName, SystemName, ControlServerIP,
            // ControlServerName, in that order; returns an empty string, never null, when all four
            // are null or whitespace.
            get
            {
                var serverDisplayName = string.Empty;
                // Whitespace-only values count as blank and fall through, so a FriendlyName of "
                // " yields SystemName instead.
                if (!string.IsNullOrWhiteSpace(FriendlyName))
                {
                    serverDisplayName = FriendlyName;
                }
                else if (!string.IsNullOrWhiteSpace(SystemName))
                {
                    serverDisplayName = SystemName;
                }
                else if (!string.IsNullOrWhiteSpace(ControlServerIP))
                {
                    // The IP is tried before ControlServerName, so a server with an IP but no
                    // friendly or system name shows its IP.
                    serverDisplayName = ControlServerIP;
                }
                else if (!string.IsNullOrWhiteSpace(ControlServerName))
                {
                    serverDisplayName = ControlServerName;
                }
                // Computed on every read and has no setter, so changing any of the four source
                // properties changes the shown name.
                return serverDisplayName;
            }
        }
        /// <summary>
        /// Gets or sets LicenseStatus
        /// </summary>
        public string LicenseStatus { get; set; }

        /// <summary>
        /// Gets the LicenseStatus
        /// </summary>
        public string LicenseStatusDisplay
        {
            // Read-only view of LicenseStatus for display; the stored value is left unchanged.
            get
            {
                // Puts a space on each side of every hyphen, so "Trial-Expired" shows as "Trial -
                // Expired"; null or whitespace-only input gives an empty string.
                return !string.IsNullOrWhiteSpace(LicenseStatus) ? LicenseStatus.Replace("-", " - ") : string.Empty;
            }
        }
        #endregion
    }
}
