/*
 * Drives the diagnostic and trigger controllers inside the web domain while a FakeApi answers
 * their HTTP calls from a fixed route table, and checks the text each page action builds from the
 * view name and model. The constructor binds the FakeApi to the same Pages instance the tests
 * call, so only calls made through that instance reach the handler, and Dispose releases it after
 * each test. Any route not in the table gets a 404 with a message body, which the failing
 * diagnostic case relies on.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using BRARENEX.Web.Controllers;
using BRARENEX.Web.Models.Diagnostic;
using BRARENEX.Web.Models.Triggers;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>
    /// The web front end's diagnostic and trigger pages through their controllers and API clients.
    /// The API answers the diagnostic/* and exchange/triggers routes the way 002 does
    /// (WebPageHarness).
    /// </summary>
    public class PanelWebTests : IDisposable
    {
        /// <summary>
        /// Created through WebPage.Create so its actions run in the web domain; the FakeApi below
        /// is bound to this instance.
        /// </summary>
        private readonly Pages _pages = WebPage.Create<Pages>();
        private readonly FakeApi _api;

        public PanelWebTests()
        {
            // Route keys read "VERB /path" and the body argument is ignored here; the 404 fallback
            // is what any other diagnostic section meets.
            _api = new FakeApi(_pages, (route, body) =>
                route == "GET /diagnostic/database-info" ? (200, "{\"DiagnosticItems\":[{\"Heading\":\"Database\",\"Items\":[{\"ComponentName\":\"MariaDB\",\"Status\":\"OK\",\"Description\":\"brarenex\"}]}]}")
                : route == "GET /exchange/triggers" ? (200, "{\"Triggers\":[{\"TriggerId\":7,\"TriggerName\":\"on-mailbox\",\"TriggerEntityId\":2,\"EntityName\":\"Mailbox\"}],\"TotalRecords\":1}")
                : (404, "{\"Message\":\"not found\"}"));
        }

        public void Dispose() => _api.Dispose();

        /// <summary>The pages' actions, called in the web domain.</summary>
        public class Pages : WebPage
        {
            /// <summary>A diagnostic section: its view, then heading and first item.</summary>
            public string DiagnosticSection(bool failing)
            {
                // GeneralInfo(99) asks for a section the table does not answer, so it takes the
                // 404 path, while DatabaseInfo hits the answered route.
                var result = failing ? new DiagnosticController().GeneralInfo(99) : new DiagnosticController().DatabaseInfo();
                // Single requires exactly one group in the model, on the refused path as well as
                // the answered one, or the test throws before its assertion.
                var group = ((ListDiagnosticItemsModel)result.Model).DiagnosticItems.Single();
                // FirstOrDefault and the null-conditional reads below print blanks for an empty
                // item list instead of throwing.
                var item = group.Items.FirstOrDefault();
                return $"{result.ViewName} {group.Heading} {item?.ComponentName} {item?.Status}";
            }

            public string TriggerList()
            {
                var result = new TriggerController().ListTriggers(new TriggerSearchModel());
                var grid = (GridModel)result.Model;
                // Each row renders as TriggerId:TriggerName:EntityId:EntityName; the API's
                // TriggerEntityId 2 arrives as EntityId, giving 7:on-mailbox:2:Mailbox.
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
