/*
 * Turns the error code passed in the query string into an HTTP response. "404" and "401" get their
 * matching status and a short message. Any other value, null included, gets a 500.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Workflow.Apis.Attributes.Filters;

namespace BRARENEX.Workflow.Apis.Controllers
{
    [ValidateRights]
    [RoutePrefix("error")]
    public class ErrorController : ApiController
    {
        [Route("custom-error")]
        [HttpGet]
        public HttpResponseMessage Index(string code)
        {
            // Only exact matches count, so "0404" or " 404" fall through to the 500 branch.
            if (code == "404")
                return Request.CreateResponse(HttpStatusCode.NotFound, "signature is incorrect");
            if (code == "401")
                return Request.CreateResponse(HttpStatusCode.Unauthorized, "permission denied");
            else
                return Request.CreateResponse(HttpStatusCode.InternalServerError, "unknown internal server error. please try again");
        }
    }
}
