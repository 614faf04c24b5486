/*
 * Defines two MVC view models for server-role setup forms. The first holds a virtualization
 * server's connection, credentials, networking, bandwidth, resource-threshold, failover and
 * archive settings, with rules declared through attributes. Most of those attributes pair the
 * "virtualization-server" section with a message key, and EqualTo and NotEqualTo compare one
 * property against another named property. The second wraps an IaaS configuration model together
 * with the selected provider, its enabled flag, a list of server types, and server and role
 * identifiers. The two classes share no state, but both carry the selected type and a SelectList
 * of types for a dropdown.
 */
using System;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Common.Constants;
using BRARENEX.Web.Attributes.Validation;
using System.Web.Mvc;
using BRARENEX.Web.Models.Iaas;

namespace BRARENEX.Web.Models.ServerRoles
{
    /// <summary>
    /// Form model whose validation comes entirely from attributes. No code runs in the class, so
    /// the rules hold only when the MVC model binder validates a posted instance.
    /// </summary>
    public class VirtualizationServerRole
    {
        /// <summary>
        /// Has no validation attribute, so a post without a selection still binds to null.
        /// </summary>
        public string SelectedVirtualizationServerType { get; set; }

        /// <summary>
        /// Server Name/IP address
        /// </summary>
        [LocalizedRequired("virtualization-server", "JS1")]
        public string ServerName { get; set; }

        /// <summary>
        /// Server API Url
        /// </summary>
        [LocalizedRequired("virtualization-server", "JS11")]
        public string ServerApiUrl { get; set; }

        /// <summary>
        /// Administrator login name
        /// </summary>
        [LocalizedRequired("virtualization-server", "JS2")]
        public string AdministratorLogin { get; set; }

        /// <summary>
        /// Administrator password
        /// </summary>
        [LocalizedRequired("virtualization-server", "JS3")]
        [UIHint("Password")]
        [System.Web.Mvc.AllowHtml]
        public string AdministratorPassword { get; set; }

        /// <summary>
        /// Administrator password confirmation
        /// </summary>
        [UIHint("Password")]
        [System.Web.Mvc.AllowHtml]
        [EqualTo("AdministratorPassword", "virtualization-server", "JS4")]
        public string ConfirmPassword { get; set; }

        /// <summary>
        /// Virtual machine root path
        /// </summary>
        [LocalizedRequired("virtualization-server", "JS5")]
        public string VirtualMachineRootPath { get; set; }

        /// <summary>
        /// External vSwitch name
        /// </summary>
        public string ExternalNetworkName { get; set; }

        /// <summary>
        /// Has no rule of its own. It is the reference value for the NotEqualTo check on
        /// AlternateDns.
        /// </summary>
        public string PreferredDns { get; set; }

        /// <summary>
        /// Declares that the alternate DNS must differ from PreferredDns. A failure reports under
        /// message key "JS14".
        /// </summary>
        [NotEqualTo("PreferredDns", "virtualization-server", "JS14")]
        public string AlternateDns { get; set; }

        /// <summary>
        /// Internal vSwitch name
        /// </summary>
        public string InternalNetworkName { get; set; }

        /// <summary>
        /// Enable Bandwidth manamgement
        /// </summary>
        public bool BandwidthManagement { get; set; }

        /// <summary>
        /// Enable this setting to manage bandwidth usage of existing vm
        /// </summary>
        public bool EnableBandwidthOnExisting { get; set; }


        /// <summary>
        /// 3rd Party Bandwdith Tool
        /// </summary>
        public bool ThirdPartyBandwidthTool { get; set; }

        /// <summary>
        /// A string kept next to the ThirdPartyBandwidthTool flag. No attribute constrains its
        /// content.
        /// </summary>
        public string BandwidthTools { get; set; }


        /// <summary>
        /// Bandwidth Parser Path
        /// </summary>
        [LocalizedRequired("virtualization-server", "JS8")]
        public string BandwidthParserPath { get; set; }

        /// <summary>
        /// Bandwidth Log Folder
        /// </summary>
        [LocalizedRequired("virtualization-server", "JS9")]
        public string BandwidthLogFolder { get; set; }

        /// <summary>
        /// Bandwidth Report Folder
        /// </summary>
        [LocalizedRequired("virtualization-server", "JS10")]
        public string BandwidthReportFolder { get; set; }

        /// <summary>
        /// Hyper vserion
        /// </summary>
        public int HyperVVersion { get; set; }

        /// <summary>
        ///VmWare version
        /// </summary>
        public int VmWareVersion { get; set; }

        /// <summary>
        /// Server Version
        /// </summary>
        public int Version { get; set; }

        /// <summary>
        /// The model binder matches form fields by exact property name, so changing this casing
        /// changes which posted field fills it.
        /// </summary>
        public bool internalNetworkEnabled { get; set; } 
       
        public string DataStoreName { get; set; }

        /// <summary>
        /// Provider enabled
        /// </summary>
        public bool ProviderEnabled { get; set; }

        /// <summary>
        /// Server Types
        /// </summary>
        public SelectList VirtualizationServerTypes { get; set; }


        public bool RepositoryManagement { get; set; }

        public string CacheLocation { get; set; }

        /// <summary>
        /// Being a non-nullable int, this holds 0 in a newly constructed model until a value is
        /// bound. The same applies to the other two thresholds below.
        /// </summary>
        [LocalizedRequired("virtualization-server", "JS15")]
        public int RamThreshold { get; set; }

        [LocalizedRequired("virtualization-server", "JS16")]
        public int HardDriveThreshold { get; set; }

        [LocalizedRequired("virtualization-server", "JS17")]
        public int CpuCoresThreshold { get; set; }

        public string FingerPrints { get; set; }

        public bool FailoverClusteringEnabled { get; set; }

        [LocalizedRequired("virtualization-server", "JS18")]
        public string FailoverIp { get; set; }

        [LocalizedRequired("virtualization-server", "JS19")]
        public string FailoverUser { get; set; }

        /// <summary>
        /// AllowHtml lets request validation accept characters such as '&lt;' in the posted
        /// password instead of rejecting the request. The administrator password fields use the
        /// same attribute for the same reason.
        /// </summary>
        [LocalizedRequired("virtualization-server", "JS20")]
        [UIHint("Password")]
        [System.Web.Mvc.AllowHtml]
        public string FailoverPassword { get; set; }

        public bool ImageFileDeletion { get; set; }

        public int ImageFileDestination { get; set; }

        [LocalizedRequired("virtualization-server", "JS21")]
        public string ArchiveFolderPath { get; set; }
    }

    /// <summary>
    /// Same role information as above, but for IaaS. Each property simply reads and writes its
    /// private backing field, with no checks.
    /// </summary>
    public class IaasServerRole
    {
        private IaasConfigsModel _iaasConfigurationModel;
        private string _providerName;
        private bool _providerEnabled;
        private SelectList _virtualizationServerTypes;
        private int _serverId;
        private int _roleId;

        /// <summary>
        /// Leaves IaasConfig and VirtualizationServerTypes null and both IDs at 0. Callers must
        /// assign them before a view reads them.
        /// </summary>
        public IaasServerRole()
        { }

        public IaasConfigsModel IaasConfig
        {
            get { return _iaasConfigurationModel; }
            set { _iaasConfigurationModel = value; }
        }

        /// <summary>
        /// Stored in _providerName, so the selected type and the provider name are one value.
        /// </summary>
        public string SelectedVirtualizationServerType
        {
            get { return _providerName; }
            set { _providerName = value; }
        }
        /// <summary>
        /// Provider enabled
        /// </summary>
        public bool ProviderEnabled
        {
            get { return _providerEnabled; }
            set { _providerEnabled = value; }
        }

        /// <summary>
        /// Server Types
        /// </summary>
        public SelectList VirtualizationServerTypes
        {
            get { return _virtualizationServerTypes; }
            set { _virtualizationServerTypes = value; }
        }
        /// <summary>
        /// Zero until assigned, because int fields default to 0.
        /// </summary>
        public int ServerId { get { return _serverId; } set { _serverId = value; } }
        public int RoleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }
    }
}
