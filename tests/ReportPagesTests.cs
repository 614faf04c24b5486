/*
 * Runs ReportController's report actions in process against a FakeApi that answers set routes with
 * fixed JSON and records the requests and bodies it receives. Each test calls a ReportPage helper,
 * which runs one action on a signed-in controller and turns its result into a string or lines to
 * compare. The recorded requests and bodies let tests check what the controller sent as well as
 * what it rendered.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using BRARENEX.Web.Controllers;
using BRARENEX.Web.Models.Reports;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>
    /// The web front end's report pages through ReportController and its ReportServiceClient,
    /// against the API's reports routes (WebPageHarness).
    /// </summary>
    public class ReportPagesTests : IDisposable
    {
        /// <summary>
        /// Created with WebPage.Create. The constructor binds the fake API to this page.
        /// </summary>
        private readonly ReportPage _page = WebPage.Create<ReportPage>();
        private readonly FakeApi _api;

        public ReportPagesTests()
        {
            // Maps "VERB /path" to a status and body. Any other route gets null from this lambda.
            _api = new FakeApi(_page, (route, body) =>
                route == "GET /reports/billing/customer-report" ? (200, "{\"BillingReports\":[{\"UserId\":3,\"UserName\":\"cust\",\"Invoices\":1,\"Amount\":10.0,\"TaxAmount\":1.5,\"Total\":11.5,\"Paid\":0,\"Balance\":11.5}],\"TotalRecords\":1,\"Total\":11.5,\"TaxAmount\":1.5,\"Paid\":0,\"Balance\":11.5}")
                : route == "GET /reports/billing/user-tax-reports" ? (200, "{\"UserTaxReports\":[{\"UserId\":3,\"UserName\":\"cust, ltd\",\"TaxAmount\":4.35}],\"TotalRecords\":1}")
                : route == "POST /reports/dynamic-reports/2/filters" ? (200, "{\"FilterId\":7,\"ReportId\":2,\"ColumnName\":\"Total\",\"Operation\":\"greater\",\"Value\":\"10\"}")
                : route == "PUT /reports/dynamic-reports/2/filters/7" ? (400, "{\"Success\":false,\"Code\":\"400\",\"Message\":\"unknown operation\"}")
                : route == "POST /reports/billing/filters" ? (200, "{\"BillingFilterReportId\":3}")
                : route == "GET /organizations" ? (200, "{\"Organizations\":[{\"OrganizationId\":4,\"SystemName\":\"Default\"},{\"OrganizationId\":5,\"SystemName\":\"Contoso\"}],\"TotalRecords\":2}")
                : ((int, string)?)null);
        }

        /// <summary>
        /// Disposed after each test, since xUnit makes a new instance for each.
        /// </summary>
        public void Dispose() => _api.Dispose();

        /// <summary>ReportController's actions in a signed-in session, made in the web domain.</summary>
        public class ReportPage : WebPage
        {
            /// <summary>The billing report's list as the page loads it (a script's request), for the period filter given.</summary>
            public string BillingReportList(int filterId, bool ajax = true)
            {
                // FilterId picks the period. Per the tests, 1 sends a FromDate 30 days back and 4
                // sends none.
                var search = new BillingReportSearchModel { Filters = { new ReportsSearchFilterModel { FilterId = filterId } } };
                // ajax marks the request as a script's request. Without it the action returns
                // null, and so does this helper.
                var result = SignedIn(new ReportController(), ajax).BillingReportList(search);
                if (result == null) return null;
                var report = (BillingReportsModel)result.Model;
                // Gives the view name, then one line per customer as "name total tax balance",
                // then the grand total. With the fixed answer: "_GridPartial\ncust 11.5 1.5
                // 11.5\n11.5".
                return result.ViewName + "\n" + string.Join("\n", report.BillingReports.Select(x => $"{x.UserName} {x.Total} {x.TaxAmount} {x.Balance}")) + $"\n{report.Total}";
            }

            /// <summary>The tax report's list and its file.</summary>
            public string TaxReport()
            {
                var search = new UserTaxReportSearchModel { Filters = { new ReportsSearchFilterModel { FilterId = 4 } } };
                var list = (BillingStatsListModel)SignedIn(new ReportController(), true).UserTaxReportList(search).Model;
                search = new UserTaxReportSearchModel { Filters = { new ReportsSearchFilterModel { FilterId = 4 } } };
                var file = SignedIn(new ReportController()).DownloadTaxReport(search);
                // The file is split on '\r', and element 1 is the line after the header, the first
                // data row, trimmed of its leading line feed.
                return string.Join("\n", list.Records.Select(x => $"{x.BillingNameString} {x.Value}")) + $"\n{list.Total}\n{file.ContentType}\n" + System.Text.Encoding.UTF8.GetString(file.FileContents).Split('\r')[1].Trim();
            }

            /// <summary>Posts a customer group's filter report form with the user access box checked; gives the action it redirects to.</summary>
            public string SaveFilterReportForUsers()
            {
                var controller = SignedIn(new ReportController());
                // Setting this header to "true" plays the part of the checked user access box. The
                // test expects HasUserAccess 1 in the posted body.
                controller.Request.Headers["FilterReport_User"] = "true";
                return (string)((RedirectToRouteResult)controller.SetCustomerFilterReport(new AddBillingFilterReportModel { GroupId = 2, UserId = 3, ReportName = "usage" })).RouteValues["action"];
            }

            /// <summary>The inactive mailbox report's file, for all organizations.</summary>
            public string InactiveMailboxReport() => SignedIn(new ReportController()).DownloadInActiveMailboxReport(30, null).ContentType;

            /// <summary>The inactive mailbox report's file of the organization named, line by line.</summary>
            public string[] InactiveMailboxReport(string organizationName) => System.Text.Encoding.UTF8.GetString(SignedIn(new ReportController()).DownloadInActiveMailboxReport(30, organizationName).FileContents).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            /// <summary>Posts the financial report form with the organization named; gives the action it redirects to and the organization id it passes.</summary>
            public string ShowFinancialReport(string organizationName)
            {
                var result = (RedirectToRouteResult)SignedIn(new ReportController()).ViewFinancialReport(organizationName);
                // Gives the redirect's action name and the organization id, for example
                // "FinancialReportFilter 5".
                return result.RouteValues["action"] + " " + result.RouteValues["organizationId"];
            }

            /// <summary>Posts the filter form of a dynamic report; gives what the page answers (JSON).</summary>
            public string SaveFilter(int filterId, string operation)
            {
                // FilterId 0 adds a filter with a POST, while 7 changes filter 7 with a PUT, which
                // the fake API refuses.
                var result = (JsonResult)SignedIn(new ReportController()).AddUpdateFilter(new DynamicReportFilterModel { ReportId = 2, FilterId = filterId, ColumnName = "Total", Operation = operation, Value = "10" });
                return Newtonsoft.Json.JsonConvert.SerializeObject(result.Data);
            }
        }

        [Fact]
        public void A_dynamic_report_filter_is_added_and_a_change_the_api_refuses_comes_back_with_its_message()
        {
            // The add answers with the new filter, and the posted body carries the column name.
            Assert.Contains("\"FilterId\":7", _page.SaveFilter(0, "greater"));
            Assert.Contains("\"ColumnName\":\"Total\"", _api.Bodies("POST").Single());

            // The API's 400 message comes back as Code 400 with IsSuccessful false.
            Assert.Equal("{\"Code\":400,\"IsSuccessful\":false,\"Message\":\"unknown operation\"}", _page.SaveFilter(7, "between"));
        }

        [Fact]
        public void A_filter_report_for_users_is_saved_with_their_access()
        {
            Assert.Equal("EditRole", _page.SaveFilterReportForUsers());
            Assert.Equal(1, (int)Newtonsoft.Json.Linq.JObject.Parse(_api.Bodies("POST").Single())["HasUserAccess"]);
        }

        [Fact]
        public void The_inactive_mailbox_report_is_written_as_csv()
        {
            Assert.Equal("text/csv", _page.InactiveMailboxReport());

            var file = _page.InactiveMailboxReport("org1");
            // One header line and one row for org1.
            Assert.Equal(2, file.Length);
            Assert.Equal(20, file[0].Split(',').Length);
            // The row holds the organization name followed by 19 dashes, matching the 20 header
            // columns.
            Assert.Equal("org1," + string.Join(",", Enumerable.Repeat("-", 19)), file[1]);
        }

        [Fact]
        public void The_financial_report_form_opens_the_filter_of_the_organization_chosen()
        {
            // "Contoso" has OrganizationId 5 in the fixed organizations list.
            Assert.Equal("FinancialReportFilter 5", _page.ShowFinancialReport("Contoso"));
        }

        [Fact]
        public void The_tax_report_lists_each_users_tax_and_writes_it_as_csv()
        {
            // The name with a comma is quoted, the amount is formatted as currency in the current
            // culture, and "N/A" ends the row.
            Assert.Equal("cust, ltd 4.35\n4.35\ntext/csv\n\"cust, ltd\"," + 4.35m.ToString("c2") + ",N/A", _page.TaxReport());
        }

        [Fact]
        public void The_billing_report_lists_the_customers_totals_of_the_chosen_period()
        {
            Assert.Equal("_GridPartial\ncust 11.5 1.5 11.5\n11.5", _page.BillingReportList(1));
            var query = _api.Requests.Single();
            // FromDate is the date 30 days back, written in the invariant culture and URI-escaped.
            Assert.Contains("FromDate=" + Uri.EscapeDataString(DateTime.Today.AddDays(-30).ToString(System.Globalization.CultureInfo.InvariantCulture)), query);

            Assert.Equal("_GridPartial\ncust 11.5 1.5 11.5\n11.5", _page.BillingReportList(4));
            // Period 4 sends no FromDate.
            Assert.DoesNotContain("FromDate", _api.Requests.Last());

            // Without the script flag, the action gives no result.
            Assert.Null(_page.BillingReportList(1, ajax: false));
        }
    }
}
