using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Common.Provisioning.Dtos.Exchange;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>An Exchange server recorded for a test class (removed after it), and the host's calls.</summary>
    public abstract class RecordedExchangeServer : IDisposable
    {
        /// <summary>
        /// The host's sign-in token, used as the Basic password on every request.
        /// </summary>
        protected readonly string _token;
        /// <summary>
        /// The recorded server, role and role setting are kept so that Dispose can delete exactly
        /// these rows.
        /// </summary>
        protected readonly Server _server;
        protected readonly ServerRole _role;
        protected readonly ServerRoleSetting _setting;

        /// <summary>
        /// xUnit builds a new instance for each test, so every test signs in and records its own
        /// server, and Dispose removes it afterwards.
        /// </summary>
        protected RecordedExchangeServer(string prefix)
        {
            DatabaseSchema.EnsureCreated();
            _token = (string)ApiCoreTests.SignIn("host", "host-password")["Token"];
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // The prefix plus a 32-hex-digit GUID keeps each instance's names apart, and the
                // role reuses the name with a "-role" suffix.
                var name = prefix + Guid.NewGuid().ToString("N");
                // The IP is also the key that GetExchangeServerEndpoint is called with in the
                // tests.
                _server = uow.Repository<Server>().Add(new Server { Name = name, Ip = "127.0.0.1" });
                _role = uow.Repository<ServerRole>().Add(new ServerRole { Name = name + "-role" });
                // The setting ties the server to the role, and its Settings value is a minimal XML
                // element.
                _setting = uow.Repository<ServerRoleSetting>().Add(new ServerRoleSetting { ServerId = _server.Id, ServerRoleId = _role.Id, Settings = "<x/>" });
                scope.Complete();
            }
        }

        /// <summary>
        /// The setting is deleted first because it refers to both the server and the role by id.
        /// </summary>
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

        protected static void Expect(HttpStatusCode status, HttpResponseMessage response)
        {
            // The failure message includes the actual status and the body text. The ?. guards
            // against a response that has no content.
            Assert.True(response.StatusCode == status, response.StatusCode + ": " + response.Content?.ReadAsStringAsync().Result);
        }

        protected static JObject Body(HttpResponseMessage response)
        {
            // Expects the body to be a JSON object. An empty body or a JSON array makes Parse
            // throw.
            return JObject.Parse(response.Content.ReadAsStringAsync().Result);
        }

        /// <summary>An Exchange organization of the recorded server with a mail domain, made on its agent.</summary>
        protected Organization NewOrganization(out string domain)
        {
            // For example, "org-0123456789ab" gets the mail domain "org-0123456789ab.example".
            var name = "org-" + Guid.NewGuid().ToString("N").Substring(0, 12);
            domain = name + ".example";
            var exchange = new BRARENEX.Workflow.Apis.Transactions.EndpointsTransaction().GetExchangeServerEndpoint(_server.Ip);
            // The organization and its domain are created on the agent before the record exists,
            // and either failure stops the test here.
            Assert.True(exchange.CreateVirtualOrganization(new ExchangeOrganizationPDto { OrganizationName = name }).IsSucceed);
            Assert.True(exchange.AddOrganizationMailDomain(new ExchangeMailDomainPDto { OrganizationName = name, DomainName = domain }).IsSucceed);
            using (var scope = new UnitOfWorkScope())
            {
                // The ServerRoleId links the organization to the recorded role, and through its
                // setting to the recorded server.
                var org = new UnitOfWork().Repository<Organization>().Add(new Organization { SystemName = name, DisplayName = name, OrganizationType = "Exchange", ServerRoleId = _role.Id, CreatedDate = DateTime.Now });
                scope.Complete();
                return org;
            }
        }

        /// <summary>
        /// Sent without the local marker, so routes that require a local request see this as a
        /// remote call.
        /// </summary>
        protected HttpResponseMessage Send(HttpMethod method, string url, string json = null)
        {
            var request = new HttpRequestMessage(method, url);
            request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes("host:" + _token)));
            if (json != null)
            {
                request.Content = new StringContent(json, Encoding.UTF8, "application/json");
            }
            return ApiStartTests.Send(request);
        }
    }

    /// <summary>
    /// The API's Exchange configuration and mailbox routes, as the host, on a recorded Exchange server
    /// whose agent is the stand-in.
    /// </summary>
    public class ExchangeTests : RecordedExchangeServer, IClassFixture<ConfiguredAgentsFixture>
    {
        /// <summary>
        /// The prefix starts the name of this class's recorded server.
        /// </summary>
        public ExchangeTests() : base("exg-")
        {
        }


        [Fact]
        public void Host_creates_a_room_mailbox_with_a_booking_policy_and_its_address_is_not_taken_twice()
        {
            var org = NewOrganization(out var domain);
            // The same JSON is posted twice, so the second post collides on room1@domain.
            var room = "{\"OrganizationId\":" + org.Id + ",\"DisplayName\":\"Room 1\",\"UserName\":\"room1\",\"DomainName\":\"" + domain + "\",\"MailboxType\":\"RoomMailbox\",\"ResourceCapacity\":8}";

            var added = Send(HttpMethod.Post, "exchange/resource-mailboxes", room);
            Expect(HttpStatusCode.Created, added);
            // The created mailbox's id is returned under the key "ID".
            var id = (int)Body(added)["ID"];
            var taken = Send(HttpMethod.Post, "exchange/resource-mailboxes", room);
            Expect(HttpStatusCode.Conflict, taken);
            // The conflict message names the full address that is taken.
            Assert.Contains("room1@" + domain + " is already in use", (string)Body(taken)["Message"]);

            var list = Body(Send(HttpMethod.Get, "exchange/resource-mailboxes?OrganizationId=" + org.Id));
            Assert.Equal(1, (int)list["TotalRecords"]);
            Assert.Equal("room1@" + domain, (string)list["ResourceMailboxes"][0]["EmailAddress"]);

            var policy = "exchange/resource-mailboxes/" + id + "/resource-mailbox-policy-settings";
            // The capacity of 8 given at creation shows up in the booking policy.
            Assert.Equal(8, (int)Body(Send(HttpMethod.Get, policy))["ResourceCapacity"]);
            // new HttpMethod("PUT") is equivalent to HttpMethod.Put.
            Expect(HttpStatusCode.OK, Send(new HttpMethod("PUT"), policy, "{\"AutomateProcessing\":\"AutoAccept\",\"BookingWindowInDays\":90,\"ResourceCapacity\":10}"));
            var changed = Body(Send(HttpMethod.Get, policy));
            Assert.Equal("AutoAccept", (string)changed["AutomateProcessing"]);
            Assert.Equal(90, (int)changed["BookingWindowInDays"]);

            Expect(HttpStatusCode.OK, Send(HttpMethod.Delete, "exchange/resource-mailboxes/" + id));
            Expect(HttpStatusCode.NotFound, Send(HttpMethod.Get, "exchange/resource-mailboxes/" + id));
        }

        [Fact]
        public void A_user_taken_off_a_room_mailboxs_request_in_policy_list_stays_on_its_book_in_policy_list()
        {
            var org = NewOrganization(out var domain);
            var added = Send(HttpMethod.Post, "exchange/resource-mailboxes", "{\"OrganizationId\":" + org.Id + ",\"DisplayName\":\"Room 2\",\"UserName\":\"room2\",\"DomainName\":\"" + domain + "\",\"MailboxType\":\"RoomMailbox\"}");
            Expect(HttpStatusCode.Created, added);
            var url = "exchange/resource-mailboxes/" + (int)Body(added)["ID"];
            // The mailbox's own address is used as the policy user, which gives the test a
            // recipient that surely exists.
            var user = "{\"ExchangeRecipients\":[{\"EmailAddress\":\"room2@" + domain + "\"}]}";
            Expect(HttpStatusCode.OK, Send(new HttpMethod("PUT"), url + "/book-in-policy-users", user));
            Expect(HttpStatusCode.OK, Send(new HttpMethod("PUT"), url + "/request-in-policy-users", user));

            // The DELETE carries a body listing the recipients to remove from the request-in list.
            Expect(HttpStatusCode.OK, Send(HttpMethod.Delete, url + "/request-in-policy-users", user));
            Assert.Empty(Body(Send(HttpMethod.Get, url + "/request-in-policy-users"))["PolicyUsers"]);
            // The same user stays on the book-in list, so the two lists are kept apart.
            Assert.Single(Body(Send(HttpMethod.Get, url + "/book-in-policy-users"))["PolicyUsers"]);
            Expect(HttpStatusCode.OK, Send(HttpMethod.Delete, url));
        }

        [Fact]
        public void A_mailbox_on_a_domain_the_organization_does_not_have_is_refused()
        {
            var org = NewOrganization(out _);

            // elsewhere.example was never added to this organization, so the add is refused with
            // 400.
            var response = Send(HttpMethod.Post, "exchange/resource-mailboxes", "{\"OrganizationId\":" + org.Id + ",\"DisplayName\":\"Van\",\"UserName\":\"van\",\"DomainName\":\"elsewhere.example\",\"MailboxType\":\"EquipmentMailbox\"}");

            Expect(HttpStatusCode.BadRequest, response);
            Assert.Contains("not a domain of the organization", (string)Body(response)["Message"]);
        }

        [Fact]
        public void Host_changes_a_mailboxs_addresses_permissions_forwarding_and_status_and_reads_its_statistics()
        {
            var org = NewOrganization(out var domain);
            // Adds an equipment mailbox whose display name and user name are both the given user,
            // and returns its id.
            int Add(string user)
            {
                var added = Send(HttpMethod.Post, "exchange/resource-mailboxes", "{\"OrganizationId\":" + org.Id + ",\"DisplayName\":\"" + user + "\",\"UserName\":\"" + user + "\",\"DomainName\":\"" + domain + "\",\"MailboxType\":\"EquipmentMailbox\"}");
                Expect(HttpStatusCode.Created, added);
                return (int)Body(added)["ID"];
            }
            var id = Add("projector");
            var other = Add("screen");
            var url = "exchange/resource-mailboxes/" + id;

            Expect(HttpStatusCode.OK, Send(new HttpMethod("PUT"), url + "/general-properties", "{\"DisplayName\":\"Projector A\"}"));
            Assert.Equal("Projector A", (string)Body(Send(HttpMethod.Get, url + "/general-properties"))["DisplayName"]);

            Expect(HttpStatusCode.OK, Send(HttpMethod.Post, url + "/email-addresses", "{\"EmailAddress\":\"beamer@" + domain + "\"}"));
            // screen@domain is the other mailbox's primary address, so adding it here conflicts.
            Expect(HttpStatusCode.Conflict, Send(HttpMethod.Post, url + "/email-addresses", "{\"EmailAddress\":\"screen@" + domain + "\"}"));
            // The extra address is made primary. Two addresses then remain: projector@domain and
            // beamer@domain.
            Expect(HttpStatusCode.OK, Send(new HttpMethod("PUT"), url + "/email-addresses", "{\"EmailAddress\":\"beamer@" + domain + "\"}"));
            var addresses = Body(Send(HttpMethod.Get, url + "/email-addresses"));
            Assert.Equal("beamer@" + domain, (string)addresses["PrimaryEmailAddress"]);
            Assert.Equal(2, addresses["EmailAddresses"].Count());

            Expect(HttpStatusCode.OK, Send(new HttpMethod("PUT"), url + "/send-as-permissions", "{\"ExchangeRecipients\":[{\"EmailAddress\":\"screen@" + domain + "\"}]}"));
            // An address with no recipient behind it is refused, and the earlier grant to screen
            // stays in place.
            Expect(HttpStatusCode.BadRequest, Send(new HttpMethod("PUT"), url + "/send-as-permissions", "{\"ExchangeRecipients\":[{\"EmailAddress\":\"nobody@" + domain + "\"}]}"));
            Assert.Equal("screen@" + domain, (string)Body(Send(HttpMethod.Get, url + "/send-as-permissions"))["ExchangeRecipients"][0]["EmailAddress"]);

            Expect(HttpStatusCode.OK, Send(new HttpMethod("PUT"), url + "/forwarding-address", "{\"ForwardingAddress\":\"desk@example.org\",\"DeliverToMailboxAndForward\":true}"));
            Assert.Equal("desk@example.org", (string)Body(Send(HttpMethod.Get, url + "/forwarding-address"))["ForwardingAddress"]);

            // A newly made mailbox reports an item count of 0.
            Assert.Equal(0, (int)Body(Send(HttpMethod.Get, url + "/stats"))["ItemCount"]);

            // False disables the account, and the mailbox's own GET shows the new status.
            Expect(HttpStatusCode.OK, Send(new HttpMethod("PUT"), url + "/enable-disable", "{\"MailboxAccountStatus\":false}"));
            Assert.False((bool)Body(Send(HttpMethod.Get, url))["MailboxAccountStatus"]);

            Expect(HttpStatusCode.OK, Send(HttpMethod.Delete, url));
            Expect(HttpStatusCode.OK, Send(HttpMethod.Delete, "exchange/resource-mailboxes/" + other));
        }

        [Fact]
        public void Host_pools_mailbox_databases_and_sets_an_organizations_mailbox_database()
        {
            var org = NewOrganization(out _);
            var name = "db-" + Guid.NewGuid().ToString("N");
            // The database and pool routes answer 204 NoContent, unlike the mailbox routes, which
            // answer 201 and 200.
            Expect(HttpStatusCode.NoContent, Send(HttpMethod.Post, "exchange/" + _role.Id + "/mailbox-databases", "{\"MailboxDatabaseName\":\"" + name + "\"}"));

            Expect(HttpStatusCode.NoContent, Send(HttpMethod.Post, "exchange/" + _role.Id + "/mailbox-db-pools", "{\"MailboxDatabasePoolName\":\"pool-" + name + "\",\"MailboxDatabaseNames\":[\"" + name + "\"]}"));
            // A pool that names an unknown database is refused with 404.
            Expect(HttpStatusCode.NotFound, Send(HttpMethod.Post, "exchange/" + _role.Id + "/mailbox-db-pools", "{\"MailboxDatabasePoolName\":\"other-" + name + "\",\"MailboxDatabaseNames\":[\"no-such-db\"]}"));
            // The pool made above is picked out of the role's pools by name, read under the key
            // MailBoxDatabasePoolName. Single fails the test if it is missing or repeated.
            var pool = ((JArray)Body(Send(HttpMethod.Get, "exchange/" + _role.Id + "/mailbox-db-pools"))["MailboxDatabasePools"]).Single(x => (string)x["MailBoxDatabasePoolName"] == "pool-" + name);

            // The organization is set to use the database just added, and the settings GET then
            // shows it.
            Expect(HttpStatusCode.NoContent, Send(new HttpMethod("PUT"), "exchange/organizations-settings/" + org.Id, "{\"MailboxDatabaseName\":\"" + name + "\"}"));
            Expect(HttpStatusCode.NoContent, Send(new HttpMethod("PUT"), "exchange/organizations-settings/" + org.Id + "/ad-sync", "{\"IsADSync\":true}"));
            var settings = Body(Send(HttpMethod.Get, "exchange/organizations-settings/" + org.Id));
            Assert.Equal(name, (string)settings["MailboxDatabaseName"]);
            Assert.True((bool)settings["IsADSync"]);

            // The pool is deleted before the database it contains.
            Expect(HttpStatusCode.NoContent, Send(HttpMethod.Delete, "exchange/mailbox-db-pools/" + (int)pool["MailboxDatabasePoolId"]));
            Expect(HttpStatusCode.NoContent, Send(HttpMethod.Delete, "exchange/" + _role.Id + "/mailbox-databases/" + name));
        }

        [Fact]
        public void Exchange_sync_records_the_mailboxes_the_server_holds_and_drops_those_it_lost()
        {
            var org = NewOrganization(out var domain);
            var exchange = new BRARENEX.Workflow.Apis.Transactions.EndpointsTransaction().GetExchangeServerEndpoint(_server.Ip);
            // The user is created on the agent only, so the database knows nothing of it until a
            // sync runs.
            Assert.True(exchange.CreateUser(new ExchangeMailboxSettingsPDto { OrganizationName = org.SystemName, Identity = "ann@" + domain, EmailAddress = "ann@" + domain, DisplayName = "Ann", Alias = "ann" }).IsSucceed);
            // The transaction is called directly rather than through HTTP.
            var services = new BRARENEX.Workflow.Apis.Transactions.ExchangeServicesTransaction(null, "ExchangeServicesTransaction");

            // Sync returns an object that is cast to SyncStatusDto. TotalSuccessful is a string,
            // and "1" matches the one mailbox created above.
            Assert.Equal("1", ((BRARENEX.Workflow.Apis.Models.Shared.SyncStatusDto)services.SyncExchangeResources(0, orgId: org.Id)).TotalSuccessful);
            var mailbox = services.GetAllSystemMailboxesByOrganizationId(org.Id, 0).Mailboxes.Single();
            Assert.Equal("ann@" + domain, mailbox.EmailAddress);

            Assert.True(exchange.DeleteUser(new ExchangeMailboxSettingsPDto { OrganizationName = org.SystemName, Identity = "ann@" + domain }).IsSucceed);
            // A second sync after the agent lost the user removes its record, which leaves the
            // organization with no mailboxes.
            services.SyncExchangeResources(0, orgId: org.Id);
            Assert.Empty(services.GetAllSystemMailboxesByOrganizationId(org.Id, 0).Mailboxes);
        }

        [Fact]
        public void A_mailboxs_pst_export_is_requested_read_and_cancelled_once()
        {
            var org = NewOrganization(out var domain);
            var added = Send(HttpMethod.Post, "exchange/resource-mailboxes", "{\"OrganizationId\":" + org.Id + ",\"DisplayName\":\"Hall\",\"UserName\":\"hall\",\"DomainName\":\"" + domain + "\",\"MailboxType\":\"RoomMailbox\"}");
            var id = (int)Body(added)["ID"];
            // This transaction reports failures by throwing HttpResponseException, which carries
            // the status.
            var pst = new BRARENEX.Workflow.Apis.Transactions.ExchangePstFileTransaction(null, "ExchangePstFileTransaction");

            Assert.True(pst.CreateExchangePstExportRequest(new BRARENEX.Workflow.Apis.Models.Exchange.ExchangeMailboxExportRequestDto { MailboxId = id, PstExportPath = "\\\\share\\hall.pst" }).Success);
            // A second export request for the same mailbox while the first one exists is refused
            // with 400.
            var again = Assert.Throws<System.Web.Http.HttpResponseException>(() => pst.CreateExchangePstExportRequest(new BRARENEX.Workflow.Apis.Models.Exchange.ExchangeMailboxExportRequestDto { MailboxId = id, PstExportPath = "\\\\share\\hall.pst" }));
            Assert.Equal(HttpStatusCode.BadRequest, again.Response.StatusCode);
            // The export status is read with the mailbox id and the recorded role's id, and
            // reports 100 percent complete.
            Assert.Equal(100, pst.GetExgMbExportReqStat(id, _role.Id).PercentComplete);

            Assert.True(pst.CancelPSTRequest(id, "Export").Success);
            // Cancelling twice gives 404, so the first cancel removed the request.
            Assert.Equal(HttpStatusCode.NotFound, Assert.Throws<System.Web.Http.HttpResponseException>(() => pst.CancelPSTRequest(id, "Export")).Response.StatusCode);
            Expect(HttpStatusCode.OK, Send(HttpMethod.Delete, "exchange/resource-mailboxes/" + id));
        }

        [Fact]
        public void Host_adds_lists_and_deletes_a_mailbox_database_and_refuses_its_name_twice()
        {
            var name = "db-" + Guid.NewGuid().ToString("N");
            var url = "exchange/" + _role.Id + "/mailbox-databases";

            // The JSON string decodes to the path D:\db.
            Expect(HttpStatusCode.NoContent, Send(HttpMethod.Post, url, "{\"MailboxDatabaseName\":\"" + name + "\",\"DatabasePath\":\"D:\\\\db\"}"));
            // The second post has no path but the same name, and it still conflicts.
            var again = Send(HttpMethod.Post, url, "{\"MailboxDatabaseName\":\"" + name + "\"}");
            Assert.Equal(HttpStatusCode.Conflict, again.StatusCode);
            Assert.Contains("already exists", (string)Body(again)["Message"]);

            var list = Body(Send(HttpMethod.Get, url));
            var database = (JObject)((JArray)list["MailboxDatabases"]).First(x => (string)x["MailboxDatabaseName"] == name);
            // The listed database is mounted and sits on the recorded server.
            Assert.True((bool)database["Mounted"]);
            Assert.Equal(_server.Name, (string)database["ServerName"]);

            Expect(HttpStatusCode.NoContent, Send(HttpMethod.Delete, url + "/" + name));
            // A second delete of the same name gives 404.
            Expect(HttpStatusCode.NotFound, Send(HttpMethod.Delete, url + "/" + name));
        }

        [Fact]
        public void Host_adds_reads_and_deletes_an_activesync_policy()
        {
            var name = "as-" + Guid.NewGuid().ToString("N");
            var url = "exchange/" + _role.Id + "/activesync-policies";

            // MinDevicePasswordLength is sent and read back as the string "6".
            Expect(HttpStatusCode.NoContent, Send(HttpMethod.Post, url, "{\"Name\":\"" + name + "\",\"DevicePasswordEnabled\":true,\"MinDevicePasswordLength\":\"6\"}"));
            var policy = Body(Send(HttpMethod.Get, url + "/" + name));
            // The nullable cast tolerates a missing value, and the failure message prints the
            // whole policy.
            Assert.True((bool?)policy["DevicePasswordEnabled"] == true, policy.ToString());
            Assert.Equal("6", (string)policy["MinDevicePasswordLength"]);
            Assert.Contains(name, Send(HttpMethod.Get, url).Content.ReadAsStringAsync().Result);

            var other = name + "-2";
            Expect(HttpStatusCode.NoContent, Send(HttpMethod.Post, url, "{\"Name\":\"" + other + "\"}"));
            // other becomes the default before name is deleted.
            Expect(HttpStatusCode.NoContent, Send(new HttpMethod("PUT"), url + "/set-default", "{\"Name\":\"" + other + "\"}"));
            Expect(HttpStatusCode.NoContent, Send(HttpMethod.Delete, url + "/" + name));
            Expect(HttpStatusCode.NotFound, Send(HttpMethod.Get, url + "/" + name));
            // The default policy cannot be deleted: removing other answers 400.
            Expect(HttpStatusCode.BadRequest, Send(HttpMethod.Delete, url + "/" + other));
        }
    }
}
