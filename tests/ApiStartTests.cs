using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Web;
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
                        // As under ASP.NET: once HttpContext.Current is set, Mono's ConfigurationManager
                        // reads the application's Web.config, so the application gets a path whose
                        // Web.config is this test run's own configuration.
                        var appPath = Path.Combine(Path.GetTempPath(), "brarenex-api-tests-" + Guid.NewGuid().ToString("N"));
                        Directory.CreateDirectory(appPath);
                        File.Copy(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, Path.Combine(appPath, "Web.config"));
                        AppDomain.CurrentDomain.SetData(".appPath", appPath + Path.DirectorySeparatorChar);
                        AppDomain.CurrentDomain.SetData(".appVPath", "/");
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
        /// Sends through the in-memory server. The filters keep the request's identity in
        /// HttpContext.Current.Items, as under ASP.NET, so each call gets a fresh HttpContext.
        /// </summary>
        internal static HttpResponseMessage Send(HttpRequestMessage request)
        {
            var uri = new Uri(Client.BaseAddress, request.RequestUri);
            HttpContext.Current = new HttpContext(new HttpRequest("", uri.GetLeftPart(UriPartial.Path), uri.Query.TrimStart('?')), new HttpResponse(new StringWriter()));
            try
            {
                return Client.SendAsync(request).Result;
            }
            finally
            {
                HttpContext.Current = null;
            }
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
