using System;
using System.Collections.Generic;
using System.Web.Mvc;
using BRARENEX.Web.Controllers;
using BRARENEX.Web.Models;
using BRARENEX.Web.Models.Exchange;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>
    /// The web front end's Exchange configuration page (mailbox databases) through ExgConfController
    /// and its ExgConfServiceClient, against the API's
    /// exchange/{serverRoleId}/mailbox-databases routes (WebPageHarness).
    /// </summary>
    public class ExchangeWebTests : IDisposable
    {
        private readonly ExgConfPage _page = WebPage.Create<ExgConfPage>();
        private readonly FakeApi _api;

        /// <summary>The API's answers: the databases of role 7, and adding one (409 for a name in use).</summary>
        public ExchangeWebTests()
        {
            _api = new FakeApi(_page, (route, body) =>
                route == "GET /exchange/7/mailbox-databases" ? (200, "{\"MailboxDatabases\":[{\"MailboxDatabaseName\":\"DB01\",\"ServerName\":\"exch1\",\"ServerIp\":\"192.0.2.5\",\"Mounted\":true}],\"TotalRecords\":1}")
                : route != "POST /exchange/7/mailbox-databases" ? ((int, string)?)null
                : (string)JObject.Parse(body)["MailboxDatabaseName"] == "DB01" ? (409, "{\"Code\":\"409\",\"Success\":false,\"Message\":\"Mailbox database DB01 already exists\"}")
                : (204, ""));
        }

        public void Dispose() => _api.Dispose();

        /// <summary>ExgConfController's actions as the page's scripts call them, made in the web domain.</summary>
        public class ExgConfPage : WebPage
        {
            private ExgConfController Controller() => SignedIn(new ExgConfController(), ajax: true);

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

        [Fact]
        public void The_mailbox_databases_page_lists_the_apis_databases_and_adds_one()
        {
            Assert.Equal("DB01 exch1 (192.0.2.5) Yes", _page.ListedDatabases());
            Assert.Equal("ActionResult True OK", _page.AddDatabase("DB02"));
            Assert.Equal("ActionResult False Mailbox database DB01 already exists", _page.AddDatabase("DB01"));
        }
    }
}
