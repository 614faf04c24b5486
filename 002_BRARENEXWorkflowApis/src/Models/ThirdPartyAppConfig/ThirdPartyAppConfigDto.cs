/*
 * Maps an XML reply rooted at get-candiapp: its recordcount element fills Recordcount, and its one
 * get-candiapp-recordrow element fills AppDto with the version, date, download link and size.
 * Properties without XML attributes are matched by their own names under XmlSerializer.
 * UpdateDetails wraps an Updatetype, and UpdateInfo keeps its version as System.Version.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using BRARENEX.Common.Constants;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.ThirdPartyAppConfig
{
    [XmlRoot(ElementName = "get-candiapp")]
    public class ThirdPartyAppConfigDto : StatsDto
    {
        /// <summary>
        /// Held as text, so a non-numeric count still deserializes.
        /// </summary>
        [XmlElement(ElementName = "recordcount")]
        public string Recordcount { get; set; }
        public string SizeOfApp { get; set; }
        public string CurrentAppVersion { get; set; }
        public bool IsUpdateAvailable { get; set; }
        public string UpdatedOn { get; set; }
        [XmlElement(ElementName = "get-candiapp-recordrow")]
        public ClickAppDto AppDto { get; set; }

        /// <summary>What ThirdPartyAppTransaction answers: a status, its messages, the update's kind and the app.</summary>
        public int Status { get; set; }
        public List<string> Info { get; set; }
        public UpdateDetails UpdateDetails { get; set; }
        public ThirdPartyAppType ThirdPartyAppType { get; set; }
    }

    /// <summary>
    /// With no explicit values OPTIONAL is 0, so a new UpdateDetails defaults to an optional
    /// update.
    /// </summary>
    public enum Updatetype
    {
        OPTIONAL,
        FORCE
    }

    public class UpdateDetails
    {
        public Updatetype UpdateType { get; set; }
    }

    /// <summary>An update package of the ClickApp, as cached under HttpCacheKey.ClickAppUpdateInfo.</summary>
    public class UpdateInfo
    {
        /// <summary>
        /// System.Version compares numerically per component, so 1.10 ranks above 1.9, unlike
        /// string order.
        /// </summary>
        public System.Version ProductVersion { get; set; }
        public bool IsSelentMode { get; set; }
    }

    [XmlRoot(ElementName = "get-candiapp-recordrow")]
    public class ClickAppDto
    {
        [XmlElement(ElementName = "get-candiapp-Version")]
        public string Version { get; set; }

        [XmlElement(ElementName = "get-candiapp-UpdatedOn")]
        public string UpdatedOn { get; set; }

        [XmlElement(ElementName = "get-candiapp-DownloadLink")]
        public string DownloadLink { get; set; }

        [XmlElement(ElementName = "get-candiapp-Size")]
        public string SizeOfApp { get; set; }
    }
}
