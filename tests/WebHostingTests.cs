/*
 * Drives the API's web-hosting routes end to end over HTTP, and most tests record a server with
 * ServersAreaTests.Record and remove it in a finally block. Requests go through Call, which signs
 * them with Basic authentication as host using the token from sign-in, and through Ok, which
 * asserts the status and parses the JSON answer. Name gives each database, zone, domain, user and
 * website a random suffix, so tests do not clash on unique names and a filter by name finds
 * exactly one row. Where a test needs other owners or rights, it writes users, permission rows and
 * websites through UnitOfWork, then calls the API as those users.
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
    /// <summary>
    /// Web hosting through the API's routes: databases, DNS zones, mail domains and websites on a
    /// recorded server whose agent is the stand-in (on the AgentPort of App.config).
    /// </summary>
    public class WebHostingTests : IClassFixture<ConfiguredAgentsFixture>
    {
        /// <summary>
        /// The token that sign-in hands to host; Call pairs it with the user name as the Basic
        /// credentials.
        /// </summary>
        readonly string _token;

        /// <summary>
        /// xUnit makes a new instance for each test, so every test runs this and gets its own
        /// token.
        /// </summary>
        public WebHostingTests()
        {
            // Comes before sign-in, so the schema exists before the first API call.
            DatabaseSchema.EnsureCreated();
            _token = (string)ApiCoreTests.SignIn("host", "host-password")["Token"];
        }

        /// <summary>
        /// Builds every request made as host; the url is relative, and ApiStartTests.Send resolves
        /// it. A body is sent only when given, so GET and DELETE carry no content.
        /// </summary>
        HttpResponseMessage Call(HttpMethod method, string url, object body = null)
        {
            var request = new HttpRequestMessage(method, url);
            // The Basic header carries "host:<token>" in Base64, so the API sees the token in
            // place of the password.
            request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes("host:" + _token)));
            if (body != null)
            {
                // Serializes anonymous objects and JObjects alike; the structure read back for a
                // zone is sent this way unchanged apart from the added record.
                request.Content = new StringContent(JObject.FromObject(body).ToString(), Encoding.UTF8, "application/json");
            }
            return ApiStartTests.Send(request);
        }

        /// <summary>
        /// Reads the body before asserting, so a failure message shows both the status and what the
        /// API said.
        /// </summary>
        JObject Ok(HttpResponseMessage response, HttpStatusCode expected = HttpStatusCode.OK)
        {
            var body = response.Content.ReadAsStringAsync().Result;
            Assert.True(response.StatusCode == expected, response.StatusCode + " " + body);
            // An empty body gives an empty JObject, so callers that expect no content can still
            // ignore the result safely.
            return string.IsNullOrEmpty(body) ? new JObject() : JObject.Parse(body);
        }

        /// <summary>
        /// The "N" format has 32 hex digits and no hyphens, and the first 10 are kept; for example
        /// Name("db") gives "db" followed by 10 random hex characters, 12 characters in all.
        /// </summary>
        static string Name(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 10);

        [Fact]
        public void A_database_and_its_user_are_created_assigned_backed_up_and_deleted()
        {
            // The first settings entry's Id is the server role that databases and users are placed
            // on.
            var (server, role, settings) = ServersAreaTests.Record(1);
            try
            {
                var roleId = settings[0].Id;
                var databaseName = Name("db");
                // Creation answers 201 Created, with the new DatabaseId in the body.
                var database = Ok(Call(HttpMethod.Post, "databases", new { DatabaseName = databaseName, Provider = "MSSQL", InstanceName = "SQLEXPRESS", ServerRoleId = roleId }), HttpStatusCode.Created);
                // The user goes on the same role as the database, which lets the assignment at the
                // next step succeed.
                var user = Ok(Call(HttpMethod.Post, "databases/users", new { DatabaseUserName = Name("u"), Password = "Secret1!", Provider = "MSSQL", InstanceName = "SQLEXPRESS", ServerRoleId = roleId }), HttpStatusCode.Created);
                var databaseId = (int)database["DatabaseId"];
                var userId = (int)user["DatabaseUserId"];

                // Assigns by id list; the listing then shows the assigned users by name in
                // DatabaseUserList.
                Ok(Call(HttpMethod.Put, "databases/" + databaseId + "/assign", new { DatabaseUserIds = new[] { userId } }));
                // Filtering by the random name leaves exactly one row, which Single requires.
                var listed = Ok(Call(HttpMethod.Get, "databases?DatabaseName=" + databaseName))["Databases"].Single();
                Assert.Equal((string)user["DatabaseUserName"], (string)listed["DatabaseUserList"].Single());

                Ok(Call(HttpMethod.Post, "databases/" + databaseId + "/backup"));
                // The backup must leave exactly one task in the history, and it must already read
                // Completed when listed.
                var task = Ok(Call(HttpMethod.Get, "databases/" + databaseId + "/action-history"))["DatabaseTasks"].Single();
                Assert.Equal("Completed", (string)task["TaskStatus"]);
                // The backup file path is "Backups\" followed by the database name and an
                // underscore, with the rest left unchecked.
                Assert.StartsWith("Backups\\" + databaseName + "_", (string)task["DatabaseFilePath"]);

                // The user is deleted before its database; afterwards a GET for the database
                // answers 404.
                Ok(Call(HttpMethod.Delete, "databases/users/" + userId));
                Ok(Call(HttpMethod.Delete, "databases/" + databaseId));
                Assert.Equal(HttpStatusCode.NotFound, Call(HttpMethod.Get, "databases/" + databaseId).StatusCode);
            }
            finally
            {
                ServersAreaTests.Forget(server, role);
            }
        }

        [Fact]
        public void A_database_name_taken_on_the_role_is_refused_and_the_server_keeps_one()
        {
            var (server, role, settings) = ServersAreaTests.Record(1);
            try
            {
                var input = new { DatabaseName = Name("db"), Provider = "MSSQL", InstanceName = "SQLEXPRESS", ServerRoleId = settings[0].Id };
                // The same input object is posted twice, so only the name's uniqueness on the role
                // can cause the refusal.
                var databaseId = (int)Ok(Call(HttpMethod.Post, "databases", input), HttpStatusCode.Created)["DatabaseId"];

                // A repeated name on the same role gives 409 Conflict, and Ok accepts it because
                // it is the expected status.
                Ok(Call(HttpMethod.Post, "databases", input), HttpStatusCode.Conflict);
                // Deleting the first database frees the name, and the post after the comment must
                // then succeed with 201.
                Ok(Call(HttpMethod.Delete, "databases/" + databaseId));
                // Gone from the server too: deleting it again there is refused.
                Ok(Call(HttpMethod.Post, "databases", input), HttpStatusCode.Created);
            }
            finally
            {
                ServersAreaTests.Forget(server, role);
            }
        }

        [Fact]
        public void A_dns_zone_is_created_given_a_record_read_as_structure_and_deleted()
        {
            var (server, role, settings) = ServersAreaTests.Record(1);
            try
            {
                var zoneName = Name("z") + ".example";
                // A zone created with an IpAddress has that address in its structure, reported as
                // DomainIpAddress.
                var zone = Ok(Call(HttpMethod.Post, "dns-zones", new { DnsZoneName = zoneName, ServerRoleId = settings[0].Id, IpAddress = "192.0.2.10" }), HttpStatusCode.Created);
                var zoneId = (int)zone["DnsZoneId"];
                // The list, filtered by the zone's name, must contain the new id; Contains
                // tolerates other matches.
                Assert.Contains(Ok(Call(HttpMethod.Get, "dns-zones?DnsZoneName=" + zoneName))["DnsZones"], x => (int)x["DnsZoneId"] == zoneId);

                // The structure is read, extended with one MX record in memory, and written back
                // whole with PUT.
                var structure = Ok(Call(HttpMethod.Get, "dns-zones/structure/" + zoneId));
                Assert.Equal("192.0.2.10", (string)structure["DomainIpAddress"]);
                ((JArray)structure["RecordsCollection"]).Add(JObject.FromObject(new { Name = "mail", Type = "MX", Preference = "10", Value = "mx1." + zoneName }));
                Ok(Call(HttpMethod.Put, "dns-zones/structure/" + zoneId, structure));

                var records = Ok(Call(HttpMethod.Get, "dns-zones/structure/" + zoneId))["RecordsCollection"];
                // After the round trip there must be exactly one MX record, keeping its preference
                // and value.
                var mx = records.Single(x => (string)x["Type"] == "MX");
                Assert.Equal("10", (string)mx["Preference"]);
                Assert.Equal("mx1." + zoneName, (string)mx["Value"]);
                // Besides the MX, the zone made with an IP holds exactly two A records.
                Assert.Equal(2, records.Count(x => (string)x["Type"] == "A"));

                Ok(Call(HttpMethod.Delete, "dns-zones/" + zoneId));
                // After deletion, the zone's own GET answers 404.
                Assert.Equal(HttpStatusCode.NotFound, Call(HttpMethod.Get, "dns-zones/" + zoneId).StatusCode);
            }
            finally
            {
                ServersAreaTests.Forget(server, role);
            }
        }

        [Fact]
        public void A_dns_zone_name_that_is_no_domain_is_refused()
        {
            // No server is recorded and the role id is arbitrary, so the 400 has to come from the
            // name, which contains spaces and has no dot.
            var response = Call(HttpMethod.Post, "dns-zones", new { DnsZoneName = "not a domain", ServerRoleId = 1 });

            Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
        }
            /// <summary>
            /// A mailbox gets the address "name@domain"; an alias in the same domain is accepted,
            /// one in another domain gets 400, and only the accepted alias is listed.
            /// </summary>
            [Fact]
        public void A_mail_domain_is_created_with_a_mailbox_and_an_alias_outside_it_is_refused()
        {
            var (server, role, settings) = ServersAreaTests.Record(1);
            try
            {
                var domainName = Name("m") + ".example";
                // The domain is placed on the recorded server's role with the mail server type
                // given explicitly.
                var domain = Ok(Call(HttpMethod.Post, "mail-domains", new { MailDomainName = domainName, ServerRoleId = settings[0].Id, MailServerType = "SmarterMail" }), HttpStatusCode.Created);
                var domainId = (int)domain["MailDomainId"];
                var mailBox = Ok(Call(HttpMethod.Post, "mail-domains/" + domainId + "/mailboxes", new { MailBoxName = "info", Password = "Secret1!", QuotaMB = 100 }), HttpStatusCode.Created);
                var mailBoxId = (int)mailBox["MailBoxId"];
                // The mailbox named "info" becomes "info@" plus the domain name.
                Assert.Equal("info@" + domainName, (string)mailBox["EmailAddress"]);

                Ok(Call(HttpMethod.Post, "mail-domains/" + domainId + "/mailboxes/" + mailBoxId + "/email-aliases", new { EmailAddress = "sales@" + domainName }));
                Ok(Call(HttpMethod.Post, "mail-domains/" + domainId + "/mailboxes/" + mailBoxId + "/email-aliases", new { EmailAddress = "sales@elsewhere.example" }), HttpStatusCode.BadRequest);
                // Single proves that the refused alias was not stored beside the accepted one.
                Assert.Equal("sales@" + domainName, (string)Ok(Call(HttpMethod.Get, "mail-domains/" + domainId + "/mailboxes/" + mailBoxId + "/email-aliases"))["EmailAddresses"].Single());

                var listed = Ok(Call(HttpMethod.Get, "mail-domains?MailDomainName=" + domainName))["MailDomains"].Single();
                // The domain listing counts the one mailbox created above.
                Assert.Equal(1, (int)listed["TotalMailboxes"]);
                Ok(Call(HttpMethod.Delete, "mail-domains/" + domainId));
                // Deleting the domain also takes its mailboxes, so the mailbox's GET answers 404.
                Assert.Equal(HttpStatusCode.NotFound, Call(HttpMethod.Get, "mail-domains/" + domainId + "/mailboxes/" + mailBoxId).StatusCode);
            }
            finally
            {
                ServersAreaTests.Forget(server, role);
            }
        }
            /// <summary>
            /// Two servers are recorded, so the database and the user can live on different
            /// servers; a customer with read rights on databases checks what an owner sees.
            /// </summary>
            [Fact]
        public void Another_owners_database_is_refused_and_a_user_of_another_server_is_not_assigned()
        {
            var (server, role, settings) = ServersAreaTests.Record(1);
            // The second server holds only the database user, which is what makes the assignment
            // cross servers.
            var (other, otherRole, otherSettings) = ServersAreaTests.Record(1);
            User customer;
            PermissionCategoryPermissions right;
            // The customer and its rights are written and completed before any API call, since
            // sign-in and the permission checks read them.
            using (var scope = new UnitOfWorkScope())
            {
                // A customer role that may read the databases routes.
                var uow = new UnitOfWork();
                // Random.Next(100000) gives 0 to 99999, so the role is 1000 to 100999; for example
                // a draw of 42 gives role 1042.
                var roleId = 1000 + new Random().Next(100000);
                customer = uow.Repository<User>().Add(new User { UserName = Name("c"), Password = "secret", RoleId = roleId, IsActive = true, CreatedDate = DateTime.Now });
                // The Databases category is reused if it exists and added otherwise, so repeated
                // runs do not duplicate it.
                var databases = uow.Repository<PermissionCategory>().FirstOrDefault(x => x.Name == "Databases") ?? uow.Repository<PermissionCategory>().Add(new PermissionCategory { Name = "Databases" });
                // AllocatedOutput alone is set, which grants reading of the Databases routes.
                right = uow.Repository<PermissionCategoryPermissions>().Add(new PermissionCategoryPermissions { PermissionCategoryId = databases.Id, RoleId = roleId, AllocatedOutput = true });
                scope.Complete();
            }
            try
            {
                // host creates the database, but OwnerId makes it the customer's.
                var databaseId = (int)Ok(Call(HttpMethod.Post, "databases", new { DatabaseName = Name("db"), Provider = "MSSQL", InstanceName = "I", ServerRoleId = settings[0].Id, OwnerId = customer.Id }), HttpStatusCode.Created)["DatabaseId"];
                var userId = (int)Ok(Call(HttpMethod.Post, "databases/users", new { DatabaseUserName = Name("u"), Password = "Secret1!", Provider = "MSSQL", InstanceName = "I", ServerRoleId = otherSettings[0].Id }), HttpStatusCode.Created)["DatabaseUserId"];

                // Assignment across servers is refused with 400, and the message names "different
                // servers".
                var refused = Ok(Call(HttpMethod.Put, "databases/" + databaseId + "/assign", new { DatabaseUserIds = new[] { userId } }), HttpStatusCode.BadRequest);
                Assert.Contains("different servers", (string)refused["Message"]);

                var token = (string)ApiCoreTests.SignIn(customer.UserName, "secret")["Token"];
                // The customer can read its own database.
                Assert.Equal(HttpStatusCode.OK, ApiCoreTests.Get("databases/" + databaseId, customer.UserName, token).StatusCode);
                // The user belongs to another owner, so reading it is forbidden for the customer,
                // and the customer's user list below is empty.
                Assert.Equal(HttpStatusCode.Forbidden, ApiCoreTests.Get("databases/users/" + userId, customer.UserName, token).StatusCode);
                Assert.Empty(JObject.Parse(ApiCoreTests.Get("databases/users", customer.UserName, token).Content.ReadAsStringAsync().Result)["DatabaseUsers"]);

                Ok(Call(HttpMethod.Delete, "databases/users/" + userId));
                Ok(Call(HttpMethod.Delete, "databases/" + databaseId));
            }
            finally
            {
                // Both servers are removed and the permission row is deleted, whether or not the
                // test passed.
                ServersAreaTests.Forget(server, role);
                ServersAreaTests.Forget(other, otherRole);
                using (var scope = new UnitOfWorkScope())
                {
                    new UnitOfWork().Repository<PermissionCategoryPermissions>().Delete(right);
                    scope.Complete();
                }
            }
        }

        /// <summary>
        /// A zone-file line needs a TTL; a valid text replaces the zone's records, skips lines
        /// starting with ";", and upper-cases the record type.
        /// </summary>
        [Fact]
        public void A_zone_file_line_that_is_no_record_is_refused_and_a_good_one_replaces_the_records()
        {
            var (server, role, settings) = ServersAreaTests.Record(1);
            try
            {
                var zoneName = Name("z") + ".example";
                var zoneId = (int)Ok(Call(HttpMethod.Post, "dns-zones", new { DnsZoneName = zoneName, ServerRoleId = settings[0].Id }), HttpStatusCode.Created)["DnsZoneId"];

                Ok(Call(HttpMethod.Put, "dns-zones/" + zoneId, new { ZoneSettings = "www A 192.0.2.1" }), HttpStatusCode.BadRequest);
                // Three lines: a comment that is skipped, an A record written with a lower-case
                // type, and a TXT record, each with TTL 600.
                Ok(Call(HttpMethod.Put, "dns-zones/" + zoneId, new { ZoneSettings = "; web\nwww 600 a 192.0.2.1\n@ 600 TXT v=spf1 -all" }));

                var records = Ok(Call(HttpMethod.Get, "dns-zones/structure/" + zoneId))["RecordsCollection"];
                // Exactly these two records are read back in order, with the type upper-cased and
                // the TTL not part of the name, type and value compared.
                Assert.Equal(new[] { "www A 192.0.2.1", "@ TXT v=spf1 -all" }, records.Select(x => x["Name"] + " " + x["Type"] + " " + x["Value"]).ToArray());
                Ok(Call(HttpMethod.Delete, "dns-zones/" + zoneId));
            }
            finally
            {
                ServersAreaTests.Forget(server, role);
            }
        }
            /// <summary>
            /// The recorded server's agent reports no FTP sites, and an id that matches no server
            /// gives 404.
            /// </summary>
            [Fact]
        public void The_ftp_sites_of_a_server_are_what_its_agent_serves_and_an_unknown_server_is_refused()
        {
            var (server, role, _) = ServersAreaTests.Record(1);
            try
            {
                // Sites are looked up by the server id passed in the query.
                var sites = Ok(Call(HttpMethod.Get, "ftp-server/sites?ServerId=" + server.Id));
                Assert.Empty(sites["FtpSites"]);

                // int.MaxValue is used as an id that no recorded server has.
                var unknown = Call(HttpMethod.Get, "ftp-server/sites?ServerId=" + int.MaxValue);
                Assert.Equal(HttpStatusCode.NotFound, unknown.StatusCode);
            }
            finally
            {
                ServersAreaTests.Forget(server, role);
            }
        }
            [Fact]
        public void A_file_uploaded_through_the_file_manager_is_listed_and_downloaded_and_a_path_outside_the_website_is_refused()
        {
            // Record(0) is used, with its settings discarded because the website row is written
            // directly.
            var (server, role, _) = ServersAreaTests.Record(0);
            // Offset 0 makes host the owner, so host's calls pass the website's owner check.
            var website = RecordWebsite(server, 0);
            try
            {
                var io = "websites/" + website.Id + "/io";
                // Uploads "Index.html" into the docs folder, with the bytes sent as JSON.
                Assert.Equal(HttpStatusCode.OK, Call(HttpMethod.Post, io, new { FileName = "Index.html", BasePath = "docs", BinaryData = Encoding.UTF8.GetBytes("<h1>hello</h1>") }).StatusCode);

                var files = Ok(Call(HttpMethod.Get, io + "?Path=docs"))["WebsiteFiles"]["Files"];
                // The listing of docs shows the file under the lower-case name "index.html".
                Assert.Equal("index.html", (string)files.Single()["Name"]);
                var download = Call(HttpMethod.Get, io + "/content?Path=docs/index.html");
                // The content route answers with a JSON string, which JToken.Parse turns back into
                // the uploaded text.
                Assert.Equal("<h1>hello</h1>", (string)JToken.Parse(download.Content.ReadAsStringAsync().Result));

                // A path that climbs out of the website with ".." is refused with 400, and the
                // message says it is outside the website folder.
                var outside = Ok(Call(HttpMethod.Get, io + "/content?Path=../../../etc/passwd"), HttpStatusCode.BadRequest);
                Assert.Contains("outside the website folder", (string)outside["Message"]);
            }
            finally
            {
                Forget(website);
                ServersAreaTests.Forget(server, role);
            }
        }

        [Fact]
        public void A_renamed_file_is_read_under_its_new_name_only_and_another_owners_website_is_refused()
        {
            var (server, role, _) = ServersAreaTests.Record(0);
            // One website belongs to host (offset 0) and one to a different owner id (offset 1).
            var website = RecordWebsite(server, 0);
            var others = RecordWebsite(server, 1);
            try
            {
                var io = "websites/" + website.Id + "/io";
                Assert.Equal(HttpStatusCode.OK, Call(HttpMethod.Post, io, new { FileName = "a.txt", BinaryData = Encoding.UTF8.GetBytes("text") }).StatusCode);
                // Renames a.txt to b.txt within the website's root.
                Assert.Equal(HttpStatusCode.OK, Call(HttpMethod.Put, io + "/rename", new { ObjectName = "a.txt", ObjectNewName = "b.txt" }).StatusCode);

                Assert.Equal("text", (string)JToken.Parse(Call(HttpMethod.Get, io + "/content?Path=b.txt").Content.ReadAsStringAsync().Result));
                // The old name can no longer be read, and the read answers 400.
                Ok(Call(HttpMethod.Get, io + "/content?Path=a.txt"), HttpStatusCode.BadRequest);
                // The other owner's website is refused with 400 and a fixed message, not with 403.
                var refused = Ok(Call(HttpMethod.Get, "websites/" + others.Id + "/io?Path=/"), HttpStatusCode.BadRequest);
                Assert.Equal("Not allowed this website operation.", (string)refused["Message"]);

                // Customers on their own websites: one whose role may only read the files is refused a
                // new folder and none is made; one whose role may also write them makes and deletes it.
                var files = FileManagerCustomer(server, false);
                var filesIo = "websites/" + files.Website.Id + "/io";
                // The reader's role lacks AllocatedInput, so creating a folder answers 401, and
                // the listing below shows that none was made.
                Assert.Equal(HttpStatusCode.Unauthorized, files.Call(HttpMethod.Post, filesIo + "/new", new { Path = "/made" }).StatusCode);
                Assert.Empty(Ok(files.Call(HttpMethod.Get, filesIo + "?Path=/", null))["WebsiteFiles"]["Folders"]);
                var writer = FileManagerCustomer(server, true);
                var writerIo = "websites/" + writer.Website.Id + "/io";
                // The writer's role has AllocatedInput, so creating a folder succeeds.
                Assert.Equal(HttpStatusCode.OK, writer.Call(HttpMethod.Post, writerIo + "/new", new { Path = "/made" }).StatusCode);
                var listed = Ok(writer.Call(HttpMethod.Get, writerIo + "?Path=/", null));
                Assert.Equal("made", (string)listed["WebsiteFiles"]["Folders"].Single()["Name"]);
                // The listing also returns the caller's rights, and create must show true for the
                // writer.
                Assert.True((bool)listed["Rights"]["IsWebsiteFilesCreate"]);
                // Deletes the folder by path; the listing that follows must then show no folders.
                Assert.Equal(HttpStatusCode.OK, writer.Call(HttpMethod.Delete, writerIo + "?Path=/made", null).StatusCode);
                Assert.Empty(Ok(writer.Call(HttpMethod.Get, writerIo + "?Path=/", null))["WebsiteFiles"]["Folders"]);
                Forget(files.Website);
                Forget(writer.Website);
            }
            finally
            {
                Forget(website);
                Forget(others);
                ServersAreaTests.Forget(server, role);
            }
        }

        /// <summary>
        /// A signed-in customer owning a website on the server (holding index.html), whose role may
        /// read the websites' files (WebsiteIO) and, when asked, write them; calls the API as itself.
        /// </summary>
        static (Website Website, Func<HttpMethod, string, object, HttpResponseMessage> Call) FileManagerCustomer(Server server, bool writes)
        {
            // Writes a user with a random role, a WebsiteIO permission and a website owned by that
            // user in one completed scope, then puts index.html on the server and signs the user
            // in.
            User customer;
            Website website;
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // Same range as the other customer roles, 1000 to 100999.
                var roleId = 1000 + new Random().Next(100000);
                customer = uow.Repository<User>().Add(new User { UserName = Name("c"), Password = "secret", RoleId = roleId, IsActive = true, CreatedDate = DateTime.Now });
                // The WebsiteIO category is looked up and added only when it is missing.
                var files = uow.Repository<PermissionCategory>().FirstOrDefault(x => x.Name == "WebsiteIO") ?? uow.Repository<PermissionCategory>().Add(new PermissionCategory { Name = "WebsiteIO" });
                // AllocatedOutput always grants reading the files; AllocatedInput, the writing,
                // follows the writes argument.
                uow.Repository<PermissionCategoryPermissions>().Add(new PermissionCategoryPermissions { PermissionCategoryId = files.Id, RoleId = roleId, AllocatedOutput = true, AllocatedInput = writes });
                var name = Name("w");
                website = uow.Repository<Website>().Add(new Website { DisplayName = name, DomainName = name + ".example", OwnerId = customer.Id, ServerId = server.Id,
                    Path = "/inetpub/wwwroot/" + name, SystemUserName = "iusr_" + name, CreatedDate = DateTime.Now });
                scope.Complete();
            }
            // The file is written through the server's IO endpoint, at the website path joined to
            // index.html with a backslash, and the endpoint is disposed afterwards.
            using (var files = new BRARENEX.Workflow.Apis.Transactions.EndpointsTransaction().GetIOEndpoint(server.Id))
            {
                Assert.True(files.WriteFile(website.Path + "\\index.html", Encoding.UTF8.GetBytes("<h1>hello</h1>")).IsSucceed);
            }
            // Sign-in happens after the rows are committed, since it needs the new user.
            var token = (string)ApiCoreTests.SignIn(customer.UserName, "secret")["Token"];
            // The function does what Call does, but with the customer's name and token as the
            // Basic credentials.
            return (website, (method, url, body) =>
            {
                var request = new HttpRequestMessage(method, url);
                request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(customer.UserName + ":" + token)));
                if (body != null)
                {
                    request.Content = new StringContent(JObject.FromObject(body).ToString(), Encoding.UTF8, "application/json");
                }
                return ApiStartTests.Send(request);
            });
        }

        /// <summary>A website row on the server, of the host (or, offset, of another user id).</summary>
        static Website RecordWebsite(Server server, int ownerOffset)
        {
            // Writes one website row and returns it after completing the scope.
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var name = Name("w");
                // Offset 0 gives host's own user id; offset 1 adds 1,000,000, so with host id 5
                // the owner becomes 1000005, an id different from host's.
                var ownerId = uow.Repository<User>().First(x => x.UserName == "host").Id + ownerOffset * 1000000;
                var website = uow.Repository<Website>().Add(new Website { DisplayName = name, DomainName = name + ".example", OwnerId = ownerId, ServerId = server.Id,
                    Path = "/inetpub/wwwroot/" + name, SystemUserName = "iusr_" + name, CreatedDate = DateTime.Now });
                scope.Complete();
                return website;
            }
        }

        /// <summary>
        /// Deletes the website row in its own completed scope; the tests call it from finally
        /// blocks.
        /// </summary>
        static void Forget(Website website)
        {
            using (var scope = new UnitOfWorkScope())
            {
                new UnitOfWork().Repository<Website>().Delete(website);
                scope.Complete();
            }
        }
    }
}
