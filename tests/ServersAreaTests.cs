/*
 * Exercises the servers and infrastructure routes through ApiStartTests.Send as the host user, the
 * transactions the API's Autofac container resolves, and the web servers page against the
 * in-process API. Each request goes through a shared Send that signs in first, and tests set up
 * their rows directly with a unit of work through Record, inserting a uniquely named server and
 * role. Each finally block undoes Record with Forget, which removes settings, then the role, then
 * the server. Several tests first make sure the schema exists, since they may run before any other
 * test has created it.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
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
        /// <summary>
        /// Signs in on every call for a fresh token; the Basic header pairs the user name host with
        /// that token, not with the password.
        /// </summary>
        internal static HttpResponseMessage Send(HttpMethod method, string url, string json = null)
        {
            var token = (string)ApiCoreTests.SignIn("host", "host-password")["Token"];
            var request = new HttpRequestMessage(method, url);
            request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes("host:" + token)));
            // With no json the request carries no content, as the GET and DELETE calls here send.
            if (json != null)
                request.Content = new StringContent(json, Encoding.UTF8, "application/json");
            return ApiStartTests.Send(request);
        }

        /// <summary>
        /// Blocks on the content read; the tests run synchronously.
        /// </summary>
        internal static JToken Body(HttpResponseMessage response) => JToken.Parse(response.Content.ReadAsStringAsync().Result);

        /// <summary>Gives the server the role of that name (a row of the schema's seed) through servers/{id}/roles, as a user does: the server role answered.</summary>
        internal static JToken GiveRole(int serverId, string roleName, string settings)
        {
            int roleId;
            // Several seed roles may share a name; the lowest id is taken.
            using (new UnitOfWorkScope())
                roleId = new UnitOfWork().Repository<ServerRole>().Where(x => x.Name == roleName).OrderBy(x => x.Id).First().Id;
            var given = Send(HttpMethod.Post, "servers/" + serverId + "/roles/" + roleId, new JObject { ["Settings"] = settings }.ToString());
            // A failed assertion shows the response body, so a refusal says why.
            Assert.True(given.StatusCode == HttpStatusCode.OK, given.Content.ReadAsStringAsync().Result);
            return Body(given);
        }

        [Fact]
        public void List_routes_called_without_a_query_string_answer_200()
        {
            DatabaseSchema.EnsureCreated();
            // Each route is requested without parameters to check it copes with an absent query
            // string.
            foreach (var route in new[] { "sold-plans", "providers", "control-servers", "domain-registrant", "exchange/organizations/journal-rules" })
            {
                var listed = Send(HttpMethod.Get, route);
                Assert.True(listed.StatusCode == HttpStatusCode.OK, route + ": " + listed.StatusCode + " " + listed.Content.ReadAsStringAsync().Result);
            }
        }

        [Fact]
        public void A_server_is_recorded_read_and_refused_without_a_name_through_control_servers()
        {
            DatabaseSchema.EnsureCreated();
            var name = "srv-" + Guid.NewGuid().ToString("N");
            // The later POST with only ServerIp must be refused with BadRequest, so a missing
            // SystemName is what the API rejects.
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
                // Cleanup goes through IServersTransaction.DeleteServer whether or not the
                // assertions passed.
                Resolve<IServersTransaction>().DeleteServer(id, 0);
            }
        }

        [Fact]
        public void An_operation_is_configured_on_a_control_server_listed_and_deleted_and_an_unknown_server_is_refused()
        {
            // Record(0) makes a server and role with no settings; the same server serves as both
            // control and provisioning server.
            var (server, role, _) = Record(0);
            try
            {
                var added = Body(Send(HttpMethod.Post, "control-server/configuretask", "{\"ControlServerId\":" + server.Id + ",\"ServerId\":" + server.Id + ",\"Operation\":\"CreateMailbox\"}"));
                Assert.True((bool)added["Success"], added.ToString());
                // Listing by ControlServerId must return exactly the one configured operation.
                var listed = Body(Send(HttpMethod.Get, "control-server/configred-operation?ControlServerId=" + server.Id))["ConfiguredOperations"];
                Assert.Equal("CreateMailbox", (string)listed.Single()["Operation"]);
                Assert.Equal("CreateMailbox", (string)Body(Send(HttpMethod.Get, "control-server/" + server.Id + "/provisioning-servers/" + server.Id))["Operations"].Single());
                // Deleting control-server/{control}/{provisioning} removes the pairing, so the
                // list below comes back empty.
                Assert.True((bool)Body(Send(HttpMethod.Delete, "control-server/" + server.Id + "/" + server.Id))["Success"]);
                Assert.Empty(Body(Send(HttpMethod.Get, "control-server/configred-operation?ControlServerId=" + server.Id))["ConfiguredOperations"]);
                // An unknown control server is refused in the body, with Success false and Code
                // "404", not by HTTP status.
                var refused = Body(Send(HttpMethod.Post, "control-server/configuretask", "{\"ControlServerId\":" + int.MaxValue + ",\"Operation\":\"CreateMailbox\"}"));
                Assert.False((bool)refused["Success"]);
                Assert.Equal("404", (string)refused["Code"]);
            }
            finally
            {
                Forget(server, role);
            }
        }

        [Fact]
        public void A_role_is_added_to_a_server_listed_read_limited_and_deleted_and_an_unknown_server_is_refused()
        {
            var (server, role, _) = Record(0);
            try
            {
                var added = Send(HttpMethod.Post, "servers/" + server.Id + "/roles/" + role.Id, "{\"Settings\":\"<ExchangeServerRole/>\"}");
                Assert.True(added.StatusCode == HttpStatusCode.OK, added.Content.ReadAsStringAsync().Result);
                // The answered Id is the ServerRoleSetting row's id, which the roles list must
                // report for this role.
                var settingId = (int)Body(added)["Id"];

                var roles = Body(Send(HttpMethod.Get, "servers/" + server.Id + "/roles"))["ServerRoles"];
                Assert.Equal(settingId, (int)roles.Single(x => (int)x["RoleId"] == role.Id)["Id"]);
                Assert.Equal("<ExchangeServerRole/>", (string)Body(Send(HttpMethod.Get, "servers/" + server.Id + "/roles/" + role.Id))["Settings"]);
                // The exchangerole lookup by this setting id answers NotFound.
                Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, "servers/" + settingId + "/exchangerole").StatusCode);
                // The configured check by role name answers a bare JSON boolean, true now that
                // this server has the role.
                Assert.True((bool)Body(Send(HttpMethod.Get, "servers/roles/" + role.Name + "/configured")));

                Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Delete, "servers/" + server.Id + "/roles/" + role.Id).StatusCode);
                // After the delete, reading the server's role answers NotFound.
                Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, "servers/" + server.Id + "/roles/" + role.Id).StatusCode);
                Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, "servers/" + int.MaxValue + "/roles").StatusCode);
            }
            finally
            {
                Forget(server, role);
            }
        }

        [Fact]
        public void The_folders_of_a_server_are_browsed_and_an_unreachable_share_is_a_conflict()
        {
            var (server, role, _) = Record(0);
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "io-" + Guid.NewGuid().ToString("N")));
            File.WriteAllText(Path.Combine(folder.FullName, "a.txt"), "abc");
            folder.CreateSubdirectory("sub");
            try
            {
                var listed = Body(Send(HttpMethod.Get, "io?ServerId=" + server.Id + "&Path=" + Uri.EscapeDataString(folder.FullName)))["FileFolders"];
                // Folders come before files: sub:True, then a.txt:False.
                Assert.Equal(new[] { "sub:True", "a.txt:False" }, listed.Select(x => (string)x["Name"] + ":" + (bool)x["IsFolder"]).ToArray());
                // A missing path is answered in the body with Code "404".
                Assert.Equal("404", (string)Body(Send(HttpMethod.Get, "io?ServerId=" + server.Id + "&Path=" + Uri.EscapeDataString(folder.FullName + "/none")))["Code"]);
                Assert.NotEmpty(Body(Send(HttpMethod.Get, "io/drives?ServerId=" + server.Id))["FileFolders"]);
                Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Put, "io/unc/" + server.Id + "/Connect", "{\"UncPath\":\"" + folder.FullName + "\"}").StatusCode);
                // Connecting a share path that does not exist answers Conflict, while the existing
                // folder answers OK.
                Assert.Equal(HttpStatusCode.Conflict, Send(HttpMethod.Put, "io/unc/" + server.Id + "/Connect", "{\"UncPath\":\"" + folder.FullName + "/none\"}").StatusCode);
            }
            finally
            {
                // The folder is deleted recursively before the rows are forgotten.
                folder.Delete(true);
                Forget(server, role);
            }
        }

        [Fact]
        public void A_queued_revert_is_listed_cancelled_once_and_deleted_by_its_owner()
        {
            DatabaseSchema.EnsureCreated();
            int hostId;
            using (var scope = new UnitOfWorkScope())
            {
                // The seeded host user owns the operation, so the host's routes can list, cancel
                // and delete it.
                hostId = new UnitOfWork().Repository<User>().Where(x => x.UserName == "host").Select(x => x.Id).First();
                scope.Complete();
            }
            // One step is queued, so the operation has exactly one detail row.
            var added = Resolve<IQueuedOperationTransaction>().AddQueuedOperation(new QueuedOperationDto
            {
                ApiUserId = hostId, UserId = hostId, OperationTypeId = (int)OperationTypes.REVERT_USER,
                Operations = new[] { new OperationDto { OperationsDetail = "revert MFA" } }.ToList()
            });
            try
            {
                Assert.Contains(Body(Send(HttpMethod.Get, "queued-operations"))["data"]["QueuedOperations"], x => (int)x["Id"] == added.Id);
                var cancelled = Body(Send(HttpMethod.Put, "queued-operations/" + added.Id + "/cancel"));
                Assert.True((bool)cancelled["isSuccess"], cancelled.ToString());
                // The cancel shows up as the step's Status inside DataBag.
                Assert.Equal("Cancelled", (string)Body(Send(HttpMethod.Get, "queued-operations/" + added.Id))["data"]["DataBag"][0]["Status"]);
                // A second cancel is refused with this message in data instead of succeeding
                // again.
                Assert.Equal("Task is already running, cannot be broken", (string)Body(Send(HttpMethod.Put, "queued-operations/" + added.Id + "/cancel"))["data"]);
                Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Delete, "queued-operations/" + added.Id).StatusCode);
                // The second delete answers NotFound; the finally block still calls
                // DeleteQueuedOperation for runs that stopped earlier.
                Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Delete, "queued-operations/" + added.Id).StatusCode);
            }
            finally
            {
                Resolve<IQueuedOperationTransaction>().DeleteQueuedOperation(added.Id);
            }
        }

        [Fact]
        public void A_queued_revert_is_confirmed_by_its_hash_and_a_wrong_status_is_refused()
        {
            var queue = Resolve<IQueuedOperationTransaction>();
            var added = queue.AddQueuedOperation(new QueuedOperationDto
            {
                ApiUserId = 1, UserId = 1, OperationTypeId = (int)OperationTypes.REVERT_USER,
                Operations = new[] { new OperationDto { OperationsDetail = "revert MFA" } }.ToList()
            });
            try
            {
                var step = queue.GetAllOperationsDetail(added.Id).Single().Id;
                // The confirm route is keyed by HashId, not Id; a step status of DONE is refused
                // with BadRequest while REVERTED is accepted.
                Assert.Equal(HttpStatusCode.BadRequest, Send(HttpMethod.Put, "queued-operations/" + added.HashId + "/confirm", "{\"Operations\":[{\"Id\":" + step + ",\"Status\":\"DONE\"}]}").StatusCode);
                var confirmed = Send(HttpMethod.Put, "queued-operations/" + added.HashId + "/confirm", "{\"Operations\":[{\"Id\":" + step + ",\"Status\":\"REVERTED\"}]}");
                Assert.Equal("Data successfully saved", (string)Body(confirmed)["data"]);
                // Confirming sets the step to Reverted but leaves the operation itself InProgress.
                Assert.Equal((int)QueuedOperationStatus.Reverted, queue.GetAllOperationsDetail(added.Id).Single().StatusId);
                Assert.Equal((int)QueuedOperationStatus.InProgress, queue.LoadModelById(added.Id).StatusId);
                // An unknown hash answers NotFound.
                Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Put, "queued-operations/no-such-hash/confirm", "{\"Operations\":[{\"Id\":1,\"Status\":\"REVERTED\"}]}").StatusCode);
            }
            finally
            {
                queue.DeleteQueuedOperation(added.Id);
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
                // Written back because the server-info routes address the server by IP.
                new UnitOfWork().Repository<Server>().Update(server);
                scope.Complete();
            }
            try
            {
                // Reads the ServerInfoService entry from the service list the route answers for
                // that address.
                Func<string> status = () => (string)Body(Send(HttpMethod.Get, "server-info/" + ip + "/system-services")).Single(x => (string)x["ServiceName"] == "ServerInfoService")["Status"];
                Assert.Equal("Running", status());
                Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Put, "server-info/" + ip + "/system-services/stop", "{\"ServiceName\":\"ServerInfoService\"}").StatusCode);
                Assert.Equal("Stopped", status());
                var again = Send(HttpMethod.Put, "server-info/" + ip + "/system-services/stop", "{\"ServiceName\":\"ServerInfoService\"}");
                // Stopping a service that is already stopped answers InternalServerError with a
                // body naming the Stopped state.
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
        /// <summary>
        /// Signs in as host, then resolves from a new lifetime scope of the API's container on each
        /// call.
        /// </summary>
        internal static T Resolve<T>()
        {
            ApiCoreTests.SignIn("host", "host-password");
            return AutofacWebApiConfig.Container.BeginLifetimeScope().Resolve<T>();
        }

        /// <summary>
        /// Inserts rows directly, without the routes; ToArray runs the settings Select inside the
        /// scope, before Complete, using the ids Add gave server and role.
        /// </summary>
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

        /// <summary>
        /// Settings go first, then the role, then the server, so no setting row is left pointing at
        /// a deleted server or role.
        /// </summary>
        internal static void Forget(Server server, ServerRole role)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // ToList reads all settings before any is deleted, so the query is not enumerated
                // while rows are removed.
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

                // Casting to TransactionBase checks that the container filled the
                // _serversTransaction dependency.
                Assert.NotNull(((TransactionBase)report)._serversTransaction);
                // By default the one role reports the two settings Record(2) made; with false,
                // Roles holds one entry per setting, two in all.
                Assert.Equal(2, report.GetServerResources(server.Id).Roles.Single().Count);
                Assert.Equal(2, report.GetServerResources(server.Id, false).Roles.Count);
                // An unknown server yields Code "404" in the report rather than an exception.
                Assert.Equal("404", report.GetServerResources(int.MaxValue).Code);
            }
            finally
            {
                Forget(server, role);
            }
        }
    }

    /// <summary>
    /// The web servers page in the web domain, its API the in-memory one (FakeApi.InProcess).
    /// </summary>
    public class ServersWebTests
    {
        [Fact]
        public void A_server_recorded_through_the_web_client_is_listed_on_the_servers_page()
        {
            // The schema must exist before the sign-in that yields the token for the in-process
            // API.
            DatabaseSchema.EnsureCreated();
            var token = (string)ApiCoreTests.SignIn("host", "host-password")["Token"];
            var page = WebPage.Create<ServersPage>();
            // Routes the page's service clients to the in-memory API with this token; it is
            // disposed in the finally block.
            var api = FakeApi.InProcess(page, token);
            var name = "web-" + Guid.NewGuid().ToString("N");
            var (recorded, role, _) = ServersAreaTests.Record(0);
            int id = 0;
            try
            {
                id = page.Add(name, "127.0.0.1");
                Assert.True(id > 0);
                // An empty error message means the role was saved.
                Assert.Equal("", page.AddRole(id, role.Id));
                Assert.Equal(new[] { name + " | 127.0.0.1" }, page.Rows(name));
                // An empty name is refused by the API, which Add reports as 0.
                Assert.Equal(0, page.Add("", "127.0.0.1"));
                var refused = page.Post("", "127.0.0.1");
                // A refused post answers JSON with a message and no redirect URL.
                Assert.DoesNotContain("redirecturl", refused);
                Assert.Matches("\"message\":\"[^\"]+\"", refused);
                // Editing a server id that does not exist redirects to Index.
                Assert.Equal("Index", page.EditUnknown());
            }
            finally
            {
                api.Dispose();
                // id stays 0 if Add threw or was refused, so the transaction deletes only a server
                // that was actually recorded.
                if (id > 0) ServersAreaTests.Resolve<IServersTransaction>().DeleteServer(id, 0);
                ServersAreaTests.Forget(recorded, role);
            }
        }

        [Fact]
        public void The_amazon_combo_lists_the_servers_with_the_amazon_role_only()
        {
            var (amazon, role, _) = ServersAreaTests.Record(0);
            var (other, otherRole, _) = ServersAreaTests.Record(0);
            var page = WebPage.Create<ServersPage>();
            var api = FakeApi.InProcess(page, (string)ApiCoreTests.SignIn("host", "host-password")["Token"]);
            try
            {
                // Only the first server gets the seed's Amazon role; the second keeps just its own
                // role, so it must not appear.
                ServersAreaTests.GiveRole(amazon.Id, "Amazon", null);
                var combo = page.AmazonCombo();
                // Quoting the name checks that it appears as a whole JSON string.
                Assert.Contains("\"" + amazon.Name + "\"", combo);
                Assert.DoesNotContain(other.Name, combo);
            }
            finally
            {
                api.Dispose();
                ServersAreaTests.Forget(amazon, role);
                ServersAreaTests.Forget(other, otherRole);
            }
        }

        [Fact]
        public void The_server_dashboard_heading_reads_as_text()
        {
            var (server, role, _) = ServersAreaTests.Record(0);
            var page = WebPage.Create<ServersPage>();
            var api = FakeApi.InProcess(page, (string)ApiCoreTests.SignIn("host", "host-password")["Token"]);
            try
            {
                Assert.Equal("Server dashboard " + server.Name, page.DashboardHeading(server.Id));
            }
            finally
            {
                api.Dispose();
                ServersAreaTests.Forget(server, role);
            }
        }

        public class ServersPage : WebPage
        {
            /// <summary>
            /// Serializes the combo's data so the tests can match on JSON text.
            /// </summary>
            public string AmazonCombo() => new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(SignedIn(new BRARENEX.Web.Controllers.ServersController()).GetAmazonServersCombo().Data);

            /// <summary>The dashboard's title and the server it shows.</summary>
            public string DashboardHeading(int serverId)
            {
                var result = (System.Web.Mvc.ViewResult)SignedIn(new BRARENEX.Web.Controllers.ServersController()).ServerDashboard(serverId);
                // Joins the ViewBag title and the model's ServerName with one space, giving Server
                // dashboard followed by the name.
                return result.ViewBag.Title + " " + ((BRARENEX.Web.Models.Servers.ServerModel)result.Model).ServerName;
            }

            /// <summary>Records the server as the servers page's client does; its id, 0 when the API refuses it.</summary>
            public int Add(string name, string ip)
            {
                var response = new BRARENEX.Web.Common.ServiceClients.ServersServiceClient()
                    .AddServerDetailApi<BRARENEX.Web.Models.Servers.ServerApiResponse>(new BRARENEX.Web.Models.Servers.ServerModel { ServerName = name, ServerIp = ip, UserName = "admin", Password = "pw" });
                // The ServerId from the API's answer is used only when IsSuccess is set; otherwise
                // 0.
                return response.IsSuccess ? response.Model.ServerId : 0;
            }

            /// <summary>Configures the role on the server as the roles form of the servers page does; the failures, if any.</summary>
            public string AddRole(int serverId, int roleId)
            {
                // Each role is sent as a pair of role id and 0; ErrorMessage comes back empty when
                // the role saved.
                var model = new BRARENEX.Web.Models.Servers.ServerModel { ServerId = serverId, Roles = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, int>> { new System.Collections.Generic.KeyValuePair<int, int>(roleId, 0) } };
                return new BRARENEX.Web.Common.ServiceClients.ServersServiceClient().SaveAddServerRolesApi<BRARENEX.Web.Models.Servers.ServerApiResponse>(model).ErrorMessage;
            }

            /// <summary>Posts the server form as the page does (with no name, the API refuses it): what the page is answered.</summary>
            public string Post(string name, string ip) => new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(((System.Web.Mvc.JsonResult)SignedIn(new BRARENEX.Web.Controllers.ServersController(), true)
                .AddServer(new BRARENEX.Web.Models.Servers.ServerModel { ServerName = name, ServerIp = ip, UserName = "admin", Password = "pw" })).Data);

            /// <summary>Opens the edit page of a server that does not exist: the action it sends the user to.</summary>
            public string EditUnknown() => (string)((System.Web.Mvc.RedirectToRouteResult)SignedIn(new BRARENEX.Web.Controllers.ServersController()).EditServer(int.MaxValue)).RouteValues["action"];

            public string[] Rows(string name)
            {
                // Calls ListServers without SignedIn, filtering by name so only this test's server
                // shows; each row reads name | ip.
                var result = new BRARENEX.Web.Controllers.ServersController().ListServers(new BRARENEX.Web.Models.Servers.ServersSearchModel { ServerName = name });
                return ((BRARENEX.Web.Common.GridHelpers.GridOptionModel<BRARENEX.Web.Models.Servers.ServerModel>)result.Model).Rows.Select(s => s.ServerName + " | " + s.ServerIp).ToArray();
            }
        }
    }
}
