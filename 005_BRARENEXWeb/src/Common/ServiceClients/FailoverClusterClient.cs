using System.Net.Http;
using BRARENEX.Web.Models.FailoverCluster;
using Newtonsoft.Json.Linq;
using System.Linq;
using BRARENEX.Web.Models.Virtualization;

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

        /// <summary>The failover cluster the machines are made on: the first the API lists; FocId 0 when there is none or the API answers none.</summary>
        public FailoverClusterSettingModel GetAllFailOverClusterSetting(string userName)
        {
            var result = CallOperation("GET virtualization-server/failover-clusters");
            var first = result.OperationFailed() ? null : (result.Data as JArray ?? result.Data?["FailoverClusters"] as JArray)?.FirstOrDefault();
            return new FailoverClusterSettingModel { FocId = (int?)first?["FailoverClusterId"] ?? 0 };
        }

        /// <summary>A machine made on the cluster: the API's virtual machine add, which places it.</summary>
        public OperationResponse ProcessVirtualMachineAs(VmModel model) => new VmServiceClient().AddVirtualMachine(model);

        public OperationResponse ProcessVirtualMachineRp(ReinstallVmModel model) => new VmServiceClient().ReinstallVm(model);

        /// <summary>Moves the machine to another node (server role) of its cluster; a refusal throws with its message.</summary>
        public void ChangeVmNodeInFOC(ChangeVmServerModel model)
        {
            var result = CallOperation("PUT virtualization/virtual-machines/{0}/fail-over-server", new { model.ServerRoleId, model.OldServerRoleId }, model.VirtualMachineId);
            if (result.OperationFailed())
                throw new System.InvalidOperationException(result.ErrorList.FirstOrDefault()?.Message);
        }
    }
}
