using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace BRARENEX.Web
{
    /// <summary>
    /// Start of the web front end: global filters, routes, and the view engine that serves the
    /// precompiled views (003) before the .cshtml files.
    /// </summary>
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            RouteConfig.RegisterRoutes(RouteTable.Routes);
            ViewEngines.Engines.Insert(0, new PrecompiledViewEngine(typeof(MvcApplication).Assembly));
        }
    }

    /// <summary>
    /// The type ASP.NET's build provider names for Global.asax. The precompiled 003 view declares
    /// its ApplicationInstance as this type; Global.asax inherits it, so the application instance
    /// the runtime builds from Global.asax is one.
    /// </summary>
    public class global_asax : MvcApplication
    {
    }
}
