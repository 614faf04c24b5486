using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>Virtualization: the failover clusters and the Hyper-V agent's operations, as the program joins them.</summary>
    public class VirtualizationClusterTests : IClassFixture<ConfiguredAgentsFixture>
    {
        private static HttpResponseMessage Send(HttpMethod method, string url, string json = null) => ServersAreaTests.Send(method, url, json);

        private static JToken Body(HttpResponseMessage response) => ServersAreaTests.Body(response);

        [Fact]
        public void A_failover_cluster_is_signed_into_added_with_its_node_machine_listed_and_deleted_and_one_without_a_password_refused()
        {
            DatabaseSchema.EnsureCreated();
            var name = "foc-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Assert.Equal(HttpStatusCode.BadRequest, Send(HttpMethod.Post, "virtualization-server/failover-cluster/connect", "{\"ClusterIp\":\"127.0.0.1\",\"AdminUser\":\"admin\"}").StatusCode);

            var added = Send(HttpMethod.Post, "virtualization-server/failover-cluster",
                "{\"DisplayName\":\"" + name + "\",\"FailoverIp\":\"127.0.0.1\",\"FailoverUser\":\"admin\",\"FailoverPassword\":\"pw\",\"MaximumMemoryForVm\":4096," +
                "\"AddClusterNode\":[{\"ServerId\":5,\"SupportedRoles\":\"26\",\"VmServerRoleId\":26,\"RoleCores\":2,\"MacIp\":\"127.0.0.1\"}]}");
            Assert.True(added.StatusCode == HttpStatusCode.OK, added.Content.ReadAsStringAsync().Result);
            var id = (int)Body(added)["FailoverClusterId"];
            Assert.Contains(Body(Send(HttpMethod.Get, "virtualization-server/failover-clusters"))["FailoverCluters"], x => (int)x["FailoverClusterId"] == id && (string)x["DisplayName"] == name);
            Assert.Equal(5, (int)Body(Send(HttpMethod.Get, "virtualization-server/failover-cluster/" + id))["AddClusterNode"].Single()["ServerId"]);
            var machine = new UnitOfWork().Repository<VirtualMachine>().Single(x => x.VirtualMachineName == name + "-MsmqNlb");
            Assert.Equal(4096, machine.MaximumMemoryForVm);

            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Delete, "virtualization-server/failover-cluster/" + id).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, "virtualization-server/failover-cluster/" + id).StatusCode);
        }
    }
}
