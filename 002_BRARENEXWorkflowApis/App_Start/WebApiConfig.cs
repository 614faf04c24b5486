/*
 * Configures Web API at start-up: attribute routes, an audit handler around every request, a
 * global EmptySearch filter, the Autofac container, and one permission category name per
 * controller. A category name is the controller's class name without the Controller suffix, so
 * UsersController gives Users; abstract controllers are skipped.
 */
using System.Linq;
using System.Web.Http;
using BRARENEX.Workflow.Apis.Attributes.Filters;

namespace BRARENEX.Workflow.Apis
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            config.MapHttpAttributeRoutes();
            config.MessageHandlers.Add(new AuditHandler());
            config.Filters.Add(new EmptySearchAttribute());
            AutofacWebApiConfig.Initialize(config);
            // The rights ValidateRights checks: one permission category per controller.
            Transactions.PermissionCategoryTransaction.AddMissingCategories(typeof(WebApiConfig).Assembly.GetTypes()
                .Where(t => typeof(ApiController).IsAssignableFrom(t) && !t.IsAbstract && t.Name.EndsWith("Controller"))
                .Select(t => t.Name.Substring(0, t.Name.Length - "Controller".Length)));
        }
    }
}
