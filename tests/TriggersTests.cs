/*
 * Exercises the exchange/triggers API as the host, signing in once per test instance and sending
 * each request with a Basic header built from the user name and that token. The main test commits
 * a TriggerEntities row and adds a trigger to it. It then lists, disables, reads and deletes the
 * trigger, and finally deletes the entity row. The second test posts a trigger for an entity id
 * that has no row and expects a 404 with a fixed message.
 */
using System;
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
    /// <summary>The API's exchange/triggers routes, as the host.</summary>
    public class TriggersTests
    {
        private readonly string _token;

        public TriggersTests()
        {
            DatabaseSchema.EnsureCreated();
            // The token is taken from the Token field of the sign-in result.
            _token = (string)ApiCoreTests.SignIn("host", "host-password")["Token"];
        }

        private HttpResponseMessage Send(HttpMethod method, string url, string json = null)
        {
            var request = new HttpRequestMessage(method, url);
            // The token takes the place of the password in the Basic credentials, so the header
            // carries base64 of host:token.
            request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes("host:" + _token)));
            // Content is attached only when JSON is given, so GET and DELETE requests go without a
            // body.
            if (json != null)
            {
                request.Content = new StringContent(json, Encoding.UTF8, "application/json");
            }
            return ApiStartTests.Send(request);
        }

        private static JObject Body(HttpResponseMessage response)
        {
            return JObject.Parse(response.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void Host_adds_lists_reads_disables_and_deletes_a_trigger()
        {
            int entityId;
            using (var scope = new UnitOfWorkScope())
            {
                // Committed so the trigger posted below has an existing entity to refer to.
                entityId = new UnitOfWork().Repository<TriggerEntities>().Add(new TriggerEntities { RoleId = 1, EntityName = "Mailbox" }).Id;
                scope.Complete();
            }
            // A unique name lets the list assertion find this trigger and no other.
            var name = "trig-" + Guid.NewGuid().ToString("N");

            var added = Send(HttpMethod.Post, "exchange/triggers",
                "{\"TriggerName\":\"" + name + "\",\"TriggerEntityId\":" + entityId + ",\"TriggerAt\":\"AddMailbox\",\"Command\":\"Write-Host {Name}\",\"SelectedTags\":[\"{Name}\"]}");
            Assert.Equal(HttpStatusCode.OK, added.StatusCode);
            var id = (int)Body(added)["TriggerId"];

            // The entity is new, so exactly one trigger should be listed for it.
            var list = Body(Send(HttpMethod.Get, "exchange/triggers?TriggerEntityId=" + entityId));
            Assert.Equal(1, (int)list["TotalRecords"]);
            Assert.Equal(name, (string)list["Triggers"][0]["TriggerName"]);

            // new HttpMethod("PUT") compares equal to HttpMethod.Put, so this is an ordinary PUT.
            Assert.Equal(HttpStatusCode.OK, Send(new HttpMethod("PUT"), "exchange/triggers/enable-disable/" + id, "{\"IsDisabled\":true}").StatusCode);
            var details = Body(Send(HttpMethod.Get, "exchange/triggers/" + id));
            Assert.True((bool)details["IsDisabled"]);
            Assert.Equal("Mailbox", (string)details["EntityName"]);
            Assert.Equal("{Name}", (string)details["SelectedTags"][0]);

            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Delete, "exchange/triggers/" + id).StatusCode);
            // Once deleted, reading the trigger answers 404.
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, "exchange/triggers/" + id).StatusCode);
            using (var scope = new UnitOfWorkScope())
            {
                // Removes the entity row committed at the start. This runs only if every assertion
                // above passed.
                new UnitOfWork().Repository<TriggerEntities>().Delete(entityId, 0);
                scope.Complete();
            }
        }

        [Fact]
        public void A_trigger_of_an_unknown_entity_is_not_added()
        {
            // An entity id that no row is expected to have; no other fields are needed for the
            // refusal.
            var response = Send(HttpMethod.Post, "exchange/triggers", "{\"TriggerName\":\"orphan\",\"TriggerEntityId\":987654321}");

            Assert.Equal(HttpStatusCode.NotFound, response.StatusCode);
            Assert.Equal("trigger entity not found", (string)Body(response)["Message"]);
        }
    }
}
