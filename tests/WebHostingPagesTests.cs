using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using BRARENEX.Web.Controllers;
using BRARENEX.Web.Models.Dns;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>
    /// The web front end's DNS page through DnsController and its DnsServiceClient, against an
    /// HttpListener answering the API's dns-zones routes (as WebTests does for sign-in; the web
    /// side runs in an AppDomain of its own for the same reason).
    /// </summary>
    public class WebHostingPagesTests : IDisposable
    {
        private static readonly AppDomain WebDomain = AppDomain.CreateDomain("web-hosting", null, new AppDomainSetup
        {
            ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
            ConfigurationFile = typeof(WebHostingPagesTests).Assembly.Location + ".config"
        });

        private readonly HttpListener _api = new HttpListener();
        private readonly List<string> _posted = new List<string>();
        private readonly DnsPage _page = (DnsPage)WebDomain.CreateInstanceAndUnwrap(typeof(DnsPage).Assembly.FullName, typeof(DnsPage).FullName);

        public WebHostingPagesTests()
        {
            _api.Prefixes.Add(_page.ApiBaseUrl);
            _api.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose() => _api.Close();

        /// <summary>The API's answers: the zone list, the token's user, and zone creation (409 for a name in use).</summary>
        private void Serve()
        {
            while (_api.IsListening)
            {
                HttpListenerContext context;
                try { context = _api.GetContext(); } catch (HttpListenerException) { return; } catch (ObjectDisposedException) { return; }
                var body = new StreamReader(context.Request.InputStream).ReadToEnd();
                var path = context.Request.Url.AbsolutePath;
                string answer;
                if (context.Request.HttpMethod == "GET" && path == "/dns-zones")
                    answer = "{\"DnsZones\":[{\"DnsZoneId\":7,\"DnsZoneName\":\"shop.example\",\"ServerName\":\"dns1\",\"IpAddress\":\"192.0.2.10\"}],\"TotalRecords\":1}";
                else if (context.Request.HttpMethod == "GET" && path == "/auth-tokens")
                    answer = "{\"UserId\":5,\"Success\":true}";
                else if (context.Request.HttpMethod == "POST" && path == "/dns-zones")
                {
                    _posted.Add(body);
                    var taken = (string)JObject.Parse(body)["DnsZoneName"] == "taken.example";
                    context.Response.StatusCode = taken ? 409 : 201;
                    answer = taken ? "{\"Code\":\"409\",\"Success\":false,\"Message\":\"DNS zone taken.example already exists\"}" : "{\"DnsZoneId\":8,\"Success\":true}";
                }
                else
                {
                    context.Response.StatusCode = 404;
                    answer = "{}";
                }
                var bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        /// <summary>DnsController's actions in a signed-in session, made in the web domain.</summary>
        public class DnsPage : MarshalByRefObject
        {
            private readonly Hashtable _session = new Hashtable { ["UserName"] = "host", ["bearerToken"] = "tok" };

            public string ApiBaseUrl => ConfigurationManager.AppSettings["ApiBaseUrl"];

            private DnsController Controller(Page page)
            {
                var controller = new DnsController();
                controller.ControllerContext = new ControllerContext(page, new RouteData(), controller);
                return controller;
            }

            /// <summary>The zones the list partial shows, as "name server address" lines.</summary>
            public string ListedZones()
            {
                var result = Controller(new Page(_session)).ListDnsZones(new DnsZoneSearchModel { PageSize = 50, CurrentPage = 1 });
                var model = (DnsZoneListModel)result.Model;
                var lines = new List<string>();
                foreach (var zone in model.DnsZones) lines.Add(zone.DnsZoneName + " " + zone.ServerName + " " + zone.IpAddress);
                return string.Join("\n", lines);
            }

            /// <summary>Posts the add form; gives the JSON answer and the status the page sets.</summary>
            public string AddZone(string name, int serverRoleId)
            {
                var page = new Page(_session);
                var result = (JsonResult)Controller(page).SetDnsZone(new DnsZoneModel { DnsZoneName = name, ServerRoleId = serverRoleId, IpAddress = "192.0.2.20" });
                return page.Answer.StatusCode + " " + JObject.FromObject(result.Data).ToString(Newtonsoft.Json.Formatting.None);
            }
        }

        private class Page : HttpContextBase
        {
            private readonly SessionItems _session;

            public Page(Hashtable session) => _session = new SessionItems(session);

            public readonly PageResponse Answer = new PageResponse();

            public override HttpSessionStateBase Session => _session;

            public override HttpResponseBase Response => Answer;

            public override IDictionary Items { get; } = new Hashtable();
        }

        private class PageResponse : HttpResponseBase
        {
            public override int StatusCode { get; set; } = 200;
        }

        private class SessionItems : HttpSessionStateBase
        {
            private readonly Hashtable _items;

            public SessionItems(Hashtable items) => _items = items;

            public override object this[string name] { get => _items[name]; set => _items[name] = value; }

            public override void Remove(string name) => _items.Remove(name);
        }

        [Fact]
        public void The_dns_page_lists_the_zones_and_its_add_form_creates_one_through_the_api()
        {
            Assert.Equal("shop.example dns1 192.0.2.10", _page.ListedZones());

            var answer = _page.AddZone("new.example", 3);

            Assert.Equal("200 {\"DnsZoneId\":0,\"ErrorMessage\":\"\"}", answer);
            var posted = JObject.Parse(Assert.Single(_posted));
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
