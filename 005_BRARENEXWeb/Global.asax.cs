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

        /// <summary>
        /// A request of a signed-in session (its API token, no one-time code pending) is made by the
        /// session's user, before the filters run: the pages read it as an HCRoutingIdentityModel.
        /// </summary>
        protected void Application_PostAcquireRequestState()
        {
            var session = Context.Session;
            if (session?[Common.ServiceClients.ServiceClientBase.TokenSessionKey] != null && session[Controllers.BaseController.OtpPendingSessionKey] == null)
            {
                Context.User = new System.Security.Principal.GenericPrincipal(new Models.Security.HCRoutingIdentityModel
                {
                    UserId = session["UserId"] as int? ?? 0,
                    UserIdentity = session[Common.ServiceClients.ServiceClientBase.UserNameSessionKey] as string,
                    SecurityToken = (string)session[Common.ServiceClients.ServiceClientBase.TokenSessionKey]
                }, new string[0]);
            }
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
