/*
 * Holds the settings of an Exchange server role as an ASP.NET MVC model. Form posts bind into its
 * string, bool and int properties, and the two SelectList properties carry dropdown choices to the
 * view. Validation is declared with attributes rather than code. LocalizedRequired marks fields
 * that must always be filled, while RequiredIf makes the shared network fields required only when
 * IsSharedNetworkEnabled is set. UncModel and PrimaryServerList are smaller models: one carries a
 * shared path with its credentials, the other a single primary server name.
 */
#region using directives

using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Attributes.Validation.Enums;

#endregion

namespace BRARENEX.Web.Models.ServerRoles
{
    /// <summary>
    /// Every property is an auto-property with no logic, so its value comes only from model binding
    /// or from whoever fills the model.
    /// </summary>
    public class ExchangeServerRole
    {
        private string selectedExchangeServerType;
		private string selectedBlackBerryServer;
		private bool blackBerryServiceEnabled;
        private bool srvRecordEnabled;
        private string srvHostName;
        private string actAsBackupServerOnly;
        private string mailMxIpAddress;
        private string clientAccessServer;
        private string owaAccessUrl;
        private string publicFolderServer;
        private string domainController;
        private string rootOu;
        private string hostName;
        private string administratorLogin;
        private string administratorPassword;
        private string databaseSelectionMode;
        private string activeDirectoryMode;
        private string domainAdministrator;
        private string domainPassword;
		private SelectList exchangeServerTypes;
		private string segregationAttribute;
        private SelectList blackberryServersList;
        private string proxyServer;
        private bool isSharedNetworkEnabled;
        private string sharedNetworkPath;
        private string sharedNetworkPathUser;
        private string sharedNetworkPathPassword;
        private int deleteFileAfterHours;
        private bool autoDeleteAfterDownload;
        private bool dontSetPasswordToNeverExpire;
        private bool isListObjectEnabledOnServer;

        public string SelectedExchangeServerType { get; set; }

        public string SelectedBlackBerryServer { get; set; }

        public bool BlackBerryServiceEnabled { get; set; }

        public bool SrvRecordEnabled { get; set; }

        /// <summary>
        /// The two arguments pick the localized required message by group and key, and keys such as
        /// JS7 are used as they stand. The requirement holds whatever SrvRecordEnabled is, since
        /// this attribute takes no condition.
        /// </summary>
        [LocalizedRequired("exchange-server", "JS7")]
        public string SrvHostName { get; set; }

        public string ActAsBackupServerOnly { get; set; }

	    [LocalizedRequired("exchange-server", "JS4")]
        public string MailMxIpAddress { get; set; }

        public string ClientAccessServer { get; set; }

	    [LocalizedRequired("exchange-server", "JS8")]
        public string OwaAccessUrl { get; set; }

        public string PublicFolderServer { get; set; }

        public string DomainController { get; set; }

	    [LocalizedRequired("exchange-server", "JS3")]
        public string RootOu { get; set; }

	    [LocalizedRequired("exchange-server", "JS5")]
        public string HostName { get; set; }

	    [LocalizedRequired("exchange-server", "JS6")]
        public string AdministratorLogin { get; set; }

        /// <summary>
        /// AllowHtml lets the password contain characters such as angle brackets that MVC request
        /// validation would otherwise reject on post. UIHint Password makes the editor use the
        /// Password template.
        /// </summary>
        [UIHint("Password")][AllowHtml]
        [LocalizedRequired("exchange-server", "JS1")]
        public string AdministratorPassword { get; set; }

        public string DatabaseSelectionMode { get; set; }

        public string ActiveDirectoryMode { get; set; }

	    /// <summary>
	    /// This passes the same group and key pair as AdministratorLogin, so both fields report the
	    /// same required message. DomainPassword likewise shares JS1 with AdministratorPassword.
	    /// </summary>
	    [LocalizedRequired("exchange-server", "JS6")]
        public string DomainAdministrator { get; set; }

        [AllowHtml]
        [LocalizedRequired("exchange-server", "JS1")]
        [UIHint("Password")]
        public string DomainPassword { get; set; }

        /// <summary>
        /// Carries the dropdown options to the view for rendering.
        /// </summary>
        public SelectList ExchangeServerTypes { get; set; }

        public string SegregationAttribute { get; set; }

        public SelectList BlackberryServersList { get; set; }
        public string ProxyServer { get; set; }
        public bool IsSharedNetworkEnabled { get; set; }

        /// <summary>
        /// RequiredIf makes this field required only when IsSharedNetworkEnabled equals true. For
        /// example, with the flag false an empty path passes, and with it true an empty path fails
        /// with the NetworkPathRequired message. The three fields below follow the same rule with
        /// their own message keys.
        /// </summary>
        [RequiredIf("IsSharedNetworkEnabled", Operator.EqualTo, true, "exchange-server", "NetworkPathRequired")]
        public string SharedNetworkPath { get; set; }

        [RequiredIf("IsSharedNetworkEnabled", Operator.EqualTo, true, "exchange-server", "NetworkPathUserNameRequired")]
        public string SharedNetworkPathUser { get; set; }

        [AllowHtml]
        [RequiredIf("IsSharedNetworkEnabled", Operator.EqualTo, true, "exchange-server", "NetworkPathPasswordRequired")]
        [UIHint("Password")]
        public string SharedNetworkPathPassword { get; set; }

        [RequiredIf("IsSharedNetworkEnabled", Operator.EqualTo, true, "exchange-server", "DeletePSTFile")]
        public int DeleteFileAfterHours { get; set; }
        public bool AutoDeleteAfterDownload { get; set; }
        public bool DontSetPasswordToNeverExpire { get; set; }
        public bool IsListObjectEnabledOnServer { get; set; }
    }

    /// <summary>
    /// Holds the same three shared-path values as ExchangeServerRole, without the enable flag or
    /// any validation attributes, so the path and credentials can be passed on their own.
    /// </summary>
    public class UncModel
    {
        private string sharedNetworkPath;
        private string sharedNetworkPathUser;
        private string sharedNetworkPathPassword;

        public string SharedNetworkPath { get; set; }
        public string SharedNetworkPathUser { get; set; }
        public string SharedNetworkPathPassword { get; set; }
    }
    /// <summary>
    /// Carries one primary server name as a plain string with no validation.
    /// </summary>
    public class PrimaryServerList
    {
        private string primaryServer;

        public string PrimaryServer { get; set; }
    }
}
