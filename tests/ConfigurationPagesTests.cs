/*
 * Drives the web front end's configuration pages by calling controller actions in the web domain,
 * then checks the views, JSON answers and API requests they produce. ConfigurationPagesTests
 * answers from a scripted FakeApi with fixed JSON per route, so it can check exactly what the
 * pages request. SettingsPagesTests uses the in-memory API signed in as the host, so saved
 * settings can be read back through the real routes. Every page class derives from WebPage and is
 * made with WebPage.Create, and that instance is handed to FakeApi before any action runs. Tests
 * that change shared settings use random or unique values so that repeated runs do not collide.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BRARENEX.Web.Controllers;
using BRARENEX.Web.Models.Shared;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>
    /// The web front end's configuration pages through ConfigurationController and its client. The
    /// API answers panel-conf/password-complexity the way 002 does (GET the section, PUT its values;
    /// WebPageHarness).
    /// </summary>
    public class ConfigurationPagesTests : IDisposable
    {
        /// <summary>
        /// Made with WebPage.Create rather than new so that its methods run in the web domain. The
        /// FakeApi built in the constructor is bound to this instance.
        /// </summary>
        private readonly Pages _pages = WebPage.Create<Pages>();
        private readonly FakeApi _api;

        public ConfigurationPagesTests()
        {
            // The handler picks a reply by method and path. The disk usage request still matches
            // its path although the logged request carries UserId. Any unscripted route gets a 404
            // with a JSON message, so a page calling a wrong route fails visibly.
            _api = new FakeApi(_pages, (route, body) =>
                route == "PUT /panel-conf/password-complexity" ? (200, "")
                : route == "GET /panel-conf/password-complexity" ? (200, "{\"Section\":\"Password Complexity Settings\",\"ConfigurationItems\":[{\"SystemName\":\"MinPasswordLength\",\"Value\":\"9\"}],\"Success\":true}")
                : route == "GET /reports/disk-usage-report/TOTAL" ? (200, "{\"DiskReport\":[{\"Label\":\"2026-12-13\",\"Value\":0.0},{\"Label\":\"2026-12-14\",\"Value\":3.5}],\"Success\":true}")
                : (404, "{\"Message\":\"not found\"}"));
        }

        /// <summary>
        /// xUnit makes a fresh instance for each test and disposes it afterwards, so every test has
        /// its own FakeApi and its own recorded requests.
        /// </summary>
        public void Dispose() => _api.Dispose();

        /// <summary>The pages' actions, called in the web domain.</summary>
        public class Pages : WebPage
        {
            public string PasswordComplexitySection()
            {
                // The section key picks the password complexity settings. The view name and each
                // input model's Name=Value are joined into one string, so the scripted item shows
                // as MinPasswordLength=9.
                var result = new ConfigurationController().GetAuthSettingSection("PasswordComplexity");
                return result.ViewName + " " + string.Join(",", ((IList<ConfigurationItemInputModel>)result.Model).Select(i => i.Name + "=" + i.Value));
            }

            public string SavePasswordComplexity(Dictionary<string, string> itemValues)
            {
                // The "as" cast turns any non-JSON result into null, which is reported as
                // "nothing". The test shows that a null dictionary leads there.
                var result = new ConfigurationController().SavePasswordComplexity(itemValues) as JsonResult;
                return result == null ? "nothing" : result.Data.ToString();
            }

            /// <summary>The rows of a user's disk usage graph, as "period=usage".</summary>
            public string DiskUsageGraph(int userId)
            {
                // Total holds the rows of the TOTAL report route. Values print as doubles, so the
                // scripted 0.0 appears as 0 and 3.5 stays 3.5.
                var model = (BRARENEX.Web.Models.Configurations.DiskUsageReportModel)new ConfigurationController().DiskUsageGraph(userId).Model;
                return string.Join(",", model.Total.Select(x => x.Label + "=" + x.Value));
            }
        }

        [Fact]
        public void The_password_complexity_page_lists_the_api_setting_and_its_form_saves()
        {
            Assert.Equal("_PasswordComplexitySettings MinPasswordLength=9", _pages.PasswordComplexitySection());

            // The save answer is an anonymous object whose ToString gives the success text. The
            // single PUT body must carry the new value under the same SystemName.
            Assert.Equal("{ success = True, responseText = The settings were saved. }", _pages.SavePasswordComplexity(new Dictionary<string, string> { { "MinPasswordLength", "12" } }));
            Assert.Contains("\"SystemName\":\"MinPasswordLength\",\"Value\":\"12\"", Assert.Single(_api.Bodies("PUT")));
            Assert.Equal("nothing", _pages.SavePasswordComplexity(null));
        }

        [Fact]
        public void The_disk_usage_graph_page_shows_the_users_usage_of_all_modules()
        {
            Assert.Equal("2026-12-13=0,2026-12-14=3.5", _pages.DiskUsageGraph(7));
            // The module name sits in the path, not in a query field, while the user id is sent as
            // a query value.
            var asked = Assert.Single(_api.Requests, x => x.StartsWith("GET /reports/disk-usage-report/"));
            Assert.Contains("UserId=7", asked);
            Assert.DoesNotContain("ModuleName=TOTAL", asked);
        }
    }

    /// <summary>
    /// The Exchange hybrid and third-party-app settings pages in the web domain, their API the
    /// in-memory one (FakeApi.InProcess): what they save, the API's settings routes keep.
    /// </summary>
    public class SettingsPagesTests
    {
        /// <summary>
        /// The host's sign-in token. FakeApi.InProcess takes it so that the pages call the
        /// in-memory API as the host.
        /// </summary>
        private readonly string _token;

        public SettingsPagesTests()
        {
            // The schema and the host account must exist before signing in. SignIn returns the
            // answer, and only its Token field is kept.
            BRARENEX.DAL.Core.DatabaseSchema.EnsureCreated();
            _token = (string)ApiCoreTests.SignIn("host", "host-password")["Token"];
        }

        public class Pages : WebPage
        {
            public string SaveHybridSettings(Dictionary<string, string> itemValues)
            {
                // The test expects the JSON data to print as the value saved under S2.
                return ((JsonResult)SignedIn(new ExgHybridSettingsController()).SaveSettings(itemValues)).Data.ToString();
            }

            public string OpenAndSaveThirdPartyApps(string installPath)
            {
                var page = SignedIn(new ThirdPartyAppsConfController());
                var input = new BRARENEX.Web.Models.ThirdPartyApps.ClickAndInstallAppsModel();
                // The install path goes under the KeyValueIds key of the settings dictionary that
                // SaveSettings sends.
                input.ClickAndInstallAppsSettings["KeyValueIds"] = installPath;
                // Index runs before SaveSettings. The view name and the StatusModel's IsSuccessful
                // are then joined for one comparison.
                return ((ViewResult)page.Index()).ViewName + " " + ((StatusModel)((JsonResult)page.SaveSettings(input)).Data).IsSuccessful;
            }

            public string OpenAndSaveConfigurationPages()
            {
                var page = SignedIn(new ConfigurationController());
                var auth = page.AuthenticationSettings();
                // Event 7 is enabled through the save action. The list action must then show it
                // enabled, which shows the save reached the API.
                var saved = ((JsonResult)page.SaveModuleNotificationSettings(new BRARENEX.Web.Models.ModuleNotification.EventNotificationsModel { ModuleNotifications = new List<BRARENEX.Web.Models.ModuleNotification.EventNotificationModel> { new BRARENEX.Web.Models.ModuleNotification.EventNotificationModel { EventName = "7", IsEnabled = true } } })).Data;
                var events = ((BRARENEX.Web.Models.ModuleNotification.EventNotificationsModel)((ViewResult)page.ListModuleNotificationSettings()).Model).ModuleNotifications;
                var twoFa = ((BRARENEX.Web.Models.Auth.TwoFASettingModel)((ViewResult)page.UserTwoFactorAuthSetting()).Model).MethodModel;
                // auth is checked only by its type name. The two-factor flags print as two
                // booleans run together, e.g. FalseFalse when neither email nor SMS is on.
                return auth.GetType().Name + " " + saved + " " + events.Single(e => e.EventName == "7").IsEnabled + " " + twoFa.SendEmail + twoFa.SendSms;
            }

            /// <summary>The host panel access page's lists: the white list, the denied and the allowed addresses.</summary>
            public string HostPanelAccessLists()
            {
                // Each list action returns a partial view whose model is a list of configuration
                // items. Their values are joined with commas and the three lists with spaces, so
                // an empty list shows as an empty field between spaces.
                string Listed(PartialViewResult list) => string.Join(",", ((List<ConfigurationItemModel>)list.Model).Select(i => i.Value));
                // The lists come in the order white list, denied, allowed, and each is read
                // through its own controller.
                return Listed(SignedIn(new ConfigurationController()).WhiteListIpAddresses()) + " " + Listed(SignedIn(new ConfigurationController()).DeniedIpAddresses())
                    + " " + Listed(SignedIn(new ConfigurationController()).AllowedIpAddresses());
            }

            public string SaveAndReadVmWebConsole(string ips)
            {
                // Calls the client directly rather than through a controller: VmWebIps is saved,
                // then WhiteIps is read back.
                var client = new BRARENEX.Web.Common.ServiceClients.PanelConfigurationServiceClient();
                client.SetPanelConfigurations(new Dictionary<string, string> { { "VmWebIps", ips } });
                return client.GetPanelConfigurations().WhiteIps;
            }
        }

        /// <summary>
        /// The host panel access page's form and delete, whose answers name the page through HttpContext.Current:
        /// once made, System.Web's HttpRequest takes App.config away, so the page's client is made before.
        /// </summary>
        public class HostPanelAccessForm : WebPage
        {
            /// <summary>
            /// One controller serves Add, Delete and DeleteAll, so a test can run the whole form
            /// sequence on it.
            /// </summary>
            private readonly ConfigurationController _page;

            public HostPanelAccessForm() => _page = SignedIn(new ConfigurationController());

            /// <summary>
            /// Gives each action a new HttpContext with an empty-path request to a local URL and a
            /// response that discards its output, so code reading HttpContext.Current finds a
            /// request.
            /// </summary>
            private static void Request() => System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://127.0.0.1:8080/", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null));

            public string Add(string flag, string address)
            {
                Request();
                // The address fills both the white-list and the denied fields. The test expects
                // "permit" to list it as white-listed and allowed, and "deny" to list it as
                // denied.
                var input = new BRARENEX.Web.Models.Configurations.HostPanelAccessModel { WlOrBlFlag = "addresses", PermitOrDenyFlag = flag, WhiteListedIpAddress = address, DeniedIpAddresses = address };
                return ((JsonResult)_page.PermitHostPanelAccess(input)).Data.ToString();
            }

            public string Delete(string address, string accessType)
            {
                Request();
                return ((JsonResult)_page.DeleteHostPanelAccess(address, accessType)).Data.ToString();
            }

            public string DeleteAll(string accessType)
            {
                Request();
                return ((JsonResult)_page.DeleteAllHostPanelAccess(accessType)).Data.ToString();
            }
        }

        public class Clients : WebPage
        {
            public string SendListAndDeleteMail(string to)
            {
                var emails = new BRARENEX.Web.Common.ServiceClients.EmailsServiceClient();
                emails.SendInvoiceEmail(new BRARENEX.Web.Models.Email.InvoiceEmailModel { EmailSubject = "Invoice 9", EmailBody = "due", ToEmailAddress = to });
                var listed = emails.GetAllEmails(new BRARENEX.Web.Models.Email.EmailSearchModel { ToAddress = to }).Emails.Single();
                var detail = emails.GetEmailDetail(listed.EmailId);
                emails.DeleteSentToEmail(to);
                return detail.Subject + " " + listed.IsSent;
            }

            public string ReadLogValues(string serverIp)
            {
                try
                {
                    // A reply with no ErrorMessage is reported as "read"; a failed request returns
                    // the exception's message instead.
                    return new BRARENEX.Web.Common.ServiceClients.LoggingServiceClient().GetLogValues(serverIp).ErrorMessage ?? "read";
                }
                catch (System.Net.Http.HttpRequestException exception)
                {
                    return exception.Message;
                }
            }
        }

        [Fact]
        public void The_mail_and_debug_log_clients_reach_their_api_routes()
        {
            var clients = WebPage.Create<Clients>();
            // While the InProcess handle is open, the clients reach the in-memory API with the
            // host token.
            using (FakeApi.InProcess(clients, _token))
            {
                // A unique recipient keeps the listed mail single even when mail from earlier runs
                // is still stored, and the mail is deleted after it has been read.
                Assert.Equal("Invoice 9 True", clients.SendListAndDeleteMail("billing-" + Guid.NewGuid().ToString("N") + "@example.test"));
                // An empty server IP gives a reply with no error. Another host makes the client
                // throw an HttpRequestException whose message contains 500.
                Assert.Equal("read", clients.ReadLogValues(""));
                Assert.Contains("500", clients.ReadLogValues("elsewhere.example.test"));
            }
        }

        [Fact]
        public void The_authentication_module_notification_and_two_factor_pages_open_and_save_through_the_api()
        {
            var pages = WebPage.Create<Pages>();
            using (FakeApi.InProcess(pages, _token))
            {
                Assert.Equal("ViewResult { success = True, responseText = The settings were saved. } True FalseFalse", pages.OpenAndSaveConfigurationPages());
            }
        }

        [Fact]
        public void The_vm_web_console_settings_are_saved_and_read_through_the_panel_configuration_client()
        {
            var pages = WebPage.Create<Pages>();
            using (FakeApi.InProcess(pages, _token))
            {
                Assert.Equal("127.0.0.1,127.0.0.2", pages.SaveAndReadVmWebConsole("127.0.0.1,127.0.0.2"));
            }
        }

        [Fact]
        public void The_host_panel_access_page_lists_the_addresses_added_under_their_access_type_and_deletes_one()
        {
            var pages = WebPage.Create<Pages>();
            var form = WebPage.Create<HostPanelAccessForm>();
            // Random addresses keep this run's entries apart from those left in the shared store
            // by other runs.
            var allowed = "10.7." + new Random().Next(256) + "." + new Random().Next(256);
            var denied = "192.0.2." + new Random().Next(256);
            using (FakeApi.InProcess(pages, _token))
            {
                // A null address fails model validation instead of being stored.
                Assert.Contains("The request is invalid.", form.Add("permit", null));
                Assert.Contains("redirectUrl", form.Add("permit", allowed) + form.Add("deny", denied));
                var text = pages.HostPanelAccessLists();
                var lists = text.Split(' ').Select(list => list.Split(',')).ToList();
                // The allowed address must appear in the white list and the allowed list, and the
                // denied one only in the denied list.
                Assert.True(lists[0].Contains(allowed) && lists[1].Contains(denied) && lists[2].Contains(allowed) && !lists[0].Contains(denied), text);

                // Deleting the whole white list empties the first field and leaves the denied list
                // untouched.
                Assert.Contains("redirectUrl", form.DeleteAll("whitelist"));
                var after = pages.HostPanelAccessLists().Split(' ');
                Assert.True(after[0] == "" && after[1].Split(',').Contains(denied), string.Join(" ", after));
                Assert.Contains("redirectUrl", form.Delete(denied, "blacklist"));
                Assert.DoesNotContain(denied, pages.HostPanelAccessLists().Split(' ')[1].Split(','));
            }
        }

        /// <summary>
        /// Reads a route as the host and parses its body, so tests can check what a page stored
        /// after the InProcess API has been disposed.
        /// </summary>
        private Newtonsoft.Json.Linq.JObject Api(string route)
        {
            return Newtonsoft.Json.Linq.JObject.Parse(ApiCoreTests.Get(route, "host", _token).Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void The_exchange_hybrid_settings_page_saves_them_through_the_api()
        {
            var pages = WebPage.Create<Pages>();
            var server = "hybrid-page-" + Guid.NewGuid().ToString("N");
            using (FakeApi.InProcess(pages, _token))
            {
                Assert.Equal(server, pages.SaveHybridSettings(new Dictionary<string, string> { { "S2", server } }));
            }
            // The saved value is read back from the settings route outside the InProcess block and
            // must sit under SettingName S2.
            Assert.Contains(Api("exchange-hybrid-settings")["ServerConfiguration"], x => (string)x["SettingName"] == "S2" && (string)x["Value"] == server);
        }

        [Fact]
        public void The_third_party_apps_page_opens_and_saves_the_click_apps_setting()
        {
            var pages = WebPage.Create<Pages>();
            using (FakeApi.InProcess(pages, _token))
            {
                Assert.Equal("ThirdPartyAppsConfController/Index True", pages.OpenAndSaveThirdPartyApps("/opt/clickapp"));
            }
            Assert.Equal("ClickUp", (string)Api("third-party-apps")["ThirdPartyAppSettings"]["Name"]);
        }
    }
}
