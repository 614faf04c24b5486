/*
 * Tests the API's diagnostic routes and the web server-backup grid against servers recorded in the
 * database. AddServer stores a uniquely named Server row in its own completed scope, and
 * RemoveServer deletes every row with that name. Each test removes its server in a finally block,
 * so a failed assertion leaves no row behind. Tests first run EnsureCreated, then sign in as host
 * and call the routes through ApiCoreTests.Get.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Web.Mvc;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Web.Controllers;
using BRARENEX.Web.Models.Diagnostic;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>The API's diagnostic checks and the web server-backup grid that lists their servers.</summary>
    public class DiagnosticTests
    {
        private static string AddServer()
        {
            var name = "diag-" + Guid.NewGuid().ToString("N");
            using (var scope = new UnitOfWorkScope())
            {
                // Complete commits the row, so the API sees it when the test calls a route.
                new UnitOfWork().Repository<Server>().Add(new Server { Name = name, Ip = "127.0.0.1", Domain = "example.local" });
                scope.Complete();
            }
            return name;
        }

        private static void RemoveServer(string name)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var servers = new UnitOfWork().Repository<Server>();
                // ToList reads all matches before deleting, so the query is never enumerated while
                // rows are being removed.
                foreach (var server in servers.Where(x => x.Name == name).ToList())
                {
                    servers.Delete(server);
                }
                scope.Complete();
            }
        }

        [Fact]
        public void Servers_info_lists_a_recorded_server()
        {
            DatabaseSchema.EnsureCreated();
            var token = (string)ApiCoreTests.SignIn("host", "host-password")["Token"];
            var name = AddServer();
            HttpResponseMessage response;
            try
            {
                // The response is kept and read only after the server has been removed, because
                // just the request needs the row.
                response = ApiCoreTests.Get("diagnostic/servers-info", "host", token);
            }
            finally
            {
                RemoveServer(name);
            }

            var body = response.Content.ReadAsStringAsync().Result;
            Assert.True(response.StatusCode == HttpStatusCode.OK, body);
            // The answer holds one diagnostic group whose Items list one entry per server. The
            // description joins the IP and, in parentheses, the domain.
            var items = JObject.Parse(body)["DiagnosticItems"].Single()["Items"];
            var server = items.Single(i => (string)i["ComponentName"] == name);
            Assert.Equal("127.0.0.1 (example.local)", (string)server["Description"]);
        }

        [Fact]
        public void General_info_of_an_unknown_control_server_is_not_found()
        {
            DatabaseSchema.EnsureCreated();
            var token = (string)ApiCoreTests.SignIn("host", "host-password")["Token"];

            // int.MaxValue is used as an id that no recorded server has, so the route answers 404
            // with a message.
            var response = ApiCoreTests.Get("diagnostic/" + int.MaxValue + "/general-info", "host", token);

            Assert.Equal(HttpStatusCode.NotFound, response.StatusCode);
            Assert.Contains("control server not found", response.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void General_and_task_scheduler_info_of_a_recorded_control_server_name_it()
        {
            DatabaseSchema.EnsureCreated();
            var token = (string)ApiCoreTests.SignIn("host", "host-password")["Token"];
            var name = AddServer();
            try
            {
                int id;
                using (new UnitOfWorkScope())
                    id = new UnitOfWork().Repository<Server>().Single(x => x.Name == name).Id;
                foreach (var route in new[] { "/general-info", "/taskscheduler-info" })
                {
                    var response = ApiCoreTests.Get("diagnostic/" + id + route, "host", token);
                    var body = response.Content.ReadAsStringAsync().Result;
                    Assert.True(response.StatusCode == HttpStatusCode.OK, body);
                    var item = JObject.Parse(body)["DiagnosticItems"].Single()["Items"].Single();
                    // Both routes give a single item named after the server. Its description
                    // starts with the IP before a colon, and only that part is compared.
                    Assert.Equal(name + " 127.0.0.1", (string)item["ComponentName"] + " " + ((string)item["Description"]).Split(':')[0]);
                }
            }
            finally
            {
                RemoveServer(name);
            }
        }

        /// <summary>
        /// RbxController's child action in the web domain, its API the in-memory one (FakeApi.InProcess).
        /// </summary>
        [Fact]
        public void The_server_backup_grid_shows_the_servers_of_the_API()
        {
            DatabaseSchema.EnsureCreated();
            var token = (string)ApiCoreTests.SignIn("host", "host-password")["Token"];
            var grid = WebPage.Create<RbxGrid>();
            // The InProcess API is opened before the server is added and disposed together with it
            // in the finally block.
            var api = FakeApi.InProcess(grid, token);
            var name = AddServer();
            try
            {
                Assert.Contains(name + " | 127.0.0.1 (example.local)", grid.Rows());
            }
            finally
            {
                api.Dispose();
                RemoveServer(name);
            }
        }

        public class RbxGrid : WebPage
        {
            public string[] Rows()
            {
                // ListRbxServers must return the _ListRbxServers partial, whose model is a list of
                // diagnostic item details. Each row prints as "name | description".
                var result = (PartialViewResult)new RbxController().ListRbxServers();
                Assert.Equal("_ListRbxServers", result.ViewName);
                return ((System.Collections.Generic.List<DiagnosticItemDetailModel>)result.Model).Select(s => s.ComponentName + " | " + s.Description).ToArray();
            }
        }
    }
}
