using System.Collections;
using System.Net;
using System.Net.Http;

namespace BRARENEX.Workflow.Apis
{
    public static class ListResponseExtensions
    {
        /// <summary>200 with the list, its length in the X-Total-Count header (as the providers list answers).</summary>
        public static HttpResponseMessage CreateListResponse(this HttpRequestMessage request, ICollection list)
        {
            var response = request.CreateResponse(HttpStatusCode.OK, list);
            response.Headers.Add("X-Total-Count", list.Count.ToString());
            return response;
        }
    }
}
