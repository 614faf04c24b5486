/*
 * View-model classes that hold server-role settings for the web server, each property carrying MVC
 * data-annotation rules that model binding and validation apply. Required fields use
 * LocalizedRequired with a "web-server" group and a key. Password fields pair with a confirm field
 * that EqualTo checks by property name. Several classes inherit Enabled and add nothing of their
 * own.
 */
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using BRARENEX.Web.Attributes.Validation;

namespace BRARENEX.Web.Models.ServerRoles
{
    /// <summary>
    /// Php, PerlObject, DotNetObject and ColdFusionObject derive from Path, so each also requires
    /// InstallPath.
    /// </summary>
    public class Path
    {
        [LocalizedRequired("web-server", "JS14")]
        public string InstallPath { get; set; }
    }

    public class ComObject : Enabled
    {
    }

    public class IndexServerCatalog : Enabled
    {
    }

    public class Php : Path
    {
        public string Version { get; set; }
        /// <summary>
        /// FastCgiEnabled and SuExec both start as true on a new Php model unless bound input sets
        /// them.
        /// </summary>
        public bool FastCgiEnabled { get; set; } = true;
        public string Handler { get; set; }
        public string IniPath { get; set; }
    
        public bool SuExec { get; set; } = true;
        public string PhpFpmConfigFilePath { get; set; }
    }
    
    public class PerlObject : Path
    {
    }

    public class DotNetObject : Path
    {
    }


    public class ColdFusionObject : Path
    {
        /// <summary>
        /// AllowHtml exempts this value from request validation, so passwords with markup-like
        /// characters still bind; UIHint("Password") picks the Password editor template.
        /// </summary>
        [AllowHtml, UIHint("Password"), LocalizedRequired("web-server", "JS8")]
        public string ColdfusionPassword { get; set; }

        /// <summary>
        /// EqualTo names ColdfusionPassword as a string, so renaming that property means updating
        /// this argument.
        /// </summary>
        [AllowHtml, UIHint("Password"), EqualTo("ColdfusionPassword", "web-server", "JS7")]
        public string ConfirmColdfusionPassword { get; set; }
    }


    public class AwStat : Enabled
    {
    }


    public class DeepMetrixStat
    {
        public bool RemoteConfigured { get; set; } = true;

        public bool XspVersion { get; set; } = true;

        [LocalizedRequired("web-server", "JS1")]
        public string ServerIp { get; set; }

        [LocalizedRequired("web-server", "JS2")]
        public string Port { get; set; }

        [LocalizedRequired("web-server", "JS3")]
        public string AdminName { get; set; }

        [AllowHtml, UIHint("Password"), LocalizedRequired("web-server", "JS6")]
        public string AdminPassword { get; set; }


        [AllowHtml, UIHint("Password"), EqualTo("AdminPassword", "web-server", "JS7")]
        public string ConfirmAdminPassword { get; set; }
    }

    /// <summary>
    /// SmarterStat repeats DeepMetrixStat's admin and server fields without a shared base, so edits
    /// to one do not carry to the other.
    /// </summary>
    public class SmarterStat
    {
        public bool IsEnterpriseVersion { get; set; } = true;

        [LocalizedRequired("web-server", "JS3")]
        public string AdminName { get; set; }

        [AllowHtml, UIHint("Password"), LocalizedRequired("web-server", "JS6")]
        public string AdminPassword { get; set; }

        [AllowHtml, UIHint("Password"), EqualTo("AdminPassword", "web-server", "JS7")]
        public string ConfirmAdminPassword { get; set; }

        [LocalizedRequired("web-server", "JS1")]
        public string ServerIp { get; set; }

        [LocalizedRequired("web-server", "JS2")]
        public string Port { get; set; }

        [LocalizedRequired("web-server", "JS5")]
        public string AccessUrl { get; set; }

        [LocalizedRequired("web-server", "JS4")]
        public string LogsPath { get; set; }
    }


    public class WebalizerStat : Enabled
    {
    }


    public class WebTrendStat
    {
        /// <summary>
        /// WebTrendVersion is "LogAnalyzer" when no value is bound.
        /// </summary>
        public string WebTrendVersion { get; set; } = "LogAnalyzer";

        [LocalizedRequired("web-server", "JS1")]
        public string ServerIp { get; set; }

        [LocalizedRequired("web-server", "JS2")]
        public string Port { get; set; }
    }
}
