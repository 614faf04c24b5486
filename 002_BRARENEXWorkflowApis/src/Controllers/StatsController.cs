/*
 * Declares a Web API controller that has no actions of its own.
 */
using System.Web.Http;

namespace BRARENEX.Workflow.Apis.Controllers
{
    public class StatsController : ApiController
    {
    }
}
