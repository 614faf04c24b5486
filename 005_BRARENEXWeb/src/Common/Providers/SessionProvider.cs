using System.Web;

namespace BRARENEX.Web.Common.Providers
{
    /// <summary>The session of the current request.</summary>
    public class SessionProvider
    {
        public static SessionProvider Session => new SessionProvider();

        /// <summary>The session's value of that key; null when there is none or no session.</summary>
        public object GetSessionValue(string key)
        {
            return HttpContext.Current?.Session?[key];
        }
    }
}
