using System;
using System.Collections.Generic;
using System.Web.Mvc;
using BRARENEX.Web.Controllers;
using BRARENEX.Web.Models.Dns;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>
    /// The web front end's DNS page through DnsController and its DnsServiceClient, against the
    /// API's dns-zones routes (WebPageHarness).
    /// </summary>
    public class WebHostingPagesTests : IDisposable
    {
        private readonly DnsPage _page = WebPage.Create<DnsPage>();
        private readonly FakeApi _api;

        /// <summary>The API's answers: the zone list, the token's user, and zone creation (409 for a name in use).</summary>
        public WebHostingPagesTests()
        {
            _api = new FakeApi(_page, (route, body) =>
                route == "GET /dns-zones" ? (200, "{\"DnsZones\":[{\"DnsZoneId\":7,\"DnsZoneName\":\"shop.example\",\"ServerName\":\"dns1\",\"IpAddress\":\"192.0.2.10\"}],\"TotalRecords\":1}")
                : route == "GET /auth-tokens" ? (200, "{\"UserId\":5,\"Success\":true}")
                : route != "POST /dns-zones" ? ((int, string)?)null
                : (string)JObject.Parse(body)["DnsZoneName"] == "taken.example" ? (409, "{\"Code\":\"409\",\"Success\":false,\"Message\":\"DNS zone taken.example already exists\"}")
                : (201, "{\"DnsZoneId\":8,\"Success\":true}"));
        }

        public void Dispose() => _api.Dispose();

        /// <summary>DnsController's actions in a signed-in session, made in the web domain.</summary>
        public class DnsPage : WebPage
        {
            /// <summary>The zones the list partial shows, as "name server address" lines.</summary>
            public string ListedZones()
            {
                var result = SignedIn(new DnsController()).ListDnsZones(new DnsZoneSearchModel { PageSize = 50, CurrentPage = 1 });
                var model = (DnsZoneListModel)result.Model;
                var lines = new List<string>();
                foreach (var zone in model.DnsZones) lines.Add(zone.DnsZoneName + " " + zone.ServerName + " " + zone.IpAddress);
                return string.Join("\n", lines);
            }

            /// <summary>Posts the add form; gives the JSON answer and the status the page sets.</summary>
            public string AddZone(string name, int serverRoleId)
            {
                var controller = SignedIn(new DnsController());
                var result = (JsonResult)controller.SetDnsZone(new DnsZoneModel { DnsZoneName = name, ServerRoleId = serverRoleId, IpAddress = "192.0.2.20" });
                return controller.Response.StatusCode + " " + JObject.FromObject(result.Data).ToString(Newtonsoft.Json.Formatting.None);
            }
        }

        [Fact]
        public void The_dns_page_lists_the_zones_and_its_add_form_creates_one_through_the_api()
        {
            Assert.Equal("shop.example dns1 192.0.2.10", _page.ListedZones());

            var answer = _page.AddZone("new.example", 3);

            Assert.Equal("200 {\"DnsZoneId\":0,\"ErrorMessage\":\"\"}", answer);
            var posted = JObject.Parse(Assert.Single(_api.Bodies("POST")));
            Assert.Equal("new.example", (string)posted["DnsZoneName"]);
            Assert.Equal(3, (int)posted["ServerRoleId"]);
            Assert.Equal(5, (int)posted["SystemLog"]["CreatedByUserId"]);
        }

        [Fact]
        public void The_add_form_shows_the_apis_refusal_of_a_name_in_use()
        {
            var answer = _page.AddZone("taken.example", 3);

            Assert.Equal("400 {\"DnsZoneId\":0,\"ErrorMessage\":\"DNS zone taken.example already exists\"}", answer);
        }
    }
}
