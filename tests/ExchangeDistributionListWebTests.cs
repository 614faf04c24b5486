/*
 * Drives the web distribution-list controller actions against the API, signed in as host, on a
 * recorded Exchange server whose _server, _role, _token, Send, Expect and Body come from the base
 * class. Each test makes a fresh organization, first on the server's agent and then as a database
 * row, and MadeList then adds a "Sales" list to it through the API with two members and an admin.
 * DistributionListPage signs in as an ajax request and runs the controller's action filter with
 * the organization id before every action, as a browser request would. It returns the answers as
 * JSON text or as row strings. Pages are used inside FakeApi.InProcess with the host token, so the
 * controller's API calls reach the in-process API.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Mvc;
using BRARENEX.Common.Provisioning.Dtos.Exchange;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Web.Controllers;
using BRARENEX.Web.Models.Exchange;
using BRARENEX.Web.Models.Shared;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>
    /// The web distribution-list pages (ExchangeDistributionListController with its
    /// ExchangeDistributionListServiceClient) on the API itself, as the host, on a recorded Exchange
    /// server whose agent is the stand-in.
    /// </summary>
    public class ExchangeDistributionListWebTests : RecordedExchangeServer, IClassFixture<ConfiguredAgentsFixture>
    {
        public ExchangeDistributionListWebTests() : base("dlweb-")
        {
        }

        /// <summary>An Exchange organization of the recorded server, made on its agent, with its mail domain.</summary>
        private Organization NewOrganization()
        {
            // "org-" plus 12 hex digits of a new GUID keeps the organizations of separate tests
            // apart.
            var name = "org-" + Guid.NewGuid().ToString("N").Substring(0, 12);
            // Creates the organization on the server's agent and asserts success before the
            // database row is added.
            Assert.True(new BRARENEX.Workflow.Apis.Transactions.EndpointsTransaction().GetExchangeServerEndpoint(_server.Ip).CreateVirtualOrganization(new ExchangeOrganizationPDto { OrganizationName = name }).IsSucceed);
            using (var scope = new UnitOfWorkScope())
            {
                // The row ties the organization to the recorded server's role, and its default
                // mail domain is the system name + ".example".
                var org = new UnitOfWork().Repository<Organization>().Add(new Organization { SystemName = name, DisplayName = name, DefaultDomain = name + ".example", OrganizationType = "Exchange", ServerRoleId = _role.Id, CreatedDate = DateTime.Now });
                scope.Complete();
                // The organization returned already carries its Id, read after Complete.
                return org;
            }
        }

        /// <summary>The pages' actions as the browser reaches them, made in the web domain.</summary>
        public class DistributionListPage : WebPage
        {
            /// <summary>The controller, with the page opened for the organization (its action filter runs first).</summary>
            private ExchangeDistributionListController Opened(int organizationId)
            {
                // ajax: true makes the request look like an ajax call.
                var controller = SignedIn(new ExchangeDistributionListController(), ajax: true);
                ((IActionFilter)controller).OnActionExecuting(new ActionExecutingContext { ActionParameters = new Dictionary<string, object> { ["organizationId"] = organizationId } });
                return controller;
            }

            /// <summary>The list page's rows: "name address members administrators" each.</summary>
            public List<string> List(int organizationId)
            {
                var controller = Opened(organizationId);
                // Index runs before the list action is called.
                controller.Index(organizationId);
                // SearchBtnClick "true" makes the list action run as a search.
                var lists = (ResultModel<ExchangeDistributionListModel>)controller.ListDistributionList(new ExchangeDistributionListSearchModel { SearchBtnClick = "true" }).Model;
                return lists.Data.ConvertAll(l => l.Name + " " + l.EmailAddress + " " + string.Join(";", l.Members) + " " + l.DistributionListAdmin);
            }

            /// <summary>Posts the add form; its answer as JSON.</summary>
            public string Add(int organizationId, string name, int mailboxKind, string userPrincipalName = null)
            {
                var controller = Opened(organizationId);
                // The add form must first open as a view before it is posted.
                Assert.IsType<ViewResult>(controller.AddDistributionList(organizationId));
                // The list's address is given as the bare name, as the add form sends it.
                // mailboxKind fills MavenMailBoxId, which the test varies.
                var answer = (JsonResult)controller.AddDistributionList(new ExchangeDistributionListModel
                {
                    OrganizationId = organizationId, Name = name, EmailAddress = name, MavenMailBoxId = mailboxKind,
                    RequireSenderAuthenticationEnabled = "true", MobileSms = "-1", UserPrincipalName = userPrincipalName
                });
                return Newtonsoft.Json.JsonConvert.SerializeObject(answer.Data);
            }

            /// <summary>Posts the members form (recipients to add and to take off); its answer as JSON.</summary>
            public string EditMembers(int organizationId, int listId, string[] add, string[] remove) =>
                Json(Opened(organizationId).EditDistributionListMember(new ExchangeDistributionListMemberModel { Id = listId, DistributionListName = listId.ToString(), SelectedList = add, UnassignedList = remove }));

            /// <summary>Posts the accepted-senders form; its answer as JSON.</summary>
            public string AcceptSenders(int organizationId, int listId, string[] add) =>
                Json(Opened(organizationId).DistributionListAcceptedSenders(new ExchangeDistributionListAcceptedSenderModel { DistributionListName = listId.ToString(), SelectedList = add }));

            /// <summary>Posts the advanced settings form; its answer as JSON.</summary>
            public string EditSettings(int organizationId, int listId, string displayName, bool hidden) =>
                Json(Opened(organizationId).EditAdvanceProperties(new ExchangeDistributionListAdvancePropertiesModel { DistributionListId = listId, OrganizationId = organizationId, DisplayName = displayName, HiddenFromAddressLists = hidden }));

            /// <summary>The advanced settings form as it opens: "name hidden".</summary>
            public string Settings(int organizationId, int listId)
            {
                var settings = (ExchangeDistributionListAdvancePropertiesModel)((ViewResult)Opened(organizationId).EditAdvanceProperties(listId)).Model;
                return settings.DisplayName + " " + settings.HiddenFromAddressLists;
            }

            /// <summary>Posts the bulk form's rows ("name address" each); its answer as JSON.</summary>
            public string AddBulk(int organizationId, params string[] rows) =>
                Json(Opened(organizationId).SaveBulkDistributionList(new ExchangeBulkDistributionListModel
                {
                    OrganizationId = organizationId, MavenMailBoxId = 1,
                    ExchangeBulkDistributionModel = Array.ConvertAll(rows, r => new ExchangeBulkDistributionModel { DistributionListName = r.Split(' ')[0], DistributionListEmailAddress = r.Split(' ')[1] }).ToList()
                }));

            /// <summary>
            /// Deletes the list by its id and returns the answer as JSON.
            /// </summary>
            public string Delete(int organizationId, int listId) => Json(Opened(organizationId).DeleteDistributionList(listId));

            /// <summary>
            /// Only valid for actions that return a JsonResult; any other result makes the cast
            /// throw.
            /// </summary>
            private static string Json(ActionResult result) => Newtonsoft.Json.JsonConvert.SerializeObject(((JsonResult)result).Data);
        }

        /// <summary>The organization's list made through the API: its id.</summary>
        private int MadeList(Organization org)
        {
            // The body is raw JSON. Members go in as a single ";"-separated string, and the list's
            // address uses the organization's default domain.
            var made = Send(HttpMethod.Post, "exchange/distribution-lists", "{\"DisplayName\":\"Sales\",\"Email\":\"sales@" + org.DefaultDomain + "\",\"Organization\":{\"OrganizationId\":" + org.Id + ",\"SystemName\":\"" + org.SystemName + "\"},"
                + "\"Members\":\"a@x.example;b@x.example\",\"DistributionListAdmin\":\"boss@x.example\"}");
            Expect(HttpStatusCode.OK, made);
            // The new list's id, which the members, senders, settings and delete forms are called
            // with.
            return (int)Body(made)["Id"];
        }

        [Fact]
        public void The_lists_page_shows_a_list_made_through_the_api_and_its_add_form_adds_one()
        {
            var org = NewOrganization();
            // Equals org.DefaultDomain, since NewOrganization builds both from the system name.
            var domain = org.SystemName + ".example";
            MadeList(org);

            var page = WebPage.Create<DistributionListPage>();
            using (FakeApi.InProcess(page, _token))
            {
                var rows = page.List(org.Id);
                Assert.Single(rows);
                // The API-made list appears on the page with its address and both members in
                // order.
                Assert.StartsWith("Sales sales@" + domain + " a@x.example;b@x.example ", rows[0]);
                Assert.Contains("boss@x.example", rows[0]);

                // An add with mailbox kind 1 succeeds, and the new list's address carries the
                // organization's domain.
                Assert.Contains("\"success\":true", page.Add(org.Id, "team", 1));
                Assert.Contains("team@" + domain, string.Join("\n", page.List(org.Id)));

                // Mailbox kinds 0 and 3 need a server in Finland; the panel records none.
                Assert.Contains("GotAllErrorCode", page.Add(org.Id, "other", 0));
                // The refused add made nothing, so only Sales and team remain.
                Assert.Equal(2, page.List(org.Id).Count);

                // A user principal name given is looked up among the organization's mailboxes: one not there passes, a disabled one is refused.
                Assert.Contains("\"success\":true", page.Add(org.Id, "upn", 1, "ann@" + domain));
                // Adds the mail domain that the mailbox below needs, then makes a mailbox "off" in
                // it.
                Expect(HttpStatusCode.OK, Send(HttpMethod.Post, "exchange/mail-domains", "{\"OrganizationId\":" + org.Id + ",\"DomainName\":\"" + domain + "\"}"));
                Expect(HttpStatusCode.OK, Send(HttpMethod.Post, "exchange/mailboxes", "{\"OrganizationId\":" + org.Id + ",\"DisplayName\":\"off\",\"UserName\":\"off\",\"DomainName\":\"" + domain + "\",\"Password\":\"Pass-word1\",\"MailboxType\":\"UserMailbox\"}"));
                // "off" is the organization's only mailbox, so it comes first in the list.
                var off = (int)Body(Send(HttpMethod.Get, "exchange/mailboxes?OrganizationId=" + org.Id))["Mailboxes"][0]["Id"];
                // Disables the mailbox; the add that names it below is refused with "not active".
                Expect(HttpStatusCode.OK, Send(new HttpMethod("PUT"), "exchange/mailboxes/" + off + "/enable-disable", "{\"MailboxAccountStatus\":false}"));
                // "ann" still has no mailbox, so a second list naming it passes as well.
                Assert.Contains("\"success\":true", page.Add(org.Id, "upn2", 1, "ann@" + domain));
                Assert.Contains("not active", page.Add(org.Id, "upn3", 1, "off@" + domain));
            }
        }

        [Fact]
        public void The_members_form_adds_and_takes_off_members_and_the_list_is_deleted_from_the_page()
        {
            var org = NewOrganization();
            var id = MadeList(org);
            var page = WebPage.Create<DistributionListPage>();
            using (FakeApi.InProcess(page, _token))
            {
                Assert.Contains("\"success\":true", page.EditMembers(org.Id, id, new[] { "c@x.example" }, new[] { "a@x.example" }));
                Assert.Equal("b@x.example;c@x.example", (string)Body(Send(HttpMethod.Get, "exchange/distribution-lists/" + id + "/members"))["Members"]);

                // The first delete succeeds and empties the page's list.
                Assert.Contains("\"success\":true", page.Delete(org.Id, id));
                Assert.Empty(page.List(org.Id));
                // Deleting the same list again answers with success false.
                Assert.Contains("\"success\":false", page.Delete(org.Id, id));
            }
        }

        [Fact]
        public void The_accepted_senders_form_gives_the_list_its_senders()
        {
            var org = NewOrganization();
            var id = MadeList(org);
            var page = WebPage.Create<DistributionListPage>();
            using (FakeApi.InProcess(page, _token))
            {
                // One of the submitted senders is an empty string, and the form still answers with
                // success.
                Assert.Contains("\"success\":true", page.AcceptSenders(org.Id, id, new[] { "partner@y.example", "" }));
                Assert.Contains("partner@y.example", (string)Body(Send(HttpMethod.Get, "exchange/distribution-lists/" + id + "/accepted-senders"))["SenderList"]);
            }
        }

        [Fact]
        public void The_advanced_settings_form_renames_the_list_and_hides_it_from_the_address_lists()
        {
            var org = NewOrganization();
            var id = MadeList(org);
            var page = WebPage.Create<DistributionListPage>();
            using (FakeApi.InProcess(page, _token))
            {
                // The form opens with the list's display name and HiddenFromAddressLists false.
                Assert.Equal("Sales False", page.Settings(org.Id, id));
                Assert.Contains("\"success\":true", page.EditSettings(org.Id, id, "Sales team", true));
                var settings = Body(Send(HttpMethod.Get, "exchange/distribution-lists/" + id + "/properties"));
                Assert.Equal("Sales team", (string)settings["DisplayName"]);
                Assert.True((bool)settings["HiddenFromAddressLists"]);
            }
        }

        [Fact]
        public void The_bulk_form_adds_its_lists_and_refuses_an_address_the_organization_has()
        {
            var org = NewOrganization();
            MadeList(org);
            var page = WebPage.Create<DistributionListPage>();
            using (FakeApi.InProcess(page, _token))
            {
                // One row reuses the Sales address the organization already has, so the whole
                // batch answers with success false.
                Assert.Contains("\"success\":false", page.AddBulk(org.Id, "Ops ops@" + org.DefaultDomain, "Sales sales@" + org.DefaultDomain));
                // Ops is sent again together with Dev; the final count of three (Sales, Ops, Dev)
                // shows the refused batch left no extra list.
                Assert.Contains("\"success\":true", page.AddBulk(org.Id, "Ops ops@" + org.DefaultDomain, "Dev dev@" + org.DefaultDomain));
                var lists = new List<string>();
                // Lists the page up to 50 times, 200 ms apart (about 10 seconds), and stops as
                // soon as three lists show.
                for (var i = 0; i < 50 && lists.Count < 3; i++, System.Threading.Thread.Sleep(200))
                    lists = page.List(org.Id);
                Assert.Equal(3, lists.Count);
            }
        }
    }
}
