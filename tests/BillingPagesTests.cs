using System;
using System.Configuration;
using System.Net;
using System.Text;
using System.Threading;
using BRARENEX.Web.Common.ServiceClients;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>
    /// The web front end's sold-plan clients against an HttpListener on 127.0.0.1 answering the
    /// sold-plans routes the way 002 does; the web side runs in an AppDomain of its own (see WebTests).
    /// </summary>
    public class BillingPagesTests : IDisposable
    {
        private static readonly AppDomain WebDomain = AppDomain.CreateDomain("billing-web", null, new AppDomainSetup
        {
            ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
            ConfigurationFile = typeof(BillingPagesTests).Assembly.Location + ".config"
        });

        private readonly HttpListener _api = new HttpListener();

        private readonly Clients _clients = (Clients)WebDomain.CreateInstanceAndUnwrap(typeof(Clients).Assembly.FullName, typeof(Clients).FullName);

        public BillingPagesTests()
        {
            _api.Prefixes.Add(_clients.ApiBaseUrl);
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
                var found = context.Request.HttpMethod == "GET" && context.Request.Url.AbsolutePath == "/sold-plans/5";
                var body = found
                    ? "{\"SoldPlanId\":5,\"PlanId\":2,\"PlanName\":\"Gold\",\"UserId\":3,\"Price\":12.5,\"State\":\"Active\"}"
                    : "{\"Message\":\"Sold plan not found.\"}";
                context.Response.StatusCode = found ? 200 : 404;
                var answer = Encoding.UTF8.GetBytes(body);
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            }
        }

        /// <summary>The clients' calls, made in the web domain.</summary>
        public class Clients : MarshalByRefObject
        {
            public string ApiBaseUrl => ConfigurationManager.AppSettings["ApiBaseUrl"];

            public string SoldPlan(int soldPlanId)
            {
                var plan = new SoldPlanServiceClient().GetSoldPlanDetail(soldPlanId);
                return $"{plan.SoldPlanId} {plan.PlanName} {plan.UserId} {plan.Price} {plan.State}";
            }

            public string Delete(int soldPlanId)
            {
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
