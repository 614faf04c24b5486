using BRARENEX.Web.Common;

namespace Resources
{
    /// <summary>The messages of the Office 365 organization page: the "resources." captions of Captions.resx.</summary>
    public static class Resources
    {
        private static readonly Localizer.CaptionDelegate Caption = Localizer.Make("resources");

        public static string ServerSlowNotificationMsg => Caption(nameof(ServerSlowNotificationMsg));
        public static string Office365OrgAddErrorMsg => Caption(nameof(Office365OrgAddErrorMsg));
        public static string ErrorMessage => Caption(nameof(ErrorMessage));
    }
}
