/*
 * Builds a table, once at construction, from each precompiled Razor page type in an assembly to
 * the virtual .cshtml path it was compiled from, and answers MVC's view lookups from that table.
 * FindView and FindPartialView both go through Find, which forms the conventional path from the
 * route's controller unless the name is already app-relative. A hit yields a PrecompiledView. A
 * miss returns the searched path so MVC moves on to its other engines. The view creates a fresh
 * page instance for each render and sets its context and layout before running it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using System.Web.WebPages;

namespace BRARENEX.Web
{
    /// <summary>
    /// Serves the views that were compiled into the assembly (ASP._Page_Views_{Controller}_{View}_cshtml,
    /// e.g. 003's Rbx/Index) for the path of their .cshtml; any other view falls through to Razor.
    /// </summary>
    public class PrecompiledViewEngine : IViewEngine
    {
        private readonly Dictionary<string, Type> _views;

        public PrecompiledViewEngine(Assembly assembly)
        {
            // The key drops the 6-character "_Page_" prefix and the 7-character "_cshtml" suffix
            // and turns every underscore into a slash. For example, "_Page_Views_Rbx_Index_cshtml"
            // becomes "Views_Rbx_Index" and then "~/Views/Rbx/Index.cshtml". Keys compare
            // case-insensitively, and ToDictionary throws if two types produce the same key.
            _views = assembly.GetTypes()
                .Where(t => t.Namespace == "ASP" && t.Name.StartsWith("_Page_") && t.Name.EndsWith("_cshtml") && typeof(WebViewPage).IsAssignableFrom(t))
                .ToDictionary(t => "~/" + t.Name.Substring(6, t.Name.Length - 13).Replace('_', '/') + ".cshtml", StringComparer.OrdinalIgnoreCase);
        }

        public ViewEngineResult FindView(ControllerContext controllerContext, string viewName, string masterName, bool useCache)
        {
            // A null or empty master name means no layout. A name starting with "~" is used as
            // given. Any other name becomes "~/Views/Shared/{name}.cshtml".
            return Find(controllerContext, viewName, string.IsNullOrEmpty(masterName) ? null : masterName.StartsWith("~") ? masterName : "~/Views/Shared/" + masterName + ".cshtml");
        }

        public ViewEngineResult FindPartialView(ControllerContext controllerContext, string partialViewName, bool useCache)
        {
            return Find(controllerContext, partialViewName, null);
        }

        /// <summary>
        /// Nothing needs releasing, because each render creates and drops its own page instance.
        /// </summary>
        public void ReleaseView(ControllerContext controllerContext, IView view)
        {
        }

        private ViewEngineResult Find(ControllerContext controllerContext, string viewName, string layoutPath)
        {
            // GetRequiredString throws when the route has no controller value. A name starting
            // with "~" skips that lookup and is used verbatim.
            var path = viewName.StartsWith("~") ? viewName : $"~/Views/{controllerContext.RouteData.GetRequiredString("controller")}/{viewName}.cshtml";
            // A miss returns only the single path that was tried, as the searched location.
            return _views.TryGetValue(path, out var type)
                ? new ViewEngineResult(new PrecompiledView(path, type, layoutPath), this)
                : new ViewEngineResult(new[] { path });
        }

        private class PrecompiledView : IView
        {
            private readonly string _path;
            private readonly Type _type;
            private readonly string _layoutPath;

            public PrecompiledView(string path, Type type, string layoutPath)
            {
                _path = path;
                _type = type;
                _layoutPath = layoutPath;
            }

            public void Render(ViewContext viewContext, TextWriter writer)
            {
                // A new instance on every render keeps one request's page state out of another's.
                var page = (WebViewPage)Activator.CreateInstance(_type);
                page.VirtualPath = _path;
                page.ViewContext = viewContext;
                page.ViewData = viewContext.ViewData;
                // InitHelpers builds the page's helpers from ViewContext and ViewData, so those
                // two must be set before it runs. A null layout path sets no layout from here,
                // although the page's own code may still set one while it runs.
                page.InitHelpers();
                page.Layout = _layoutPath;
                // Passing null as the start page means no _ViewStart page runs before this view.
                page.ExecutePageHierarchy(new WebPageContext(viewContext.HttpContext, null, null), writer, null);
            }
        }
    }
}
