namespace BRARENEX.Web.Common.Helpers
{
    /// <summary>The parts of a device-notification screen's app path; "/screen/0" (the page of a screen, as GetDbFormat reads it back).</summary>
    public static class AppPathsConstants
    {
        public const string NotificationAppPerfix = "/";
        public const string NotificationAppPersuffix = "/";
        public const string NotificationAppSuffix = "";
    }

    public static class AppConsts
    {
        public const string HCAuth = "HCAuth";
    }

    /// <summary>Hashes a value for a page's link, as CommonHelper.HashValue does.</summary>
    public static class HashControl
    {
        public static string HashString(string value)
        {
            return BRARENEX.Common.Helpers.CommonHelper.HashValue(value);
        }
    }
}
