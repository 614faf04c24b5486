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
        public void Custom_error_maps_the_code_for_a_signed_in_caller()
        {
            BRARENEX.DAL.Core.DatabaseSchema.EnsureCreated();
            var token = (string)ApiCoreTests.SignIn("host", "host-password")["Token"];

            var response = ApiCoreTests.Get("error/custom-error?code=404", "host", token);

            Assert.Equal(HttpStatusCode.NotFound, response.StatusCode);
            Assert.Contains("signature is incorrect", response.Content.ReadAsStringAsync().Result);
        }
    }
}
