/*
 * Pairs the HTTP status of a failover cluster call with its FailoverCluterModel.
 */
using System.Net;

namespace BRARENEX.Web.Models.FailoverCluster
{
    public class FailoverClusterApiResponse
    {
        public HttpStatusCode StatusCode { get; set; }
        public FailoverCluterModel ClusterModel { get; set; }
    }
}
