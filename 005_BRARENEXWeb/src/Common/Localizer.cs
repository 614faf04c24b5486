using System.Globalization;
using System.Resources;
using System.Web.Mvc;

namespace BRARENEX.Web.Common
{
    /// <summary>
    /// Captions of the pages, read from the Captions resource file under "{page}.{key}" (e.g.
    /// "server-backup.TH-ServerListing"); a caption that is missing shows its key.
    /// </summary>
    public static class Localizer
    {
        /// <summary>
        /// Translates a caption key of one page.
        /// </summary>
        public delegate string CaptionDelegate(string key);

        private static readonly ResourceManager Captions =
            new ResourceManager("BRARENEX.Web.Resources.Captions", typeof(Localizer).Assembly);

        /// <summary>
        /// The translator of one page's captions.
        /// </summary>
        public static CaptionDelegate Make(string page)
        {
            return key => Get(page, key);
        }

        /// <summary>
        /// A caption of a page, for a view.
        /// </summary>
        public static string T(HtmlHelper html, string page, string key)
        {
            return Get(page, key);
        }

        /// <summary>
        /// The caption providers of models: a model's captions are those of the page named as its type.
        /// </summary>
        public static CaptionProviders I()
        {
            return CaptionProviders.Instance;
        }

        /// <summary>The translator of a model's captions (those of the page named as its type).</summary>
        public static CaptionDelegate CreateLocalizer(this object model)
        {
            return I().CreateCaptionProvider(model);
        }

        /// <summary>The page whose captions a type shows: the one named as the type.</summary>
        public static string LoadCaptions(this System.Type type)
        {
            return type.Name;
        }

        public class CaptionProviders
        {
            internal static readonly CaptionProviders Instance = new CaptionProviders();

            public CaptionDelegate CreateCaptionProvider(object model)
            {
                return Make(model.GetType().Name);
            }
        }

        private static string Get(string page, string key)
        {
            return Captions.GetString(page + "." + key, CultureInfo.CurrentUICulture) ?? key;
        }
    }
}
