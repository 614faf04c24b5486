using System;
using System.Linq;
using BRARENEX.Web.Common.ServiceClients;
using BRARENEX.Web.Models.Reports;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>
    /// The web front end's report pages through ReportServiceClient, against the API's reports
    /// routes (WebPageHarness).
    /// </summary>
    public class ReportPagesTests : IDisposable
    {
        private readonly ReportPage _page = WebPage.Create<ReportPage>();
        private readonly FakeApi _api;

        public ReportPagesTests()
        {
            _api = new FakeApi(_page, (route, body) =>
                route == "GET /reports/billing/customer-report" ? (200, "{\"BillingReports\":[{\"UserId\":3,\"UserName\":\"cust\",\"Invoices\":1,\"Amount\":10.0,\"TaxAmount\":1.5,\"Total\":11.5,\"Paid\":0,\"Balance\":11.5}],\"TotalRecords\":1,\"Total\":11.5,\"TaxAmount\":1.5,\"Paid\":0,\"Balance\":11.5}")
                : ((int, string)?)null);
        }

        public void Dispose() => _api.Dispose();

        /// <summary>The report pages' calls in a signed-in session, made in the web domain.</summary>
        public class ReportPage : WebPage
        {
            public string BillingReport(int userId)
            {
                var report = new ReportServiceClient().GetBillingReport(new BillingReportSearchModel { UserId = userId });
                return string.Join("\n", report.BillingReports.Select(x => $"{x.UserName} {x.Total} {x.TaxAmount} {x.Balance}")) + $"\n{report.Total}";
            }
        }

        [Fact]
        public void The_billing_report_reads_the_customers_totals_of_the_api()
        {
            Assert.Equal("cust 11.5 1.5 11.5\n11.5", _page.BillingReport(3));
            Assert.Contains("UserId=3", _api.Requests.Single());
        }
    }
}
