using System.Net;
using System.Web.Http;

namespace BRARENEX.Workflow.Apis.Exceptions
{
    /// <summary>A refusal answered with its status code (Web API answers an HttpResponseException as it is).</summary>
    public class ErrorException : HttpResponseException
    {
        public ErrorException(HttpStatusCode statusCode) : base(statusCode)
        {
        }
    }
}
