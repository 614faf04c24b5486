/*
 * Drives the API's Office 365 migration-endpoint and migration-batch routes over HTTP as the
 * signed-in host, against an Exchange organization that each test inserts directly through the
 * data layer. Organization writes the server, credential, role, role setting, mailbox database and
 * organization rows in one scope. It returns a JSON fragment naming those rows and a closure that
 * deletes them. Every test splices the fragment into its request bodies, or into query strings
 * through Query, and runs the closure in finally. Call adds the Basic header built from the
 * constructor's token and parses every answer into a JObject.
 */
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
    /// <summary>Exchange hybrid migration through the program's own joining: an on-premises Exchange organization on a recorded Exchange server, the agents' stand-in as its migration service.</summary>
    public class ExchangeHybridMigrationTests : IClassFixture<ConfiguredAgentsFixture>
    {
        /// <summary>
        /// Sent as the password half of the Basic credentials, with "host" as the user name.
        /// </summary>
        readonly string _token;

        /// <summary>
        /// xUnit builds a new instance for each test, so each test ensures the schema and signs in
        /// afresh before its first Call.
        /// </summary>
        public ExchangeHybridMigrationTests()
        {
            DatabaseSchema.EnsureCreated();
            // Stops the test here if ApiStartTests has no client, since every Call goes through
            // ApiStartTests.Send.
            Assert.NotNull(ApiStartTests.Client);
            _token = (string)ApiCoreTests.SignIn("host", "host-password")["Token"];
        }

        (HttpStatusCode, JObject) Call(HttpMethod method, string url, string json = null)
        {
            // A body is attached only when json is given, so GET requests go out without content.
            var request = new HttpRequestMessage(method, url);
            if (json != null)
                request.Content = new StringContent(json, Encoding.UTF8, "application/json");
            // For token "abc" the header is "Basic " followed by the Base64 of the UTF-8 bytes of
            // "host:abc".
            request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes("host:" + _token)));
            var response = ApiStartTests.Send(request);
            // Content may be null, and the result is read synchronously through Result.
            var body = response.Content?.ReadAsStringAsync().Result;
            // An empty or missing body becomes an empty JObject, so callers can index the body or
            // print it in an assertion message without a null check.
            return (response.StatusCode, string.IsNullOrEmpty(body) ? new JObject() : JObject.Parse(body));
        }

        /// <summary>The host's Exchange organization on a server of its own (with a mailbox database); the request's organization fields and the action that removes them.</summary>
        static (string, Action) Organization(string name)
        {
            // Declared outside the scope so the returned cleanup closure can capture the generated
            // ids.
            int serverId, roleId, orgId;
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // Each Add's Id feeds the next row, so the order is fixed: server, then its
                // credential, role, role setting, mailbox database, and finally the organization
                // owned by the host on that role.
                serverId = uow.Repository<Server>().Add(new Server { Name = "exg-" + name, Ip = "127.0.0.67", Domain = "onprem.example" }).Id;
                uow.Repository<ServerCredential>().Add(new ServerCredential { ServerId = serverId, UserName = "migration", Password = "migration-password" });
                roleId = uow.Repository<ServerRole>().Add(new ServerRole { Name = "Exchange" }).Id;
                uow.Repository<ServerRoleSetting>().Add(new ServerRoleSetting { ServerId = serverId, ServerRoleId = roleId, Settings = "<ExchangeServerRole />" });
                uow.Repository<ExgMailboxDatabase>().Add(new ExgMailboxDatabase { MailboxDatabaseName = "db-" + name, ServerRoleId = roleId });
                // Needs an existing "host" user; if none exists, FirstOrDefault gives null and
                // reading Id throws.
                var host = uow.Repository<User>().FirstOrDefault(x => x.UserName == "host").Id;
                orgId = uow.Repository<Organization>().Add(new Organization { SystemName = name, OrganizationType = "Exchange", OwnerId = host, ServerRoleId = roleId, CreatedDate = DateTime.UtcNow }).Id;
                // Complete is called only after the last Add, so every insert belongs to one
                // completed scope.
                scope.Complete();
            }
            // The fragment has no braces so callers can splice it into larger objects. For orgId
            // 12 and roleId 4 it reads "OrgID":12,"OrganizationID":12,"ServerRoleId":4.
            return ("\"OrgID\":" + orgId + ",\"OrganizationID\":" + orgId + ",\"ServerRoleId\":" + roleId, () =>
            {
                using (var scope = new UnitOfWorkScope())
                {
                    var uow = new UnitOfWork();
                    // Deletes in reverse order of creation: staging rows the API wrote for the
                    // organization, then the organization, the role's databases and settings, the
                    // role, the server's credentials and the server, so each row goes before the
                    // rows it references by id.
                    uow.Repository<ExgMailboxStaging>().Where(x => x.OrganizationId == orgId).ToList().ForEach(uow.Repository<ExgMailboxStaging>().Delete);
                    uow.Repository<Organization>().Delete(uow.Repository<Organization>().FirstOrDefault(x => x.Id == orgId));
                    uow.Repository<ExgMailboxDatabase>().Where(x => x.ServerRoleId == roleId).ToList().ForEach(uow.Repository<ExgMailboxDatabase>().Delete);
                    uow.Repository<ServerRoleSetting>().Where(x => x.ServerRoleId == roleId).ToList().ForEach(uow.Repository<ServerRoleSetting>().Delete);
                    uow.Repository<ServerRole>().Delete(uow.Repository<ServerRole>().FirstOrDefault(x => x.Id == roleId));
                    uow.Repository<ServerCredential>().Where(x => x.ServerId == serverId).ToList().ForEach(uow.Repository<ServerCredential>().Delete);
                    uow.Repository<Server>().Delete(uow.Repository<Server>().FirstOrDefault(x => x.Id == serverId));
                    scope.Complete();
                }
            });
        }

        /// <summary>The endpoint's own organization fields: the on-premises organization and its role, the tenant (none here).</summary>
        static string Endpoint(string org) => org.Replace("\"OrgID\"", "\"O365OrganizationId\":0,\"ExchangeOrganizationId\"").Replace("\"OrganizationID\"", "\"OrganizationID\"").Replace("\"ServerRoleId\"", "\"ExchangeServerRoleId\"");

        /// <summary>
        /// Turns the body fragment into a query string:
        /// "OrgID":12,"OrganizationID":12,"ServerRoleId":4 becomes
        /// OrgID=12&amp;OrganizationID=12&amp;ServerRoleId=4. This holds only while no value
        /// contains a comma or colon, which is true for the integer ids.
        /// </summary>
        static string Query(string fields) => string.Join("&", fields.Split(',').Select(x => x.Replace("\"", "").Replace(":", "=")));

        [Fact]
        public void A_batch_is_created_listed_started_completed_and_removed()
        {
            // Eight hex characters of a new Guid keep the organization, endpoint and batch names
            // apart between runs.
            var name = "hyb" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var (org, cleanUp) = Organization(name);
            try
            {
                // The endpoint is created first because the batch refers to it by EndpointName
                // "ep-" + name.
                var (endpoint, endpointBody) = Call(HttpMethod.Post, "office365/migration-endpoint", "{" + org + ",\"MigrationEndpointName\":\"ep-" + name + "\",\"MaxConcurrentMigrations\":20,\"MaxConcurrentIncrementalSyncs\":10," + Endpoint(org) + "}");
                Assert.True(endpoint == HttpStatusCode.OK, endpointBody.ToString());
                var (created, createdBody) = Call(HttpMethod.Post, "office365/migration-batch", "{" + org + ",\"Name\":\"" + name + "\",\"EndpointName\":\"ep-" + name + "\",\"TargetDeliveryDomain\":\"" + name + ".mail.onmicrosoft.com\",\"Users\":[\"ann@onprem.example\",\"bob@onprem.example\"]}");
                Assert.True(created == HttpStatusCode.OK, createdBody.ToString());
                // Read before start, so the later assertion can expect the "Created" status and a
                // TotalCount of 2 for the two users.
                var (_, listed) = Call(HttpMethod.Get, "office365/migration-batch?" + Query(org));
                var (started, startedBody) = Call(HttpMethod.Put, "office365/migration-batch/start", "{" + org + ",\"Name\":\"" + name + "\"}");
                Assert.True(started == HttpStatusCode.OK, startedBody.ToString());
                // The batch id that completion needs is taken from the ExgMailboxId the start call
                // answered with.
                var (completed, completedBody) = Call(HttpMethod.Put, "office365/migration-batch/complete", "{" + org + ",\"BatchId\":" + (int)startedBody["ExgMailboxId"] + ",\"CompleteImmediate\":true,\"BatchDescription\":\"cut over\"}");
                Assert.True(completed == HttpStatusCode.OK, completedBody.ToString());
                Assert.Equal((int)startedBody["ExgMailboxId"], (int)completedBody["ExgMailboxId"]);
                // The BatchDescription sent with completion is expected to land in the Notes of
                // that staging row.
                Assert.Equal("cut over", new UnitOfWork().Repository<ExgMailboxStaging>().FirstOrDefault(x => x.Id == (int)startedBody["ExgMailboxId"]).Notes);
                // A second batch "b" in the same organization is created and started. The
                // assertions below expect its start to answer with the same ExgMailboxId and to
                // overwrite that row's Notes with "second".
                Call(HttpMethod.Post, "office365/migration-batch", "{" + org + ",\"Name\":\"" + name + "b\",\"EndpointName\":\"ep-" + name + "\",\"Users\":[\"cy@onprem.example\"]}");
                var (_, restartedBody) = Call(HttpMethod.Put, "office365/migration-batch/start", "{" + org + ",\"Name\":\"" + name + "b\",\"BatchDescription\":\"second\"}");
                // Removed before the final listing so that only the first batch's removal decides
                // whether MigrationBatches ends up empty.
                Call(HttpMethod.Delete, "office365/migration-batch/" + name + "b", "{" + org + "}");
                Assert.Equal((int)startedBody["ExgMailboxId"], (int)restartedBody["ExgMailboxId"]);
                Assert.Equal("second", new UnitOfWork().Repository<ExgMailboxStaging>().FirstOrDefault(x => x.Id == (int)startedBody["ExgMailboxId"]).Notes);
                var (_, users) = Call(HttpMethod.Get, "office365/migration-batch/users?" + Query(org) + "&Name=" + name);
                var (removed, _) = Call(HttpMethod.Delete, "office365/migration-batch/" + name, "{" + org + "}");
                var (_, after) = Call(HttpMethod.Get, "office365/migration-batch?" + Query(org));

                // All calls are made first and the answers are checked afterwards, so a failed
                // check here still reaches cleanUp through finally.
                var batch = Assert.Single(listed["MigrationBatches"]);
                Assert.Equal(new object[] { name, "Created", 2 }, new object[] { (string)batch["Identity"], (string)batch["Status"], (int)batch["TotalCount"] });
                Assert.Equal(new[] { "Completed", "Completed" }, users["MigrationUsers"].Select(x => (string)x["Status"]));
                Assert.Equal(HttpStatusCode.OK, removed);
                Assert.Empty(after["MigrationBatches"]);
            }
            finally
            {
                // Runs even when a call or assertion throws, so the inserted rows do not outlive
                // the test.
                cleanUp();
            }
        }

        [Fact]
        public void A_batch_through_a_missing_endpoint_or_completed_before_it_is_synced_is_refused()
        {
            // Unique names keep this test's rows apart from other runs.
            var name = "hyb" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var (org, cleanUp) = Organization(name);
            try
            {
                // Sent before any endpoint exists, so the expected answer is 400 with the message
                // naming the endpoint "nowhere".
                var (missing, missingBody) = Call(HttpMethod.Post, "office365/migration-batch", "{" + org + ",\"Name\":\"" + name + "\",\"EndpointName\":\"nowhere\",\"Users\":[\"ann@onprem.example\"]}");
                Call(HttpMethod.Post, "office365/migration-endpoint", "{" + org + ",\"MigrationEndpointName\":\"ep-" + name + "\",\"MaxConcurrentMigrations\":20,\"MaxConcurrentIncrementalSyncs\":10," + Endpoint(org) + "}");
                Call(HttpMethod.Post, "office365/migration-batch", "{" + org + ",\"Name\":\"" + name + "\",\"EndpointName\":\"ep-" + name + "\",\"Users\":[\"ann@onprem.example\"]}");
                // Completion is asked for BatchId 0 before any start has answered with an id, and
                // is expected to be refused with 400.
                var (early, earlyBody) = Call(HttpMethod.Put, "office365/migration-batch/complete", "{" + org + ",\"BatchId\":0,\"CompleteImmediate\":true}");
                // An OrgID of int.MaxValue is not one Organization inserted for the host, and the
                // expected answer is 403.
                var (other, _) = Call(HttpMethod.Get, "office365/migration-batch?OrgID=" + int.MaxValue + "&OrganizationID=1&ServerRoleId=1");

                Assert.True(missing == HttpStatusCode.BadRequest, missingBody.ToString());
                Assert.Contains("Migration endpoint nowhere does not exist", (string)missingBody["Message"]);
                Assert.True(early == HttpStatusCode.BadRequest, earlyBody.ToString());
                Assert.Equal(HttpStatusCode.Forbidden, other);
            }
            finally
            {
                // Deletes the batch that may have been created at step three, ignoring the answer,
                // before cleanUp removes the organization rows.
                Call(HttpMethod.Delete, "office365/migration-batch/" + name, "{" + org + "}");
                cleanUp();
            }
        }
    }
}
