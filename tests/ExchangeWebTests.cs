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
using BRARENEX.Web.Models;
using BRARENEX.Web.Models.Exchange;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>
    /// The web front end's Exchange configuration page (mailbox databases) through ExgConfController
    /// and its ExgConfServiceClient, against an HttpListener answering the API's
    /// exchange/{serverRoleId}/mailbox-databases routes (the web side in an AppDomain of its own, as in
    /// WebHostingPagesTests).
    /// </summary>
    public class ExchangeWebTests : IDisposable
    {
        private static readonly AppDomain WebDomain = AppDomain.CreateDomain("web-exchange", null, new AppDomainSetup
        {
            ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
            ConfigurationFile = typeof(ExchangeWebTests).Assembly.Location + ".config"
        });

        private readonly HttpListener _api = new HttpListener();
        private readonly ExgConfPage _page = (ExgConfPage)WebDomain.CreateInstanceAndUnwrap(typeof(ExgConfPage).Assembly.FullName, typeof(ExgConfPage).FullName);

        public ExchangeWebTests()
        {
            _api.Prefixes.Add(_page.ApiBaseUrl);
            _api.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose() => _api.Close();

        /// <summary>The API's answers: the databases of role 7, and adding one (409 for a name in use).</summary>
        private void Serve()
        {
            while (_api.IsListening)
            {
                HttpListenerContext context;
                try { context = _api.GetContext(); } catch (HttpListenerException) { return; } catch (ObjectDisposedException) { return; }
                var body = new StreamReader(context.Request.InputStream).ReadToEnd();
                var path = context.Request.Url.AbsolutePath;
                var answer = "";
                if (context.Request.HttpMethod == "GET" && path == "/exchange/7/mailbox-databases")
                    answer = "{\"MailboxDatabases\":[{\"MailboxDatabaseName\":\"DB01\",\"ServerName\":\"exch1\",\"ServerIp\":\"192.0.2.5\",\"Mounted\":true}],\"TotalRecords\":1}";
                else if (context.Request.HttpMethod == "POST" && path == "/exchange/7/mailbox-databases")
                {
                    var taken = (string)JObject.Parse(body)["MailboxDatabaseName"] == "DB01";
                    context.Response.StatusCode = taken ? 409 : 204;
                    answer = taken ? "{\"Code\":\"409\",\"Success\":false,\"Message\":\"Mailbox database DB01 already exists\"}" : "";
                }
                else
                    context.Response.StatusCode = 404;
                var bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        /// <summary>ExgConfController's actions as the page's scripts call them, made in the web domain.</summary>
        public class ExgConfPage : MarshalByRefObject
        {
            public string ApiBaseUrl => ConfigurationManager.AppSettings["ApiBaseUrl"];

            private static ExgConfController Controller()
            {
                var controller = new ExgConfController();
                controller.ControllerContext = new ControllerContext(new AjaxContext(), new RouteData(), controller);
                return controller;
            }

            /// <summary>The databases the list partial shows, as "name server mounted" lines.</summary>
            public string ListedDatabases()
            {
                var model = (List<ExgMailboxDatabaseModel>)((PartialViewResult)Controller().ListAllMailStores(7)).Model;
                var lines = new List<string>();
                foreach (var db in model) lines.Add(db.MailboxDatabaseName + " " + db.ServerDisplayName + " " + db.MountedStr);
                return string.Join("\n", lines);
            }

            /// <summary>Posts the add form; gives the result partial's view and message.</summary>
            public string AddDatabase(string name)
            {
                var result = (PartialViewResult)Controller().AddMailStore(new ExgAddMailboxDatabaseModel { Record = new ExgMailboxDatabaseModel { ServerRoleId = 7, MailboxDatabaseName = name } });
                var model = (ActionResultModel)result.Model;
                return result.ViewName + " " + model.IsSuccessful + " " + model.ResultMessage;
            }
        }

        private class AjaxContext : HttpContextBase
        {
            public override HttpRequestBase Request { get; } = new AjaxRequest();

            public override IDictionary Items { get; } = new Hashtable();
        }

        private class AjaxRequest : HttpRequestBase
        {
            public override NameValueCollection Headers { get; } = new NameValueCollection { ["X-Requested-With"] = "XMLHttpRequest" };

            public override string this[string key] => key == "X-Requested-With" ? "XMLHttpRequest" : null;
        }

        [Fact]
        public void The_mailbox_databases_page_lists_the_apis_databases_and_adds_one()
        {
            Assert.Equal("DB01 exch1 (192.0.2.5) Yes", _page.ListedDatabases());
            Assert.Equal("ActionResult True OK", _page.AddDatabase("DB02"));
            Assert.Equal("ActionResult False Mailbox database DB01 already exists", _page.AddDatabase("DB01"));
        }
    }
}
