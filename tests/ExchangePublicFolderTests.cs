/*
 * Tests the API's Exchange public-folder routes end to end as the host, creating each organization
 * and its mail domain on the recorded server's agent first. Adds are sent both as a local request
 * through SendLocal and as an ordinary request through the inherited Send, to show that only the
 * local add is accepted. The agent's endpoint is queried directly after the API calls to confirm
 * that permission changes and deletes reached the server. Each test gets its own recorded server
 * from the base constructor.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using BRARENEX.Common.Provisioning.Dtos.Exchange;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>
    /// The API's Exchange public-folder routes (ExchangePublicFolderController), as the host, on a
    /// recorded Exchange server whose agent is the stand-in.
    /// </summary>
    public class ExchangePublicFolderTests : RecordedExchangeServer, IClassFixture<ConfiguredAgentsFixture>
    {
        /// <summary>
        /// The prefix starts the recorded server's name, which the base class builds as prefix plus
        /// a new GUID.
        /// </summary>
        public ExchangePublicFolderTests() : base("pf-")
        {
        }

        /// <summary>Sends as a call from this machine (the host marks such a request local).</summary>
        private HttpResponseMessage SendLocal(HttpMethod method, string url, string json = null)
        {
            // Matches the base Send except for the MS_IsLocal property set below.
            var request = new HttpRequestMessage(method, url);
            // Basic credentials use the user name "host" and the sign-in token from the base
            // constructor as the password.
            request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes("host:" + _token)));
            // MS_IsLocal is the request property ASP.NET Web API reads for its local-request
            // check, and the Lazy always yields true.
            request.Properties["MS_IsLocal"] = new Lazy<bool>(() => true);
            if (json != null)
            {
                request.Content = new StringContent(json, Encoding.UTF8, "application/json");
            }
            return ApiStartTests.Send(request);
        }

        [Fact]
        public void Host_creates_a_public_folder_with_a_permission_lists_and_deletes_it_and_a_name_without_domain_or_a_remote_add_is_refused()
        {
            var org = NewOrganization(out var domain);
            var name = "docs@" + domain;

            // A full alias@domain name on the organization's own mail domain, sent locally, is the
            // add that succeeds.
            Expect(HttpStatusCode.Created, SendLocal(HttpMethod.Post, "exchange/public-folders", "{\"OrganizationId\":" + org.Id + ",\"PFName\":\"" + name + "\"}"));
            Assert.Contains("alias@domainname.com", (string)Body(SendLocal(HttpMethod.Post, "exchange/public-folders", "{\"OrganizationId\":" + org.Id + ",\"PFName\":\"docs\"}"))["warning"]);
            // The same kind of add sent without the local marker comes back with a Forbidden
            // warning rather than a folder.
            Assert.Contains("Forbidden", (string)Body(Send(HttpMethod.Post, "exchange/public-folders", "{\"OrganizationId\":" + org.Id + ",\"PFName\":\"x@" + domain + "\"}"))["warning"]);

            var listed = Body(Send(HttpMethod.Get, "exchange/public-folders?OrganizationId=" + org.Id));
            // A total of exactly one shows that neither refused add created a folder.
            Assert.Equal(1, (int)listed["TotalRecords"]);
            Assert.Equal(name, (string)listed["Items"][0]["PFName"]);
            var id = (int)listed["Items"][0]["Id"];

            // The body's OrganizationId is 0 because the route's id selects the folder.
            Expect(HttpStatusCode.OK, Send(HttpMethod.Put, "exchange/public-folders/" + id + "/permissions", "{\"OrganizationId\":0,\"Editor\":true}"));
            Assert.True((bool)Body(Send(HttpMethod.Get, "exchange/public-folders/" + id + "/permissions"))["HasEditor"]);
            // The agent is asked directly, bypassing the API, to prove the permission change
            // reached the server for its Default entry.
            var exchange = new BRARENEX.Workflow.Apis.Transactions.EndpointsTransaction().GetExchangeServerEndpoint(_server.Ip);
            Assert.Equal("Editor", exchange.GetPublicFolderClientPermission(new ExchangePFSettingPDto { OrganizationName = org.SystemName, Identity = name }).Permissions["Default"]);

            Expect(HttpStatusCode.OK, Send(HttpMethod.Delete, "exchange/public-folders/" + id));
            Expect(HttpStatusCode.NotFound, Send(HttpMethod.Get, "exchange/public-folders/" + id));
            // After the API delete, a second delete on the agent fails, so the folder is gone from
            // the server and not only from the database.
            Assert.False(exchange.DeletePublicFolder(new ExchangePFSettingPDto { OrganizationName = org.SystemName, Identity = name }).IsSucceed);
        }

        [Fact]
        public void A_public_folder_is_added_beside_an_exchange_composite_of_add_ons()
        {
            // Two add-ons are made and grouped into an Exchange composite resource whose
            // FriendlyName is unique per run.
            var addon = (int)Body(Send(HttpMethod.Post, "addons", "{\"Name\":\"Storage\",\"Price\":1}"))["ResourceId"];
            var archive = (int)Body(Send(HttpMethod.Post, "addons", "{\"Name\":\"Archive\",\"Price\":1}"))["ResourceId"];
            Expect(HttpStatusCode.OK, Send(HttpMethod.Post, "composite-resources", "{\"FriendlyName\":\"pf-" + Guid.NewGuid().ToString("N") + "\",\"Provider\":\"Exchange\",\"CResourceResources\":[{\"ResourceId\":" + addon + "},{\"ResourceId\":" + archive + "}]}"));
            var org = NewOrganization(out var domain);

            // The folder add must still succeed while such a composite exists.
            Expect(HttpStatusCode.Created, SendLocal(HttpMethod.Post, "exchange/public-folders", "{\"OrganizationId\":" + org.Id + ",\"PFName\":\"team@" + domain + "\"}"));
        }
    }
}
