/*
 * Offers one HtmlHelper extension for Razor views. It takes a model property expression, an
 * optional parent container, a height that defaults to 500 and a fullPage flag that defaults to
 * false.
 */
using System;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;

namespace BRARENEX.Web.Common.Helpers
{
    using System.Runtime.CompilerServices;

    public static class HtmlTextEditorHelper
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MvcHtmlString HtmlTextEditorFor<TModel, TProperty>(this HtmlHelper<TModel> html, Expression<Func<TModel, TProperty>> expression, string parentContainer = "", int height = 500
            , bool fullPage = false)
        {
            return null;
        }
    }
}
