/*
 * Publishes a single read-only endpoint that lists every Platform object. The request goes through
 * the rights-validation filter, then the platform transaction supplies the list. The list is
 * wrapped in NewtonsoftResult and sent back with a 200 status.
 */
using System.Net;
using System.Net.Http;
using BRARENEX.Common.Constants;
using System.Web.Http;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// CRUD operations on Platform objects
    /// </summary>
    [RoutePrefix("platforms")]
    [ValidateRights]
    public class PlatformsController : BaseController
    {
        private readonly IPlatformTransaction _platformTransaction;


        public PlatformsController(IPlatformTransaction platformTransaction)
        {
            _platformTransaction = platformTransaction;
        }

        /// <summary>
        ///  Provides a list of all Platform objects
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [Route("")]
        public HttpResponseMessage GetPlatforms()
        {
            // The transaction's result is returned wrapped in NewtonsoftResult rather than as a
            // bare object.
            return Request.CreateResponse(HttpStatusCode.OK, new NewtonsoftResult(_platformTransaction.GetPlatforms()));
        }
    }
}
