/*
 * Registers the app's URL routes; ASP.NET tries them in the order they are added, so the fixed
 * sign-in path must stay ahead of the general pattern.
 */
using System.Web.Mvc;
using System.Web.Routing;

namespace BRARENEX.Web
{
    public class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            // RedirectToAction("login", "auth") names the sign-in page, which is Auth/Index.
            routes.MapRoute("Login", "auth/login", new { controller = "Auth", action = "Index" });
            // Without the Login route above it, /auth/login would match here as the login action
            // of Auth.
            routes.MapRoute("Default", "{controller}/{action}/{id}", new { controller = "Home", action = "Index", id = UrlParameter.Optional });
        }
    }
}
