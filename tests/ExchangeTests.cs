using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>
    /// The API's Exchange configuration and mailbox routes, as the host, on a recorded Exchange server
    /// whose agent is the stand-in.
    /// </summary>
    public class ExchangeTests : IClassFixture<ConfiguredAgentsFixture>, IDisposable
    {
        private readonly string _token;
        private readonly Server _server;
        private readonly ServerRole _role;
        private readonly ServerRoleSetting _setting;

        public ExchangeTests()
        {
            DatabaseSchema.EnsureCreated();
            _token = (string)ApiCoreTests.SignIn("host", "host-password")["Token"];
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var name = "exg-" + Guid.NewGuid().ToString("N");
                _server = uow.Repository<Server>().Add(new Server { Name = name, Ip = "127.0.0.1" });
                _role = uow.Repository<ServerRole>().Add(new ServerRole { Name = name + "-role" });
                _setting = uow.Repository<ServerRoleSetting>().Add(new ServerRoleSetting { ServerId = _server.Id, ServerRoleId = _role.Id, Settings = "<x/>" });
                scope.Complete();
            }
        }

        public void Dispose()
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                uow.Repository<ServerRoleSetting>().Delete(_setting);
                uow.Repository<ServerRole>().Delete(_role);
                uow.Repository<Server>().Delete(_server);
                scope.Complete();
            }
        }

        private HttpResponseMessage Send(HttpMethod method, string url, string json = null)
        {
            var request = new HttpRequestMessage(method, url);
            request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes("host:" + _token)));
            if (json != null)
            {
                request.Content = new StringContent(json, Encoding.UTF8, "application/json");
            }
            return ApiStartTests.Send(request);
        }

        private static void Expect(HttpStatusCode status, HttpResponseMessage response)
        {
            Assert.True(response.StatusCode == status, response.StatusCode + ": " + response.Content?.ReadAsStringAsync().Result);
        }

        private static JObject Body(HttpResponseMessage response)
        {
            return JObject.Parse(response.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void Host_adds_lists_and_deletes_a_mailbox_database_and_refuses_its_name_twice()
        {
            var name = "db-" + Guid.NewGuid().ToString("N");
            var url = "exchange/" + _role.Id + "/mailbox-databases";

            Expect(HttpStatusCode.NoContent, Send(HttpMethod.Post, url, "{\"MailboxDatabaseName\":\"" + name + "\",\"DatabasePath\":\"D:\\\\db\"}"));
            var again = Send(HttpMethod.Post, url, "{\"MailboxDatabaseName\":\"" + name + "\"}");
            Assert.Equal(HttpStatusCode.Conflict, again.StatusCode);
            Assert.Contains("already exists", (string)Body(again)["Message"]);

            var list = Body(Send(HttpMethod.Get, url));
            var database = (JObject)((JArray)list["MailboxDatabases"]).First(x => (string)x["MailboxDatabaseName"] == name);
            Assert.True((bool)database["Mounted"]);
            Assert.Equal(_server.Name, (string)database["ServerName"]);

            Expect(HttpStatusCode.NoContent, Send(HttpMethod.Delete, url + "/" + name));
            Expect(HttpStatusCode.NotFound, Send(HttpMethod.Delete, url + "/" + name));
        }

        [Fact]
        public void Host_adds_reads_and_deletes_an_activesync_policy()
        {
            var name = "as-" + Guid.NewGuid().ToString("N");
            var url = "exchange/" + _role.Id + "/activesync-policies";

            Expect(HttpStatusCode.NoContent, Send(HttpMethod.Post, url, "{\"Name\":\"" + name + "\",\"DevicePasswordEnabled\":true,\"MinDevicePasswordLength\":\"6\"}"));
            var policy = Body(Send(HttpMethod.Get, url + "/" + name));
            Assert.True((bool?)policy["DevicePasswordEnabled"] == true, policy.ToString());
            Assert.Equal("6", (string)policy["MinDevicePasswordLength"]);
            Assert.Contains(name, Send(HttpMethod.Get, url).Content.ReadAsStringAsync().Result);

            var other = name + "-2";
            Expect(HttpStatusCode.NoContent, Send(HttpMethod.Post, url, "{\"Name\":\"" + other + "\"}"));
            Expect(HttpStatusCode.NoContent, Send(new HttpMethod("PUT"), url + "/set-default", "{\"Name\":\"" + other + "\"}"));
            Expect(HttpStatusCode.NoContent, Send(HttpMethod.Delete, url + "/" + name));
            Expect(HttpStatusCode.NotFound, Send(HttpMethod.Get, url + "/" + name));
            Expect(HttpStatusCode.BadRequest, Send(HttpMethod.Delete, url + "/" + other));
        }
    }
}
