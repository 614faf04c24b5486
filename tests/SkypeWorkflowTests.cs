/*
 * Drives the skype/workflows API routes end to end as the host. A fresh organization is committed
 * on the server role that SkypeTests.SkypeRole returns, and a workflow is created on it. A second
 * create with the same name is refused. The workflow's activation, settings, IVR and welcome
 * message are changed and read back, it is listed, and it is deleted twice. All calls for the
 * first part run before the assertions. The class fixture keeps the configured agents listening
 * for the whole class, and the finally block removes the role whether or not the assertions pass.
 */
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
    /// <summary>Skype workflows (SkypeWorkflowController), through the program's own container and the agents' stand-in.</summary>
    public class SkypeWorkflowTests : IClassFixture<ConfiguredAgentsFixture>
    {
        public SkypeWorkflowTests()
        {
            // xUnit builds a new instance for every test, so this schema check runs before each
            // one.
            DatabaseSchema.EnsureCreated();
        }

        /// <summary>
        /// Reads the body synchronously through Result and parses it as any JSON token. It throws
        /// if the body is empty or not JSON.
        /// </summary>
        static JToken Json(HttpResponseMessage response) => JToken.Parse(response.Content.ReadAsStringAsync().Result);

        [Fact]
        public void Workflow_is_made_on_the_organizations_skype_server_its_settings_changed_and_read_back_and_it_is_removed()
        {
            Assert.NotNull(ApiStartTests.Client);
            var token = (string)ApiCoreTests.SignIn("host", "host-password")["Token"];
            int roleId, organizationId;
            // The scope is completed so the organization outlives it and the API calls below can
            // find it.
            using (var scope = new UnitOfWorkScope())
            {
                roleId = SkypeTests.SkypeRole(new UnitOfWork());
                // The first 8 of the GUID's 32 hex digits keep SystemName distinct across runs.
                organizationId = new UnitOfWork().Repository<Organization>().Add(new Organization { SystemName = "wf" + Guid.NewGuid().ToString("N").Substring(0, 8), ServerRoleId = roleId, CreatedDate = DateTime.Now }).Id;
                scope.Complete();
            }
            try
            {
                // The same JSON is posted twice, so the second create meets a name already in use.
                var workflow = "{\"OrganizationId\":" + organizationId + ",\"WorkflowName\":\"Help desk\",\"Ivr\":false}";
                var made = SkypeTests.Call(HttpMethod.Post, "skype/workflows", token, workflow);
                var taken = SkypeTests.Call(HttpMethod.Post, "skype/workflows", token, workflow);
                // If the first create failed, this cast throws before any assertion reports the
                // status.
                var id = (int)Json(made)["Id"];
                var activated = SkypeTests.Call(HttpMethod.Put, "skype/workflows/" + id + "/activation", token, "{\"WorkflowActive\":true}");
                var settings = SkypeTests.Call(HttpMethod.Put, "skype/workflows/" + id + "/settings", token, "{\"WorkflowName\":\"Service desk\",\"Federation\":true,\"GreetingMessageText\":\"Hello\"}");
                var ivr = SkypeTests.Call(HttpMethod.Put, "skype/workflows/" + id + "/ivr", token, "{\"Enabled\":true,\"WelcomeMessage\":{\"Message\":\"Welcome\"},\"MusicOnHold\":{\"MOHPlayType\":\"Default\"}}");
                // Read after all three PUTs, so one response shows activation and the renamed
                // settings together.
                var onServer = Json(SkypeTests.Call(HttpMethod.Get, "skype/workflows/" + id + "/settings", token));
                var ivrOnServer = Json(SkypeTests.Call(HttpMethod.Get, "skype/workflows/" + id + "/ivr", token));
                var listed = Json(SkypeTests.Call(HttpMethod.Get, "skype/workflows?OrganizationId=" + organizationId, token));

                Assert.Equal(HttpStatusCode.Created, made.StatusCode);
                // The Location header must end in the route of the new id.
                Assert.EndsWith("/skype/workflows/" + id, made.Headers.Location.ToString());
                Assert.Equal(HttpStatusCode.BadRequest, taken.StatusCode);
                Assert.Contains("WorkflowNameExists", (string)Json(taken)["Message"]);
                Assert.Equal(HttpStatusCode.OK, activated.StatusCode);
                Assert.Equal(HttpStatusCode.OK, settings.StatusCode);
                Assert.Equal(HttpStatusCode.OK, ivr.StatusCode);
                Assert.True((bool)onServer["WorkflowActive"] && (bool)onServer["Federation"]);
                Assert.Equal("Service desk", (string)onServer["WorkflowName"]);
                Assert.Equal("Hello", (string)onServer["GreetingMessageText"]);
                Assert.True((bool)ivrOnServer["Enabled"]);
                Assert.Equal("Welcome", (string)ivrOnServer["WelcomeMessage"]["Message"]);
                Assert.Equal("Default", (string)ivrOnServer["MusicOnHold"]["MOHPlayType"]);
                // The welcome-message route changes only the IVR's welcome message, which the next
                // line reads back through the ivr route.
                Assert.Equal(HttpStatusCode.OK, SkypeTests.Call(HttpMethod.Put, "skype/workflows/" + id + "/welcome-message", token, "{\"WelcomeMessage\":{\"Message\":\"Good morning\"}}").StatusCode);
                Assert.Equal("Good morning", (string)Json(SkypeTests.Call(HttpMethod.Get, "skype/workflows/" + id + "/ivr", token))["WelcomeMessage"]["Message"]);
                // The organization is new, so the filtered list holds exactly this workflow, under
                // the name set by the settings call.
                Assert.Equal("Service desk", (string)Assert.Single(listed["Items"])["Name"]);
                Assert.Equal(HttpStatusCode.NoContent, SkypeTests.Call(HttpMethod.Delete, "skype/workflows/" + id, token).StatusCode);
                // A second delete of the same id answers BadRequest, not NotFound.
                Assert.Equal(HttpStatusCode.BadRequest, SkypeTests.Call(HttpMethod.Delete, "skype/workflows/" + id, token).StatusCode);
            }
            finally
            {
                // Runs even when an assertion above throws, so the role made for this test is
                // removed either way.
                SkypeTests.RemoveRole(roleId);
            }
        }
    }
}
