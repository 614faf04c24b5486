using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Workflow.Apis;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>The API as its own start-up configures it (WebApiConfig + Autofac), served in memory.</summary>
    public class ApiStartTests
    {
        private static readonly object StartLock = new object();
        private static HttpClient _client;

        /// <summary>One in-memory server for the test run, configured by WebApiConfig.Register.</summary>
        internal static HttpClient Client
        {
            get
            {
                lock (StartLock)
                {
                    if (_client == null)
                    {
                        AutoMapperConfig.Initialize();
                        var config = new HttpConfiguration();
                        WebApiConfig.Register(config);
                        config.EnsureInitialized();
                        _client = new HttpClient(new HttpServer(config)) { BaseAddress = new Uri("http://localhost/") };
                    }
                    return _client;
                }
            }
        }

        /// <summary>
        /// Sends through the in-memory server. There is no HttpContext here (as in any host but
        /// ASP.NET); the filters keep the identity on the request as well.
        /// </summary>
        internal static HttpResponseMessage Send(HttpRequestMessage request)
        {
            return Client.SendAsync(request).Result;
        }

        [Fact]
        public void Custom_error_refuses_a_caller_without_identity_with_the_rights_status()
        {
            // ErrorController is not a BaseController, so no authentication filter sets a user for it;
            // its [ValidateRights] finds none and answers with UserTransaction.UnAuthorises().
            var response = Send(new HttpRequestMessage(HttpMethod.Get, "error/custom-error?code=404"));

            Assert.Equal(HttpStatusCode.Unauthorized, response.StatusCode);
            var body = response.Content.ReadAsStringAsync().Result;
            Assert.Contains("\"Code\":\"401\"", body);
            Assert.Contains("permission denied", body);
        }
    }
}
