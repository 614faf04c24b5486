using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

// Types of the namespaces that the web front end's files import, written from their callers.

namespace BRARENEX.Common.LocalizationResources
{
    /// <summary>Texts of the front end's notices; no caption table holds them, so each shows its key.</summary>
    public static class Resources
    {
        public const string InfoRecordAdded = "InfoRecordAdded";
        public const string InfoRecordSaved = "InfoRecordSaved";
        public const string InfoRecordUpdated = "InfoRecordUpdated";
        public const string InfoRecordExists = "InfoRecordExists";
        /// <summary>The server dashboard's heading: the caption "resources.LabelServerDashboard" of the front end's Captions resource file (its key when missing).</summary>
        public static string LabelServerDashboard => new System.Resources.ResourceManager("BRARENEX.Web.Resources.Captions", System.Reflection.Assembly.Load("BRARENEX.Web"))
            .GetString("resources." + nameof(LabelServerDashboard)) ?? nameof(LabelServerDashboard);
        public const string InfoMachineRboot = "InfoMachineRboot";
        public const string InfoMachineRbootDisabled = "InfoMachineRbootDisabled";
        public const string InfoLinuxMachineReboot = "InfoLinuxMachineReboot";
        public const string InfoLinuxMachineRebootDisabled = "InfoLinuxMachineRebootDisabled";
    }
}

namespace BRARENEX.Common.Models
{
    /// <summary>A message answer of the front end: its type (error...) and texts.</summary>
    public class StatusMessage
    {
        public string Type { get; set; }

        public List<string> Messages { get; set; }
    }
}

namespace BRARENEX.Common.Models.ClusterSetting
{
    // The settings of each kind of cluster; the cluster settings page holds one of each.
    public class WinClusterWeb { }
    public class WinClusterDatabase { }
    public class WinClusterVirtualization { }
    public class LinClusterWeb { }
    public class LinClusterDatabase { }
    public class LinClusterDns { }
    public class LinClusterMail { }
    public class LinClusterVirtualization { }
    public class CloudClusterVirtualization { }
    public class RemoteClusterVirtualization { }
    public class ClusterActiveDirectory { }
    public class ClusterExchange { }
    public class ClusterSharePoint { }
    public class ClusterSkype { }
    public class ClusterMsOnline { }
    public class ClusterAmazon { }
}

namespace BRARENEX.Model.Domain.Entities.Exchange
{
    /// <summary>
    /// Maximum length whose message is the caption ErrorCaption of the page. Translate is the
    /// front end's caption lookup (page, key); without it the key is shown.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class LocalizedMaxLengthAttribute : MaxLengthAttribute
    {
        public static Func<string, string, string> Translate { get; set; }

        public LocalizedMaxLengthAttribute(int length, string page, string errorCaption) : base(length)
        {
            Page = page;
            ErrorCaption = errorCaption;
        }

        public string Page { get; }

        public string ErrorCaption { get; }

        public override string FormatErrorMessage(string name)
        {
            return Translate?.Invoke(Page, ErrorCaption) ?? ErrorCaption;
        }
    }
}
