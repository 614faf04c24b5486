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
        private readonly string _token;

        public BillingTests()
        {
            DatabaseSchema.EnsureCreated();
            _token = (string)ApiCoreTests.SignIn("host", "host-password")["Token"];
        }

        private HttpResponseMessage Send(HttpMethod method, string url, string json = null)
        {
            var request = new HttpRequestMessage(method, url);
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
            Assert.True(response.IsSuccessStatusCode, body);
            return JObject.Parse(body);
        }

        /// <summary>A plan of 10 a month with a disk resource (2 at 1.50) and an add-on (1 at 3).</summary>
        internal JObject AddPlan(string name)
        {
            return Body(Send(HttpMethod.Post, "plans", "{\"Name\":\"" + name + "\",\"Price\":10,\"Period\":1,\"Resources\":["
                + "{\"Name\":\"Disk GB\",\"Quantity\":2,\"Price\":1.5},{\"Name\":\"Backup\",\"IsAddon\":true,\"Quantity\":1,\"Price\":3}]}"));
        }

        [Fact]
        public void A_plan_is_stored_with_its_resource_and_add_on()
        {
            var name = "plan-" + Guid.NewGuid().ToString("N");
            var id = (int)AddPlan(name)["PlanId"];

            var plan = Body(Send(HttpMethod.Get, "plans/" + id));
            Assert.Equal(name, (string)plan["Name"]);
            Assert.Equal(2, plan["Resources"].Count());
            Assert.True((bool)plan["Resources"].Single(x => (string)x["Name"] == "Backup")["IsAddon"]);
            Assert.Contains(Body(Send(HttpMethod.Get, "plans"))["Plans"], x => (int)x["PlanId"] == id);
            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Delete, "plans/" + id).StatusCode);
        }

        [Fact]
        public void A_plan_with_an_empty_name_is_refused()
        {
            var response = Send(HttpMethod.Post, "plans", "{\"Name\":\"\",\"Price\":10}");

            Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
        }
    }
}
