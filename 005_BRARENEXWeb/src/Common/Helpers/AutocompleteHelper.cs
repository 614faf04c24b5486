/*
 * Provides three HtmlHelper extension methods for Razor views. Each takes a strongly typed model
 * property expression plus the action and controller names that identify an endpoint.
 * AutocompleteFor adds an optional parent container, default text, CSS class, extra route values
 * and parent model name. AutocompleteXFor takes only default text and a parent container.
 * AutocompleteForSpecificOwner has AutocompleteFor's options plus owner id and owner name field
 * names.
 */
using System;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.Mvc.Html;

namespace BRARENEX.Web.Common.Helpers
{
    using System.Runtime.CompilerServices;

    public static class AutocompleteHelper
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MvcHtmlString AutocompleteFor<TModel, TProperty>(this HtmlHelper<TModel> html, Expression<Func<TModel, TProperty>> expression
            , string actionName, string controllerName, string parentContainer = "", string defaultText = null
            , string cssClass = null, RouteValueDictionary routeValue = null, string parentModelName = "")
        {
            return null;
        }

        /// <summary>
        /// The defaults are reversed from AutocompleteFor: here defaultText defaults to an empty
        /// string and parentContainer to null, while there defaultText is null and parentContainer
        /// is an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MvcHtmlString AutocompleteXFor<TModel, TProperty>(this HtmlHelper<TModel> html, Expression<Func<TModel, TProperty>> expression
    , string actionName, string controllerName, string defaultText = "", string parentContainer = null)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MvcHtmlString AutocompleteForSpecificOwner<TModel, TProperty>(
            this HtmlHelper<TModel> html, Expression<Func<TModel, TProperty>> expression, string actionName,
            string controllerName, string parentContainer = "", string defaultText = null, string cssClass = null,
            RouteValueDictionary routeValue = null, string parentModelName = "", string ownerIdFieldName = "",
            string ownerNameFieldName = "")
        {
            return null;
        }
    }
}
