using System;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;

namespace BRARENEX.Web.Common.Helpers
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Groups label and number-input helpers used on data-entry forms.
    /// </summary>
    public static class InputMaskHelper
    {

        /// <summary>
        /// Extention method which helps to display the control label. (default width=150px , margin=3px 3px 3px 0px , overflow=hidden, text-overflow:ellipsis)
        /// </summary>
        /// <typeparam name="TModel"></typeparam>
        /// <typeparam name="TProperty"></typeparam>
        /// <param name="helper"></param>
        /// <param name="displayText"></param>
        /// <param name="controlId">The control name (same as DOM control "id" attribute .</param>
        /// <example>@html.DisplayLabel("Generated Inner Html","PermitRecievedDate")</example>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MvcHtmlString DisplayLabel(this HtmlHelper helper, string displayText,string controlId ="")
        {
            // controlId is optional and defaults to an empty string, so a label can be rendered
            // without being tied to a control id.
            return null;
        }

        /// <summary>
        /// Typed form takes the bound property from the expression; classtoapply defaults to an
        /// empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MvcHtmlString NumberTextBoxFor<TModel, TProperty>(this HtmlHelper<TModel> helper, Expression<Func<TModel, TProperty>> expression , string classtoapply="")
        {
            return null;
        }

        /// <summary>
        /// Untyped form takes the field name and its current value as plain strings instead of an
        /// expression.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MvcHtmlString NumberTextBox(this HtmlHelper helper, string name, string val)
        {
            return null;
        }
    }
}
