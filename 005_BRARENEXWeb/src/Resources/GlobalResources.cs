/*
 * Holds the single Caption delegate shared by the partial GlobalResources class, and the general
 * panel messages that read through it.
 */
using BRARENEX.Web.Common;

namespace Resources
{
    /// <summary>The panel's general messages: the "global." captions of Captions.resx.</summary>
    public static partial class GlobalResources
    {
        /// <summary>
        /// Both halves of the partial class use this field. It is made once, with the "global"
        /// name, when the class is first initialised, and every property getter calls it anew.
        /// </summary>
        private static readonly Localizer.CaptionDelegate Caption = Localizer.Make("global");

        public static string GeneralErrorMessage => Caption(nameof(GeneralErrorMessage));
        public static string SettingsSavedSuccessMessage => Caption(nameof(SettingsSavedSuccessMessage));
        public static string DefaultViewsSavedSuccessMessage => Caption(nameof(DefaultViewsSavedSuccessMessage));
        public static string Select_ATleast_N_Options => Caption(nameof(Select_ATleast_N_Options));
        public static string OtpSendSuccessMessage => Caption(nameof(OtpSendSuccessMessage));
        public static string IpAccessAdded => Caption(nameof(IpAccessAdded));
        public static string OrgTemplateRemoveSuccessMessage => Caption(nameof(OrgTemplateRemoveSuccessMessage));
        public static string ConnectionSuccessMessage => Caption(nameof(ConnectionSuccessMessage));
    }
}
