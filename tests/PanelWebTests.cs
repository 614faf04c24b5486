using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Configuration;
using System.Web.Mvc;
using BRARENEX.Web.Controllers;
using BRARENEX.Web.Models.Diagnostic;
using BRARENEX.Web.Models.Triggers;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>
    /// The web front end's diagnostic and trigger pages through their controllers and API clients.
    /// The API is an HttpListener on 127.0.0.1 answering the diagnostic/* and exchange/triggers
    /// routes the way 002 does; the web side runs in an AppDomain of its own (see WebTests).
    /// </summary>
    public class PanelWebTests : IDisposable
    {
        private static readonly AppDomain WebDomain = AppDomain.CreateDomain("panel-web", null, new AppDomainSetup
        {
            ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
            ConfigurationFile = typeof(PanelWebTests).Assembly.Location + ".config"
        });

        private readonly HttpListener _api = new HttpListener();

        private readonly Pages _pages = (Pages)WebDomain.CreateInstanceAndUnwrap(typeof(Pages).Assembly.FullName, typeof(Pages).FullName);

        public PanelWebTests()
        {
            _api.Prefixes.Add(_pages.ApiBaseUrl);
            _api.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose() => _api.Close();

        private void Serve()
        {
            while (_api.IsListening)
            {
                HttpListenerContext context;
                try { context = _api.GetContext(); } catch (HttpListenerException) { return; } catch (ObjectDisposedException) { return; }
                string body = null;
                switch (context.Request.Url.AbsolutePath)
                {
                    case "/diagnostic/database-info":
                        body = "{\"DiagnosticItems\":[{\"Heading\":\"Database\",\"Items\":[{\"ComponentName\":\"MariaDB\",\"Status\":\"OK\",\"Description\":\"brarenex\"}]}]}";
                        break;
                    case "/exchange/triggers":
                        body = "{\"Triggers\":[{\"TriggerId\":7,\"TriggerName\":\"on-mailbox\",\"TriggerEntityId\":2,\"EntityName\":\"Mailbox\"}],\"TotalRecords\":1}";
                        break;
                }
                context.Response.StatusCode = body == null ? 404 : 200;
                var answer = Encoding.UTF8.GetBytes(body ?? "{\"Message\":\"not found\"}");
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            }
        }

        /// <summary>The pages' actions, called in the web domain.</summary>
        public class Pages : MarshalByRefObject
        {
            public string ApiBaseUrl => ConfigurationManager.AppSettings["ApiBaseUrl"];

            /// <summary>A diagnostic section: its view, then heading and first item.</summary>
            public string DiagnosticSection(bool failing)
            {
                var result = failing ? new DiagnosticController().GeneralInfo(99) : new DiagnosticController().DatabaseInfo();
                var group = ((ListDiagnosticItemsModel)result.Model).DiagnosticItems.Single();
                var item = group.Items.FirstOrDefault();
                return $"{result.ViewName} {group.Heading} {item?.ComponentName} {item?.Status}";
            }

            public string TriggerList()
            {
                var result = new TriggerController().ListTriggers(new TriggerSearchModel());
                var grid = (GridModel)result.Model;
                return $"{result.ViewName} {grid.TotalRecords} " + string.Join(",", grid.Rows.Select(t => t.TriggerId + ":" + t.TriggerName + ":" + t.EntityId + ":" + t.EntityName));
            }
        }

        [Fact]
        public void The_diagnostic_page_shows_what_the_api_answers()
        {
            Assert.Equal("_DiagnosticItems Database MariaDB OK", _pages.DiagnosticSection(false));
        }

        [Fact]
        public void A_diagnostic_section_the_api_refuses_shows_the_error()
        {
            Assert.Contains("404", _pages.DiagnosticSection(true));
        }

        [Fact]
        public void The_triggers_page_lists_the_api_triggers()
        {
            Assert.Equal("TriggerList 1 7:on-mailbox:2:Mailbox", _pages.TriggerList());
        }
    }
}
