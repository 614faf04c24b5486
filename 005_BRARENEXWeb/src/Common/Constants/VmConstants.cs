/*
 * Constants, enums and small helpers for the virtual machine pages: texts and keys, dashboard
 * chart ids, and numbered enums for intervals, stats and resource columns. The helpers read typed
 * session values, send a disk file as a download and turn text into bytes. The file spans three
 * namespaces, so callers import the one whose members they use.
 */
namespace BRARENEX.Web.Common.Constants
{
    /// <summary>The constants the virtual machine pages read; a text whose value the code does not give is its own name.</summary>
    public static class ApplicationConstants
    {
        public const string AdminPasswordMask = "********";
        public const string AlertTitle = "AlertTitle";
        /// <summary>
        /// The set lacks I, O, l, 0 and 1, leaving 57 characters.
        /// </summary>
        public const string Alphabets = "ABCDEFGHJKLMNPQRSTUVWXYZabcdefghijkmnopqrstuvwxyz23456789";
        public const string CommaSeparator = ",";
        /// <summary>
        /// {vmmachineIp} is plain text, not a string.Format slot; it stays in the name unless
        /// something replaces it.
        /// </summary>
        public const string DownloadFileName = "{vmmachineIp}.rdp";
        /// <summary>
        /// This is a virtual path starting with ~, so it must be mapped to a disk path before
        /// File.ReadAllBytes in DownloadHelper can read it.
        /// </summary>
        public const string Downloads = "~/App_Data/Downloads/";
        public const string HeightOfDiv = "HeightOfDiv";
        public const string WidthOfDiv = "WidthOfDiv";
        public const string HyperCloud = "HyperCloud";
        public const string NotificationTitle = "NotificationTitle";
        public const string MimeConentTypeCsv = "text/csv";
        public const string MimeConentTypeOctetStream = "application/octet-stream";
        public const string MimetypeImageJpg = "image/jpeg";
        public const string SelectedOsName = "SelectedOsName";
        public const string UbuntuAdminName = "ubuntu";
        public const string WindowAdminName = "Administrator";
        public const string VmBandwidthUsage = "VmBandwidthUsage";
        public const string VmCPUUsage = "VmCPUUsage";
        public const string VmHDDUsage = "VmHDDUsage";
        public const string VmRamUsage = "VmRamUsage";
    }

    /// <summary>The virtual machine dashboard's charts: their areas and how many days back they show.</summary>
    public static class WidgetConstants
    {
        public const string VmBandwidthUsageReportId = "VmBandwidthUsageReport";
        public const string VmCPUUsageReportId = "VmCPUUsageReport";
        public const string VmHDDUsageReportId = "VmHDDUsageReport";
        public const string VmRamUsageReportId = "VmRamUsageReport";
        public const int VmTabDate = 30;
    }

    public static partial class MessageConstants
    {
        public const string PanelConfigSuccess = "PanelConfigSuccess";
        public const string SuccessVMMigrateNode = "SuccessVMMigrateNode";
        public const string SwitchProviderConfirmation = "SwitchProviderConfirmation";
    }
}

namespace BRARENEX.Web.Common.Enums
{
    /// <summary>
    /// Members without numbers start at 0, so Grid, HourlyInterval and Day are the values of an
    /// unset field.
    /// </summary>
    public enum DisplayModes { Grid, List }

    public enum KeyValuesPairType { SshKey = 1, VLan = 2 }

    public enum ResourceGraphIntervals { HourlyInterval, DailyInterval }

    public enum ProvisionedResourcesFilterType { Day, Month }

    /// <summary>
    /// Numbers run from Cpu = 1 to BandwidthOutInMBytes = 6, so ToId on Memory gives 2.
    /// </summary>
    public enum ResourceStatsType { Cpu = 1, Memory, ReadRate, WriteRate, IoRate, BandwidthOutInMBytes }

    public enum ProvisionedResourcesColumns
    {
        /// <summary>
        /// Numbers run from ProcessorCount = 1 to BandwidthInMbPs = 14.
        /// </summary>
        ProcessorCount = 1, ProcessorSpeeds, Ram, RamInMegabyte, RamInGigabyte, HardDiskInMb, HardDiskInGb, HardDiskInTb,
        BandwidthInKb, BandwidthInMb, BandwidthInGb, BandwidthInTb, BandwidthInKbPs, BandwidthInMbPs
    }

    /// <summary>
    /// ToId goes through Convert.ToInt32, so a value too large for int, possible only with a wider
    /// underlying type, throws OverflowException.
    /// </summary>
    public static class VmEnumExtensions
    {
        /// <summary>The enum value's number.</summary>
        public static int ToId(this System.Enum value) => System.Convert.ToInt32(value);
    }
}

namespace BRARENEX.Web.Common.Helpers
{
    using System.IO;
    using System.Web;
    using System.Web.Mvc;

    /// <summary>
    /// Get returns the type's default when there is no request, no session, no such key, or a value
    /// of another type. For example, an int stored as 5 and read with Get&lt;long&gt; gives 0,
    /// since a boxed int is not a long.
    /// </summary>
    public static class SessionHelper
    {
        /// <summary>The session's value under the key, or the type's default.</summary>
        public static T Get<T>(string key) => HttpContext.Current?.Session?[key] is T value ? value : default(T);
    }

    public static class DownloadHelper
    {
        /// <summary>
        /// Reads the whole file into memory and names the download after the file itself; a missing
        /// file throws.
        /// </summary>
        public static FileContentResult Download(string path, string contentType) =>
            new FileContentResult(File.ReadAllBytes(path), contentType) { FileDownloadName = Path.GetFileName(path) };
    }

    public static class VmStringExtensions
    {
        /// <summary>
        /// Encodes as UTF-8 with no byte order mark; a null string throws ArgumentNullException.
        /// </summary>
        public static byte[] ToByteArray(this string text) => System.Text.Encoding.UTF8.GetBytes(text);
    }
}
