using System;
using System.Collections.Generic;
using System.Web.Mvc;
using BRARENEX.Web.Controllers;
using BRARENEX.Web.Models.Databases;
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

    /// <summary>
    /// The web front end's database page through DatabaseController and its DatabaseServiceClient,
    /// against the API's databases routes (WebPageHarness).
    /// </summary>
    public class DatabasePagesTests : IDisposable
    {
        private readonly DatabasePage _page = WebPage.Create<DatabasePage>();
        private readonly FakeApi _api;

        /// <summary>The API's answers: the database list, one database, and creation (409 for a name in use).</summary>
        public DatabasePagesTests()
        {
            _api = new FakeApi(_page, (route, body) =>
                route == "GET /databases" ? (200, "{\"Databases\":[{\"DatabaseId\":4,\"DatabaseName\":\"shopdb\",\"OwnerName\":\"host\",\"Provider\":\"MSSQL\"}],\"TotalRecords\":1}")
                : route == "GET /databases/9" ? (200, "{\"DatabaseId\":9,\"DatabaseName\":\"newdb\"}")
                : route != "POST /databases" ? ((int, string)?)null
                : (string)JObject.Parse(body)["DatabaseName"] == "shopdb" ? (409, "{\"Success\":false,\"Message\":\"database name in use\"}")
                : (201, "{\"DatabaseId\":9,\"Success\":true}"));
        }

        public void Dispose() => _api.Dispose();

        /// <summary>DatabaseController's actions in a signed-in session, made in the web domain.</summary>
        public class DatabasePage : WebPage
        {
            /// <summary>The databases the list partial shows, as "id name owner type" lines.</summary>
            public string ListedDatabases()
            {
                var result = SignedIn(new DatabaseController()).ListDatabases(new DatabaseSearchModel());
                var lines = new List<string>();
                foreach (var row in ((BRARENEX.Web.Models.Base.DataTableResultModel)result.Model).aaData) lines.Add(row[1] + " " + row[2] + " " + row[3] + " " + row[6]);
                return string.Join("\n", lines);
            }

            /// <summary>Posts the add form; gives its JSON answer.</summary>
            public string AddDatabase(string name)
            {
                var result = (JsonResult)SignedIn(new DatabaseController()).SetDatabase(new DatabaseModel { DatabaseName = name, Provider = "MSSQL", InstanceName = "SQL1", ServerRoleId = 3 });
                return JObject.FromObject(result.Data).ToString(Newtonsoft.Json.Formatting.None);
            }
        }

        [Fact]
        public void The_database_page_lists_the_databases_and_its_add_form_creates_one_through_the_api()
        {
            Assert.Equal("4 shopdb host MSSQL", _page.ListedDatabases());

            Assert.Equal("{\"DatabaseId\":9,\"error\":false,\"message\":\"Database saved successfully\"}", _page.AddDatabase("newdb"));
            var posted = JObject.Parse(Assert.Single(_api.Bodies("POST")));
            Assert.Equal("newdb", (string)posted["DatabaseName"]);
            Assert.Equal(3, (int)posted["ServerRoleId"]);
        }

        [Fact]
        public void The_add_form_says_duplicate_when_the_api_refuses_a_name_in_use()
        {
            Assert.Contains("\"error\":true,\"message\":\"Duplicate\"", _page.AddDatabase("shopdb"));
        }
    }
}
