using System;
using System.Web.Mvc;
using BRARENEX.Web.Controllers;
using BRARENEX.Web.Models.Office365;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>The web front end's Office 365 organization page through its controller and client, against the API's office365/organizations routes (WebPageHarness).</summary>
    public class Office365OrganizationWebTests : IDisposable
    {
        private readonly OrganizationPage _page = WebPage.Create<OrganizationPage>();
        private readonly FakeApi _api;

        /// <summary>The API's answers: organization 5 (contoso), adding one, deleting 5 (any other is not found).</summary>
        public Office365OrganizationWebTests()
        {
            _api = new FakeApi(_page, (route, body) =>
                route == "GET /office365/organizations" ? (200, "{\"Organizations\":[{\"OrganizationId\":5,\"SystemName\":\"contoso\",\"DefaultDomain\":\"contoso.example\",\"OwnerName\":\"host\"}],\"TotalRecords\":1}")
                : route == "POST /office365/organizations" ? (200, "{\"OrganizationId\":6}")
                : route == "DELETE /office365/organizations/5" ? (200, "")
                : ((int, string)?)null);
        }

        public void Dispose() => _api.Dispose();

        public class OrganizationPage : WebPage
        {
            private Office365OrganizationController Organizations() => SignedIn(new Office365OrganizationController(), ajax: false);

            /// <summary>The organizations the list partial shows, as "name domain" lines.</summary>
            public string ListedOrganizations(string search)
            {
                var model = (Office365OrganizationSearchModel)Organizations().ListOrganizations(new Office365OrganizationSearchModel { SearchText = search }).Model;
                return string.Join("\n", model.Organizations.ConvertAll(x => x.SystemName + " " + x.DefaultDomain));
            }

            /// <summary>Posts the add form; gives the action it goes to.</summary>
            public string AddOrganization(string name, string domain)
            {
                var model = new Office365OrganizationModel { MailServerType = "office365", Provider = "office365", SystemName = name, DefaultDomain = domain };
                return (string)((RedirectToRouteResult)Organizations().AddOrganization(model)).RouteValues["action"];
            }

            /// <summary>The answer of the delete link.</summary>
            public string DeleteOrganization(int organizationId) =>
                (string)JObject.FromObject(((JsonResult)Organizations().DeleteOrganization(organizationId)).Data)["result"];
        }

        [Fact]
        public void The_organizations_page_lists_the_organizations_the_search_finds_with_their_domain()
        {
            Assert.Equal("contoso contoso.example", _page.ListedOrganizations("con"));
            Assert.Contains(_api.Requests, x => x.StartsWith("GET /office365/organizations?SearchTerm=con"));
        }

        [Fact]
        public void The_add_form_sends_the_organization_to_the_api_and_goes_back_to_the_list()
        {
            Assert.Equal("Index", _page.AddOrganization("fabrikam", "fabrikam.example"));
            var sent = JObject.Parse(_api.Bodies("POST")[0]);
            Assert.Equal("fabrikam fabrikam.example office365", sent["SystemName"] + " " + sent["DefaultDomain"] + " " + sent["Provider"]);
        }

        [Fact]
        public void Deleting_an_organization_the_api_does_not_find_answers_the_error_message()
        {
            Assert.Equal("Successfully deleted the organization", _page.DeleteOrganization(5));
            Assert.NotEqual("Successfully deleted the organization", _page.DeleteOrganization(7));
        }
    }
}
