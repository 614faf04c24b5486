using BRARENEX.Web.Common;

namespace BRARENEX.Web.App_GlobalResources
{
    /// <summary>The captions of the pages' resource file, as the Exchange models read them.</summary>
    public static class CommonHelper
    {
        public static class Localization
        {
            public static string GetDisplayTextFromResource(string page, string key) => Localizer.Make(page)(key);
        }
    }
}
