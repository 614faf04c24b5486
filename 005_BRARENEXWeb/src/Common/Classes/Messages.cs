/*
 * Keeps per-request lists of info and error notices in HttpContext.Items. Each list is created on
 * first use, so later reads in the same request see what was added. With no current request, a
 * fresh list is returned each time and anything added to it is lost.
 */
using System.Collections.Generic;
using System.Web;

namespace BRARENEX.Web.Classes
{
    /// <summary>The notices of the request (information and errors) that the layout shows.</summary>
    public static class Messages
    {
        public const string InfoKey = "InfoMessages";
        public const string ErrorKey = "ErrorMessages";

        public static List<string> Info => List(InfoKey);

        public static List<string> Errors => List(ErrorKey);

        public static void AddInfoMessage(string message) => Info.Add(message);

        public static void AddErrorMessage(string message) => Errors.Add(message);

        public static void ClearInfoMessages() => Info.Clear();

        /// <summary>
        /// Items live for one request, so notices added before a redirect are gone on the next
        /// request.
        /// </summary>
        private static List<string> List(string key)
        {
            var items = HttpContext.Current?.Items;
            if (items == null)
            {
                return new List<string>();
            }
            if (!(items[key] is List<string> list))
            {
                items[key] = list = new List<string>();
            }
            return list;
        }
    }
}
