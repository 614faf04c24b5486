using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Web.Http.Routing;

namespace BRARENEX.DAL.Wrappers
{
    /// <summary>
    /// The names by which SkypeWorkflowController reaches the API layer's models and Web API's
    /// results (it imports this namespace and not System.Web.Http.Results or Api.Model).
    /// </summary>
    public class SkypeWorkflow : BRARENEX.Workflow.Apis.Api.Model.SkypeWorkflow
    {
    }

    public class Search : BRARENEX.Workflow.Apis.Api.Model.Search
    {
    }

    public class CreatedAtRouteNegotiatedContentResult<T> : System.Web.Http.Results.CreatedAtRouteNegotiatedContentResult<T>
    {
        public CreatedAtRouteNegotiatedContentResult(string routeName, object routeValues, T content, IContentNegotiator contentNegotiator, HttpRequestMessage request, System.Collections.Generic.IEnumerable<MediaTypeFormatter> formatters)
            : base(routeName, new HttpRouteValueDictionary(routeValues), content, new UrlHelper(request), contentNegotiator, request, formatters ?? request.GetConfiguration().Formatters)
        {
        }
    }

    public class StatusCodeResult : System.Web.Http.Results.StatusCodeResult
    {
        public StatusCodeResult(HttpStatusCode status, HttpRequestMessage request) : base(status, request)
        {
        }
    }
}

// Namespaces that SkypeWorkflowController imports and takes no type from.
namespace BRARENEX.DAL.Models
{
}

namespace BRARENEX.Provisioning.Endpoints.Helpers.Skype
{
}

namespace BRARENEX.DAL.Transactions.Interfaces
{
}
