/*
 * Integration tests of the website routes, each running against a freshly created and imported
 * site. The constructor records a server with the WebServer role, creates a site on it through the
 * web server endpoint, finds that site in GET websites/system and imports it. Tests then drive the
 * API through Call, which sends Basic-authenticated requests via ApiStartTests.Send, and Ok, which
 * asserts the status and parses the body. Several tests cross-check the API's answers against the
 * web server endpoint itself. Dispose removes the site from the web server and deletes the
 * recorded Website, ServerRoleSetting and Server rows.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using BRARENEX.Common.Provisioning.Dtos.WebServer;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Transactions;
using Newtonsoft.Json.Linq;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>
    /// The websites' routes (WebsitesController): a site that the web server's stand-in holds, on a
    /// recorded server given the WebServer role, imported and worked on.
    /// </summary>
    public class WebsitesTests : IClassFixture<ConfiguredAgentsFixture>, IDisposable
    {
        /// <summary>
        /// The token returned by signing in as host, later sent as the Basic password.
        /// </summary>
        readonly string _token;
        readonly Server _server;
        readonly int _websiteId;
        /// <summary>
        /// "site" followed by the first 10 hex digits of a new GUID, giving a 14-character name
        /// that keeps each instance's site, server name and domains apart.
        /// </summary>
        readonly string _site = "site" + Guid.NewGuid().ToString("N").Substring(0, 10);

        /// <summary>A web server holding a new site, and the site imported through GET websites/system and POST websites/import.</summary>
        public WebsitesTests()
        {
            // The schema must exist before the sign-in and the repositories below are used.
            DatabaseSchema.EnsureCreated();
            _token = (string)ApiCoreTests.SignIn("host", "host-password")["Token"];
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // The server is recorded first because the role setting refers to it by
                // _server.Id.
                _server = uow.Repository<Server>().Add(new Server { Name = "web-" + _site, Ip = "127.0.0.1" });
                var role = uow.Repository<ServerRole>().First(x => x.Name == Common.Constants.ServerRoleNames.WebServer);
                uow.Repository<ServerRoleSetting>().Add(new ServerRoleSetting { ServerId = _server.Id, ServerRoleId = role.Id, Settings = "<x/>" });
                // The scope is completed before the endpoint is looked up by _server.Id, so the
                // server and its role setting are recorded before the site is created on that
                // server.
                scope.Complete();
            }
            using (var webServer = new EndpointsTransaction().GetWebServerEndpoint(_server.Id))
                Assert.True(webServer.CreateWebsite(new WebsitePDto { SiteName = _site, DomainName = _site + ".example", PhysicalPath = "/inetpub/wwwroot/" + _site }).IsSucceed);

            // The match requires both the display name and the server id, and Single asserts
            // exactly one such site is listed on page 1. The id is compared as a string because
            // ServerId is read as a JSON value.
            var held = Ok(Call(HttpMethod.Get, "websites/system?Page=1"))["Items"].Single(x => (string)x["DisplayName"] == _site && (string)x["ServerId"] == _server.Id.ToString());
            _websiteId = (int)held["WebsiteId"];
            // Importing with the display name gives the site the _websiteId that every test
            // addresses through Website.
            Ok(Call(HttpMethod.Post, "websites/import", new { WebsiteId = _websiteId, DisplayName = _site }));
        }

        public void Dispose()
        {
            // The result of DeleteWebsite is not checked, so disposal goes on even when a test has
            // already deleted the site.
            using (var webServer = new EndpointsTransaction().GetWebServerEndpoint(_server.Id))
                webServer.DeleteWebsite(new WebsitePDto { SiteName = _site });
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // ToList materialises the rows before any are deleted, so the query is not
                // enumerated while rows are removed.
                foreach (var website in uow.Repository<Website>().Where(x => x.ServerId == _server.Id).ToList())
                    uow.Repository<Website>().Delete(website);
                foreach (var setting in uow.Repository<ServerRoleSetting>().Where(x => x.ServerId == _server.Id).ToList())
                    uow.Repository<ServerRoleSetting>().Delete(setting);
                // The server goes last, after the rows that refer to it through ServerId.
                uow.Repository<Server>().Delete(_server);
                scope.Complete();
            }
        }

        HttpResponseMessage Call(HttpMethod method, string url, object body = null)
        {
            var request = new HttpRequestMessage(method, url);
            // Basic credentials are "host:" plus the token, Base64-encoded from UTF-8 bytes.
            request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes("host:" + _token)));
            // A body is serialised through JObject.FromObject, so an anonymous object's property
            // names become the JSON keys.
            if (body != null)
                request.Content = new StringContent(JObject.FromObject(body).ToString(), Encoding.UTF8, "application/json");
            return ApiStartTests.Send(request);
        }

        static JToken Ok(HttpResponseMessage response, HttpStatusCode expected = HttpStatusCode.OK)
        {
            // Blocks on the read. A response without content yields a null body, which lands in
            // the assertion message alongside the status.
            var body = response.Content?.ReadAsStringAsync().Result;
            Assert.True(response.StatusCode == expected, response.StatusCode + " " + body);
            // An empty body becomes an empty JObject, so callers can check a status such as
            // NoContent without a parse failure.
            return string.IsNullOrEmpty(body) ? new JObject() : JToken.Parse(body);
        }

        string Website => "websites/" + _websiteId;

        /// <summary>
        /// Looks only at page 1 of the list and requires exactly one entry with this site's id.
        /// </summary>
        JToken Listed() => Ok(Call(HttpMethod.Get, "websites?Page=1"))["Items"].Single(x => (int)x["WebsiteId"] == _websiteId);

        [Fact]
        public void An_imported_site_is_listed_read_stopped_started_and_deleted_and_is_not_imported_twice()
        {
            Assert.Equal(_site + ".example", (string)Ok(Call(HttpMethod.Get, Website))["DomainName"]);
            // A second import of the same website id is refused with Conflict.
            Assert.Equal(HttpStatusCode.Conflict, Call(HttpMethod.Post, "websites/import", new { WebsiteId = _websiteId }).StatusCode);

            Ok(Call(HttpMethod.Put, Website + "/stop"));
            Assert.Equal("Stopped", (string)Listed()["State"]);
            // basic-details reports the stopped state under SiteState, while the list uses State.
            Assert.Equal("Stopped", (string)Ok(Call(HttpMethod.Get, Website + "/basic-details"))["SiteState"]);
            Ok(Call(HttpMethod.Put, Website + "/start"));
            Assert.Equal("Started", (string)Listed()["State"]);

            Ok(Call(HttpMethod.Delete, Website));
            // After DELETE, the site is gone from the API and also from the web server.
            Assert.Equal(HttpStatusCode.NotFound, Call(HttpMethod.Get, Website).StatusCode);
            using (var webServer = new EndpointsTransaction().GetWebServerEndpoint(_server.Id))
                Assert.False(webServer.WebsiteExists(new WebsiteExistencePDto { SiteName = _site }).Exists);
            // int.MaxValue serves as an id no website holds, so the API must answer NotFound.
            Assert.Equal(HttpStatusCode.NotFound, Call(HttpMethod.Get, "websites/" + int.MaxValue).StatusCode);
        }

        [Fact]
        public void A_parked_domain_and_a_host_header_are_bound_listed_and_removed()
        {
            Ok(Call(HttpMethod.Post, Website + "/parked-domains", new { ParkedDomainName = "parked." + _site }));
            // Single asserts that exactly one parked domain is bound; its ParkedDomainId is used
            // for the delete below.
            var parked = Ok(Call(HttpMethod.Get, Website + "/parked-domains")).Single();
            Ok(Call(HttpMethod.Post, Website + "/host-headers", new { HostHeaderName = "www." + _site }));
            Assert.Equal("www." + _site, (string)Ok(Call(HttpMethod.Get, Website + "/host-headers")).Single()["HostHeaderName"]);
            using (var webServer = new EndpointsTransaction().GetWebServerEndpoint(_server.Id))
                Assert.Equal(2, webServer.GetHostHeaders(new HostHeaderPDto { SiteName = _site }).HostHeaders.Count);

            Ok(Call(HttpMethod.Delete, Website + "/parked-domains/" + (int)parked["ParkedDomainId"]));
            Ok(Call(HttpMethod.Delete, Website + "/host-headers/www." + _site));
            // An empty host-header list is answered with NoContent, not an empty array.
            Assert.Equal(HttpStatusCode.NoContent, Call(HttpMethod.Get, Website + "/host-headers").StatusCode);
            using (var webServer = new EndpointsTransaction().GetWebServerEndpoint(_server.Id))
                Assert.Empty(webServer.GetHostHeaders(new HostHeaderPDto { SiteName = _site }).HostHeaders);
        }

        [Fact]
        public void An_ftp_user_is_added_listed_its_permission_changed_disabled_and_deleted_and_one_without_a_name_is_refused()
        {
            Ok(Call(HttpMethod.Post, Website + "/ftp-users", new { FtpUserName = "ftp" + _site, Password = "Secret1!" }));
            // Items must hold exactly this one user; its FtpUserId builds the path for the calls
            // that follow.
            var user = Ok(Call(HttpMethod.Get, Website + "/ftp-users"))["Items"].Single();
            var ftpUser = Website + "/ftp-users/" + (int)user["FtpUserId"];
            Ok(Call(HttpMethod.Put, ftpUser + "/permissions", new { Permission = "Read" }));
            Assert.Equal("Read", (string)Ok(Call(HttpMethod.Get, ftpUser))["Permission"]);
            Ok(Call(HttpMethod.Put, ftpUser + "/status", new { IsEnabled = false }));
            Assert.False((bool)Ok(Call(HttpMethod.Get, ftpUser))["IsEnabled"]);
            Ok(Call(HttpMethod.Delete, ftpUser));
            Assert.Empty(Ok(Call(HttpMethod.Get, Website + "/ftp-users"))["Items"]);

            // An empty FtpUserName is refused with BadRequest.
            Assert.Equal(HttpStatusCode.BadRequest, Call(HttpMethod.Post, Website + "/ftp-users", new { FtpUserName = "", Password = "Secret1!" }).StatusCode);
        }

        [Fact]
        public void Php_and_perl_are_installed_on_the_site_and_php_removed_and_an_unknown_scripting_type_is_refused()
        {
            Ok(Call(HttpMethod.Put, Website + "/scripting/php", new { Command = "install" }));
            Ok(Call(HttpMethod.Put, Website + "/scripting/perl", new { Command = "install" }));
            Ok(Call(HttpMethod.Put, Website + "/scripting/php", new { Command = "uninstall" }));
            // Uninstalling php a second time is refused, and perl, which was never uninstalled,
            // stays installed on the web server.
            Assert.Equal(HttpStatusCode.BadRequest, Call(HttpMethod.Put, Website + "/scripting/php", new { Command = "uninstall" }).StatusCode);
            using (var webServer = new EndpointsTransaction().GetWebServerEndpoint(_server.Id))
                Assert.True(webServer.IsPerlInstalled(new ScriptingPDto { SiteName = _site }).IsInstalled);

            // A scripting type outside those the route knows is refused with BadRequest.
            Assert.Equal(HttpStatusCode.BadRequest, Call(HttpMethod.Put, Website + "/scripting/cobol", new { Command = "install" }).StatusCode);
        }

        [Fact]
        public void A_users_access_right_on_a_folder_of_the_site_is_set_and_read_back()
        {
            Ok(Call(HttpMethod.Post, Website + "/access-permissions", new { Path = "uploads", UserName = "u" + _site, Permission = "Modify" }));
            var right = Ok(Call(HttpMethod.Get, Website + "/access-permissions")).Single();
            // Comparing the three fields as one array reports all of them in a single assertion.
            Assert.Equal(new[] { "uploads", "u" + _site, "Modify" }, new[] { (string)right["Path"], (string)right["UserName"], (string)right["Permission"] });
        }

        [Fact]
        public void A_cron_job_is_scheduled_the_site_backed_up_and_a_certificate_request_made()
        {
            // Runs the command every 5 minutes; the job is read back by its command.
            Ok(Call(HttpMethod.Post, Website + "/cronjob", new { Command = "php cron.php", RepeatEveryCount = 5, RepeatEveryInterval = "Minutes" }));
            Assert.Equal("php cron.php", (string)Ok(Call(HttpMethod.Get, Website + "/cronjob")).Single()["Command"]);

            Ok(Call(HttpMethod.Put, Website + "/backup-website"));

            var csr = Ok(Call(HttpMethod.Post, Website + "/dedicated-ssl/csr", new { Country = "ZA", State = "Gauteng", City = "Johannesburg", Company = "Example" }));
            // The CSR comes back as PEM text, whose armour lines contain "CERTIFICATE REQUEST".
            Assert.Contains("CERTIFICATE REQUEST", (string)csr["Csr"]);
        }

        [Fact]
        public void A_file_uploaded_to_the_imported_site_through_the_file_manager_is_downloaded_back()
        {
            var io = Website + "/io";
            Ok(Call(HttpMethod.Post, io, new { FileName = "index.html", BinaryData = Encoding.UTF8.GetBytes("<h1>imported</h1>") }));
            // The file's content is returned as a JSON string.
            Assert.Equal("<h1>imported</h1>", (string)Ok(Call(HttpMethod.Get, io + "/content?Path=index.html")));

            // A file whose name is part of its folder's goes into that folder; emptying a folder (emptyFolder=true)
            // deletes what it holds and keeps the folder.
            Ok(Call(HttpMethod.Post, io, new { FileName = "doc", BasePath = "docs", BinaryData = Encoding.UTF8.GetBytes("a") }));
            // emptyFolder=true empties /docs of what it holds but leaves the folder itself in
            // place.
            Ok(Call(HttpMethod.Delete, io + "?Path=/docs&emptyFolder=true"));
            Assert.Empty(Ok(Call(HttpMethod.Get, io + "?Path=/docs"))["WebsiteFiles"]["Files"]);
            var root = Ok(Call(HttpMethod.Get, io + "?Path=/"));
            // The root must now hold exactly one folder, docs.
            Assert.Equal("docs", (string)root["WebsiteFiles"]["Folders"].Single()["Name"]);
            Assert.True((bool)root["Rights"]["IsWebsiteFilesUpdate"]);
        }

        [Fact]
        public void Statistics_are_turned_on_read_and_off_and_those_of_an_unknown_website_refused()
        {
            Ok(Call(HttpMethod.Put, Website + "/stats/enable"));
            Assert.Equal(_site + ".example", (string)Ok(Call(HttpMethod.Get, Website + "/stats/view"))["DomainName"]);
            Ok(Call(HttpMethod.Put, Website + "/stats/disable"));
            // Once statistics are disabled, viewing them is refused, and enabling them for an
            // unknown website id is also answered with BadRequest.
            Assert.Equal(HttpStatusCode.BadRequest, Call(HttpMethod.Get, Website + "/stats/view").StatusCode);
            Assert.Equal(HttpStatusCode.BadRequest, Call(HttpMethod.Put, "websites/" + int.MaxValue + "/stats/enable").StatusCode);
        }

        [Fact]
        public void A_certificate_is_installed_listed_and_removed_and_automated_ssl_renewed_within_the_days_asked()
        {
            // Builds a self-signed certificate: issuer and subject are the same CN, serial 1,
            // valid from a day ago to 20 days ahead, signed with SHA-256 and the pair's RSA key.
            var key = new RsaKeyPairGenerator();
            key.Init(new KeyGenerationParameters(new SecureRandom(), 1024));
            var pair = key.GenerateKeyPair();
            var certificate = new X509V3CertificateGenerator();
            certificate.SetSerialNumber(BigInteger.One);
            certificate.SetIssuerDN(new X509Name("CN=" + _site + ".example"));
            certificate.SetSubjectDN(new X509Name("CN=" + _site + ".example"));
            certificate.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            certificate.SetNotAfter(DateTime.UtcNow.AddDays(20));
            certificate.SetPublicKey(pair.Public);
            Ok(Call(HttpMethod.Post, Website + "/dedicated-ssl", new { CertificateText = Pem(certificate.Generate(new Asn1SignatureFactory("SHA256WITHRSA", pair.Private))), PrivateKeyText = Pem(pair.Private) }));
            // The installed certificate is listed under shared-ssl with the subject it was made
            // with.
            Assert.Equal("CN=" + _site + ".example", (string)Ok(Call(HttpMethod.Get, Website + "/shared-ssl")).Single()["Subject"]);
            Ok(Call(HttpMethod.Delete, Website + "/dedicated-ssl"));
            Assert.Empty(Ok(Call(HttpMethod.Get, Website + "/shared-ssl")));

            Ok(Call(HttpMethod.Post, Website + "/automated-ssl", new { }));
            // The automated certificate's issue date is kept so the renewal below can be shown to
            // have replaced it.
            var issued = (DateTime)Ok(Call(HttpMethod.Get, Website + "/shared-ssl")).Single()["IssuedDate"];
            Assert.DoesNotContain(_site, (string)Ok(Call(HttpMethod.Put, "services/renew-letsencrypt-ssl"))["Message"]);
            // Without daysBefore, the renewal message does not name the site; with daysBefore=90
            // it does, and the issue date moves later.
            Assert.Contains(_site, (string)Ok(Call(HttpMethod.Put, "services/renew-letsencrypt-ssl?daysBefore=90"))["Message"]);
            Assert.True((DateTime)Ok(Call(HttpMethod.Get, Website + "/shared-ssl")).Single()["IssuedDate"] > issued);
        }

        /// <summary>
        /// Writes a BouncyCastle object, here a certificate or a private key, as PEM text through a
        /// StringWriter.
        /// </summary>
        static string Pem(object value)
        {
            var text = new System.IO.StringWriter();
            new PemWriter(text).WriteObject(value);
            return text.ToString();
        }
    }
}
