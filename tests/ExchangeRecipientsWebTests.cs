/*
 * Drives the web controllers for dynamic distribution lists and mail contacts directly, the way a
 * browser post would reach them, and reads their view models, JSON results and redirects. Dynamic
 * lists go through the real API in this process on the recorded Exchange server, with
 * FakeApi.InProcess routing the page's calls there. Mail contacts are answered instead by a
 * FakeApi handler that maps each "METHOD /route" to a fixed status and body, and records what was
 * sent. Each page class builds a signed-in controller per action, except where one controller must
 * carry TempData from a post to the reading of its result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Common.Provisioning.Dtos.Exchange;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>
    /// The web pages of the Exchange recipients (dynamic lists, mail contacts), as the host, through the
    /// API in this process on a recorded Exchange server whose agent is the stand-in.
    /// </summary>
    public class ExchangeRecipientsWebTests : RecordedExchangeServer, IClassFixture<ConfiguredAgentsFixture>
    {
        /// <summary>
        /// The prefix starts the name of this class's recorded server.
        /// </summary>
        public ExchangeRecipientsWebTests() : base("recweb-")
        {
        }

        /// <summary>
        /// This overload creates the organization on the agent without adding a mail domain, then
        /// records it under the recorded role so the API finds its server. Its name is "org-" plus
        /// the first 12 hex digits of a new GUID.
        /// </summary>
        private Organization NewOrganization()
        {
            var name = "org-" + Guid.NewGuid().ToString("N").Substring(0, 12);
            Assert.True(new BRARENEX.Workflow.Apis.Transactions.EndpointsTransaction().GetExchangeServerEndpoint(_server.Ip).CreateVirtualOrganization(new ExchangeOrganizationPDto { OrganizationName = name }).IsSucceed);
            using (var scope = new UnitOfWorkScope())
            {
                var org = new UnitOfWork().Repository<Organization>().Add(new Organization { SystemName = name, DisplayName = name, OrganizationType = "Exchange", ServerRoleId = _role.Id, CreatedDate = DateTime.Now });
                scope.Complete();
                return org;
            }
        }

        /// <summary>
        /// Stands in for the dynamic-list pages: each member opens or posts one controller action
        /// and returns what the page would show.
        /// </summary>
        public class DynamicListPage : WebPage
        {
            /// <summary>
            /// A new signed-in controller is built on every call, marked as an ajax request, so no
            /// ModelState carries over from one call to the next.
            /// </summary>
            private BRARENEX.Web.Controllers.ExchangeDynamicDistributionListController Controller() => SignedIn(new BRARENEX.Web.Controllers.ExchangeDynamicDistributionListController(), ajax: true);

            /// <summary>Opens the add form for the organization and posts it with a company rule; its answer as JSON, or the form's errors.</summary>
            public string Add(int organizationId, string address)
            {
                // The GET action supplies the form model prefilled for the organization, and the
                // test then fills in the fields a user would type.
                var form = (BRARENEX.Web.Models.Exchange.ExchangeDynamicListModel)((System.Web.Mvc.ViewResult)Controller().AddDynamicDistributionList(organizationId)).Model;
                form.DisplayName = "Staff";
                form.EmailAddress = address;
                form.RecipientName = "staff";
                form.Rules = new BRARENEX.Web.Models.Exchange.ExchangeDynamicListRulesModel { RuleCompany = "Contoso" };
                // The post goes to a fresh controller, and that same instance's ModelState is read
                // if it refuses.
                var controller = Controller();
                var answer = controller.AddDynamicDistributionList(form);
                // A saved list comes back as a JsonResult and is serialized. Otherwise every model
                // error is joined with ";", which for a duplicate address contains "already
                // exists".
                return answer is System.Web.Mvc.JsonResult json ? Newtonsoft.Json.JsonConvert.SerializeObject(json.Data)
                    : string.Join(";", controller.ModelState.Values.SelectMany(x => x.Errors).Select(x => x.ErrorMessage));
            }

            /// <summary>The list page's lists: "name address" each.</summary>
            public List<string> List(int organizationId) =>
                ((BRARENEX.Web.Models.Exchange.ExchangeDynamicListDisplayModel)((System.Web.Mvc.ViewResult)Controller().Index(organizationId)).Model).Lists.ConvertAll(x => x.DisplayName + " " + x.EmailAddress);

            /// <summary>The rules the list's dashboard shows.</summary>
            public string Company(int listId) =>
                ((BRARENEX.Web.Models.Exchange.ExchangeDynamicListRulesModel)((System.Web.Mvc.ViewResult)Controller().DynamicDistributionListDashboard(listId)).Model).RuleCompany;

            /// <summary>
            /// The result is ignored, and the test checks the delete through List.
            /// </summary>
            public void Delete(int listId) => Controller().DeleteDynamicDistributionList(listId);
        }

        [Fact]
        public void The_dynamic_lists_page_adds_a_list_with_a_rule_lists_it_and_deletes_it_and_a_taken_address_is_refused()
        {
            var org = NewOrganization();
            // The address is built on the organization name with ".example" because this
            // organization has no mail domain of its own.
            var address = "staff@" + org.SystemName + ".example";
            var page = WebPage.Create<DynamicListPage>();
            // Inside this block the page's API calls go to the API in this process, signed in with
            // the host token.
            using (FakeApi.InProcess(page, _token))
            {
                var added = page.Add(org.Id, address);
                // A successful save returns isSaveSuccessful true, and the same JSON carries the
                // new list's distributionListId.
                Assert.Contains("\"isSaveSuccessful\":true", added);
                // Posting the same address again is refused with a form error rather than a second
                // list.
                Assert.Contains("already exists", page.Add(org.Id, address));
                // Only one "DisplayName EmailAddress" entry is listed, so the refused add left
                // nothing behind.
                Assert.Equal(new List<string> { "Staff " + address }, page.List(org.Id));
                var id = (int)Newtonsoft.Json.Linq.JObject.Parse(added)["distributionListId"];
                // The company rule set in Add is read back from the list's dashboard.
                Assert.Equal("Contoso", page.Company(id));
                page.Delete(id);
                Assert.Empty(page.List(org.Id));
            }
        }

        /// <summary>
        /// Stands in for the mail-contact pages. Its API is the handler given to FakeApi in the
        /// test, not the real API.
        /// </summary>
        public class MailContactPage : WebPage
        {
            /// <summary>
            /// The controller is signed in without the ajax flag, because these actions answer with
            /// views and redirects.
            /// </summary>
            private BRARENEX.Web.Controllers.ExchangeMailContactController Controller() => SignedIn(new BRARENEX.Web.Controllers.ExchangeMailContactController());

            /// <summary>Posts the add form: where it goes ("action id"), or back to the form with the error it leaves for it.</summary>
            public string Add(int organizationId, string alias, string externalAddress)
            {
                // One controller is used for both the GET and the post so that the TempData error
                // written by the post can be read here.
                var controller = Controller();
                var form = (BRARENEX.Web.Models.Exchange.ExchangeMailContactModel)((System.Web.Mvc.ViewResult)controller.AddMailContact(organizationId)).Model;
                // The typed values go in the nested MailContact model of the form.
                form.MailContact = new BRARENEX.Web.Models.Exchange.ExchangeMailContactModel { ContactName = alias, DisplayName = alias, ExternalEmailAddress = externalAddress };
                // Both outcomes are redirects: success goes to the contact's dashboard, and
                // refusal goes back to the add form.
                var next = (System.Web.Mvc.RedirectToRouteResult)controller.AddMailContact(form);
                // The result is the action followed by the new id, or by the error when the
                // redirect carries no id. For example, "MailContactDashboard 7" or "AddMailContact
                // The external address is not valid".
                return next.RouteValues["action"] + " " + (next.RouteValues["mailContactId"] ?? controller.TempData["Error"]);
            }

            /// <summary>The list partial's contacts: "name address" each.</summary>
            public List<string> List(int organizationId) =>
                ((BRARENEX.Web.Models.Exchange.ExchangeMailContactsModel)Controller().ListMailContacts(new BRARENEX.Web.Models.Exchange.ExchangeMailContactSearchModel { OrganizationId = organizationId, PageSize = 10 }).Model)
                    .ContactsList.Select(x => x.DisplayName + " " + x.ExternalEmailAddress).ToList();
        }

        [Fact]
        public void The_mail_contacts_page_adds_a_contact_lists_the_organizations_contacts_and_goes_back_to_the_form_with_the_refusal_of_an_invalid_address()
        {
            var page = WebPage.Create<MailContactPage>();
            // Handler rules: the GET route returns one contact (id 7, organization 3) with
            // TotalCount 1. A POST whose ExternalEmailAddress contains "@" gets 200 with body "7",
            // a POST without one gets 400 with a Message, and any other route returns null.
            using (var api = new FakeApi(page, (route, body) =>
                route == "GET /exchange/mail-contacts" ? (200, "{\"MailContacts\":[{\"Id\":7,\"OrganizationId\":3,\"ContactName\":\"ann\",\"DisplayName\":\"Ann\",\"ExternalEmailAddress\":\"ann@elsewhere.example\"}],\"TotalCount\":1}")
                : route != "POST /exchange/mail-contacts" ? ((int, string)?)null
                : ((string)Newtonsoft.Json.Linq.JObject.Parse(body)["ExternalEmailAddress"]).Contains("@") ? (200, "7")
                : (400, "{\"Message\":\"The external address is not valid\"}")))
            {
                Assert.Equal("MailContactDashboard 7", page.Add(3, "ann", "ann@elsewhere.example"));
                // The first recorded POST body shows that the page sent the organization id and
                // alias taken from the form.
                Assert.Contains("\"OrganizationId\":3,\"ContactName\":\"ann\"", api.Bodies("POST")[0]);
                // "bob-at-elsewhere" has no "@", so the handler answers 400, and its Message comes
                // back as the TempData error.
                Assert.Equal("AddMailContact The external address is not valid", page.Add(3, "bob", "bob-at-elsewhere"));
                Assert.Equal(new List<string> { "Ann ann@elsewhere.example" }, page.List(3));
                // The list request carries OrganizationId=3 first, followed by further query
                // parameters.
                Assert.Contains(api.Requests, x => x.StartsWith("GET /exchange/mail-contacts?OrganizationId=3&"));
            }
        }
    }
}
