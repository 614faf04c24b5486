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
                : route == "PUT /office365/organizations/5/skype-meeting" ? (200, "{\"OrganizationId\":5}")
                : route == "PUT /office365/organizations/5/enable-provisioning" ? (200, "")
                : route == "PUT /office365/o365-noti-settings" ? (200, "")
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
            public string AddOrganization(string name, string domain, string partnerCompany = "")
            {
                var model = new Office365OrganizationModel { MailServerType = "office365", Provider = "office365", SystemName = name, DefaultDomain = domain, CsPartnerOrganizationCompanyName = partnerCompany };
                return (string)((RedirectToRouteResult)Organizations().AddOrganization(model)).RouteValues["action"];
            }

            /// <summary>Posts the Skype meeting settings form; gives whether the page says it succeeded.</summary>
            public bool UpdateMeetingSettings(int organizationId, bool admitAnonymous) =>
                (bool)JObject.FromObject(((JsonResult)Organizations().UpdateOffice365OrganizationSkypeMeetingSettings(new Office365SkypeMeetingConfigModel { OrganizationId = organizationId, AdmitAnonymousUsersByDefault = admitAnonymous })).Data)["Success"];

            /// <summary>Posts the provisioning sign-in; gives whether the page says it succeeded.</summary>
            public bool EnableProvisioning(int organizationId, string userName) =>
                (bool)JObject.FromObject(((JsonResult)Organizations().EnableProvisioning(new OrganizationCredentials { OrganizationId = organizationId, UserName = userName, Password = "pw" })).Data)["Success"];

            /// <summary>Saves one notification setting; gives whether the page says it did.</summary>
            public bool SaveNotificationSetting(string name, string value) =>
                (bool)JObject.FromObject(((JsonResult)Organizations().SaveNotificationSettings(new System.Collections.Generic.Dictionary<string, string> { { name, value } })).Data)["Success"];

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
        public void The_add_form_with_the_partner_company_left_blank_saves_the_organization()
        {
            // model binding makes the form's empty hidden field null
            Assert.Equal("Index", _page.AddOrganization("fabrikam", "fabrikam.example", partnerCompany: null));
            Assert.Equal("fabrikam", (string)JObject.Parse(Assert.Single(_api.Bodies("POST")))["SystemName"]);
        }

        [Fact]
        public void Deleting_an_organization_the_api_does_not_find_answers_the_error_message()
        {
            Assert.Equal("Successfully deleted the organization", _page.DeleteOrganization(5));
            Assert.NotEqual("Successfully deleted the organization", _page.DeleteOrganization(7));
        }

        [Fact]
        public void The_skype_meeting_settings_form_puts_the_settings_on_the_organizations_route_and_a_refusal_is_no_success()
        {
            Assert.True(_page.UpdateMeetingSettings(5, true));
            Assert.Equal("True", (string)JObject.Parse(_api.Bodies("PUT")[0])["AdmitAnonymousUsersByDefault"]);
            Assert.False(_page.UpdateMeetingSettings(7, true));
        }

        [Fact]
        public void Enabling_provisioning_sends_the_tenants_admin_sign_in()
        {
            Assert.True(_page.EnableProvisioning(5, "admin@contoso.example"));
            Assert.Contains(_api.Requests, x => x.StartsWith("PUT /office365/organizations/5/enable-provisioning") && x.Contains("admin@contoso.example"));
        }

        [Fact]
        public void The_notification_settings_are_saved_as_configuration_items()
        {
            Assert.True(_page.SaveNotificationSetting("NotifyOnNewUser", "true"));
            var item = JObject.Parse(_api.Bodies("PUT")[0])["ConfigurationItems"][0];
            Assert.Equal("NotifyOnNewUser true", item["SystemName"] + " " + item["Value"]);
        }
    }
}
