/*
 * Exercises the billing routes end to end as the host. Each test instance signs the host in once,
 * and Send attaches that token as Basic authentication to its calls. AddPlan, NewCustomer and
 * SellAndInvoice build on one another. A plan with a disk resource and an add-on is sold to a
 * fresh customer under a new 10% tax rule, and the day's invoice run then yields that customer's
 * invoice. Body asserts a success status and parses the reply, so a failing call stops the test
 * with the API's own message. Guid-based names keep tests apart in the shared database.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>The API's billing routes (plans, sold plans, invoices, payments, reports), as the host.</summary>
    public class BillingTests
    {
        /// <summary>
        /// Held per test, since xUnit builds a new instance for each one. The constructor ensures
        /// the schema before signing in.
        /// </summary>
        private readonly string _token;

        public BillingTests()
        {
            DatabaseSchema.EnsureCreated();
            _token = (string)ApiCoreTests.SignIn("host", "host-password")["Token"];
        }

        private HttpResponseMessage Send(HttpMethod method, string url, string json = null)
        {
            var request = new HttpRequestMessage(method, url);
            // Every call through this helper goes as "host" with the stored token. The gateway
            // callback test instead sends its request through ApiStartTests.Send directly, with no
            // header.
            request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes("host:" + _token)));
            if (json != null)
            {
                request.Content = new StringContent(json, Encoding.UTF8, "application/json");
            }
            return ApiStartTests.Send(request);
        }

        private static JObject Body(HttpResponseMessage response)
        {
            var body = response.Content.ReadAsStringAsync().Result;
            // The body is the failure message, so a refused call shows the API's reason.
            // JObject.Parse fits only object replies, which is why the categories route's array is
            // parsed separately.
            Assert.True(response.IsSuccessStatusCode, body);
            return JObject.Parse(body);
        }

        /// <summary>A plan of 10 a month with a disk resource (2 at 1.50) and an add-on (1 at 3).</summary>
        internal JObject AddPlan(string name)
        {
            // The add-on through the addons routes, at 3 a period
            var addon = Body(Send(HttpMethod.Post, "addons", "{\"Name\":\"Backup\",\"Price\":3,\"MaxQty\":5}"));
            // The plan costs 10 per period of 1. The disk line is new, 2 at 1.5, while the add-on
            // line refers to the add-on just created by its ResourceId with IsAddon set, so its
            // price of 3 comes from the addons call.
            return Body(Send(HttpMethod.Post, "plans", "{\"Name\":\"" + name + "\",\"Price\":10,\"Period\":1,\"Resources\":["
                + "{\"Name\":\"Disk GB\",\"Quantity\":2,\"Price\":1.5},{\"ResourceId\":" + (int)addon["ResourceId"] + ",\"IsAddon\":true,\"Quantity\":1}]}"));
        }

        [Fact]
        public void A_plan_is_stored_with_its_resource_and_add_on()
        {
            var name = "plan-" + Guid.NewGuid().ToString("N");
            var id = (int)AddPlan(name)["PlanId"];

            var plan = Body(Send(HttpMethod.Get, "plans/" + id));
            Assert.Equal(name, (string)plan["Name"]);
            Assert.Equal(2, plan["Resources"].Count());
            // The add-on line keeps the name the addons call gave it, Backup, along with its
            // IsAddon flag.
            Assert.True((bool)plan["Resources"].Single(x => (string)x["Name"] == "Backup")["IsAddon"]);
            Assert.Contains(Body(Send(HttpMethod.Get, "plans"))["Plans"], x => (int)x["PlanId"] == id);
            // Deletion removes the plan this test made; the selling tests leave theirs in place.
            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Delete, "plans/" + id).StatusCode);
        }

        [Fact]
        public void A_plan_or_an_add_on_with_an_empty_name_is_refused()
        {
            Assert.Equal(HttpStatusCode.BadRequest, Send(HttpMethod.Post, "plans", "{\"Name\":\"\",\"Price\":10}").StatusCode);
            Assert.Equal(HttpStatusCode.BadRequest, Send(HttpMethod.Post, "addons", "{\"Name\":\"\",\"Price\":1}").StatusCode);
        }

        /// <summary>A customer of the host.</summary>
        internal static User NewCustomer()
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // The owner is the first user named host, the same account that Send signs in as.
                var hostId = uow.Repository<User>().Where(u => u.UserName == "host").Select(u => u.Id).First();
                // OwnerId and CreatedBy make the host this customer's owner and creator.
                var customer = uow.Repository<User>().Add(new User
                {
                    UserName = "customer-" + Guid.NewGuid().ToString("N"), Password = "secret", OwnerId = hostId, CreatedBy = hostId, IsActive = true, CreatedDate = DateTime.Now
                });
                scope.Complete();
                return customer;
            }
        }

        /// <summary>Sells a new plan to a new customer and generates the day's invoices: the customer's invoice.</summary>
        internal JObject SellAndInvoice(out int userId)
        {
            var customer = NewCustomer();
            userId = customer.Id;
            // The host's tax rule at 10% for the customer's state
            var state = Guid.NewGuid().ToString("N");
            var rule = Body(Send(HttpMethod.Post, "billing/tax-rules", "{\"TaxRuleName\":\"VAT\",\"State\":\"" + state + "\",\"Rate\":10}"));
            // The rate comes back formatted as a percentage string, not a number.
            Assert.Equal("10%", (string)rule["TaxRate"]);
            var planId = (int)AddPlan("plan-" + Guid.NewGuid().ToString("N"))["PlanId"];
            var sold = Send(HttpMethod.Post, "sold-plans", "{\"PlanId\":" + planId + ",\"UserId\":" + customer.Id + ",\"State\":\"" + state + "\"}");
            // Body's success check would also accept other 2xx codes, so the exact 201 Created is
            // asserted here.
            Assert.Equal(HttpStatusCode.Created, sold.StatusCode);
            // The reply can list other tests' customers as well. Single picks this customer's one
            // invoice and fails if there are none or two.
            var pending = Body(Send(HttpMethod.Put, "billing/Invoices/generatetodayinvoices", "{}"));
            var invoiceId = (int)pending["Invoices"].Single(x => (int)x["UserId"] == customer.Id)["InvoiceId"];
            return Body(Send(HttpMethod.Get, "billing/Invoices/" + invoiceId));
        }

        [Fact]
        public void A_sold_plan_is_invoiced_with_its_items_and_tax()
        {
            var invoice = SellAndInvoice(out var userId);

            // 10 for the plan, 2 x 1.50 for the disk, 3 for the add-on; 10% tax
            Assert.Equal(3, invoice["Items"].Count());
            Assert.Equal(16m, (decimal)invoice["Amount"]);
            Assert.Equal(1.6m, (decimal)invoice["TaxAmount"]);
            Assert.Equal(17.6m, (decimal)invoice["Total"]);
            Assert.Equal("Unpaid", (string)invoice["Status"]);
            Assert.Equal("VAT", (string)invoice["Items"][0]["Taxes"][0]["TaxName"]);
            // The next period is not due yet: a second run makes no invoice for the customer
            var again = Body(Send(HttpMethod.Put, "billing/Invoices/generatetodayinvoices", "{}"));
            // Exactly one row for this customer, so the second run did not add another invoice for
            // it.
            Assert.Single(again["Invoices"].Where(x => (int)x["UserId"] == userId));
        }

        [Fact]
        public void An_unknown_sold_plan_is_not_found()
        {
            // A large id that no test creates.
            var response = Send(HttpMethod.Get, "sold-plans/987654321");

            Assert.Equal(HttpStatusCode.NotFound, response.StatusCode);
            // The 404 carries a code string in its body.
            Assert.Contains("SOLD_PLAN_NOT_FOUND", response.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void A_gateway_payment_stays_unpaid_and_a_manual_payment_pays_the_invoice()
        {
            var invoice = SellAndInvoice(out var userId);
            var invoiceId = (int)invoice["InvoiceId"];

            // Starting a card payment returns the transaction key, Vads_trans_id, which the
            // callback and the transaction search use.
            var paid = Body(Send(HttpMethod.Post, "billing/payments", "{\"InvoiceId\":" + invoiceId + ",\"Channel\":\"Card\"}"));
            var key = (string)paid["Vads_trans_id"];
            // A callback the gateway did not sign changes nothing
            var forged = Body(Send(HttpMethod.Post, "billing/payments/payment-response", "{\"Vads_trans_id\":\"" + key + "\",\"ResponseData\":\"" + key + "|Paid|x\"}"));
            Assert.False((bool)forged["Success"]);
            // The forged data claims Paid for the key, yet the invoice is read back unchanged.
            Assert.Equal("Unpaid", (string)Body(Send(HttpMethod.Get, "billing/Invoices/" + invoiceId))["Status"]);
            // The day's gateway transactions with the customers' details: the payment's row keeps its key, amount, gateway and customer
            var search = new BRARENEX.Workflow.Apis.Models.Gateway.GatewayTransactionsSearchDto { FromDate = DateTime.Today, ToDate = DateTime.Today, ShowCustomerDetail = true, IsExactSearch = true };
            // The search calls PaymentTransaction directly rather than through a route. Single
            // over the key finds this test's row among the day's transactions.
            var listed = new BRARENEX.Workflow.Apis.Transactions.PaymentTransaction(null, "test").GetAllGatewayTransactions(search).GetGatewayTransactionDtos.Single(x => x.TransactionId == key);
            // 17.6 is the invoice total, so the pending card payment was opened for the full
            // amount.
            Assert.Equal(17.6m, listed.PaymentAmount);
            Assert.Equal(new[] { "Card" }, listed.Gateway);
            Assert.Equal(userId, listed.CustomerId);

            // A manual payment of exactly the total, 17.6, with a cheque number; Body checks only
            // that it succeeded.
            Body(Send(HttpMethod.Post, "billing/payments/registerpayment", "{\"UserId\":" + userId + ",\"AmountToPay\":17.6,\"ChequeNo\":\"42\"}"));

            var after = Body(Send(HttpMethod.Get, "billing/Invoices/" + invoiceId));
            Assert.Equal("Paid", (string)after["Status"]);
            Assert.Equal(17.6m, (decimal)after["PaidAmount"]);
            int hostId;
            // The scope is only read from and is never completed.
            using (new UnitOfWorkScope())
            {
                hostId = new UnitOfWork().Repository<User>().Where(u => u.UserName == "host").Select(u => u.Id).First();
                // Each item of the paid invoice is paid in full: its paid quantity is its quantity
                Assert.All(new UnitOfWork().Repository<InvoiceItems>().Where(x => x.InvoiceId == invoiceId).ToList(), x => Assert.True(x.IsCompleted && x.PaidQuantity == x.Quantity));
            }
            var payments = Body(Send(HttpMethod.Get, "billing/payments/all-payments?UserId=" + userId + "&OwnerId=" + hostId))["Payments"];
            // The manual payment is Paid, while the card payment started earlier stays Pending.
            // Sorting the statuses makes the check independent of the list's order.
            Assert.Equal(new[] { "Paid", "Pending" }, payments.Select(x => (string)x["Status"]).OrderBy(x => x));

            // The first payment of a supplier's order (PoId) or of an appointment is stored, a pending one is updated; the order's second paid one is refused
            var register = "{\"Payment\":{\"UserId\":" + userId + ",\"Amount\":5,\"Status\":\"Paid\",\"Date\":\"2024-01-05T10:00:00Z\",";
            Body(Send(HttpMethod.Post, "billing/payments/registerpayment", register + "\"PoId\":" + userId + "}}"));
            // Replace changes only the status, the one place "Paid" occurs in the prefix, which
            // makes this the pending payment for the appointment.
            Body(Send(HttpMethod.Post, "billing/payments/registerpayment", register.Replace("Paid", "Pending") + "\"AppointmentId\":" + userId + "}}"));
            Body(Send(HttpMethod.Post, "billing/payments/registerpayment", register + "\"AppointmentId\":" + userId + "}}"));
            var again = Body(Send(HttpMethod.Post, "billing/payments/registerpayment", register + "\"PoId\":" + userId + "}}"));
            // The refusal comes in a success reply, with its reason nested under RegisterStatus.
            Assert.Equal("Payment already registered for the supplier", (string)again["RegisterStatus"]["Status"]["Message"]);
            var all = Body(Send(HttpMethod.Get, "billing/payments/all-payments?UserId=" + userId + "&OwnerId=" + hostId));
            // The supplier's order appears in AscConfirmations once, with the first payment's
            // amount, 5.
            Assert.Equal(5m, (decimal)all["AscConfirmations"].Single(x => (int)x["PoId"] == userId)["Amount"]);
            // The appointment appears once in AscCoupons, as Paid, so the later Paid registration
            // updated the pending row instead of adding another.
            Assert.Equal("Paid", (string)all["AscCoupons"].Single(x => (int)x["AppointmentId"] == userId)["Status"]);
        }

        [Fact]
        public void The_gateway_callback_pays_the_invoice_once_the_gateway_confirms()
        {
            var invoiceId = (int)SellAndInvoice(out _)["InvoiceId"];
            var key = (string)Body(Send(HttpMethod.Post, "billing/payments", "{\"InvoiceId\":" + invoiceId + "}"))["Vads_trans_id"];

            // Confirm builds the ResponseData for this key. The callback below is sent without any
            // Authorization header.
            var data = PaymentGateway.Gateway.Confirm(key);
            var request = new HttpRequestMessage(HttpMethod.Post, "billing/payments/payment-response")
            {
                Content = new StringContent("{\"Vads_trans_id\":\"" + key + "\",\"ResponseData\":\"" + data + "\"}", Encoding.UTF8, "application/json")
            };
            var callback = ApiStartTests.Send(request);

            // Body checks the callback's HTTP status, and Success then says that the data was
            // accepted.
            Assert.True((bool)Body(callback)["Success"]);
            Assert.Equal("Paid", (string)Body(Send(HttpMethod.Get, "billing/Invoices/" + invoiceId))["Status"]);
        }

        [Fact]
        public void The_billing_and_usage_reports_show_the_sold_plan_and_its_invoice()
        {
            SellAndInvoice(out var userId);
            // Pays 10 of the 17.6 owed, leaving 7.6 open.
            Body(Send(HttpMethod.Post, "billing/payments/registerpayment", "{\"UserId\":" + userId + ",\"AmountToPay\":10}"));
            // A part payment completes none of the invoice's three items
            using (new UnitOfWorkScope())
                Assert.DoesNotContain(new UnitOfWork().Repository<InvoiceItems>().Where(x => x.UserId == userId).ToList(), x => x.IsCompleted || x.PaidQuantity >= x.Quantity);

            // Single expects exactly one billing row for this customer, from its one invoice.
            var billing = Body(Send(HttpMethod.Get, "reports/billing/customer-report?UserId=" + userId))["BillingReports"].Single();
            Assert.Equal(17.6m, (decimal)billing["Total"]);
            Assert.Equal(1.6m, (decimal)billing["TaxAmount"]);
            Assert.Equal(10m, (decimal)billing["Paid"]);
            // 17.6 total less 10 paid gives a balance of 7.6.
            Assert.Equal(7.6m, (decimal)billing["Balance"]);
            // The resource names go as a comma list in the query, with the space in Disk GB
            // encoded as %20.
            var quotas = Body(Send(HttpMethod.Get, "reports/quota/" + userId + "/allocated-resource-report?resourceNames=Disk%20GB,Backup"))["Quotas"];
            // Allocated is the disk line's quantity in the plan, 2.
            Assert.Equal(2, (int)quotas.Single(x => (string)x["ResourceName"] == "Disk GB")["Allocated"]);
            Assert.True((bool)quotas.Single(x => (string)x["ResourceName"] == "Backup")["IsAddon"]);
        }

        [Fact]
        public void Billing_settings_refuse_a_nameless_tax_rule_and_an_unknown_recurring_type()
        {
            Assert.Equal(HttpStatusCode.BadRequest, Send(HttpMethod.Post, "billing/tax-rules", "{\"TaxRuleName\":\"\",\"Rate\":5}").StatusCode);
            // Only the recurring type is unusual here, since the name and duration are filled in,
            // so the 400 and the NotValidRecuringType code point at the type.
            var refused = Send(HttpMethod.Post, "billing/recurring-durations", "{\"DisplayName\":\"Yearly\",\"RecurringType\":\"weekly\",\"Duration\":12}");
            Assert.Equal(HttpStatusCode.BadRequest, refused.StatusCode);
            Assert.Contains("NotValidRecuringType", refused.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void The_composite_resource_categories_are_the_active_hosting_services()
        {
            var name = "svc-" + Guid.NewGuid().ToString("N");
            // Adds one active and one inactive service under fresh names, so the listing must
            // include the first and leave out the second.
            using (var scope = new UnitOfWorkScope())
            {
                var services = new UnitOfWork().Repository<HostingService>();
                services.Add(new HostingService { Name = name, DisplayName = name, IsActive = true });
                services.Add(new HostingService { Name = name + "-off", DisplayName = name + "-off", IsActive = false });
                scope.Complete();
            }

            var response = Send(HttpMethod.Get, "composite-resources/categories");
            // The reply is a bare JSON array, so it is parsed with JArray rather than Body.
            var names = JArray.Parse(response.Content.ReadAsStringAsync().Result).Select(x => (string)x["Name"]).ToList();

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Contains(name, names);
            Assert.DoesNotContain(name + "-off", names);
        }

        [Fact]
        public void An_owner_takes_a_gateway_with_its_variables_and_a_taken_gateway_is_kept()
        {
            var name = "gw-" + Guid.NewGuid().ToString("N");
            // The reply gives the ids of the new gateway and of its single configuration variable,
            // which the customer's call below refers to.
            var gateway = Body(Send(HttpMethod.Post, "gateways", "{\"GatewayName\":\"" + name + "\",\"GatewayConfVariables\":[{\"VariableName\":\"MerchantId\"}]}"));
            var gatewayId = (int)gateway["GatewayId"];
            var variableId = (int)gateway["GatewayConfVariables"][0]["GatewayConfigVariableId"];
            var customer = NewCustomer();

            // The customer takes the gateway with a value for its MerchantId variable.
            Body(Send(HttpMethod.Post, "gateways/user-gateways/" + customer.Id, "{\"GatewayId\":" + gatewayId + ",\"GatewayConfVariables\":[{\"GatewayConfigVariableId\":" + variableId + ",\"VariableValue\":\"M-42\"}]}"));

            var taken = Body(Send(HttpMethod.Get, "gateways/user-gateways?OwnerId=" + customer.Id))["UserGateways"];
            Assert.Equal(name, (string)taken.Single()["GatewayName"]);
            // Deleting a gateway that a user has taken answers 409.
            Assert.Equal(HttpStatusCode.Conflict, Send(HttpMethod.Delete, "gateways/" + gatewayId).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, "gateways/987654321").StatusCode);
        }

        [Fact]
        public void A_composite_resource_bundles_add_ons_and_its_name_is_unique()
        {
            var addon = Body(Send(HttpMethod.Post, "addons", "{\"Name\":\"Mailbox\",\"Price\":2}"));
            var storage = Body(Send(HttpMethod.Post, "addons", "{\"Name\":\"Storage\",\"Price\":3}"));
            var name = "web-" + Guid.NewGuid().ToString("N");
            // Two add-ons with quota limits of 10 and 50. The same JSON is posted again below to
            // check that the name is unique.
            var json = "{\"FriendlyName\":\"" + name + "\",\"Provider\":\"IIS\",\"CResourceResources\":[{\"ResourceId\":" + (int)addon["ResourceId"] + ",\"QuotaMax\":10},{\"ResourceId\":" + (int)storage["ResourceId"] + ",\"QuotaMax\":50}]}";
            var id = (int)Body(Send(HttpMethod.Post, "composite-resources", json))["Id"];

            var composite = Body(Send(HttpMethod.Get, "composite-resources/" + id));
            // The check expects both resources, named and in the order they were posted.
            Assert.Equal(new[] { "Mailbox", "Storage" }, composite["CResourceResources"].Select(r => (string)r["ResourceName"]));
            Assert.Equal(id, (int)Body(Send(HttpMethod.Get, "composite-resources?NameKeyword=" + name))["CResources"].Single()["Id"]);
            // Posting the same friendly name a second time answers 409.
            Assert.Equal(HttpStatusCode.Conflict, Send(HttpMethod.Post, "composite-resources", json).StatusCode);
            // The update sends new details and a resource list holding only the Mailbox add-on, at
            // 20.
            Body(Send(HttpMethod.Put, "composite-resources/" + id, "{\"CResourceDetails\":{\"FriendlyName\":\"" + name + "\",\"FQDN\":\"web.example\"},\"UpdatedResources\":[{\"ResourceId\":" + (int)addon["ResourceId"] + ",\"QuotaMax\":20}]}"));
            composite = Body(Send(HttpMethod.Get, "composite-resources/" + id));
            Assert.Equal("web.example", (string)composite["FQDN"]);
            // Single means that only the resource in UpdatedResources remains after the update, at
            // its new quota.
            Assert.Equal(20, (int)composite["CResourceResources"].Single()["QuotaMax"]);
            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Delete, "composite-resources/" + id).StatusCode);
            // Reading a deleted composite resource answers 409 here, not 404.
            Assert.Equal(HttpStatusCode.Conflict, Send(HttpMethod.Get, "composite-resources/" + id).StatusCode);
        }

        [Fact]
        public void An_exchange_custom_report_is_saved_listed_turned_off_and_deleted_and_a_taken_name_refused()
        {
            // Eight hex characters of a Guid give a short name that is unlikely to repeat.
            var name = "mbx-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            const string reports = "reports/exchange/custom-report";
            Body(Send(HttpMethod.Post, reports, "{\"ReportName\":\"" + name + "\",\"ReportId\":1}"));
            // A taken name is refused with Success false inside a success reply, which is why Body
            // still passes.
            var taken = Body(Send(HttpMethod.Post, reports, "{\"ReportName\":\"" + name + "\",\"ReportId\":1}"));
            Assert.False((bool)taken["Success"]);
            Assert.Contains("already exists", (string)taken["ErrorMessage"]);
            // ReportName in the query finds the saved report, and Single expects exactly one
            // match.
            var id = (int)Body(Send(HttpMethod.Get, reports + "?ReportName=" + name))["ExchangeCustomReports"].Single()["Id"];
            Body(Send(HttpMethod.Put, reports + "/" + id, "{\"ReportName\":\"" + name + "\",\"Active\":false}"));
            Assert.False((bool)Body(Send(HttpMethod.Get, reports + "/" + id))["Active"]);
            Body(Send(HttpMethod.Delete, reports + "/" + id));
            // Once deleted, the report reads back as 404.
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, reports + "/" + id).StatusCode);
        }
    }
}
