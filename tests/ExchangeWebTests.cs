/*
 * Tests web controllers by calling their actions inside a WebPage made with WebPage.Create and
 * reading the models or JSON data they return. ExchangeWebTests and ExchangeServerWebTests answer
 * the controllers' API calls from FakeApi lambdas keyed on "METHOD /route", where null means the
 * route has no canned answer. ExgMailboxPagesTests instead uses FakeApi.InProcess with the class's
 * token on an organization from NewOrganization, so adds, lists, saves and deletes reach the real
 * API. Each mailbox test ends with DisableAndDelete for every mailbox it added. PstUploadCheck
 * builds a System.Web HttpContext carrying one posted file to run PstFeasibility's result as MVC
 * would.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BRARENEX.Web.Controllers;
using BRARENEX.Web.Models;
using BRARENEX.Web.Models.Exchange;
using BRARENEX.Web.Models.ExchangeServer;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>
    /// The web front end's Exchange configuration page (mailbox databases) through ExgConfController
    /// and its ExgConfServiceClient, against the API's
    /// exchange/{serverRoleId}/mailbox-databases routes (WebPageHarness).
    /// </summary>
    public class ExchangeWebTests : IDisposable
    {
        /// <summary>
        /// A new page per test instance; the FakeApi built in the constructor is bound to it.
        /// </summary>
        private readonly ExgConfPage _page = WebPage.Create<ExgConfPage>();
        /// <summary>
        /// Disposed with the test class.
        /// </summary>
        private readonly FakeApi _api;

        /// <summary>The API's answers: the databases of role 7, and adding one (409 for a name in use).</summary>
        public ExchangeWebTests()
        {
            // Routes are matched in order. The POST to mailbox-databases also reads the body: the
            // name DB01 gets 409 with the conflict message, and any other name gets 204 with no
            // body. Every route not listed yields null.
            _api = new FakeApi(_page, (route, body) =>
                route == "GET /panel-users" ? (200, "{\"Users\":[{\"UserId\":5,\"UserName\":\"ann@example.org\"},{\"UserId\":6,\"UserName\":\"bob@example.org\"}]}")
                : route == "POST /exchange/5/user-policies" ? (204, "")
                : route == "POST /exchange/6/user-policies" ? (404, "{\"Code\":\"404\",\"Success\":false,\"Message\":\"User bob@example.org has no mailbox\"}")
                : route == "GET /exchange/7/mailbox-databases" ? (200, "{\"MailboxDatabases\":[{\"MailboxDatabaseName\":\"DB01\",\"ServerName\":\"exch1\",\"ServerIp\":\"192.0.2.5\",\"Mounted\":true}],\"TotalRecords\":1}")
                : route != "POST /exchange/7/mailbox-databases" ? ((int, string)?)null
                : (string)JObject.Parse(body)["MailboxDatabaseName"] == "DB01" ? (409, "{\"Code\":\"409\",\"Success\":false,\"Message\":\"Mailbox database DB01 already exists\"}")
                : (204, ""));
        }

        /// <summary>
        /// xUnit calls Dispose after each test, ending that test's FakeApi.
        /// </summary>
        public void Dispose() => _api.Dispose();

        /// <summary>ExgConfController's actions as the page's scripts call them, made in the web domain.</summary>
        public class ExgConfPage : WebPage
        {
            /// <summary>
            /// Each action gets a freshly built, signed-in controller marked as an ajax request.
            /// </summary>
            private ExgConfController Controller() => SignedIn(new ExgConfController(), ajax: true);

            /// <summary>The databases the list partial shows, as "name server mounted" lines.</summary>
            public string ListedDatabases()
            {
                // The casts require ListAllMailStores to answer with a partial view whose model is
                // a list of ExgMailboxDatabaseModel; any other result type throws
                // InvalidCastException.
                var model = (List<ExgMailboxDatabaseModel>)((PartialViewResult)Controller().ListAllMailStores(7)).Model;
                var lines = new List<string>();
                foreach (var db in model) lines.Add(db.MailboxDatabaseName + " " + db.ServerDisplayName + " " + db.MountedStr);
                return string.Join("\n", lines);
            }

            /// <summary>Whether the Outlook Anywhere update page sets the CAS server's settings to apply on it, given the servers of the setting.</summary>
            public bool AppliesOnServer(string casServer, string serverText) =>
                ((OutlookAnywhrModel)((ViewResult)Controller().UpdateOutlookAnywhr(7, casServer, serverText, "")).Model).ApplyServer;

            /// <summary>Posts the add form; gives the result partial's view and message.</summary>
            public string AddDatabase(string name)
            {
                // ServerRoleId 7 makes the controller call the exchange/7 route that the fake
                // answers.
                var result = (PartialViewResult)Controller().AddMailStore(new ExgAddMailboxDatabaseModel { Record = new ExgMailboxDatabaseModel { ServerRoleId = 7, MailboxDatabaseName = name } });
                var model = (ActionResultModel)result.Model;
                // A 204 from the fake is expected to read "ActionResult True OK", and the 409 to
                // carry the API's message.
                return result.ViewName + " " + model.IsSuccessful + " " + model.ResultMessage;
            }

            /// <summary>Posts the assign-user-policies form; gives the result partial's view and message.</summary>
            public string AssignPolicies(string email)
            {
                // ExgView and OrganizationType use nested initializers without new, which set
                // properties on the instances the model already holds. The expected results show
                // that ann resolves to user id 5 (204) and bob to id 6 (404) through the
                // panel-users answer.
                var result = (PartialViewResult)Controller().AssignUserPolicies(new UserPoliciesModel { Email = email, ExgView = { ExchangeSnapIn = "exch1", OrganizationType = { ServerRoleId = 7 } } });
                var model = (ActionResultModel)result.Model;
                return result.ViewName + " " + model.IsSuccessful + " " + model.ResultMessage;
            }
        }

        [Fact]
        public void The_mailbox_databases_page_lists_the_apis_databases_and_adds_one()
        {
            // One row from the fake list, formatted by ListedDatabases.
            Assert.Equal("DB01 exch1 (192.0.2.5) Yes", _page.ListedDatabases());
            Assert.Equal("ActionResult True OK", _page.AddDatabase("DB02"));
            // The conflict message from the fake's 409 body is passed through as the
            // ResultMessage.
            Assert.Equal("ActionResult False Mailbox database DB01 already exists", _page.AddDatabase("DB01"));
        }

        [Fact]
        public void The_assign_user_policies_page_reports_whether_the_api_assigned_them()
        {
            Assert.Equal("ActionResult True OK", _page.AssignPolicies("ann@example.org"));
            // The 404 body's Message is what the page reports.
            Assert.Equal("ActionResult False User bob@example.org has no mailbox", _page.AssignPolicies("bob@example.org"));
        }

        [Fact]
        public void The_outlook_anywhere_update_page_opens_for_a_setting_of_several_servers()
        {
            // exch2 appears in the comma-separated server text, so the settings are expected to
            // apply on it; exch3 does not appear.
            Assert.True(_page.AppliesOnServer("exch2", "exch1,exch2"));
            Assert.False(_page.AppliesOnServer("exch3", "exch1,exch2"));
        }
    }

    /// <summary>
    /// The web Exchange server checks (ExchangeServerController) against the API's Server-Roles and
    /// server-info routes (WebPageHarness).
    /// </summary>
    public class ExchangeServerWebTests
    {
        /// <summary>
        /// Page for the Exchange server controller's JSON actions.
        /// </summary>
        public class ExchangeServerPage : WebPage
        {
            /// <summary>
            /// Built fresh and signed in as an ajax request for each call.
            /// </summary>
            private ExchangeServerController Controller() => SignedIn(new ExchangeServerController(), ajax: true);

            /// <summary>The mailbox servers of a role as the page reads them, by name.</summary>
            public string MbxServers(int serverRoleId) =>
                string.Join(",", ((List<ExchangeServerModel>)Controller().GetExchangeMbxServers(serverRoleId).Data).ConvertAll(x => x.ServerName));

            /// <summary>What the connection check answers for the server at that address.</summary>
            public string Check(string ip) => Newtonsoft.Json.JsonConvert.SerializeObject(Controller().CheckExchangeServerConnection(ip, "Exchange", null, "admin", "pw").Data);
        }

        [Fact]
        public void The_exchange_server_page_lists_a_roles_mailbox_servers_and_checks_a_server_it_reaches()
        {
            // One page serves both FakeApi instances below, one after the other.
            var page = WebPage.Create<ExchangeServerPage>();
            // Two roles are answered, exch1 under RoleId 7 and exch2 under RoleId 8, so asking for
            // role 7 must leave out exch2.
            using (new FakeApi(page, (route, body) =>
                route == "GET /Server-Roles" ? (200, "{\"Roles\":[{\"Id\":1,\"ServerId\":3,\"ServerName\":\"exch1\",\"RoleId\":7,\"RoleName\":\"Exchange\"},{\"Id\":2,\"ServerId\":4,\"ServerName\":\"exch2\",\"RoleId\":8,\"RoleName\":\"Exchange\"}]}")
                : route == "GET /server-info" ? (200, "{\"MachineName\":\"EXCH1\",\"OperatingSystem\":\"Windows\"}")
                : ((int, string)?)null))
            {
                Assert.Equal("exch1", page.MbxServers(7));
                // The server-info MachineName EXCH1 is expected to come back as the ServerName of
                // a successful check.
                Assert.Contains("\"IsSuccess\":true,\"ServerName\":\"EXCH1\"", page.Check("192.0.2.5"));
            }
            // With a FakeApi that answers no route, the check is expected to report IsSuccess
            // false.
            using (new FakeApi(page, (route, body) => ((int, string)?)null))
                Assert.Contains("\"IsSuccess\":false", page.Check("192.0.2.9"));
        }
    }

    /// <summary>
    /// The web mailboxes pages (ExgMailboxController with its ExgMailboxServiceClient) against the API
    /// itself (FakeApi.InProcess) on a recorded Exchange server whose agent is the stand-in.
    /// </summary>
    public class ExgMailboxPagesTests : RecordedExchangeServer, IClassFixture<ConfiguredAgentsFixture>
    {
        /// <summary>
        /// The prefix is passed unchanged to RecordedExchangeServer.
        /// </summary>
        public ExgMailboxPagesTests() : base("exgweb-")
        {
        }

        /// <summary>The mailbox pages' actions as their forms post them, made in the web domain.</summary>
        public class MailboxesPage : WebPage
        {
            /// <summary>
            /// A fresh signed-in ajax controller for each action call.
            /// </summary>
            private ExgMailboxController Controller() => SignedIn(new ExgMailboxController(), ajax: true);

            /// <summary>Posts the add-mailbox form; what it answers: the status and the API's message.</summary>
            public string Add(int organizationId, string user, string domain)
            {
                // Opens the add form first so the posted model carries whatever the GET action put
                // in it; only name, domain and password are filled before posting.
                var form = (ExgMailboxModel)((ViewResult)Controller().AddMailbox(organizationId)).Model;
                var mailbox = form.ExgMailboxModels.Mailboxes;
                mailbox.DisplayName = mailbox.UserName = user;
                mailbox.DomainName = domain;
                mailbox.Password = "Pass-word1";
                // The posted action answers with JSON whose data is an AddMailboxResultModel; the
                // tests only look at whether it starts with "Success" or "Failure".
                var result = (AddMailboxResultModel)((JsonResult)Controller().AddMailbox(form)).Data;
                return result.Status + " " + result.Message;
            }

            /// <summary>The organization's mailboxes as the recipients list shows them: "address" each.</summary>
            public List<string> List(int organizationId)
            {
                // Reads the recipients view for the organization and keeps only the addresses, in
                // the order the model lists them.
                var model = (UserMailboxRecipientsModel)((ViewResult)Controller().ListMbxUsers(new UserMailboxRecipientsModel { OrganizationId = organizationId })).Model;
                return model.Recipients.ConvertAll(x => x.EmailAddress);
            }

            /// <summary>Saves the send-as list, the forwarding and the litigation hold of the mailbox; each save's success, then what the settings and hold pages read.</summary>
            public string Change(int mailboxId, string[] sendAs, string forwardTo)
            {
                // The three saves run in list order (send-as, forwarding, litigation hold), and
                // each JSON answer is kept for its IsSuccessful.
                var saved = new List<object>
                {
                    ((JsonResult)Controller().SaveUserMailboxSendAsPermission(new UserMailboxRecipientsModel { MailBoxId = mailboxId, PrimarySMTPAddressList = new List<string>(sendAs) })).Data,
                    ((JsonResult)Controller().SaveUserMailboxEmailForwarding(new UserMailboxRecipientsModel { MailBoxId = mailboxId, PrimarySMTPAddress = forwardTo })).Data,
                    ((JsonResult)Controller().EditLitigationHold(new ExgMailboxLitigationHoldModel { MailboxId = mailboxId, LitigationHoldEnabled = true })).Data
                };
                var settings = (UserMailboxSettingsModel)((ViewResult)Controller().EditUserMailboxSettings(mailboxId)).Model;
                var hold = (ExgMailboxLitigationHoldModel)((ViewResult)Controller().EditLitigationHold(mailboxId)).Model;
                return string.Join(" ", saved.ConvertAll(x => ((BRARENEX.Web.Models.Shared.StatusModel)x).IsSuccessful)) + " | " + settings.Forwarding.ForwardingAddress + " " + hold.ExgMailboxLitigationHold.LitigationHoldEnabled;
            }

            /// <summary>Disables, then deletes the mailbox: whether each succeeded and whether it was disabled.</summary>
            public string DisableAndDelete(int mailboxId)
            {
                // Disabling comes first; the mailbox is then read directly through the service
                // client to see IsDisabled before it is deleted.
                var disabled = ((BRARENEX.Web.Models.Shared.StatusModel)((JsonResult)Controller().EnDisableMailbox(mailboxId, true)).Data).IsSuccessful;
                var shown = new BRARENEX.Web.Common.ServiceClients.ExgMailboxServiceClient().GetExgMailboxById(mailboxId).Data.IsDisabled;
                var deleted = ((BRARENEX.Web.Models.Shared.StatusModel)((JsonResult)Controller().DeleteMailbox(mailboxId)).Data).IsSuccessful;
                // After deletion the same lookup is expected to fail, which makes the last field
                // "False" in the test's "True True True False".
                return disabled + " " + shown + " " + deleted + " " + new BRARENEX.Web.Common.ServiceClients.ExgMailboxServiceClient().GetExgMailboxById(mailboxId).IsSuccess;
            }

            /// <summary>Posts the rows of a bulk CSV ("user name,display name,address") as the bulk form's script does; whether SaveBulkMailbox succeeded.</summary>
            public bool AddBulk(int organizationId, params string[] rows)
            {
                // Each row is split three times on commas: "hal,Hal Ro,hal@d" gives Name hal,
                // DisplayName "Hal Ro" and SecondaryEmail hal@d. A row with fewer than three
                // fields throws IndexOutOfRangeException.
                var model = new ExgBulkMailboxesModel { OrganizationId = organizationId, ExchangeMailboxes = new ExchangeMailboxesModel() };
                foreach (var row in rows)
                    model.ExchangeMailboxes.ExchangeMailboxList.Add(new ExgMailboxModel { Name = row.Split(',')[0], DisplayName = row.Split(',')[1], SecondaryEmail = row.Split(',')[2] });
                return ((BRARENEX.Web.Models.Shared.StatusModel)((JsonResult)Controller().SaveBulkMailbox(model)).Data).IsSuccessful;
            }

            /// <summary>Saves the memberships form (the lists kept and those taken off); what the memberships page then reads.</summary>
            public string SaveMemberships(int mailboxId, string[] lists, string[] removed)
            {
                // Saves first, then reads the memberships partial. The read order is the API's, so
                // the test sends sales then desk but expects desk first.
                var saved = ((BRARENEX.Web.Models.Shared.StatusModel)((JsonResult)Controller().EditUserMailboxMemberShip(new ExchangeMemberShipModel { MailboxId = mailboxId, EmailAddresses = new List<string>(lists), RemovedEmailAddresses = new List<string>(removed) })).Data).IsSuccessful;
                return saved + " " + string.Join(",", ((ExchangeMemberShipModel)((PartialViewResult)Controller().EditUserMailboxMemberShip(mailboxId)).Model).EmailAddresses);
            }

            /// <summary>The PST import form sent with a file of that name once its name check passes: "refused", else whether the import was queued.</summary>
            public string ImportPst(int mailboxId, string fileName) =>
                !((BRARENEX.Web.Models.Fantas.OperationResult)((JsonResult)Controller().CheckPstFeasibilty(fileName, mailboxId)).Data).IsSuccess ? "refused"
                : ((BRARENEX.Web.Models.Shared.StatusModel)((JsonResult)Controller().CreateExchangePstImportRequest(new[] { new PostedFile(fileName) }, mailboxId)).Data).IsSuccessful.ToString();

            /// <summary>
            /// Only FileName is overridden; the other members keep HttpPostedFileBase's defaults,
            /// which throw NotImplementedException.
            /// </summary>
            internal class PostedFile : System.Web.HttpPostedFileBase
            {
                /// <summary>
                /// Assigns the get-only auto-property from the constructor.
                /// </summary>
                public PostedFile(string name) => FileName = name;

                public override string FileName { get; }
            }

            /// <summary>The mailbox page's type change (user to shared and back); its answer as JSON.</summary>
            public string ChangeType(int mailboxId) => Newtonsoft.Json.JsonConvert.SerializeObject(Controller().ChangeMailboxType(mailboxId).Data);

            /// <summary>
            /// Searches the organization's mailboxes by Name; if none matches, Find returns null
            /// and reading ID throws.
            /// </summary>
            public int Id(int organizationId, string user) =>
                new BRARENEX.Web.Common.ServiceClients.ExgMailboxServiceClient().SearchMailboxes(new ExgMailboxSearchModel { OrganizationId = organizationId }).Find(x => x.Name == user).ID;
        }

        /// <summary>
        /// The PST page's upload check (PstFeasibility), which reads HttpContext.Current: in a domain of its own, as
        /// System.Web's HttpRequest, once made, takes App.config away; so the controller is made before.
        /// </summary>
        public class PstUploadCheck : WebPage
        {
            /// <summary>
            /// A field initializer, so the controller exists before Send creates any HttpRequest.
            /// </summary>
            private readonly ExgMailboxController _controller = new ExgMailboxController();

            /// <summary>Sends a file of that name; its answer carried out as MVC does: the status and body the browser gets.</summary>
            public string Send(string fileName)
            {
                // Collects whatever the JSON result writes to the response.
                var output = new System.IO.StringWriter();
                // The request has an empty file path and query string and a fixed local URL; the
                // user is "host" with no roles.
                var context = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://127.0.0.1:8080/", ""), new System.Web.HttpResponse(output)) { User = new System.Security.Principal.GenericPrincipal(new System.Security.Principal.GenericIdentity("host"), new string[0]) };
                System.Web.HttpContext.Current = context;
                // The Upload wrapper replaces the request, so the action finds the posted file in
                // Request.Files while everything else goes to the real context.
                _controller.ControllerContext = new ControllerContext(new Upload(context, new MailboxesPage.PostedFile(fileName)), new System.Web.Routing.RouteData(), _controller);
                // ExecuteResult writes the result into the response, so both the status code and
                // the body the browser would get can be read back.
                _controller.PstFeasibility().ExecuteResult(_controller.ControllerContext);
                // For example "200 {\"IsSuccess\":true,\"SystemError\":null}" for a .pst name.
                return context.Response.StatusCode + " " + output;
            }

            /// <summary>
            /// Keeps the real context but exposes UploadRequest as its Request.
            /// </summary>
            private class Upload : System.Web.HttpContextWrapper
            {
                public Upload(System.Web.HttpContext context, System.Web.HttpPostedFileBase file) : base(context) => Request = new UploadRequest(context.Request, file);

                public override System.Web.HttpRequestBase Request { get; }
            }

            /// <summary>
            /// Forwards everything to the real request except Files.
            /// </summary>
            private class UploadRequest : System.Web.HttpRequestWrapper
            {
                private readonly System.Web.HttpPostedFileBase _file;

                public UploadRequest(System.Web.HttpRequest request, System.Web.HttpPostedFileBase file) : base(request) => _file = file;

                /// <summary>
                /// Each read of Files builds a new one-file collection around the same posted file.
                /// </summary>
                public override System.Web.HttpFileCollectionBase Files => new OneFile(_file);
            }

            /// <summary>
            /// Holds exactly the one posted file.
            /// </summary>
            private class OneFile : System.Web.HttpFileCollectionBase
            {
                private readonly System.Web.HttpPostedFileBase _file;

                public OneFile(System.Web.HttpPostedFileBase file) => _file = file;

                /// <summary>
                /// Every index, not only 0, gives the same file; no other member is overridden.
                /// </summary>
                public override System.Web.HttpPostedFileBase this[int index] => _file;
            }
        }

        [Fact]
        public void The_mailboxes_page_adds_a_mailbox_lists_it_and_refuses_an_address_taken()
        {
            // A new organization from the base class for this test, with its domain for the
            // addresses.
            var org = NewOrganization(out var domain);
            var page = WebPage.Create<MailboxesPage>();
            using (FakeApi.InProcess(page, _token))
            {
                Assert.StartsWith("Success", page.Add(org.Id, "eve", domain));
                // The same user and domain a second time is expected to be refused.
                Assert.StartsWith("Failure", page.Add(org.Id, "eve", domain));
                Assert.Equal(new List<string> { "eve@" + domain }, page.List(org.Id));
                // Removes the mailbox through the pages so nothing stays on the organization.
                page.DisableAndDelete(page.Id(org.Id, "eve"));
            }
        }

        [Fact]
        public void The_bulk_mailboxes_form_adds_the_csv_rows_and_the_mailboxes_are_listed()
        {
            var org = NewOrganization(out var domain);
            var page = WebPage.Create<MailboxesPage>();
            using (FakeApi.InProcess(page, _token))
            {
                // Both rows are posted in one SaveBulkMailbox call, and the listing is expected in
                // row order.
                Assert.True(page.AddBulk(org.Id, "hal,Hal Ro,hal@" + domain, "ida,Ida Su,ida@" + domain));
                Assert.Equal(new List<string> { "hal@" + domain, "ida@" + domain }, page.List(org.Id));
                page.DisableAndDelete(page.Id(org.Id, "hal"));
                page.DisableAndDelete(page.Id(org.Id, "ida"));
            }
        }

        /// <summary>
        /// Checks both the name check and the upload check, then runs the queued PST import to
        /// completion.
        /// </summary>
        [Fact]
        public void The_pst_import_form_queues_a_pst_files_import_that_the_queued_operations_complete_and_refuses_a_zip()
        {
            var org = NewOrganization(out var domain);
            var page = WebPage.Create<MailboxesPage>();
            using (FakeApi.InProcess(page, _token))
            {
                page.Add(org.Id, "kim", domain);
                var id = page.Id(org.Id, "kim");
                // CheckPstFeasibilty refuses the .zip name, so no import request is sent for it.
                Assert.Equal("refused", page.ImportPst(id, "kim.zip"));
                Assert.Equal("True", page.ImportPst(id, "kim.pst"));
                var upload = WebPage.Create<PstUploadCheck>();
                // The upload check answers a .zip with status 500 and a .pst with status 200.
                Assert.Equal("500 {\"IsSuccess\":false,\"SystemError\":null}", upload.Send("kim.zip"));
                Assert.Equal("200 {\"IsSuccess\":true,\"SystemError\":null}", upload.Send("kim.pst"));
                // Runs the queued operations synchronously through the transaction resolved from
                // the API's Autofac container, so the import's status can be read right after.
                Autofac.ResolutionExtensions.Resolve<BRARENEX.Workflow.Apis.Transactions.Interfaces.IExchangeServicesTransaction>(BRARENEX.Workflow.Apis.AutofacWebApiConfig.Container).DoQueuedOperationsSync(false);
                // Single throws unless exactly one queued operation of type 402 has this mailbox
                // as its ItemSourceId.
                Assert.Equal("Completed", (string)Body(Send(System.Net.Http.HttpMethod.Get, "queued-operations?OperationTypeId=402"))["data"]["QueuedOperations"].Single(q => (int)q["ItemSourceId"] == id)["Status"]);
                // Removes the imported-into mailbox afterwards.
                page.DisableAndDelete(id);
            }
        }

        [Fact]
        public void The_mailbox_page_sends_the_change_of_a_user_mailbox_to_a_shared_one()
        {
            // Uses canned answers instead of the real API: a user mailbox with id 5 and no queued
            // operations.
            var page = WebPage.Create<MailboxesPage>();
            using (var api = new FakeApi(page, (route, body) =>
                route == "GET /exchange/mailboxes/5" ? (200, "{\"Mailbox\":{\"Id\":5,\"OrganizationId\":3,\"UserName\":\"lou\",\"MailboxType\":\"UserMailbox\"}}")
                : route == "GET /queued-operations" ? (200, "{\"data\":{\"QueuedOperations\":[]}}")
                : route == "PUT /exchange/mailboxes/5/change-type/SharedMailbox" ? (200, "{\"Message\":\"mailbox type changed\"}")
                : ((int, string)?)null))
            {
                // The answer is serialized so its IsSuccessful can be matched as text.
                Assert.Contains("\"IsSuccessful\":true", page.ChangeType(5));
                // The change is expected as a PUT to SharedMailbox, the other type from the
                // fetched UserMailbox.
                Assert.Contains(api.Requests, r => r.StartsWith("PUT /exchange/mailboxes/5/change-type/SharedMailbox"));
            }
        }

        [Fact]
        public void The_memberships_form_puts_the_mailbox_in_the_lists_and_takes_it_off()
        {
            var org = NewOrganization(out var domain);
            // Two distribution lists are created directly through the API before the page is
            // built, so the memberships form has lists to join.
            foreach (var list in new[] { "sales", "desk" })
                Expect(System.Net.HttpStatusCode.OK, Send(System.Net.Http.HttpMethod.Post, "exchange/distribution-lists", "{\"DisplayName\":\"" + list + "\",\"Email\":\"" + list + "@" + domain + "\",\"Organization\":{\"OrganizationId\":" + org.Id + ",\"SystemName\":\"" + org.SystemName + "\"}}"));
            var page = WebPage.Create<MailboxesPage>();
            using (FakeApi.InProcess(page, _token))
            {
                page.Add(org.Id, "jo", domain);
                var id = page.Id(org.Id, "jo");
                // Keeping both lists with nothing removed makes the mailbox a member of both.
                Assert.Equal("True desk@" + domain + ",sales@" + domain, page.SaveMemberships(id, new[] { "sales@" + domain, "desk@" + domain }, new string[0]));
                // Moving desk to the removed list is expected to leave only sales.
                Assert.Equal("True sales@" + domain, page.SaveMemberships(id, new[] { "sales@" + domain }, new[] { "desk@" + domain }));
                page.DisableAndDelete(id);
            }
        }

        [Fact]
        public void The_mailbox_pages_set_send_as_forwarding_and_hold_then_disable_and_delete_it()
        {
            var org = NewOrganization(out var domain);
            var page = WebPage.Create<MailboxesPage>();
            using (FakeApi.InProcess(page, _token))
            {
                // gus is added so fay has an address to grant send-as to.
                page.Add(org.Id, "fay", domain);
                page.Add(org.Id, "gus", domain);
                var id = page.Id(org.Id, "fay");
                // The forwarding target is an outside address, and all three saves must succeed.
                Assert.Equal("True True True | desk@example.org True", page.Change(id, new[] { "gus@" + domain }, "desk@example.org"));
                // Read straight from the API route, so the send-as grant is checked apart from the
                // page's own view.
                Assert.Equal("gus@" + domain, (string)Body(Send(System.Net.Http.HttpMethod.Get, "exchange/mailboxes/" + id + "/send-as-permissions"))["ExchangeRecipients"].Single()["EmailAddress"]);
                // Disabled, shown as disabled, deleted, and then no longer found.
                Assert.Equal("True True True False", page.DisableAndDelete(id));
                page.DisableAndDelete(page.Id(org.Id, "gus"));
            }
        }
    }
}
