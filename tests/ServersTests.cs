/*
 * Checks the API's Server-Roles listing against rows the test writes itself. The first test
 * records a server, a role and the setting that links them in one committed scope. It reads the
 * listing as the signed-in host, then deletes the three rows in a finally block before asserting,
 * so a failed request still leaves no rows behind. The second test asks for a role name that no
 * row has and expects a not-found answer with its message.
 */
using System;
using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>The API's server roles (ServersTransaction through RolesController).</summary>
    public class ServersTests
    {
        [Fact]
        public void Server_roles_lists_the_role_of_a_recorded_server()
        {
            // The schema must exist before the sign-in and before any repository is used.
            DatabaseSchema.EnsureCreated();
            var token = (string)ApiCoreTests.SignIn("host", "host-password")["Token"];
            // A GUID in "N" form gives the name 32 hex digits and no hyphens, so the later Single
            // lookup matches only this run's row even if earlier runs left rows behind.
            var name = "srv-" + Guid.NewGuid().ToString("N");
            Server server;
            ServerRole role;
            ServerRoleSetting setting;
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                server = uow.Repository<Server>().Add(new Server { Name = name, Ip = "127.0.0.1" });
                role = uow.Repository<ServerRole>().Add(new ServerRole { Name = name + "-role" });
                // The setting takes the Ids that the two Add calls returned, so the server and
                // role must be added first.
                setting = uow.Repository<ServerRoleSetting>().Add(new ServerRoleSetting { ServerId = server.Id, ServerRoleId = role.Id, Settings = "<x/>" });
                scope.Complete();
            }
            string body;
            HttpStatusCode status;
            try
            {
                var response = ApiCoreTests.Get("Server-Roles", "host", token);
                status = response.StatusCode;
                body = response.Content.ReadAsStringAsync().Result;
            }
            finally
            {
                // The setting refers to both other rows by id, so it is removed before them.
                using (var scope = new UnitOfWorkScope())
                {
                    var uow = new UnitOfWork();
                    uow.Repository<ServerRoleSetting>().Delete(setting);
                    uow.Repository<ServerRole>().Delete(role);
                    uow.Repository<Server>().Delete(server);
                    scope.Complete();
                }
            }

            // Passing the body as the message shows the API's answer when the status is wrong.
            Assert.True(status == HttpStatusCode.OK, body);
            var item = JObject.Parse(body)["Roles"].Single(x => (string)x["ServerName"] == name);
            Assert.Equal(name + "-role", (string)item["RoleName"]);
            Assert.Equal(setting.Id, (int)item["Id"]);
            Assert.Equal("Local", (string)item["BindingName"]);
        }

        [Fact]
        public void Server_roles_of_an_unknown_role_name_is_not_found()
        {
            DatabaseSchema.EnsureCreated();
            var token = (string)ApiCoreTests.SignIn("host", "host-password")["Token"];

            // A fresh GUID makes the role name one that cannot already exist.
            var response = ApiCoreTests.Get("Server-Roles?roleName=no-such-" + Guid.NewGuid().ToString("N"), "host", token);

            Assert.Equal(HttpStatusCode.NotFound, response.StatusCode);
            Assert.Contains("server role not found", response.Content.ReadAsStringAsync().Result);
        }
    }
}
