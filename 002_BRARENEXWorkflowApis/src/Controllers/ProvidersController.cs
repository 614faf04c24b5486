/*
 * Handles GET on "providers" and returns the public providers for a role type id taken from the
 * query string. The count of returned providers is added as the X-Total-Count header.
 */
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.Providers;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using AutoMapper;

namespace BRARENEX.Workflow.Apis.Controllers
{
     [RoutePrefix("providers")]
     [ValidateRights]
    public class ProvidersController : BaseController
    {
        private readonly IProviderTransaction _providerTransaction;

        public ProvidersController(IProviderTransaction providerTransection)
        {
            _providerTransaction = providerTransection;
        }

        [HttpGet]
        [ValidateModel]
        [Route("")]
        public HttpResponseMessage GetProviderTypes([FromUri] ProviderSearchDto roleType)
        {
            // The search DTO is bound from the query string, and only its RoleTypeId is used.
            var listOfProviders = _providerTransaction.GetPublicProviders(roleType.RoleTypeId);

            var response = Request.CreateResponse(HttpStatusCode.OK, listOfProviders);
            // The header holds the length of the returned array, so it always equals the number of
            // items in the body.
            response.Headers.Add("X-Total-Count", listOfProviders.Length.ToString());
            return response;
        }
    }
}
