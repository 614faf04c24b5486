/*
 * Runs one add-on through its whole life as the host: a plan sold to a new customer, then an
 * add-on sold onto it, its invoice and listing, price changes and deletion. Send and Body come
 * from ServersAreaTests through the static using.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using BRARENEX.DAL.Core;
using Xunit;
using static BRARENEX.Tests.ServersAreaTests;

namespace BRARENEX.Tests
{
    /// <summary>Add-ons sold to the customer of a sold plan (AddOnsController, sold-addons), as the host.</summary>
    public class AddOnsTests
    {
        [Fact]
        public void An_add_on_is_sold_billed_listed_changed_and_deleted()
        {
            DatabaseSchema.EnsureCreated();
            var customer = BillingTests.NewCustomer();
            // AddPlan runs on a new BillingTests, whose constructor signs in as the host before
            // the plan is posted.
            var planId = (int)new BillingTests().AddPlan("plan-" + Guid.NewGuid().ToString("N"))["PlanId"];
            var soldPlanId = (int)Body(Send(HttpMethod.Post, "sold-plans", "{\"PlanId\":" + planId + ",\"UserId\":" + customer.Id + "}"))["Id"];
            var addOnId = (int)Body(Send(HttpMethod.Post, "addons", "{\"Name\":\"Extra IP\",\"Price\":4}"))["ResourceId"];
            // The new add-on's recurring-durations answer carries the add-on's own id as ItemId.
            Assert.Equal(addOnId, (int)Body(Send(HttpMethod.Get, "addons/" + addOnId + "/recurring-durations"))["ItemId"]);

            // The ids and the quantity are posted as JSON strings.
            var sold = Send(HttpMethod.Post, "sold-addons", "{\"AddOnId\":\"" + addOnId + "\",\"Qty\":\"2\",\"SoldPlanId\":\"" + soldPlanId + "\"}");
            // The sale answers 202 Accepted; on any other status the response body becomes the
            // failure message.
            Assert.True(sold.StatusCode == HttpStatusCode.Accepted, sold.Content.ReadAsStringAsync().Result);
            var id = (int)Body(sold)["SoldAddOnId"];
            var invoice = Body(Send(HttpMethod.Get, "billing/Invoices/" + (int)Body(sold)["InvoiceId"]));
            // Quantity 2 at price 4 gives an invoice amount of 8, billed to the customer rather
            // than the host.
            Assert.Equal(8m, (decimal)invoice["Amount"]);
            Assert.Equal(customer.Id, (int)invoice["UserId"]);
            Assert.Contains(Body(Send(HttpMethod.Get, "sold-addons?SoldPlanId=" + soldPlanId))["SoldAddOns"], x => (int)x["SoldAddOnId"] == id);

            // A price that is not a number is refused with 400, while "5.5" as a string is
            // accepted.
            Assert.Equal(HttpStatusCode.BadRequest, Send(HttpMethod.Put, "sold-addons/" + id, "{\"Price\":\"five\",\"SiteId\":1}").StatusCode);
            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Put, "sold-addons/" + id, "{\"Price\":\"5.5\",\"Title\":\"IP\",\"SiteId\":1}").StatusCode);
            var details = Body(Send(HttpMethod.Get, "sold-addons/" + id));
            Assert.Equal(5.5m, (decimal)details["Price"]);
            // Changing the price leaves the sold quantity at 2.
            Assert.Equal(2, (int)details["Quantity"]);

            Assert.True((bool)Body(Send(HttpMethod.Delete, "sold-addons/" + id))["Success"]);
            // Once deleted, the sold add-on answers 403 both to reading it and to deleting it
            // again.
            Assert.Equal(HttpStatusCode.Forbidden, Send(HttpMethod.Get, "sold-addons/" + id).StatusCode);
            Assert.Equal(HttpStatusCode.Forbidden, Send(HttpMethod.Delete, "sold-addons/" + id).StatusCode);
        }
    }
}
