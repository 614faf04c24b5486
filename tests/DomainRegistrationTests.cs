/*
 * Exercises domain registration end to end: the API's domain routes signed in as host, the ZA
 * registry client called directly, and web controller actions whose API calls reach the in-process
 * API. The registrar side is either a local EppRegistry or a GandiRegistrar server, each started
 * in the test and stopped in its finally block. Each API test first calls Setup, which signs in,
 * records the registrant's current settings in _saved, writes new connection settings and adds a
 * randomly named TLD; Restore later posts the recorded values back. Send and Call put Basic auth
 * built from the signed-in token on every request, and Call also checks the status and parses the
 * JSON answer. The nested WebPage classes drive controller actions and hand back their results as
 * strings or values to assert on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.IO;
using System.Threading;
using System.Web.Mvc;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Web.Controllers;
using BRARENEX.Web.Models.RegisteredDomains;
using Newtonsoft.Json.Linq;
using Registrars;
using Xunit;
using ZARegistry;
using ZARegistry.Dtos;
using ZARegistry.Interfaces;

namespace BRARENEX.Tests
{
    /// <summary>
    /// The .za registry client (006) against the registry's stand-in (stubs/Registrars), and the
    /// API's domain jobs as the host, through the Reflex registrant.
    /// </summary>
    public class DomainRegistrationTests
    {
        /// <summary>
        /// Set by Setup from the host sign-in. Send uses it as the Basic password and
        /// FakeApi.InProcess receives it. Until Setup runs it is null, and "host:" + null gives
        /// just "host:".
        /// </summary>
        private string _token;

        /// <summary>
        /// Returns the response without checking it. Tests that expect a failure status, and
        /// Restore, use this instead of Call.
        /// </summary>
        private HttpResponseMessage Send(HttpMethod method, string url, object body = null)
        {
            var request = new HttpRequestMessage(method, url);
            // The credentials are "host:<token>" encoded as UTF-8 and then Base64, so a token
            // "abc" gives "aG9zdDphYmM=".
            request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes("host:" + _token)));
            if (body != null)
            {
                // JObject.FromObject turns anonymous objects and dictionaries into a JSON object.
                // When the body is null the request carries no content at all.
                request.Content = new StringContent(JObject.FromObject(body).ToString(), Encoding.UTF8, "application/json");
            }
            return ApiStartTests.Send(request);
        }

        /// <summary>
        /// Sends the request, asserts that the status equals expected (200 unless given), and
        /// returns the parsed body.
        /// </summary>
        private JToken Call(HttpMethod method, string url, object body = null, HttpStatusCode expected = HttpStatusCode.OK)
        {
            var response = Send(method, url, body);
            // A response without content counts as empty text, so nothing is parsed. .Result
            // blocks until the body has been read.
            var text = response.Content?.ReadAsStringAsync().Result ?? "";
            // The failure message carries the method, URL, status and body, so a failed assertion
            // shows the server's answer.
            Assert.True(response.StatusCode == expected, method + " " + url + ": " + response.StatusCode + " " + text);
            // An empty answer gives null, so a caller that indexes the result of such a call gets
            // a NullReferenceException.
            return text.Length == 0 ? null : JToken.Parse(text);
        }

        /// <summary>Signs in and points the Reflex registrant at a registry stand-in; adds a TLD of its own with a price.</summary>
        private JToken Setup(EppRegistry registry, out string tld)
        {
            return Setup("Reflex", new Dictionary<string, object> { ["ZACoZAHost"] = "127.0.0.1", ["ZACoZAPort"] = registry.Port, ["ZACoZAUsername"] = "registrar", ["ZACoZAPassword"] = "secret" }, out tld);
        }

        /// <summary>The settings that Setup changed, with their values before (empty: none), for Restore.</summary>
        private readonly List<object> _saved = new List<object>();

        /// <summary>
        /// Must run before any other call in a test: it sets _token, which Send depends on. The
        /// returned TLD object carries "Id" and "RegistrantId", which the callers read.
        /// </summary>
        private JToken Setup(string registrantName, Dictionary<string, object> settings, out string tld)
        {
            DatabaseSchema.EnsureCreated();
            // Signs in before any settings are posted, because every request after this one
            // carries the token.
            _token = (string)ApiCoreTests.SignIn("host", "host-password")["Token"];
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // An unknown registrant name gives id 0. No configuration rows then match, so
                // every saved value becomes "".
                var id = uow.Repository<DomainRegistrants>().FirstOrDefault(x => x.Name == registrantName)?.Id ?? 0;
                var rows = uow.Repository<DomainRegistrantConfiguration>().Where(x => x.DomainRegistrantId == id).ToList();
                // "ZACoZAUsername" is always saved because the transfer test changes it outside
                // the settings passed here. Distinct keeps it from being saved twice when settings
                // already holds it. Each entry is shaped like the configuration request body, so
                // Restore can post it as it is.
                _saved.AddRange(settings.Keys.Concat(new[] { "ZACoZAUsername" }).Distinct().Select(key => new { RegistrantName = registrantName, VariableName = key, Value = rows.FirstOrDefault(x => x.VariableName == key)?.Value ?? "" }));
                // The scope only reads here; Complete ends it normally.
                scope.Complete();
            }
            // Holds the answer to the last posted setting, whose "RegistrantId" ties the new TLD
            // to the registrant. With an empty settings dictionary it stays null and the cast
            // below throws.
            JToken registrant = null;
            foreach (var setting in settings)
            {
                // Value.ToString() sends every value as text, so a port of 5000 goes out as
                // "5000".
                registrant = Call(HttpMethod.Post, "domain-registrant/configuration", new { RegistrantName = registrantName, VariableName = setting.Key, Value = setting.Value.ToString() });
            }
            // "t" plus the first 8 hex digits of a new GUID, for example "t1a2b3c4d.za". This
            // keeps the names from separate runs apart, and tld.Substring(1, 8) later recovers the
            // 8 hex digits to build contact handles.
            tld = "t" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".za";
            // Adds a single price row: 1 year at 99.5.
            var added = Call(HttpMethod.Post, "domain-tlds", new { TLDName = tld, RegistrantId = (int)registrant["RegistrantId"], Prices = new[] { new { Year = 1, Price = 99.5m } } });
            // Checks that the decimal price comes back unchanged.
            Assert.Equal(99.5m, (decimal)added["Prices"][0]["Price"]);
            return added;
        }

        /// <summary>Puts back the registrant settings that Setup and the test changed.</summary>
        private void Restore()
        {
            // Posts every saved value back, "" included. It uses Send, not Call, so a failing
            // restore inside a finally block does not replace the test's own failure.
            foreach (var setting in _saved)
            {
                Send(HttpMethod.Post, "domain-registrant/configuration", setting);
            }
        }

        [Fact]
        public void Api_registers_and_manages_a_za_domain()
        {
            // Port 0 is passed in; the port actually in use is read later from registry.Port.
            var registry = EppRegistry.Start(0);
            try
            {
                var tldId = (int)Setup(registry, out var tld)["Id"];
                var name = "shop." + tld;

                // a registrant that nothing uses is disabled and enabled again
                var spare = (int)Call(HttpMethod.Post, "domain-registrant/configuration", new { RegistrantName = "spare-" + tld, VariableName = "ZACoZAHost", Value = "127.0.0.1" })["RegistrantId"];
                // Disables and then re-enables a registrant that no TLD uses, checking IsActive
                // each time, and then deletes it.
                Call(HttpMethod.Put, "domain-registrant/" + spare, new { RegistrantId = spare, Active = false });
                Assert.False((bool)Call(HttpMethod.Get, "domain-registrant/" + spare)["Value"]["IsActive"]);
                Call(HttpMethod.Put, "domain-registrant/" + spare, new { RegistrantId = spare, Active = true });
                Assert.True((bool)Call(HttpMethod.Get, "domain-registrant/" + spare)["Value"]["IsActive"]);
                Call(HttpMethod.Delete, "domain-registrant/" + spare);
                // A name under the new TLD that nobody has registered yet is reported as
                // available.
                Assert.True((bool)Call(HttpMethod.Get, "domain-registration/check-availabilty/" + name)["DomailAvailability"]);
                // The handle is "h" plus the TLD's 8 hex digits, so it differs from run to run.
                // The same handle registers the domain below and is updated later.
                Assert.True((bool)Call(HttpMethod.Post, "domain-registration/Reflex/contact", new { Handle = "h" + tld.Substring(1, 8), FullName = "Ann", Address1 = "1 Main", City = "Durban", CountryAbbrevation = "ZA", Phone = "+27.1", EmailAddress = "a@example.co.za" })["success"]);

                var id = (int)Call(HttpMethod.Post, "domain-registration", new { DomainName = name, Years = 1, NameServers = new[] { "ns1.example.com" }, RegistrantContactId = "h" + tld.Substring(1, 8) })["data"]["Id"];
                // A second registration of the same name is refused with 403, and the message
                // contains "already registered".
                Assert.Contains("already registered", (string)Call(HttpMethod.Post, "domain-registration", new { DomainName = name }, HttpStatusCode.Forbidden)["message"]);
                Assert.False((bool)Call(HttpMethod.Get, "domain-registration/check-availabilty/" + name)["DomailAvailability"]);

                Call(HttpMethod.Put, "domain-registration/" + id + "/change-nameservers", new { PNameServer = "ns2.example.com", SNameServer = "ns3.example.com" });
                Call(HttpMethod.Put, "domain-registration/" + id + "/change-lock", new { LockStatus = "Locked" });
                // The domain was registered for 1 year and is renewed for 2 more, which is why the
                // expiry checked below is 3 years ahead.
                Call(HttpMethod.Put, "domain-registration/" + id + "/domain-renew", new { RegisterDuration = 2 });
                // The auth code the registry hands out is 16 characters long.
                Assert.Equal(16, ((string)Call(HttpMethod.Get, "domain-registration/" + id + "/auth-info")["AuthInfo"]).Length);
                Call(HttpMethod.Put, "domain-registration/Reflex/contact", new { Handle = "h" + tld.Substring(1, 8), FullName = "Ann B", Address1 = "2 Main", City = "Durban", CountryAbbrevation = "ZA", Phone = "+27.1", EmailAddress = "b@example.co.za" });

                var details = Call(HttpMethod.Get, "domain-registration/" + id);
                Assert.True((bool)details["IsLocked"]);
                Assert.Equal(new[] { "ns2.example.com", "ns3.example.com" }, details["NameServers"].Select(x => (string)x));
                // 1 year of registration plus 2 of renewal puts the expiry year at the current UTC
                // year + 3.
                Assert.Equal(DateTime.UtcNow.Year + 3, ((DateTime)details["ExpirationDate"]).Year);
                Assert.Equal("b@example.co.za", (string)Call(HttpMethod.Get, "domain-registration/" + id + "/whois-contact")["RegistrantContact"]["EmailAddress"]);

                // While a domain still uses the TLD, deleting the TLD does not succeed.
                Assert.NotEqual(HttpStatusCode.OK, Send(HttpMethod.Delete, "domain-tlds/" + tldId).StatusCode);
                Call(HttpMethod.Delete, "domain-registration/" + id);
                // Deleting the same domain record a second time gives 404.
                Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Delete, "domain-registration/" + id).StatusCode);
                // Once the domain is gone, the TLD can be deleted.
                Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Delete, "domain-tlds/" + tldId).StatusCode);
            }
            finally
            {
                // Restores the registrant settings before the registry is stopped.
                Restore();
                registry.Stop();
            }
        }

        /// <summary>A Gandi registrant: check, register with its contact, details, through the registrar's stand-in.</summary>
        [Fact]
        public void Api_registers_a_domain_through_gandi()
        {
            var gandi = GandiRegistrar.Start(0);
            try
            {
                // Configures the "Gandi" registrant with the local server's URL and credentials.
                // The TLD id is kept so the TLD can be deleted at the end.
                var tldId = (int)Setup("Gandi", new Dictionary<string, object> { ["GandiUrl"] = "http://127.0.0.1:" + gandi.Port + "/", ["Username"] = "reseller", ["Password"] = "api-key" }, out var tld)["Id"];
                var name = "shop." + tld;
                Assert.True((bool)Call(HttpMethod.Get, "domain-registration/check-availabilty/" + name)["DomailAvailability"]);
                var contact = new { FName = "Ann", LName = "Lee", Address1 = "1 Main", City = "Paris", Country = "FR", Phone = "+33.1", EmailAddress = "a@example.fr" };

                // A contact with a name but no e-mail address is refused with 403, and the message
                // contains "email address".
                Assert.Contains("email address", (string)Call(HttpMethod.Post, "domain-registration", new { DomainName = "bad." + tld, Contact = new { FName = "Ann", LName = "Lee" } }, HttpStatusCode.Forbidden)["message"]);
                var id = (int)Call(HttpMethod.Post, "domain-registration", new { DomainName = name, Years = 1, NameServers = new[] { "ns1.example.com" }, Contact = contact })["data"]["Id"];

                var details = Call(HttpMethod.Get, "domain-registration/" + id);
                Assert.Equal(new[] { "ns1.example.com" }, details["NameServers"].Select(x => (string)x));
                // The contact made during registration is the registrar's first, so its handle is
                // "1".
                Assert.Equal("1", (string)details["RegistrantContactId"]);
                // A contact added on its own becomes handle "2". It is read back and then updated
                // from Berlin to Munich.
                Assert.True((bool)Call(HttpMethod.Post, "domain-registration/Gandi/contact", new { FName = "Bob", LName = "Ray", Address1 = "2 Main", City = "Berlin", CountryAbbrevation = "DE", Phone = "+49.1", EmailAddress = "b@example.de" })["success"]);
                Assert.Equal("DE", (string)Call(HttpMethod.Get, "domain-registration/Gandi/contact/2")["CountryAbbrevation"]);
                Assert.True((bool)Call(HttpMethod.Put, "domain-registration/Gandi/contact", new { Handle = "2", FName = "Bob", LName = "Ray", Address1 = "3 Main", City = "Munich", CountryAbbrevation = "DE", Phone = "+49.1", EmailAddress = "b@example.de", OwnerInfo = new { Country = "DE" } })["success"]);
                Assert.Equal("Munich", (string)Call(HttpMethod.Get, "domain-registration/Gandi/contact/2")["City"]);
                Assert.False((bool)details["IsLocked"]);
                Call(HttpMethod.Put, "domain-registration/" + id + "/domain-renew", new { RegisterDuration = 2 });
                // Renewing by 2 moves the expiry year 2 past the value read before the renewal.
                Assert.Equal(((DateTime)details["ExpirationDate"]).Year + 2, ((DateTime)Call(HttpMethod.Get, "domain-registration/" + id)["ExpirationDate"]).Year);
                Call(HttpMethod.Delete, "domain-registration/" + id);

                // The registrar keeps a name whose record is deleted here; its refusal ("Error: book... is registered") is no registration.
                var book = "book." + tld;
                // Registers and then deletes only the local record. The registrar still holds the
                // name, so registering it again below is refused with 403.
                Call(HttpMethod.Delete, "domain-registration/" + (int)Call(HttpMethod.Post, "domain-registration", new { DomainName = book, Years = 1, Contact = contact })["data"]["Id"]);
                Call(HttpMethod.Post, "domain-registration", new { DomainName = book, Years = 1, Contact = contact }, HttpStatusCode.Forbidden);
                // Neither domain record remains, so the TLD deletes.
                Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Delete, "domain-tlds/" + tldId).StatusCode);
            }
            finally
            {
                Restore();
                gandi.Stop();
            }
        }

        /// <summary>
        /// Builds a ZARegistryClient without going through the API. The password parameter lets the
        /// refused-login test pass "".
        /// </summary>
        private static IZARegistryClient Client(EppRegistry registry, string password = "secret")
        {
            var client = new ZARegistryClient();
            client.Init(new Settings { EppDomain = "127.0.0.1", EppPort = registry.Port, Username = "registrar", Password = password });
            return client;
        }

        [Fact]
        public void Za_registry_client_registers_and_manages_a_domain()
        {
            var registry = EppRegistry.Start(0);
            try
            {
                var client = Client(registry);
                // The client's ErrorMsg is used as the assertion message, so a failure shows the
                // registry's answer.
                Assert.True(client.CheckConnectivity(), client.ErrorMsg);
                Assert.True(client.CreateContact(new DomainContactDto { ContactId = "c1", Name = "Ann", Street = "1 Main", City = "Durban", CountryCode = "ZA", Phone = "+27.1", Email = "a@example.co.za" }), client.ErrorMsg);
                Assert.True(client.CheckDomainAvailability("shop.co.za"), client.ErrorMsg);
                // "c1" is both the registrant and the admin contact, so the contact list read
                // later holds a single entry.
                Assert.True(client.RegisterDomain(new RegisterDomainDto { DomainName = "shop.co.za", RegistrantContactId = "c1", AdminContactId = "c1", RegistrationPeriod = 1, NameServers = new List<string> { "ns1.example.com" } }), client.ErrorMsg);

                Assert.False(client.CheckDomainAvailability("shop.co.za"));
                // Registering the name again fails, and ErrorMsg starts with EPP result code 2302
                // ("Object exists").
                Assert.False(client.RegisterDomain(new RegisterDomainDto { DomainName = "shop.co.za", RegistrationPeriod = 1 }));
                Assert.StartsWith("2302", client.ErrorMsg);

                Assert.True(client.UpdateDomainNameServers(new DomainNameServersDto { DomainName = "shop.co.za", NameServers = new List<string> { "ns2.example.com", "ns3.example.com" } }), client.ErrorMsg);
                Assert.True(client.SetDomainLockStatus(new DomainLockDto { DomainName = "shop.co.za", LockDomain = true }), client.ErrorMsg);
                Assert.True(client.GetDomainLockStatus("shop.co.za").IsLocked);
                // Read before the renewal so the expiry years can be compared afterwards.
                var before = client.GetDomainInfo("shop.co.za");
                Assert.True(client.RenewDomain(new DomainRenewDto { DomainName = "shop.co.za", RenewPeriod = 2 }), client.ErrorMsg);
                Assert.True(client.UpdateContact(new DomainContactDto { ContactId = "c1", Name = "Ann B", Street = "2 Main", City = "Durban", CountryCode = "ZA", Phone = "+27.1", Email = "b@example.co.za" }), client.ErrorMsg);

                // getContactInfo: true fills Contacts. Without it, the e-mail check below would
                // have nothing to read.
                var info = client.GetDomainInfo("shop.co.za", getContactInfo: true);
                Assert.True(info.IsSuccess, client.ErrorMsg);
                Assert.Equal(before.ExpirationYear + 2, info.ExpirationYear);
                // The two name servers are checked in order: PNameServer first, then SNameServer.
                Assert.Equal(new[] { "ns2.example.com", "ns3.example.com" }, new[] { info.PNameServer, info.SNameServer });
                Assert.Equal("b@example.co.za", Assert.Single(info.Contacts).Email);
                Assert.Equal(16, client.GetAuthInfo("shop.co.za").AuthInfo.Length);
                // Deleting "c1" fails while a domain still refers to it, with EPP code 2305
                // ("Object association prohibits operation").
                Assert.False(client.DeleteContact("c1"));
                Assert.StartsWith("2305", client.ErrorMsg);
            }
            finally
            {
                registry.Stop();
            }
        }

        [Fact]
        public void Za_registry_client_reports_a_refused_login()
        {
            var registry = EppRegistry.Start(0);
            try
            {
                var client = Client(registry, password: "");
                // The refused login only shows up when the first command runs, as a false result.
                Assert.False(client.CheckDomainAvailability("free.co.za"));
                // ErrorMsg has the form "code: text"; 2200 is EPP's authentication error code.
                Assert.Equal("2200: Authentication error", client.ErrorMsg);
            }
            finally
            {
                registry.Stop();
            }
        }

        /// <summary>A domain that another registrar holds comes over with its EPP code and is recorded.</summary>
        [Fact]
        public void Api_transfers_a_domain_in_with_its_epp_code()
        {
            var registry = EppRegistry.Start(0);
            try
            {
                var registrantId = (int)Setup(registry, out var tld)["RegistrantId"];
                var name = "moving." + tld;
                // Registers with nothing but the name, then reads its auth code.
                var id = (int)Call(HttpMethod.Post, "domain-registration", new { DomainName = name })["data"]["Id"];
                var code = (string)Call(HttpMethod.Get, "domain-registration/" + id + "/auth-info")["AuthInfo"];
                // Deletes only the local record, so the registry still holds the name under the
                // username "registrar".
                Call(HttpMethod.Delete, "domain-registration/" + id);
                // Switches the registrant to a different registry login so the registry sees a
                // second registrar asking for the name. Setup has already saved this key, so
                // Restore puts the old value back.
                Call(HttpMethod.Post, "domain-registrant/configuration", new { RegistrantName = "Reflex", VariableName = "ZACoZAUsername", Value = "gaining-registrar" });

                // A wrong auth code is answered with 400, and "Message" contains EPP code 2202
                // (invalid authorization information).
                Assert.Contains("2202", (string)Call(HttpMethod.Post, "transfer-domain", new { DomainName = name, RegistrantId = registrantId, AuthInfo = "wrong" }, HttpStatusCode.BadRequest)["Message"]);
                var transfer = Call(HttpMethod.Post, "transfer-domain", new { DomainName = name, RegistrantId = registrantId, AuthInfo = code });

                Assert.Equal("Transferred", (string)transfer["Status"]);
                // After the transfer there must be exactly one record for the name; Single throws
                // on none or several.
                var recorded = Call(HttpMethod.Get, "domain-registration?DomainName=" + name)["RegisteredDomains"].Single();
                Call(HttpMethod.Delete, "domain-registration/" + (int)recorded["Id"]);
                Call(HttpMethod.Delete, "transfer-domain/" + (int)transfer["Id"]);
                // The TLD id is taken from the recorded row. Both the record and the transfer are
                // deleted first, so the TLD deletion can succeed.
                Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Delete, "domain-tlds/" + (int)recorded["TLDId"]).StatusCode);
            }
            finally
            {
                Restore();
                registry.Stop();
            }
        }

        /// <summary>
        /// The web check form's action in the web domain, its API the in-memory one (FakeApi.InProcess).
        /// </summary>
        [Fact]
        public void Web_check_form_answers_whether_a_name_is_free()
        {
            var registry = EppRegistry.Start(0);
            var form = WebPage.Create<CheckForm>();
            try
            {
                var tldId = (int)Setup(registry, out var tld)["Id"];

                // For as long as the using block lasts, the form's API calls go to the in-process
                // API with the host token.
                using (FakeApi.InProcess(form, _token))
                {
                    // The availability answer is checked as serialized JSON text, so the property
                    // name has to match exactly.
                    Assert.Contains("\"DomailAvailability\":true", form.Answer("free", tld));
                    // The TLD ids the contacts page offers are separated by spaces, so Split(' ')
                    // turns them into a list to search.
                    Assert.Contains(tldId.ToString(), form.ContactsPageTlds("Reflex").Split(' '));
                }
                // Deletes the TLD after the in-process API has been released.
                Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Delete, "domain-tlds/" + tldId).StatusCode);
            }
            finally
            {
                Restore();
                registry.Stop();
            }
        }

        /// <summary>
        /// The contacts page in the web domain (its API the in-memory one): its form adds .za contacts by their first and
        /// last name (one without a name is refused by the registry), and the page's list reads them with their details.
        /// </summary>
        [Fact]
        public void Web_contacts_page_adds_contacts_and_lists_them_with_their_details()
        {
            var registry = EppRegistry.Start(0);
            var page = WebPage.Create<ContactsPage>();
            try
            {
                var tldId = (int)Setup(registry, out _)["Id"];
                // Eight random hex digits make the handles unique, and the prefixes "n", "a" and
                // "b" tell the three contacts apart.
                var id = Guid.NewGuid().ToString("N").Substring(0, 8);
                using (FakeApi.InProcess(page, _token))
                {
                    // A contact with empty first and last names comes back with "status = False".
                    Assert.Contains("status = False", page.Add("n" + id, "", ""));
                    Assert.Matches("status = True, .*message = Done\\.", page.Add("a" + id, "Ann", "Lee"));
                    Assert.Contains("status = True", page.Add("b" + id, "Bob", "Ray"));
                    var listed = page.Listed();
                    // Each listed contact reads "handle name e-mail"; the e-mail address is handle
                    // + "@example.co.za", as built in Add.
                    Assert.Contains("a" + id + " Ann Lee a" + id + "@example.co.za", listed);
                    Assert.Contains("b" + id + " Bob Ray b" + id + "@example.co.za", listed);
                    // The refused contact does not appear in the list.
                    Assert.DoesNotContain("n" + id, listed);
                }
                Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Delete, "domain-tlds/" + tldId).StatusCode);
            }
            finally
            {
                Restore();
                registry.Stop();
            }
        }

        /// <summary>The register-domain page opens while the API holds no registrant yet, offering none to bill.</summary>
        [Fact]
        public void Web_register_domain_page_opens_while_there_is_no_registrant()
        {
            var page = WebPage.Create<RegisterPage>();
            // The handler answers "GET /domain-registrant" with 200 and an empty JSON array, and
            // returns null for every other route.
            using (new FakeApi(page, (route, body) => route == "GET /domain-registrant" ? (200, "[]") : ((int, string)?)null))
            {
                // When the API returns no registrants, the model's BillRegistrantId is 0.
                Assert.Equal(0, page.BillRegistrantId());
            }
        }

        /// <summary>
        /// Opens the register-domain action signed in, for 1 "shop" "co.za" 2, and reads the model
        /// of the view it returns.
        /// </summary>
        public class RegisterPage : WebPage
        {
            /// <summary>The registrant that the register-domain page bills by default.</summary>
            public int BillRegistrantId() =>
                ((RegisteredDomainModel)((ViewResult)SignedIn(new DomainRegistrationController()).RegisterDomain(1, "co.za", "shop", 2)).Model).BillRegistrantId;
        }

        public class ContactsPage : WebPage
        {
            /// <summary>
            /// Posts one contact for the "Reflex" account and returns the text of the JSON result's
            /// data, which the tests match against.
            /// </summary>
            public string Add(string handle, string firstName, string lastName)
            {
                var page = SignedIn(new DomainRegistrationController());
                // Gives the controller a UrlHelper built over an empty route collection before the
                // action runs.
                page.Url = new UrlHelper(page.ControllerContext.RequestContext, new System.Web.Routing.RouteCollection());
                // Only the handle and names vary; the e-mail address is derived from the handle,
                // so Listed can be checked against it.
                var contact = new DomainContactModel { RegistrantAccount = "Reflex", Handle = handle, FName = firstName, LName = lastName, Address1 = "1 Long St", City = "Cape Town", CountryAbbrevation = "ZA", Phone = "+27.21", EmailAddress = handle + "@example.co.za" };
                return ((JsonResult)page.AddGandiContact(contact)).Data.ToString();
            }

            /// <summary>The contacts the page lists: handle, name and e-mail address of each.</summary>
            public string Listed() => string.Join(", ", JObject.FromObject(((JsonResult)SignedIn(new DomainRegistrationController()).GetAllContacts("Reflex", 0)).Data)["ContactOptions"]
                .Select(c => c["Handle"] + " " + c["FullName"] + " " + c["EmailAddress"]));
        }

        /// <summary>
        /// Calls the controller actions without SignedIn; its API calls still carry the token that
        /// FakeApi.InProcess was given.
        /// </summary>
        public class CheckForm : WebPage
        {
            public string Answer(string name, string tld)
            {
                // The name and the TLD are sent as separate fields, for example "free" and
                // "t1a2b3c4d.za".
                var result = (JsonResult)new DomainRegistrationController().CheckDomain(new CheckDomainModel { DomainName = name, TopLevelDomain = tld });
                return Newtonsoft.Json.JsonConvert.SerializeObject(result.Data);
            }

            /// <summary>The TLDs the registrant's contacts page offers (its registrant rows carry "Code":null).</summary>
            public string ContactsPageTlds(string registrant) =>
                string.Join(" ", ((List<SelectListItem>)((ViewResult)new DomainRegistrationController().ContactsIndex(registrant)).ViewBag.GandiClosetsList).Select(x => x.Value));
        }
    }
}
