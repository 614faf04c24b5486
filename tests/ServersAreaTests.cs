using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Autofac;
using BRARENEX.Common.Constants;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis;
using BRARENEX.Workflow.Apis.Models.QueuedOperation;
using BRARENEX.Workflow.Apis.Transactions;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>Servers and infrastructure: the routes and transactions as the API joins them, the agents' stand-in on AgentPort.</summary>
    public class ServersAreaTests : IClassFixture<ConfiguredAgentsFixture>
    {
        internal static HttpResponseMessage Send(HttpMethod method, string url, string json = null)
        {
            var token = (string)ApiCoreTests.SignIn("host", "host-password")["Token"];
            var request = new HttpRequestMessage(method, url);
            request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes("host:" + token)));
            if (json != null)
                request.Content = new StringContent(json, Encoding.UTF8, "application/json");
            return ApiStartTests.Send(request);
        }

        internal static JToken Body(HttpResponseMessage response) => JToken.Parse(response.Content.ReadAsStringAsync().Result);

        [Fact]
        public void A_server_is_recorded_read_and_refused_without_a_name_through_control_servers()
        {
            DatabaseSchema.EnsureCreated();
            var name = "srv-" + Guid.NewGuid().ToString("N");
            var added = Send(HttpMethod.Post, "control-servers", "{\"SystemName\":\"" + name + "\",\"ServerIp\":\"127.0.0.1\",\"UserName\":\"admin\",\"Password\":\"pw\"}");
            Assert.True(added.StatusCode == HttpStatusCode.OK, added.Content.ReadAsStringAsync().Result);
            var id = (int)Body(added)["Id"];
            var server = new Server { Id = id };
            try
            {
                var read = Body(Send(HttpMethod.Get, "control-servers/" + id));
                Assert.Equal(name, (string)read["SystemName"]);
                Assert.Equal("admin", (string)read["UserName"]);
                Assert.Contains(Body(Send(HttpMethod.Get, "control-servers?SystemName=" + name))["ControlServers"], x => (int)x["Id"] == id);
                Assert.Equal(HttpStatusCode.BadRequest, Send(HttpMethod.Post, "control-servers", "{\"ServerIp\":\"127.0.0.1\"}").StatusCode);
                Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, "control-servers/" + int.MaxValue).StatusCode);
            }
            finally
            {
                Resolve<IServersTransaction>().DeleteServer(id, 0);
            }
        }

        [Fact]
        public void Stopping_then_starting_a_service_of_a_server_changes_what_the_agent_lists()
        {
            var (server, role, _) = Record(0);
            var ip = "127.0.0." + (server.Id % 200 + 2);
            using (var scope = new UnitOfWorkScope())
            {
                server.Ip = ip;
                new UnitOfWork().Repository<Server>().Update(server);
                scope.Complete();
            }
            try
            {
                Func<string> status = () => (string)Body(Send(HttpMethod.Get, "server-info/" + ip + "/system-services")).Single(x => (string)x["ServiceName"] == "ServerInfoService")["Status"];
                Assert.Equal("Running", status());
                Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Put, "server-info/" + ip + "/system-services/stop", "{\"ServiceName\":\"ServerInfoService\"}").StatusCode);
                Assert.Equal("Stopped", status());
                var again = Send(HttpMethod.Put, "server-info/" + ip + "/system-services/stop", "{\"ServiceName\":\"ServerInfoService\"}");
                Assert.Equal(HttpStatusCode.InternalServerError, again.StatusCode);
                Assert.Contains("Stopped", again.Content.ReadAsStringAsync().Result);
                Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Put, "server-info/" + ip + "/system-services/start", "{\"ServiceName\":\"ServerInfoService\"}").StatusCode);
                Assert.Equal("Running", status());
            }
            finally
            {
                Forget(server, role);
            }
        }
        internal static T Resolve<T>()
        {
            ApiCoreTests.SignIn("host", "host-password");
            return AutofacWebApiConfig.Container.BeginLifetimeScope().Resolve<T>();
        }

        internal static (Server, ServerRole, ServerRoleSetting[]) Record(int roleSettings)
        {
            DatabaseSchema.EnsureCreated();
            var name = "srv-" + Guid.NewGuid().ToString("N");
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var server = uow.Repository<Server>().Add(new Server { Name = name, Ip = "127.0.0.1" });
                var role = uow.Repository<ServerRole>().Add(new ServerRole { Name = name + "-role" });
                var settings = Enumerable.Range(0, roleSettings).Select(i => uow.Repository<ServerRoleSetting>()
                    .Add(new ServerRoleSetting { ServerId = server.Id, ServerRoleId = role.Id, Settings = "<x/>" })).ToArray();
                scope.Complete();
                return (server, role, settings);
            }
        }

        internal static void Forget(Server server, ServerRole role)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                foreach (var setting in uow.Repository<ServerRoleSetting>().Where(x => x.ServerId == server.Id).ToList())
                    uow.Repository<ServerRoleSetting>().Delete(setting);
                uow.Repository<ServerRole>().Delete(role);
                uow.Repository<Server>().Delete(server);
                scope.Complete();
            }
        }

        [Fact]
        public void Server_resources_count_the_roles_of_a_server_and_transactions_reach_the_servers_transaction()
        {
            var (server, role, _) = Record(2);
            try
            {
                var report = Resolve<IServerResourcesReportTransaction>();

                Assert.NotNull(((TransactionBase)report)._serversTransaction);
                Assert.Equal(2, report.GetServerResources(server.Id).Roles.Single().Count);
                Assert.Equal(2, report.GetServerResources(server.Id, false).Roles.Count);
                Assert.Equal("404", report.GetServerResources(int.MaxValue).Code);
            }
            finally
            {
                Forget(server, role);
            }
        }

        [Fact]
        public void A_queued_operation_is_found_by_its_hash_and_cancelled_only_before_it_runs()
        {
            DatabaseSchema.EnsureCreated();
            var queue = Resolve<IQueuedOperationTransaction>();
            var added = queue.AddQueuedOperation(new QueuedOperationDto
            {
                ApiUserId = 1, UserId = 1, OperationTypeId = (int)OperationTypes.REVERT_USER,
                Operations = new[] { new OperationDto { OperationsDetail = "revert MFA" } }.ToList()
            });
            try
            {
                Assert.Equal(added.Id, queue.GetQueuedOperationByHashId(added.HashId).QueuedOperationId);
                Assert.Null(queue.GetQueuedOperationByQueueOperationIdAndApi(2, added.Id));
                Assert.True(queue.CheckValidOperationForBreak(added.Id));
                Assert.True(queue.CancelQueuedOperation(added.Id));
                Assert.False(queue.CheckValidOperationForBreak(added.Id));
                Assert.Equal((int)QueuedOperationStatus.Cancelled, queue.GetAllOperationsDetail(added.Id).Single().StatusId);
            }
            finally
            {
                Assert.True(queue.DeleteQueuedOperation(added.Id));
            }
        }
    }
}
