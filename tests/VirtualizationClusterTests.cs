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
            Assert.Equal(machine.VirtualMachineName, (string)Body(Send(HttpMethod.Get, "virtualization-server/failover-cluster/" + id))["AddClusterNode"].Single()["Virtualmachines"]["Name"]);

            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Delete, "virtualization-server/failover-cluster/" + id).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, "virtualization-server/failover-cluster/" + id).StatusCode);

            // Two web nodes, checked with the administrator keys of the user the API acts for: the first does not answer and gets no machine, the second answers and gets its own.
            var hostId = BRARENEX.Workflow.Apis.Models.Shared.ApisContext.UserId;
            using (var scope = new UnitOfWorkScope())
            {
                var keys = new UnitOfWork().Repository<AppAdminUserKeys>();
                if (!keys.Any(x => x.UserId == hostId))
                    keys.Add(new AppAdminUserKeys { UserId = hostId, UserKey1 = BRARENEX.Common.Helpers.DecryptString.EncryptString("admin"), UserKey2 = BRARENEX.Common.Helpers.DecryptString.EncryptString("pw") });
                scope.Complete();
            }
            var web = Send(HttpMethod.Post, "virtualization-server/failover-cluster",
                "{\"DisplayName\":\"" + name + "w\",\"FailoverIp\":\"127.0.0.1\",\"FailoverUser\":\"admin\",\"FailoverPassword\":\"pw\",\"AddClusterNode\":[" +
                "{\"ServerId\":5,\"SupportedRoles\":\"9\",\"VmServerRoleId\":9,\"MacIp\":\"no-such-host.invalid\"},{\"ServerId\":5,\"SupportedRoles\":\"10\",\"VmServerRoleId\":10,\"MacIp\":\"127.0.0.1\"}]}");
            Assert.True(web.StatusCode == HttpStatusCode.OK, web.Content.ReadAsStringAsync().Result);
            Assert.False(new UnitOfWork().Repository<VirtualMachine>().Any(x => x.VirtualMachineName == name + "w-WebServer"));
            Assert.True(new UnitOfWork().Repository<VirtualMachine>().Any(x => x.VirtualMachineName == name + "w-WebServerCsv"));
            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Delete, "virtualization-server/failover-cluster/" + (int)Body(web)["FailoverClusterId"]).StatusCode);
        }

        private static int HyperVRole(string ip, out int serverId)
        {
            DatabaseSchema.EnsureCreated();
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                serverId = uow.Repository<Server>().Add(new Server { Name = "hv-" + Guid.NewGuid().ToString("N"), Ip = ip }).Id;
                var role = uow.Repository<ServerRole>().Add(new ServerRole { Name = "HyperV" });
                var roleId = uow.Repository<ServerRoleSetting>().Add(new ServerRoleSetting { ServerId = serverId, ServerRoleId = role.Id, Settings = "<VirtualizationServerRole />" }).Id;
                scope.Complete();
                return roleId;
            }
        }

        /// <summary>A failover cluster of those servers, named so, and a machine of that name made on the role; the machine's id.</summary>
        private static int ClusteredMachine(string name, int roleId, params int[] nodes)
        {
            Send(HttpMethod.Post, "virtualization-server/failover-cluster", "{\"DisplayName\":\"" + name + "\",\"FailoverIp\":\"127.0.0.1\",\"FailoverUser\":\"admin\",\"FailoverPassword\":\"pw\",\"AddClusterNode\":[" + string.Join(",", nodes.Select(n => "{\"ServerId\":" + n + "}")) + "]}");
            Send(HttpMethod.Post, "virtualization/os-templates", "{\"DisplayName\":\"Server 2019\",\"OsTemplateName\":\"win2019\",\"ServerRoleId\":" + roleId + "}");
            var template = (int)Body(Send(HttpMethod.Get, "virtualization/os-templates?ServerRoleId=" + roleId))["VmOsTemplates"].First()["OsTemplateId"];
            return (int)Body(Send(HttpMethod.Post, "virtualization/virtual-machines", "{\"DisplayName\":\"" + name + "\",\"ServerRoleId\":" + roleId + ",\"OsTemplateId\":" + template + ",\"Cores\":1,\"Ram\":1024,\"HardDisk\":20}"))["VirtualMachineId"];
        }

        [Fact]
        public void A_hyper_v_servers_switches_and_data_stores_are_its_agents_and_an_unrecorded_server_is_not_found()
        {
            HyperVRole("127.0.0.21", out var serverId);
            var switches = Send(HttpMethod.Get, "virtualization-server/virtual-switches?ServerId=" + serverId);
            Assert.True(switches.StatusCode == HttpStatusCode.OK, switches.Content.ReadAsStringAsync().Result);
            Assert.Equal(System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces().Count(n => n.NetworkInterfaceType != System.Net.NetworkInformation.NetworkInterfaceType.Loopback), Body(switches)["VirtualSwitches"].Count());
            Assert.Contains(Body(Send(HttpMethod.Get, "virtualization-server/data-stores?ServerId=" + serverId))["DataStores"], x => (string)x == "/");
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, "virtualization-server/data-stores?ServerId=999999999").StatusCode);
        }

        [Fact]
        public void A_templates_hard_disk_is_inspected_by_its_host_and_one_that_is_not_a_virtual_disk_refused()
        {
            var roleId = HyperVRole("127.0.0.24", out _);
            var name = "disk-" + Guid.NewGuid().ToString("N");
            Send(HttpMethod.Post, "virtualization/os-templates", "{\"DisplayName\":\"" + name + "\",\"OsTemplateName\":\"win2019\",\"OsTemplateHardDiskPath\":\"D:\\\\Templates\\\\win2019.vhdx\",\"ServerRoleId\":" + roleId + "}");
            Send(HttpMethod.Post, "virtualization/os-templates", "{\"DisplayName\":\"" + name + "-iso\",\"OsTemplateName\":\"win2019\",\"OsTemplateHardDiskPath\":\"D:\\\\Templates\\\\win2019.iso\",\"ServerRoleId\":" + roleId + "}");
            var templates = Body(Send(HttpMethod.Get, "virtualization/os-templates?ServerRoleId=" + roleId))["VmOsTemplates"];
            var disk = Send(HttpMethod.Get, "virtualization/os-templates/" + templates.Single(x => (string)x["DisplayName"] == name)["OsTemplateId"] + "/inpect-disk");
            Assert.True(disk.StatusCode == HttpStatusCode.OK, disk.Content.ReadAsStringAsync().Result);
            Assert.Equal("VHDX", (string)Body(disk)["VhdFormat"]);
            Assert.Equal(HttpStatusCode.BadRequest, Send(HttpMethod.Get, "virtualization/os-templates/" + templates.Single(x => (string)x["DisplayName"] == name + "-iso")["OsTemplateId"] + "/inpect-disk").StatusCode);
        }

        [Fact]
        public void A_machines_console_thumbnail_password_and_usage_come_from_its_host_and_a_console_of_a_machine_that_is_off_is_refused()
        {
            var roleId = HyperVRole("127.0.0.22", out _);
            var name = "vm-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Send(HttpMethod.Post, "virtualization/os-templates", "{\"DisplayName\":\"Server 2019\",\"OsTemplateName\":\"win2019\",\"ServerRoleId\":" + roleId + "}");
            var template = (int)Body(Send(HttpMethod.Get, "virtualization/os-templates?ServerRoleId=" + roleId))["VmOsTemplates"].First()["OsTemplateId"];
            var added = Send(HttpMethod.Post, "virtualization/virtual-machines", "{\"DisplayName\":\"" + name + "\",\"ServerRoleId\":" + roleId + ",\"OsTemplateId\":" + template + ",\"Cores\":2,\"Ram\":2048,\"HardDisk\":40,\"OsAdminPassword\":\"Pa55-word\"}");
            Assert.True(added.StatusCode == HttpStatusCode.OK, added.Content.ReadAsStringAsync().Result);
            var id = (int)Body(added)["VirtualMachineId"];
            var vm = "virtualization/virtual-machines/" + id;

            Assert.Equal(HttpStatusCode.BadRequest, Send(HttpMethod.Get, vm + "/WMKSToken").StatusCode);
            Send(HttpMethod.Put, vm + "/start");
            var token = (string)Body(Send(HttpMethod.Get, vm + "/WMKSToken"))["Token"];
            Assert.Equal(token, (string)Body(Send(HttpMethod.Get, vm + "/WMKSToken"))["Token"]);

            var image = Convert.FromBase64String((string)Body(Send(HttpMethod.Get, vm + "/thumbnail?height=10&width=20"))["Image"]);
            Assert.Equal(20, BitConverter.ToInt32(image, 18));
            Assert.Equal(HttpStatusCode.BadRequest, Send(HttpMethod.Get, vm + "/thumbnail?height=0&width=20").StatusCode);
            Assert.Equal("Pa55-word", (string)Body(Send(HttpMethod.Put, vm + "/fetchpassword", "{}"))["Password"]);

            var usage = Body(Send(HttpMethod.Get, "virtualization/virtual-machines/resource-usage-report?VirtualMachineId=" + id))["VmResourceStats"].Single();
            Assert.Equal(40, (int)usage["TotalDisk"]);
            Assert.True((double)usage["RunningMinutes"] > 0);
            Send(HttpMethod.Delete, vm);
        }

        [Fact]
        public void An_amazon_machines_snapshot_is_taken_applied_and_deleted_and_its_password_given_only_with_its_private_key()
        {
            DatabaseSchema.EnsureCreated();
            Server server;
            using (var scope = new UnitOfWorkScope())
            {
                server = new UnitOfWork().Repository<Server>().Add(new Server { Name = "aws-" + Guid.NewGuid().ToString("N"), Ip = "127.0.0.23" });
                scope.Complete();
            }
            var roleId = (int)ServersAreaTests.GiveRole(server.Id, "Amazon", "<AmazonServerRole><AccessKeyId>AKIA23</AccessKeyId><SecretAccessKey>secret</SecretAccessKey><Region>eu-west-1</Region></AmazonServerRole>")["Id"];
            var name = "ami-" + Guid.NewGuid().ToString("N");
            Send(HttpMethod.Post, "amazon/os-templates", "{\"DisplayName\":\"" + name + "\",\"CloudOsTemplateName\":\"ami-0abc\",\"OsType\":\"Windows\"}");
            var template = (int)Body(Send(HttpMethod.Get, "amazon/os-templates"))["CloudOsTemplates"].Single(x => (string)x["DisplayName"] == name)["CloudOsTemplateId"];
            var added = Send(HttpMethod.Post, "amazon/virtual-machines", "{\"DisplayName\":\"app23\",\"ServerRoleId\":" + roleId + ",\"CloudOsTemplateId\":" + template + ",\"InstanceSize\":\"t3.micro\",\"AdminPassword\":\"Aws-Pa55\"}");
            Assert.True(added.StatusCode == HttpStatusCode.OK, added.Content.ReadAsStringAsync().Result);
            var vm = "amazon/virtual-machines/" + (int)Body(added)["VirtualMachineId"];

            var taken = Send(HttpMethod.Put, vm + "/snapshots", "{\"SnapShotName\":\"before\"}");
            Assert.True(taken.StatusCode == HttpStatusCode.OK, taken.Content.ReadAsStringAsync().Result);
            var snapshot = Body(taken);
            Assert.StartsWith("snap-", (string)snapshot["SnapShotGuid"]);
            Assert.Equal("before", (string)Body(Send(HttpMethod.Get, vm + "/snapshots"))["SnapShots"].Single()["SnapShotName"]);
            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Put, vm + "/snapshots/" + snapshot["SnapShotId"], "{\"SnapShotName\":\"before\"}").StatusCode);
            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Delete, vm + "/snapshots/" + snapshot["SnapShotId"]).StatusCode);
            Assert.Empty(Body(Send(HttpMethod.Get, vm + "/snapshots"))["SnapShots"]);

            Assert.Equal("Aws-Pa55", (string)Body(Send(HttpMethod.Put, vm + "/fetchpassword", "{\"PrivateKey\":\"-----BEGIN RSA PRIVATE KEY-----\"}"))["Password"]);
            Assert.Equal(HttpStatusCode.BadRequest, Send(HttpMethod.Put, vm + "/fetchpassword", "{}").StatusCode);
            Send(HttpMethod.Delete, vm);
        }

        [Fact]
        public void A_machine_moves_to_its_failover_clusters_node_on_another_server_and_a_move_to_the_node_it_is_on_is_refused()
        {
            var fromRole = HyperVRole("127.0.0.25", out _);
            var toRole = HyperVRole("127.0.0.26", out var toServer);
            var id = ClusteredMachine("foc-" + Guid.NewGuid().ToString("N").Substring(0, 8), fromRole, toServer);
            var move = "virtualization/virtual-machines/" + id + "/fail-over-server";

            var moved = Send(HttpMethod.Put, move, "{\"ServerRoleId\":" + toRole + ",\"OldServerRoleId\":" + fromRole + "}");
            Assert.True(moved.StatusCode == HttpStatusCode.OK, moved.Content.ReadAsStringAsync().Result);
            var row = new UnitOfWork().Repository<VirtualMachine>().Single(x => x.Id == id);
            Assert.Equal(toRole, row.ServerRoleId);
            Assert.Equal(new UnitOfWork().Repository<ClusterNode>().Single(x => x.ServerId == toServer).ClusterNodeId, row.ClusterNodeId);
            Assert.Equal(HttpStatusCode.BadRequest, Send(HttpMethod.Put, move, "{\"ServerRoleId\":" + toRole + "}").StatusCode);
            Send(HttpMethod.Delete, "virtualization/virtual-machines/" + id);
        }

        [Fact]
        public void A_clustered_machines_node_after_a_failover_is_read_from_its_cluster_and_recorded()
        {
            var fromRole = HyperVRole("127.0.0.27", out var fromServer);
            var toRole = HyperVRole("127.0.0.28", out var toServer);
            var vm = "virtualization/virtual-machines/" + ClusteredMachine("foc-sync", fromRole, fromServer, toServer);
            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Put, vm + "/fail-over-server", "{\"ServerRoleId\":" + toRole + ",\"OldServerRoleId\":" + fromRole + "}").StatusCode);

            var fromNode = new UnitOfWork().Repository<ClusterNode>().Single(x => x.ServerId == fromServer);
            var name = (string)Body(Send(HttpMethod.Get, vm))["VirtualMachineName"];
            new BRARENEX.Workflow.Apis.Transactions.EndpointsTransaction().GetVirtualizationEndpoint(toServer).ChangeVmNodeManually(new BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachineNodeMovePDto
            {
                VirtualMachine = new BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto { VirtualMachineName = name },
                TargetNode = new UnitOfWork().Repository<Server>().Single(x => x.Id == fromServer).Name
            });
            Assert.NotEqual(fromNode.ClusterNodeId, (int)Body(Send(HttpMethod.Get, vm))["ClusterNodeId"]);
            Send(HttpMethod.Put, "services/sync-failover-nodes");
            Assert.Equal(fromNode.ClusterNodeId, (int)Body(Send(HttpMethod.Get, vm))["ClusterNodeId"]);
            Send(HttpMethod.Delete, vm);
        }

        [Fact]
        public void The_roles_of_a_failover_clusters_servers_are_listed_and_those_of_a_server_outside_any_cluster_not()
        {
            HyperVRole("127.0.0.29", out var node);
            HyperVRole("127.0.0.30", out var lone);
            Send(HttpMethod.Post, "virtualization-server/failover-cluster", "{\"DisplayName\":\"foc-roles\",\"FailoverIp\":\"127.0.0.1\",\"FailoverUser\":\"admin\",\"FailoverPassword\":\"pw\",\"AddClusterNode\":[{\"ServerId\":" + node + "}]}");
            var roles = Body(Send(HttpMethod.Get, "Server-Roles?clusterEnabled=true"))["Roles"];
            Assert.Contains(roles, x => (int)x["ServerId"] == node);
            Assert.DoesNotContain(roles, x => (int)x["ServerId"] == lone);
        }
    }
}
