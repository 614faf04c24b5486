using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Attributes.Validation.Enums;

namespace BRARENEX.Web.Models.ServerRoles
{
    /// <summary>
    /// Mail Server Role
    /// </summary>
    public class MailServerRole
    {

        #region Mail Server Properties

        /// <summary>
        /// Gets or sets the mail server types.
        /// </summary>
        /// <value>The mail server types.</value>
        public SelectList MailServerTypes { get; set; }
        
        /// <summary>
        /// Gets or sets the selected mail server type.
        /// </summary>
        /// <value>The selected mail server type.</value>
        public string SelectedMailServerType { get; set; }

        /// <summary>
        /// Gets or sets the API port.
        /// </summary>
        /// <value>The port.</value>
        public string Port { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is HTTPS.
        /// </summary>
        /// <value><c>true</c> if this instance is HTTPS; otherwise, <c>false</c>.</value>
        public bool IsHttps { get; set; } = true;

        /// <summary>
        /// Gets or sets the mail server IP.
        /// </summary>
        /// <value>The mail server.</value>
        [LocalizedRequired("mail-server", "JS1")]
        public string ServerIp { get; set; }

        /// <summary>
        /// Gets or sets the mail access URL.
        /// </summary>
        /// <value>The mail access URL.</value>
        public string MailAccessUrl { get; set; }

        /// <summary>
        /// Gets or sets the admin user.
        /// </summary>
        /// <value>The admin user.</value>
        [RequiredIf("SelectedMailServerType", Operator.EqualTo, "smartermail", "mail-server", "JS3")]
        public string AdminUser { get; set; }
        
        /// <summary>
        /// Gets or sets the admin password.
        /// </summary>
        /// <value>The admin password.</value>
        [UIHint("Password")]
        [AllowHtml]
        [RequiredIf("SelectedMailServerType", Operator.EqualTo, "smartermail", "mail-server", "JS11")]
        public string AdminPassword { get; set; }

        /// <summary>
        /// Gets or sets the confirm user password.
        /// </summary>
        /// <value>The confirm user password.</value>
        [UIHint("Password")]
        [AllowHtml]
        [EqualTo("AdminPassword", "mail-server", "JS10")]
        public string ConfirmAdminPassword { get; set; }

        /// <summary>
        /// Gets or sets the mail admin URL.
        /// </summary>
        /// <value>The mail admin URL.</value>
        public string MailAdminUrl { get; set; }

        /// <summary>
        /// Gets or sets the merak ip binding.
        /// </summary>
        /// <value>The merak ip binding.</value>
        [RequiredIf("SelectedMailServerType", Operator.EqualTo, "icewarp", "mail-server", "JS3")]
        public string MerakIpBinding { get; set; }

        /// <summary>
        /// Gets or sets the install path.
        /// </summary>
        /// <value>The install path.</value>
        public string InstallPath { get; set; }

        /// <summary>
        /// Gets or sets the database.
        /// </summary>
        /// <value>The database.</value>
        public string Database { get; set; }

        /// <summary>
        /// Gets or sets the administrator.
        /// </summary>
        /// <value>The administrator.</value>
        public string ListAdministrator { get; set; }

        /// <summary>
        /// Gets or sets the postfix conf file path.
        /// </summary>
        /// <value>The postfix conf file path.</value>
        public string ConfFilePath { get; set; }


        /// <summary>
        /// Gets or sets the postfix master pid file path.
        /// </summary>
        /// <value>The postfix master pid path.</value>
        public string MailPidFile { get; set; }

        /// <summary>
        /// Gets or sets the postfix master service path.
        /// </summary>
        /// <value>The postfix master service file path.</value>
        public string MailServiceFile { get; set; }

        /// <summary>
        /// Gets or sets the SMTP authentication.
        /// </summary>
        /// <value>The SMTP authentication.</value>
        public string SmtpAuthentication { get; set; }

        #region Dovecot

        /// <summary>
        /// Gets or sets the vpop home directory.
        /// </summary>
        /// <value>The vpop home directory.</value>
        public string VpopHomeDirectory { get; set; }

        #endregion

        #region Qmail

        /// <summary>
        /// Gets or sets the qmail home directory.
        /// </summary>
        /// <value>The qmail home directory.</value>
        public string QmailHomeDirectory { get; set; }

        #endregion

        #region Dovecot

        /// <summary>
        /// Gets or sets the dovecot conf file.
        /// </summary>
        /// <value>The dovecot conf file.</value>
        public string DovecotConfFile { get; set; }

        
        /// <summary>
        /// Gets or sets the dovecot service file path.
        /// </summary>
        /// <value>The dovecot service file path.</value>
        public string DovecotServiceFile { get; set; }

        #endregion

        #region Mdaemon

        /// <summary>
        /// Gets or sets the external DLL path.
        /// </summary>
        /// <value>The external DLL path.</value>
        public string ExternalDllPath { get; set; }

        /// <summary>
        /// Gets or sets the dsn password.
        /// </summary>
        /// <value>The dsn password.</value>
        [UIHint("Password")]
        [AllowHtml]
        public string DsnPassword { get; set; }

        /// <summary>
        /// Gets or sets the confirm dsn password.
        /// </summary>
        /// <value>The confirm dsn password.</value>
        [UIHint("Password")]
        [EqualTo("DsnPassword", "mail-server", "JS10")]
        [AllowHtml]
        public string ConfirmDsnPassword { get; set; }

        /// <summary>
        /// Gets or sets the m daemon port.
        /// </summary>
        /// <value>The m daemon port.</value>
        public string MDaemonPort { get; set; }

        /// <summary>
        /// Gets or sets the virtual dir path.
        /// </summary>
        /// <value>The virtual dir path.</value>
        public string VirtualDirPath { get; set; }
        
        /// <summary>
        /// Gets or sets the name of the dsn.
        /// </summary>
        /// <value>The name of the dsn.</value>
        public string DsnName { get; set; }

        /// <summary>
        /// Gets or sets the root address.
        /// </summary>
        /// <value>The root address.</value>
        public string RootAddress { get; set; }

        /// <summary>
        /// Gets or sets the system DSN.
        /// </summary>
        /// <value>The system DSN.</value>
        public string SystemDsn { get; set; }

        /// <summary>
        /// Gets or sets the dsn username.
        /// </summary>
        /// <value>The dsn username.</value>
        public string DsnUsername { get; set; }
        #endregion

        #endregion
    }
}
