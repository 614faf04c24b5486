/*
 * Adds two HtmlHelper extensions that return strings for theming markup. IsSelected takes optional
 * controller and action names, each defaulting to null. PageClass takes no arguments beyond the
 * helper.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;

namespace BRARENEX.Web.Common.Helpers
{
    using System.Runtime.CompilerServices;

    public static class ThemeHelper
    {
        #region Active Controller/Action

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string IsSelected(this HtmlHelper html, string controller = null, string action = null)
        {
            return null;
        }
        #endregion

        #region Active Controller/Action
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string PageClass(this HtmlHelper html)
        {
            return null;
        }

        #endregion
    }
}
