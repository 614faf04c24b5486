// Stand-in for the System.Web.Optimization package (Microsoft.AspNet.Web.Optimization, not served
// here), compiled into BRARENEX.Web: the views import its namespace and the layout renders its
// stylesheets and scripts through Styles/Scripts.Render. No bundling: each path is written as is.
using System.Linq;
using System.Web;

namespace System.Web.Optimization
{
    public static class Styles
    {
        public static IHtmlString Render(params string[] paths)
        {
            return new HtmlString(string.Concat(paths.Select(p => $"<link href=\"{VirtualPathUtility.ToAbsolute(p)}\" rel=\"stylesheet\"/>\n")));
        }
    }

    public static class Scripts
    {
        public static IHtmlString Render(params string[] paths)
        {
            return new HtmlString(string.Concat(paths.Select(p => $"<script src=\"{VirtualPathUtility.ToAbsolute(p)}\"></script>\n")));
        }
    }
}
