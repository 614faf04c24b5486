using System.Collections.Generic;
using System.Net;
using BRARENEX.Web.Models.Servers;

namespace BRARENEX.Web.Models.Databases
{
    /// <summary>The database servers (SQL instances) an API call answered.</summary>
    public class DatabaseApiResponse
    {
        public HttpStatusCode StatusCode { get; set; }
        public List<ServerModel> Models { get; set; }
    }
}
