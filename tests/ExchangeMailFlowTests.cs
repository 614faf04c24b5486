using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Common.Provisioning.Dtos.Exchange;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>
    /// The API's Exchange mail flow routes (mail domains), as the host, on a recorded Exchange server
    /// whose agent is the stand-in.
    /// </summary>
    public class ExchangeMailFlowTests : IClassFixture<ConfiguredAgentsFixture>, IDisposable
    {
        private readonly string _token;
        private readonly Server _server;
        private readonly ServerRole _role;
        private readonly ServerRoleSetting _setting;

        public ExchangeMailFlowTests()
        {
            DatabaseSchema.EnsureCreated();
            _token = (string)ApiCoreTests.SignIn("host", "host-password")["Token"];
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var name = "mflow-" + Guid.NewGuid().ToString("N");
                _server = uow.Repository<Server>().Add(new Server { Name = name, Ip = "127.0.0.1" });
                _role = uow.Repository<ServerRole>().Add(new ServerRole { Name = name + "-role" });
                _setting = uow.Repository<ServerRoleSetting>().Add(new ServerRoleSetting { ServerId = _server.Id, ServerRoleId = _role.Id, Settings = "<x/>" });
                scope.Complete();
            }
        }

        public void Dispose()
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                uow.Repository<ServerRoleSetting>().Delete(_setting);
                uow.Repository<ServerRole>().Delete(_role);
                uow.Repository<Server>().Delete(_server);
                scope.Complete();
            }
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

        private static JObject Expect(HttpStatusCode status, HttpResponseMessage response)
        {
            var body = response.Content?.ReadAsStringAsync().Result;
            Assert.True(response.StatusCode == status, response.StatusCode + ": " + body);
            return JObject.Parse(body);
        }

        /// <summary>An Exchange organization of the recorded server, made on its agent.</summary>
        private Organization NewOrganization()
        {
            var name = "org-" + Guid.NewGuid().ToString("N").Substring(0, 12);
            Assert.True(new BRARENEX.Workflow.Apis.Transactions.EndpointsTransaction().GetExchangeServerEndpoint(_server.Ip).CreateVirtualOrganization(new ExchangeOrganizationPDto { OrganizationName = name }).IsSucceed);
            using (var scope = new UnitOfWorkScope())
            {
                var org = new UnitOfWork().Repository<Organization>().Add(new Organization { SystemName = name, DisplayName = name, OrganizationType = "Exchange", ServerRoleId = _role.Id, CreatedDate = DateTime.Now });
                scope.Complete();
                return org;
            }
        }

        [Fact]
        public void Host_adds_changes_disables_and_deletes_a_mail_domain_and_a_taken_name_is_refused()
        {
            var org = NewOrganization();
            var domain = org.SystemName + ".example";
            var input = "{\"OrganizationId\":" + org.Id + ",\"DomainName\":\"" + domain + "\"}";

            var id = (int)Expect(HttpStatusCode.OK, Send(HttpMethod.Post, "exchange/mail-domains", input))["MailDomainId"];
            Assert.Contains("Already exists", (string)Expect(HttpStatusCode.Conflict, Send(HttpMethod.Post, "exchange/mail-domains", input))["Message"], StringComparison.OrdinalIgnoreCase);
            var list = Expect(HttpStatusCode.OK, Send(HttpMethod.Get, "exchange/mail-domains?OrganizationId=" + org.Id));
            Assert.Equal(domain, (string)list["MailDomains"][0]["DomainName"]);

            Expect(HttpStatusCode.OK, Send(HttpMethod.Put, "exchange/mail-domains/" + id, "{\"DomainType\":\"InternalRelay\"}"));
            Expect(HttpStatusCode.OK, Send(HttpMethod.Put, "exchange/mail-domains/" + id + "/enable-disable", "{\"IsEnabled\":false}"));
            var details = Expect(HttpStatusCode.OK, Send(HttpMethod.Get, "exchange/mail-domains/" + id));
            Assert.Equal("InternalRelay", (string)details["DomainType"]);
            Assert.False((bool)details["IsEnabled"]);

            Expect(HttpStatusCode.OK, Send(HttpMethod.Delete, "exchange/mail-domains/" + id));
            Expect(HttpStatusCode.NotFound, Send(HttpMethod.Get, "exchange/mail-domains/" + id));
        }
    }
}
