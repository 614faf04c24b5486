using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;
using BRARENEX.Web.Controllers;
using BRARENEX.Web.Helpers;
using BRARENEX.Web.Models.Skype;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>
    /// The web front end's Skype for Business server pages through SkypeServerController and its
    /// SkypeServerServiceClient, against the API's skype-server routes (WebPageHarness).
    /// </summary>
    public class SkypePagesTests : IDisposable
    {
        private readonly SkypeServerPage _page = WebPage.Create<SkypeServerPage>();
        private readonly FakeApi _api;

        /// <summary>The API's answers: the voice policies and line URIs of server role 3, its policies by kind, policy profile 2 and the profiles (with a warning), user 7's registrar pools (none), additions (400 for a name in use).</summary>
        public SkypePagesTests()
        {
            _api = new FakeApi(_page, (route, body) =>
                route == "GET /skype-server/voice-policy/3" ? (200, "{\"Policies\":[{\"Id\":1,\"ActionType\":\"local\",\"PstnUsages\":[\"Local\"]},{\"Id\":2,\"ActionType\":\"national\",\"PstnUsages\":[]}]}")
                : route == "GET /skype-server/line-uris" ? (200, "{\"ListOfLineUris\":[{\"Id\":4,\"LineURI\":\"tel:+15550100\"}],\"TotalCount\":1}")
                : route == "POST /skype-server/line-uris" ? (200, "{\"Id\":5,\"Success\":true}")
                : route == "GET /skype-server/3/federated-domains" ? (200, "{\"ListOfDomains\":[{\"Id\":1,\"ActionType\":\"partner.example\"}]}")
                : route == "POST /skype-server/3/federated-domains" ? (200, "{\"Success\":true}")
                : route == "POST /skype-server/user-policies/7/assign" ? (200, "{\"Success\":true}")
                : route == "GET /skype-server/3/user-policies/0" ? (200, "{\"PINPolicyModel\":[{\"PolicyName\":\"pin-4\"}]}")
                : route == "GET /skype-server/user-policy-profiles" ? (200, "{\"Success\":false,\"Message\":\"AD is slow\",\"ListOfSkypePolicyProfiles\":[{\"Id\":2,\"Name\":\"Sales\"}],\"TotalCount\":1}")
                : route == "GET /skype-server/3/registrar-pools/7" ? (200, "{\"RegistrarPools\":[]}")
                : route == "GET /skype-server/user-policy-profiles/2" ? (200, "{\"Profile\":{\"SkypePolicyProfileId\":2,\"ProfileName\":\"Sales\",\"ServerRoleId\":3,\"PinPolicy\":\"pin-4\"}}")
                : route != "POST /skype-server/voice-policy" ? ((int, string)?)null
                : (string)JObject.Parse(body)["Name"] == "local" ? (400, "{\"Success\":false,\"Message\":\"The policy local exists\"}")
                : (200, "{\"Success\":true}"));
        }

        public void Dispose() => _api.Dispose();

        /// <summary>SkypeServerController's actions in a signed-in session, made in the web domain.</summary>
        public class SkypeServerPage : WebPage
        {
            private SkypeServerController Controller()
            {
                var controller = SignedIn(new SkypeServerController());
                controller.Url = new UrlHelper(controller.ControllerContext.RequestContext, new RouteCollection());
                return controller;
            }

            /// <summary>The rows of a grid partial, one line each.</summary>
            private static string Rows(ActionResult result, Func<object, string> line)
            {
                return string.Join("\n", ((MvcGridResult)((PartialViewResult)result).Model).Data.Cast<object>().Select(line));
            }

            public string ListedVoicePolicies() => Rows(Controller().ListSkypeVoicePolicies(3), x => ((SkypeVoicePoliciesModel)x).PolicyName);

            public string ListedLineUris() => Rows(Controller().ListAllLineUri(new LineUriSearchModel { ServerRoleId = 3 }), x => ((LineUriModel)x).LineUriId + " " + ((LineUriModel)x).LineUri);

            /// <summary>Posts the add form of a voice policy; gives the message the page shows.</summary>
            public string AddVoicePolicy(string name, string usage)
            {
                var result = (JsonResult)Controller().CreateSkypeVoicePolicy(new VoicePolicyModel { ServerRoleId = 3, Name = name, EnableCallPark = true }, new[] { usage });
                return (string)JObject.FromObject(result.Data)["message"];
            }

            /// <summary>Posts the edit form of voice policy local: its PSTN usage and the custom entries chosen.</summary>
            public void EditVoicePolicy(string usage, params string[] custom) => Controller().EditSkypeVoicePolicy(new VoicePolicyModel { ServerRoleId = 3, Name = "local", PstnUsage = usage }, null, custom);

            /// <summary>The PSTN usages of the server's policies (GetPSTNUsage).</summary>
            public string ServersPstnUsages() => string.Join("\n", (List<string>)Controller().GetPSTNUsage(3, "").Data);

            /// <summary>The count of the registrar pools offered to the user.</summary>
            public int OfferedPools(int userId) => ((List<SelectListItem>)Controller().GetSkypeServerPools(3, userId).Data).Count;

            /// <summary>The policy profiles grid's count of rows and its warning.</summary>
            public string ListedPolicyProfiles()
            {
                var result = (PartialViewResult)Controller().ListAllSkypePolicyProfiles(new SkypePolicyProfileSearchModel());
                return ((MvcGridResult)result.Model).Total + " " + result.ViewData.ModelState["AdWarning"].Errors[0].ErrorMessage;
            }

            /// <summary>The voice policies the PSTN usage picker offers for the named policy (empty when adding one).</summary>
            public string OfferedPstnUsages(string policyName) => string.Join("\n", (List<string>)((JsonResult)Controller().ListPstnUsage(3, "PSTN", false, policyName)).Data);

            /// <summary>The PIN policies the policy profile form offers, for a new profile (0) or the profile being edited.</summary>
            public string OfferedPinPolicies(int profileId)
            {
                var lists = (IDictionary<string, object>)((JsonResult)Controller().GetSkypeUserPoliciesDetail(3, profileId)).Data;
                return string.Join("\n", ((List<SelectListItem>)lists["policyPinPolicy"]).Select(x => x.Text));
            }

            public string ListedFederatedDomains() => Rows(Controller().ListAllSIPFederatedDomains(3), x => ((SkypeFederatedDomainsForGridModel)x).DomainName);

            /// <summary>Posts the add form of a federated domain; gives the JSON the page answers.</summary>
            public string AddFederatedDomain(string domainName)
            {
                var result = (JsonResult)Controller().AddFederatedDomain(new SkypeFederatedDomainModel { ServerRoleId = 3, DomainName = domainName, ProxyFqdn = "sip." + domainName });
                return new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(result.Data);
            }

            public string AddLineUri(string lineUri)
            {
                var result = (JsonResult)Controller().AddLineURI(new LineUriModel { ServerRoleId = 3, LineUri = lineUri });
                return (string)JObject.FromObject(result.Data)["message"];
            }

            /// <summary>Posts the user policies form (its fields, a query string, bound as MVC binds the post); gives the message the page shows.</summary>
            public string AssignUserPolicies(string form)
            {
                var controller = Controller();
                var binding = new ModelBindingContext
                {
                    ModelName = "skypeUserPolicies",
                    FallbackToEmptyPrefix = true,
                    ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, typeof(SkypeUserPoliciesModel)),
                    ValueProvider = new NameValueCollectionValueProvider(System.Web.HttpUtility.ParseQueryString(form), System.Globalization.CultureInfo.InvariantCulture)
                };
                var posted = (SkypeUserPoliciesModel)ModelBinders.Binders.GetBinder(typeof(SkypeUserPoliciesModel)).BindModel(controller.ControllerContext, binding);
                return (string)JObject.FromObject(((JsonResult)controller.SaveSkypeAssignUserPolicies(posted)).Data)["message"];
            }
        }

        [Fact]
        public void The_voice_policies_page_lists_the_servers_policies_and_its_add_and_edit_forms_send_them_to_the_api()
        {
            Assert.Equal("local\nnational", _page.ListedVoicePolicies());
            Assert.Equal("local\nnational", _page.OfferedPstnUsages(""));
            Assert.Equal("Local", _page.ServersPstnUsages());
            _page.EditVoicePolicy("Local", "Intl", "Mobile");
            Assert.Equal("[\"Local\",\"Intl\",\"Mobile\"]", JObject.Parse(Assert.Single(_api.Bodies("PUT")))["PstnUsages"].ToString(Newtonsoft.Json.Formatting.None));

            Assert.Equal("Voice policy saved.", _page.AddVoicePolicy("longdistance", "Long distance"));

            var posted = JObject.Parse(Assert.Single(_api.Bodies("POST")));
            Assert.Equal("longdistance", (string)posted["Name"]);
            Assert.Equal(3, (int)posted["SkypeServerRoleId"]);
            Assert.Equal("Long distance", (string)Assert.Single((JArray)posted["PstnUsages"]));
        }

        [Fact]
        public void The_policy_profiles_are_listed_with_the_apis_warning_their_form_offers_the_servers_policies_and_a_user_without_a_pool_the_servers_pools()
        {
            Assert.Equal("1 AD is slow", _page.ListedPolicyProfiles());
            Assert.Equal(0, _page.OfferedPools(7));
            Assert.Equal("pin-4\n[Global]", _page.OfferedPinPolicies(0));
            Assert.Equal("pin-4\n[Global]", _page.OfferedPinPolicies(2));
        }

        [Fact]
        public void The_add_form_says_so_when_the_api_refuses_a_policy_name_in_use()
        {
            Assert.Equal("Bad Request", _page.AddVoicePolicy("local", "Local"));
        }

        [Fact]
        public void The_federated_domains_page_lists_the_domains_and_its_add_form_answers_the_apis_response()
        {
            Assert.Equal("partner.example", _page.ListedFederatedDomains());

            Assert.Contains("\"message\":\"The federated domain other.example was added.\"", _page.AddFederatedDomain("other.example"));
            Assert.Equal("sip.other.example", (string)JObject.Parse(Assert.Single(_api.Bodies("POST")))["ProxyFqdn"]);
        }

        [Fact]
        public void The_line_uris_page_lists_the_line_uris_and_its_add_form_sends_one_to_the_api()
        {
            Assert.Equal("4 tel:+15550100", _page.ListedLineUris());

            Assert.Equal("Line URI added.", _page.AddLineUri("tel:+15550101"));

            var posted = JObject.Parse(Assert.Single(_api.Bodies("POST")));
            Assert.Equal("tel:+15550101", (string)posted["LineUri"]);
            Assert.Equal(3, (int)posted["ServerRoleId"]);
        }

        [Fact]
        public void The_user_policies_form_assigns_the_policies_by_their_ids()
        {
            Assert.Equal("The policies of ann were saved.", _page.AssignUserPolicies("SkypeUserPoliciesListModel.ServerRoleId=3&SkypeUserPoliciesListModel.UserId=7&SkypeUserPoliciesListModel.Name=ann&SkypeUserPoliciesListModel.VoicePolicy=4&SkypeUserPoliciesListModel.PINPolicy="));

            var posted = JObject.Parse(Assert.Single(_api.Bodies("POST")));
            Assert.Equal(3, (int)posted["ServerRoleId"]);
            Assert.Equal(4, (int)posted["Policies"]["VPId"]);
            Assert.Equal(JTokenType.Null, posted["Policies"]["PPId"].Type);
        }
    }
    /// <summary>
    /// The web front end's Skype users pages through SkypeUsersController and its
    /// SkypeUsersServiceClient, against the API's skype/users routes (WebPageHarness).
    /// </summary>
    public class SkypeUsersPagesTests : IDisposable
    {
        private readonly SkypeUsersPage _page = WebPage.Create<SkypeUsersPage>();
        private readonly FakeApi _api;

        /// <summary>The API's answers: organization 9's Skype users, the token's user, user creation (409 for a SIP address in use) and a delegate.</summary>
        public SkypeUsersPagesTests()
        {
            _api = new FakeApi(_page, (route, body) =>
                route == "GET /skype/users" ? (200, "{\"Items\":[{\"Id\":7,\"SipAddress\":\"ann@example.test\",\"DisplayName\":\"Ann\"}],\"TotalItems\":1}")
                : route == "GET /auth-tokens" ? (200, "{\"UserId\":5,\"Success\":true}")
                : route == "POST /skype/users/delegate" ? (204, "")
                : route != "POST /skype/users" ? ((int, string)?)null
                : (string)JObject.Parse(body)["SipAddress"] == "ann@example.test" ? (409, "{\"Success\":false,\"Message\":\"SIP address in use\"}")
                : (201, "{\"Id\":8}"));
        }

        public void Dispose() => _api.Dispose();

        /// <summary>SkypeUsersController's actions in a signed-in session, made in the web domain.</summary>
        public class SkypeUsersPage : WebPage
        {
            private SkypeUsersController Controller()
            {
                var controller = SignedIn(new SkypeUsersController());
                controller.Url = new UrlHelper(controller.ControllerContext.RequestContext, new RouteCollection());
                return controller;
            }

            /// <summary>The users the list partial shows, as "id address name" lines.</summary>
            public string ListedUsers()
            {
                var model = (SkypeUsersModel)Controller().ListSkypeUsers(new SkypeUserSearchModel { OrganizationId = 9, Page = 1, RowCount = 50 }).Model;
                return string.Join("\n", model.PagedList.Select(x => x.UserId + " " + x.SipAddress + " " + x.DisplayName));
            }

            /// <summary>Posts the add form; gives the error code the page answers.</summary>
            public string AddUser(string sipAddress)
            {
                var result = (JsonResult)Controller().AddSkypeUser(new SkypeUserModel { OrganizationId = 9, SipAddress = sipAddress, UserName = "bob" });
                return JObject.FromObject(result.Data).ToString(Newtonsoft.Json.Formatting.None);
            }

            /// <summary>Posts the delegate form; gives the message the delegates page shows next.</summary>
            public string AddDelegate(string member)
            {
                var controller = Controller();
                controller.TempData = new TempDataDictionary();
                controller.AddSkypeUserDelegate(member, 7, "delegate");
                return (string)controller.TempData["manageDelegateDelegateError"];
            }
        }

        [Fact]
        public void The_skype_users_page_lists_the_organizations_users_and_its_add_form_creates_one_through_the_api()
        {
            Assert.Equal("7 ann@example.test Ann", _page.ListedUsers());

            Assert.Equal("{\"ErrorCode\":0}", _page.AddUser("bob@example.test"));

            var posted = JObject.Parse(Assert.Single(_api.Bodies("POST")));
            Assert.Equal("bob@example.test", (string)posted["SipAddress"]);
            Assert.Equal(9, (int)posted["OrganizationId"]);
            Assert.Equal(5, (int)posted["CreatedBy"]);
            Assert.Contains("GET /skype/users?Organization.Id=9 ", _api.Requests);
        }

        [Fact]
        public void The_add_form_answers_the_apis_refusal_of_a_sip_address_in_use()
        {
            Assert.Equal("{\"ErrorCode\":409}", _page.AddUser("ann@example.test"));
        }

        [Fact]
        public void The_delegates_form_adds_the_member_as_the_users_delegate_through_the_api()
        {
            Assert.Equal("The change was sent.", _page.AddDelegate("8"));

            var posted = JObject.Parse(_api.Bodies("POST").Last());
            Assert.Equal(8, (int)posted["SkypeUserId"]);
            Assert.Equal(7, (int)posted["SkypeUserAssignedId"]);
        }
    }
}
