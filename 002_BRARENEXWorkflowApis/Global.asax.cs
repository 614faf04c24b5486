/*
 * On start, the database schema is ensured first, then the AutoMapper maps are built, then Web API
 * routes, filters and the container are set up.
 */
using System.Web.Http;

namespace BRARENEX.Workflow.Apis
{
    public class WebApiApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            BRARENEX.DAL.Core.DatabaseSchema.EnsureCreated();
            AutoMapperConfig.Initialize();
            GlobalConfiguration.Configure(WebApiConfig.Register);
        }
    }
}
