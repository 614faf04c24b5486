/*
 * Form models for one SQL or one MySQL instance, where attributes supply validation: each required
 * field passes a section name and message key, and each confirm field is matched by name against
 * its admin password.
 */
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using BRARENEX.Web.Attributes.Validation;

namespace BRARENEX.Web.Models.ServerRoles
{
    public class SqlInstance
    {
        [LocalizedRequired("database-server", "JS1")]
        public string ServerName { get; set; }

        public string DatabasePath { get; set; }

        [LocalizedRequired("database-server", "JS2")]
        public string IpAddress { get; set; }

        [LocalizedRequired("database-server", "JS3")]
        public string Port { get; set; }

        [LocalizedRequired("database-server", "JS4")]
        public string AdminName { get; set; }

        /// <summary>
        /// UIHint selects the view template named Password, and AllowHtml lets MVC request
        /// validation accept markup characters that a password may contain.
        /// </summary>
        [UIHint("Password")]
        [LocalizedRequired("database-server", "JS5")]
        [AllowHtml]
        public string SqlAdminPassword { get; set; }

        /// <summary>
        /// Unlike SqlAdminPassword, this has no required or match rule and no password template
        /// hint.
        /// </summary>
        [AllowHtml]
        public string AdminPassword { get; set; }

        /// <summary>
        /// EqualTo names the compared property as a string, so renaming SqlAdminPassword means
        /// updating this argument too.
        /// </summary>
        [UIHint("Password")]
        [EqualTo("SqlAdminPassword", "database-server", "JS6")]
        [LocalizedRequired("database-server", "JS11")]
        [AllowHtml]
        public string SqlConfirmPassword { get; set; }

        [LocalizedRequired("database-server", "JS7")]
        public string IsAvailabilityGroup { get; set; }
    }

    /// <summary>
    /// Same shape as SqlInstance, with InstallPath in place of DatabasePath, no availability group
    /// field, and the same message keys.
    /// </summary>
    public class MySqlInstance
    {
        [LocalizedRequired("database-server", "JS1")]
        public string ServerName { get; set; }

        public string InstallPath { get; set; }

        [LocalizedRequired("database-server", "JS2")]
        public string IpAddress { get; set; }

        [LocalizedRequired("database-server", "JS3")]
        public string Port { get; set; }

        [LocalizedRequired("database-server", "JS4")]
        public string AdminName { get; set; }

        [LocalizedRequired("database-server", "JS5")]
        [AllowHtml]
        [UIHint("Password")]
        public string MySqlAdminPassword { get; set; }

        [AllowHtml]
        public string AdminPassword { get; set; }

        [UIHint("Password")]
        [EqualTo("MySqlAdminPassword", "database-server", "JS6")]
        [LocalizedRequired("database-server", "JS11")]
        [AllowHtml]
        public string MySqlConfirmPassword { get; set; }
    }
}
