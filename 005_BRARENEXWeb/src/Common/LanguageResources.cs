/*
 * Each property looks its text up again on every read, through a caption delegate built once for
 * the "notifications" page. The key it passes is the property's own name, so renaming a property
 * means renaming its caption key as well.
 */
namespace BRARENEX.Web.Common
{
    /// <summary>
    /// The notification texts that pages show after an action, read from the captions
    /// (Resources/Captions.resx, page "notifications"); a missing caption shows its key.
    /// </summary>
    public static class LanguageResources
    {
        /// <summary>
        /// This delegate is built once, when the class is first used, and every property shares it.
        /// The class itself keeps no looked-up text.
        /// </summary>
        private static readonly Localizer.CaptionDelegate Caption = Localizer.Make("notifications");

        public static string NotificationDnszonecreatesuccess => Caption("NotificationDnszonecreatesuccess");

        public static string NotificationDnszonedeletesuccess => Caption("NotificationDnszonedeletesuccess");

        public static string NotificationDnszoneupdatefailure => Caption("NotificationDnszoneupdatefailure");

        public static string NotificationDnszoneupdatesuccess => Caption("NotificationDnszoneupdatesuccess");

        public static string NotificationModelstatefailure => Caption("NotificationModelstatefailure");

        public static string NotificationResellerdnscreatefailure => Caption("NotificationResellerdnscreatefailure");

        public static string NotificationResellerdnscreatesuccess => Caption("NotificationResellerdnscreatesuccess");

        public static string NotificationZonesecurityfailed => Caption("NotificationZonesecurityfailed");

        public static string NotificationZonesecuritysuccess => Caption("NotificationZonesecuritysuccess");
    }
}
