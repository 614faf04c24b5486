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

        /// <summary>The API's answers: the voice policies and line URIs of server role 3, additions (400 for a name in use).</summary>
        public SkypePagesTests()
        {
            _api = new FakeApi(_page, (route, body) =>
                route == "GET /skype-server/voice-policy/3" ? (200, "{\"VoicePolicy\":[{\"Name\":\"local\",\"Description\":\"local calls\",\"EnableCallPark\":true,\"PstnUsages\":[\"Local\"]}],\"Success\":true}")
                : route == "GET /skype-server/line-uris" ? (200, "{\"ListOfLineUris\":[{\"Id\":4,\"LineURI\":\"tel:+15550100\"}],\"TotalCount\":1}")
                : route == "POST /skype-server/line-uris" ? (200, "{\"Id\":5,\"Success\":true}")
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

            /// <summary>The rows of a grid partial, as "name description" or "id line" lines.</summary>
            private static string Rows(ActionResult result, Func<object, string> line)
            {
                return string.Join("\n", ((MvcGridResult)((PartialViewResult)result).Model).Data.Cast<object>().Select(line));
            }

            public string ListedVoicePolicies() => Rows(Controller().ListSkypeVoicePolicies(3), x => ((SkypeVoicePoliciesModel)x).PolicyName + " " + ((SkypeVoicePoliciesModel)x).Description);

            public string ListedLineUris() => Rows(Controller().ListAllLineUri(new LineUriSearchModel { ServerRoleId = 3 }), x => ((LineUriModel)x).LineURIId + " " + ((LineUriModel)x).LineUri);

            /// <summary>Posts the add form of a voice policy; gives the message the page shows.</summary>
            public string AddVoicePolicy(string name, string usage)
            {
                var result = (JsonResult)Controller().CreateSkypeVoicePolicy(new VoicePolicyModel { ServerRoleId = 3, Name = name, EnableCallPark = true }, new[] { usage });
                return (string)JObject.FromObject(result.Data)["message"];
            }

            public string AddLineUri(string lineUri)
            {
                var result = (JsonResult)Controller().AddLineURI(new LineUriModel { ServerRoleId = 3, LineURI = lineUri });
                return (string)JObject.FromObject(result.Data)["message"];
            }
        }

        [Fact]
        public void The_voice_policies_page_lists_the_servers_policies_and_its_add_form_creates_one_through_the_api()
        {
            Assert.Equal("local local calls", _page.ListedVoicePolicies());

            Assert.Equal("Voice policy saved.", _page.AddVoicePolicy("longdistance", "Long distance"));

            var posted = JObject.Parse(Assert.Single(_api.Bodies("POST")));
            Assert.Equal("longdistance", (string)posted["Name"]);
            Assert.Equal(3, (int)posted["SkypeServerRoleId"]);
            Assert.Equal("Long distance", (string)Assert.Single((JArray)posted["PstnUsages"]));
        }

        [Fact]
        public void The_add_form_says_so_when_the_api_refuses_a_policy_name_in_use()
        {
            Assert.Equal("Bad Request", _page.AddVoicePolicy("local", "Local"));
        }

        [Fact]
        public void The_line_uris_page_lists_the_line_uris_and_its_add_form_sends_one_to_the_api()
        {
            Assert.Equal("4 tel:+15550100", _page.ListedLineUris());

            Assert.Equal("Line URI added.", _page.AddLineUri("tel:+15550101"));

            var posted = JObject.Parse(Assert.Single(_api.Bodies("POST")));
            Assert.Equal("tel:+15550101", (string)posted["LineURI"]);
            Assert.Equal(3, (int)posted["ServerRoleId"]);
        }
    }
}
