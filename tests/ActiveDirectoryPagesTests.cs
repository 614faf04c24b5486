using System;
using System.Collections.Generic;
using System.Web.Mvc;
using BRARENEX.Web.Controllers;
using BRARENEX.Web.Models.ActiveDirectory;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>
    /// The web front end's Active Directory contacts pages through ActiveDirectoryContactsController
    /// and its ActiveDirectoryContactsServiceClient, against the API's
    /// active-directory/contacts routes (WebPageHarness).
    /// </summary>
    public class ActiveDirectoryPagesTests : IDisposable
    {
        private readonly ContactsPage _page = WebPage.Create<ContactsPage>();
        private readonly FakeApi _api;

        /// <summary>The API's answers: an organization's contacts, and contact creation (409 for an address in use).</summary>
        public ActiveDirectoryPagesTests()
        {
            _api = new FakeApi(_page, (route, body) =>
                route == "GET /active-directory/contacts" ? (200, "{\"Items\":[{\"ActiveDirectoryObjectId\":4,\"OrganizationId\":9,\"DisplayName\":\"Partner\",\"Email\":\"partner@elsewhere.example\",\"DistinguishedName\":\"CN=partner,OU=Contacts,OU=acme\"}],\"TotalCount\":1}")
                : route != "POST /active-directory/contacts" ? ((int, string)?)null
                : (string)JObject.Parse(body)["Email"] == "taken@elsewhere.example" ? (409, "{\"Code\":\"409\",\"Success\":false,\"Message\":\"Mail Contact taken@elsewhere.example already exists\"}")
                : (201, "{\"ActiveDirectoryObjectId\":5,\"Success\":true,\"Message\":\"Mail Contact New added to Contacts\"}"));
        }

        public void Dispose() => _api.Dispose();

        /// <summary>ActiveDirectoryContactsController's actions in a signed-in session, made in the web domain.</summary>
        public class ContactsPage : WebPage
        {
            /// <summary>The contacts the list partial shows, as "name address" lines.</summary>
            public string ListedContacts(int organizationId)
            {
                var result = SignedIn(new ActiveDirectoryContactsController()).ListActiveDirectoryContacts(new ActiveDirectoryObjectSearchModel { OrganizationId = organizationId });
                var lines = new List<string>();
                foreach (var contact in ((ActiveDirectoryContactListModel)result.Model).Items) lines.Add(contact.DisplayName + " " + contact.Email);
                return string.Join("\n", lines);
            }

            /// <summary>Posts the add form; gives the status the page sets and where it goes (or the error it shows).</summary>
            public string AddContact(string name, string email)
            {
                var controller = SignedIn(new ActiveDirectoryContactsController());
                var result = controller.AddActiveDirectoryContact(new ActiveDirectoryContactModel { OrganizationId = 9, DisplayName = name, Email = email });
                return controller.Response.StatusCode + " " + (result is RedirectToRouteResult redirect
                    ? redirect.RouteValues["action"] + " " + redirect.RouteValues["organizationId"]
                    : (string)controller.ViewBag.Error);
            }
        }

        [Fact]
        public void The_contacts_page_lists_an_organizations_contacts_and_its_add_form_creates_one_through_the_api()
        {
            Assert.Equal("Partner partner@elsewhere.example", _page.ListedContacts(9));
            Assert.Contains("GET /active-directory/contacts?OrganizationId=9&PageNumber=1&PageSize=50 ", _api.Requests);

            Assert.Equal("200 Index 9", _page.AddContact("New", "new@elsewhere.example"));
            var posted = JObject.Parse(_api.Requests[1].Substring(_api.Requests[1].IndexOf('{')));
            Assert.Equal("New", (string)posted["DisplayName"]);
            Assert.Equal(9, (int)posted["OrganizationId"]);

            Assert.Equal("400 Mail Contact taken@elsewhere.example already exists", _page.AddContact("Taken", "taken@elsewhere.example"));
        }
    }
}
