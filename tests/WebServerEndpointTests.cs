/*
 * Creates sites on a web server endpoint and reads them back, both as created and as parsed from
 * an IIS applicationHost-style configuration file. Each test runs its checks through OnWebServer.
 * OnWebServer adds a server row inside a unit-of-work scope that is never completed. It then
 * resolves IEndpointsTransaction from a lifetime scope of the API's Autofac container and asks it
 * for the endpoint of that row's address. Site names carry a random suffix, so sites from earlier
 * runs don't clash with the names asserted here.
 */
using System;
using System.IO;
using System.Linq;
using Autofac;
using BRARENEX.Common.Provisioning.Dtos.WebServer;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Workflow.Apis;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>The web server's endpoint as EndpointsTransaction hands it out for a server row, at the agents' stand-in.</summary>
    public class WebServerEndpointTests : IClassFixture<ConfiguredAgentsFixture>
    {
        public WebServerEndpointTests()
        {
            // Runs before every test, since xUnit builds a new instance per test.
            DatabaseSchema.EnsureCreated();
        }

        static void OnWebServer(Action<IWebServerEndpoint> work)
        {
            // Requires the API client from ApiStartTests to be set before the API's Autofac
            // container is used.
            Assert.NotNull(ApiStartTests.Client);
            using (var lifetime = AutofacWebApiConfig.Container.BeginLifetimeScope())
            using (new UnitOfWorkScope()) // never completed: the server row is not kept
            {
                // The endpoint is looked up by this address below, so the row must exist in the
                // same open scope before GetWebServerEndpoint is called.
                new UnitOfWork().Repository<Server>().Add(new Server { Name = "web1", Ip = "127.0.0.78" });
                // The endpoint is disposed as soon as the work returns, still inside the
                // uncompleted scope.
                using (var web = lifetime.Resolve<IEndpointsTransaction>().GetWebServerEndpoint("127.0.0.78"))
                    work(web);
            }
        }

        [Fact]
        public void A_created_site_is_listed_and_its_binding_is_not_given_twice()
        {
            // Takes the first 8 hex digits of a GUID, e.g. "site3f9a0c12", so the name filter
            // below matches only this test's site.
            var name = "site" + Guid.NewGuid().ToString("N").Substring(0, 8);
            OnWebServer(web =>
            {
                Assert.True(web.CreateWebsite(new WebsitePDto { SiteName = name, PhysicalPath = @"C:\inetpub\" + name, DomainName = name + ".example" }).IsSucceed);
                // Assert.Single fails on zero or several matches, so the name filter must select
                // exactly the site just created.
                var site = Assert.Single(web.GetAllWebsites(new WebsitePDto { SiteName = name }).Websites);
                Assert.Equal("Started", site.State);
                Assert.Equal(name, site.ApplicationPoolName);

                // A different site name with the same domain as the first site must be refused,
                // and the single error names the site that holds the binding.
                var taken = web.CreateWebsite(new WebsitePDto { SiteName = name + "b", PhysicalPath = @"C:\inetpub\b", DomainName = name + ".example" });
                Assert.False(taken.IsSucceed);
                Assert.Contains("is used by " + name, taken.Errors.Single());
            });
        }

        [Fact]
        public void Sites_are_read_from_the_iis_configuration_file_with_their_bindings_and_applications()
        {
            var name = "conf" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // A fresh temp file, so the endpoint reads only the configuration written here.
            var file = Path.GetTempFileName();
            // One site with serverAutoStart false, a root application in its own pool, a "/blog"
            // application and two http bindings on port 80.
            File.WriteAllText(file, "<configuration><system.applicationHost><sites><site name='" + name + "' id='7' serverAutoStart='false'>"
                + "<application path='/' applicationPool='Pool" + name + "'><virtualDirectory path='/' physicalPath='C:\\sites\\" + name + "' /></application>"
                + "<application path='/blog'><virtualDirectory path='/' physicalPath='C:\\sites\\blog' /></application>"
                + "<bindings><binding protocol='http' bindingInformation='*:80:" + name + ".example' /><binding protocol='http' bindingInformation='*:80:www." + name + ".example' /></bindings>"
                + "</site></sites></system.applicationHost></configuration>");
            OnWebServer(web =>
            {
                var site = Assert.Single(web.GetServerWebsites(file).Websites);
                // The domain comes from the first binding's host part.
                Assert.Equal(name + ".example", site.DomainName);
                // serverAutoStart='false' in the file is reported as "Stopped".
                Assert.Equal("Stopped", site.State);
                // Only the second binding counts as an extra host header; the first is the site's
                // own domain.
                Assert.Equal("www." + name + ".example", Assert.Single(web.GetHostHeaders(new HostHeaderPDto { SiteName = name }).HostHeaders).HostHeader);
                // The root application is not listed; "/blog" comes back as "blog", without its
                // slash.
                Assert.Equal("blog", Assert.Single(web.GetVirtualDirectoryList(new VirtualDirectoryPDto { SiteName = name }).VirtualDirectories).Name);
                Assert.True(web.StartSite(new WebsitePDto { SiteName = name }).IsSucceed);
                Assert.Equal("Started", web.GetSiteStatus(new WebsiteStatePDto { SiteName = name }).State);
            });
            // Reached only when every assertion passed, because a failing Assert throws out of
            // OnWebServer first.
            File.Delete(file);
        }
    }
}
