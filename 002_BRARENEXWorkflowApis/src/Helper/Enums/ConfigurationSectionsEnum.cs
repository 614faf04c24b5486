/*
 * Holds configuration section names as public static strings: general display, disk, bandwidth and
 * password settings, per-platform cluster names for Windows, Linux, IaaS and Office 365, and
 * further feature settings. Two fields are aliases that take the value of another field rather
 * than a literal of their own.
 */
namespace BRARENEX.Workflow.Apis.Helper.Enums
{
    public static class ConfigurationSectionsEnum
    {
        /// <summary>
        /// These are static fields rather than constants, so they are assigned when the class is
        /// first used and can be reassigned at run time; such a reassignment would not reach the
        /// aliases below, which copy the value once at initialization.
        /// </summary>
        public static string DisplaySettings = "Display Settings";
        public static string DiskUsageSettings = "Disk Usage Settings";
            public static string GeneralSettings = "General Settings";
        public static string BandwidthUsageSettings = "Bandwidth Usage Settings";

        public static string ClusterWindowsWeb = "Windows Web";
        public static string ClusterWindowsFtp = "Windows FTP";
        public static string ClusterWindowsDns = "Windows DNS";
        public static string ClusterWindowsMail = "Windows Mail";
        public static string ClusterWindowsExchange = "Windows Exchange";
        public static string ClusterWindowsDatabase = "Windows Database";
        public static string ClusterWindowsSharepoint = "Windows Sharepoint";
        public static string ClusterWindowsBlackBerry = "Windows BlackBerry";
        public static string ClusterWindowsCrm = "Windows Crm";
        public static string ClusterWindowsVirtualization = "Windows Virtualization";
        public static string ClusterWindowsCommunication = "Windows Communication";


        public static string ClusterLinuxWeb = "Linux Web";
        public static string ClusterLinuxFtp = "Linux FTP";
        public static string ClusterLinuxDns = "Linux DNS";
        public static string ClusterLinuxMail = "Linux Mail";
        public static string ClusterLinuxDatabase = "Linux Database";
        public static string ClusterLinuxVirtualization = "Linux Virtualization";

        public static string ClusterIaasVirtualization = "Iaas Virtualization";

        public static string ClusterMsOnlineOffice365 = "Office 365";

        public static string PasswordComplexity = "Password Complexity Settings";
        public static string VmWebSetting = "Vm Web Setting";
        public static string AddionalServices = "Addional Services";
        public static string HybridSettings = "Hybrid Settings";
        public static string O365NotificationSettings = "O365 Notification Settings";
        public static string DeviceNotification = "Notification Registration Tokens";
        public static string TwoFactorAuthSettings = "Two Factor Auth Settings";
        // The same sections under the names DisplaySettingsController reads them by
        public static string VWebConsole = VmWebSetting;
        /// <summary>
        /// Depends on the same ordering: HybridSettings must stay declared above this line.
        /// </summary>
        public static string ExchangeHybridSettings = HybridSettings;
        public static string ThirdPartyApp = "Third Party App";
        
    }
}
