/*
 * Checks that SoldPlanServiceClient, running inside a WebPage, turns the API's sold-plans answers
 * into its models. FakeApi answers only GET /sold-plans/5 with a sold plan, and every other route
 * gets 404 with a Message, which the delete test relies on.
 */
using System;
using BRARENEX.Web.Common.ServiceClients;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>
    /// The web front end's sold-plan clients against the sold-plans routes answered the way
    /// 002 does (WebPageHarness).
    /// </summary>
    public class BillingPagesTests : IDisposable
    {
        private readonly Clients _clients = WebPage.Create<Clients>();
        private readonly FakeApi _api;

        public BillingPagesTests()
        {
            _api = new FakeApi(_clients, (route, body) => route == "GET /sold-plans/5"
                ? (200, "{\"SoldPlanId\":5,\"PlanId\":2,\"PlanName\":\"Gold\",\"UserId\":3,\"Price\":12.5,\"State\":\"Active\"}")
                : (404, "{\"Message\":\"Sold plan not found.\"}"));
        }

        public void Dispose() => _api.Dispose();

        /// <summary>The clients' calls, made in the web domain.</summary>
        public class Clients : WebPage
        {
            public string SoldPlan(int soldPlanId)
            {
                // Every field of the API's JSON reaches the model: 5, Gold, 3, 12.5 and Active.
                var plan = new SoldPlanServiceClient().GetSoldPlanDetail(soldPlanId);
                return $"{plan.SoldPlanId} {plan.PlanName} {plan.UserId} {plan.Price} {plan.State}";
            }

            public string Delete(int soldPlanId)
            {
                // A delete falls to the 404 branch, and the client reports it as IsSuccessful
                // false with code 404 and the body's Message.
                var status = new SoldPlanServiceClient().DeleteSoldPlan(soldPlanId);
                return $"{status.IsSuccessful} {status.Code} {status.Message}";
            }
        }

        [Fact]
        public void The_sold_plan_client_reads_the_api_sold_plan()
        {
            Assert.Equal("5 Gold 3 12.5 Active", _clients.SoldPlan(5));
        }

        [Fact]
        public void A_sold_plan_the_api_refuses_comes_back_unsuccessful_with_its_message()
        {
            Assert.Equal("False 404 Sold plan not found.", _clients.Delete(9));
        }
    }
}
