/*
 * Groups two instance methods that each take an Office365SettingsModel. SendCodeRequest returns a
 * string and SendTokenRequest returns a Newtonsoft.Json JObject. Seven private static strings and
 * a private static URL builder back these methods.
 */
using System.Net.Http;
using System.Web;
using System.Web.Configuration;
using BRARENEX.Web.Models.Office365;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BRARENEX.Web.Common.Helpers
{
    using System.Runtime.CompilerServices;

    public class O365TokenHelper
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string SendCodeRequest(Office365SettingsModel o365SettingsModel)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public JObject SendTokenRequest(Office365SettingsModel o365SettingsModel)
        {
            return null;
        }

        /// <summary>
        /// These seven fields are static and not readonly, so every instance shares one copy, and a
        /// change made through any instance is seen by all of them.
        /// </summary>
        private static string authorizeUrl;

        private static string tokenUrl;

        private static string responseType;

        private static string grantType;

        private static string scope;

        private static string redirectUri;

        private static string resource;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string BuildRequestUrl()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public O365TokenHelper()
        {
            
        }

        /// <summary>
        /// The static constructor runs once, before the first instance is created or any static
        /// member is used, and assigns each of the seven static fields.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static O365TokenHelper()
        {
            authorizeUrl = "";
            tokenUrl = "";
            responseType = "";
            grantType = "";
            scope = "";
            redirectUri = "";
            resource = "";
        }
    }
}
