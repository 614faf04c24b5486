using System.Net.Http;
using BRARENEX.Web.Models.FailoverCluster;
using Newtonsoft.Json.Linq;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>Failover clusters of the virtualization servers (virtualization-server/failover-cluster routes).</summary>
    public class FailoverClusterClient : ServiceClientBase
    {
        /// <summary>The cluster with that id; ClusterModel is null when the API does not answer one.</summary>
        public T GetFailoverClusterByIdApi<T>(int failoverClusterId) where T : FailoverClusterApiResponse, new()
        {
            using (var response = HttpRequest.GetAsync("virtualization-server/failover-cluster/" + failoverClusterId).Result)
            {
                var result = new T { StatusCode = response.StatusCode };
                if (response.IsSuccessStatusCode)
                {
                    result.ClusterModel = JObject.Parse(response.Content.ReadAsStringAsync().Result).ToObject<FailoverCluterModel>();
                }
                return result;
            }
        }
    }
}
