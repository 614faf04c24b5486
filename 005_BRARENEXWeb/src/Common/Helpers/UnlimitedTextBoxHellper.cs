/*
 * Provides one HtmlHelper extension that takes a model property expression, a serverDefault flag
 * defaulting to false and a nullable maxValue that defaults to null.
 */
using System;
using System.Web;
using System.Linq.Expressions;
using System.Web.Mvc;
using System.Web.Mvc.Html;

namespace BRARENEX.Web.Common.Helpers
{
    using System.Runtime.CompilerServices;

    public static class UnlimitedTextBoxHellper
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MvcHtmlString UnlimitedTextBoxFor<TModel, TProperty>(
            this HtmlHelper<TModel> helper, Expression<Func<TModel, TProperty>> expression, bool serverDefault=false, int? maxValue = null)
        {
            return null;
        }
    }
}
