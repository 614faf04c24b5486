using System;
using System.Web.Mvc;
using BRARENEX.Web.Controllers;
using BRARENEX.Web.Models.Office365;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>
    /// The web front end's Office 365 pages through their controllers and service clients, against the
    /// API's office365/... routes (WebPageHarness).
    /// </summary>
    public class Office365WebTests : IDisposable
    {
        private readonly Office365Page _page = WebPage.Create<Office365Page>();
        private readonly FakeApi _api;

        /// <summary>The API's answers: the mail contacts of organization 5, and adding one.</summary>
        public Office365WebTests()
        {
            _api = new FakeApi(_page, (route, body) =>
                route == "GET /office365/mail-contacts" ? (200, "{\"MailContacts\":[{\"MailContactId\":3,\"OrganizationId\":5,\"DisplayName\":\"Ann\",\"ExternalEmailAddress\":\"ann@example.org\"}],\"TotalRecords\":1}")
                : route != "POST /office365/mail-contacts" ? ((int, string)?)null
                : (200, "{\"MailContactId\":4,\"OrganizationId\":5,\"DisplayName\":\"Bob\",\"Success\":true}"));
        }

        public void Dispose() => _api.Dispose();

        public class Office365Page : WebPage
        {
            private Office365MailContactController MailContacts() => SignedIn(new Office365MailContactController(), ajax: false);

            /// <summary>The contacts the list partial shows, as "name address" lines.</summary>
            public string ListedMailContacts(int organizationId)
            {
                var model = (Office365MailContactsModel)MailContacts().ListMailContacts(new Office365MailContactSearchModel { OrganizationId = organizationId }).Model;
                return string.Join("\n", model.MailContacts.ConvertAll(x => x.DisplayName + " " + x.ExternalEmailAddress));
            }

            /// <summary>Posts the add form; gives the action and contact it redirects to.</summary>
            public string AddMailContact(string name, string address)
            {
                var result = (RedirectToRouteResult)MailContacts().AddMailContact(new Office365MailContactModel { OrganizationId = 5, DisplayName = name, ExternalEmailAddress = address });
                return result.RouteValues["action"] + " " + result.RouteValues["mailContactId"];
            }
        }

        [Fact]
        public void The_mail_contacts_page_lists_the_organizations_contacts_and_adds_one()
        {
            Assert.Equal("Ann ann@example.org", _page.ListedMailContacts(5));
            Assert.Contains(_api.Requests, x => x.StartsWith("GET /office365/mail-contacts?OrganizationId=5"));

            Assert.Equal("MailContactDashboard 4", _page.AddMailContact("Bob", "bob@example.org"));
            Assert.Equal("bob@example.org", (string)JObject.Parse(_api.Bodies("POST")[0])["ExternalEmailAddress"]);
        }
    }
}
