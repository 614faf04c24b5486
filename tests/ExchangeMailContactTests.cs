/*
 * Tests the mail-contact routes as the host against a recorded Exchange server set up by
 * RecordedExchangeServer, given the "mcont-" prefix. Each test makes a fresh organization and adds
 * the accepted domain "c." + domain through the API first. The contact's primary address is
 * expected on that domain. The tests then create, list, readdress, delete and bulk-add contacts,
 * reading the results back through List. Send, Body, Expect and NewOrganization come from the base
 * class.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>
    /// The API's Exchange mail contacts, as the host, on a recorded Exchange server whose agent is the
    /// stand-in.
    /// </summary>
    public class ExchangeMailContactTests : RecordedExchangeServer, IClassFixture<ConfiguredAgentsFixture>
    {
        public ExchangeMailContactTests() : base("mcont-")
        {
        }

        /// <summary>
        /// The cast throws if the response has no MailContacts array.
        /// </summary>
        private JArray List(int organizationId) =>
            (JArray)Body(Send(HttpMethod.Get, "exchange/mail-contacts?OrganizationId=" + organizationId))["MailContacts"];

        [Fact]
        public void Host_creates_lists_gives_an_external_address_to_and_deletes_a_mail_contact_and_a_taken_name_is_refused()
        {
            var org = NewOrganization(out var domain);
            Expect(HttpStatusCode.OK, Send(HttpMethod.Post, "exchange/mail-domains", "{\"OrganizationId\":" + org.Id + ",\"DomainName\":\"c." + domain + "\"}"));
            var input = "{\"OrganizationId\":" + org.Id + ",\"ContactName\":\"ann\",\"DisplayName\":\"Ann Outside\"}";

            var response = Send(HttpMethod.Post, "exchange/mail-contacts", input);
            Expect(HttpStatusCode.OK, response);
            // A successful create answers with the new contact's id as plain number text.
            var id = int.Parse(response.Content.ReadAsStringAsync().Result);
            // Sending the same name again must be refused; only the message text is checked, not
            // the status.
            Assert.Contains("already exists", Send(HttpMethod.Post, "exchange/mail-contacts", input).Content.ReadAsStringAsync().Result);
            // An external address without an @ is refused with BadRequest.
            Expect(HttpStatusCode.BadRequest, Send(HttpMethod.Post, "exchange/mail-contacts", "{\"OrganizationId\":" + org.Id + ",\"ContactName\":\"eve\",\"ExternalEmailAddress\":\"eve-at-outside\"}"));
            Expect(HttpStatusCode.OK, Send(HttpMethod.Put, "exchange/mail-contacts/" + id + "/email-addresses/external", "{\"email\":\"ann@outside.example\"}"));

            // Single also proves that the two refused creates added nothing.
            var contact = List(org.Id).Single();
            Assert.Equal("Ann Outside", (string)contact["DisplayName"]);
            // The primary address is the contact name on the accepted domain, for example
            // ann@c.<domain>.
            Assert.Equal("ann@c." + domain, (string)contact["PrimaryAddress"]);
            Assert.Equal("ann@outside.example", (string)contact["ExternalEmailAddress"]);

            Expect(HttpStatusCode.OK, Send(HttpMethod.Delete, "exchange/mail-contacts/" + id));
            Assert.Empty(List(org.Id));
            // After deletion, a lookup by the same id answers NotFound.
            Expect(HttpStatusCode.NotFound, Send(HttpMethod.Get, "exchange/mail-contacts/" + id));
        }

        [Fact]
        public void Host_adds_mail_contacts_from_a_bulk_list_and_one_with_an_invalid_external_address_is_refused()
        {
            var org = NewOrganization(out var domain);
            Expect(HttpStatusCode.OK, Send(HttpMethod.Post, "exchange/mail-domains", "{\"OrganizationId\":" + org.Id + ",\"DomainName\":\"c." + domain + "\"}"));
            // Bulk items use Name where the single create uses ContactName.
            string Item(string name, string address) => "{\"OrganizationId\":" + org.Id + ",\"Name\":\"" + name + "\",\"DisplayName\":\"" + name + "\",\"ExternalEmailAddress\":\"" + address + "\"}";
            var invalid = "{\"MailContacts\":[" + Item("bob", "bob@outside.example") + "," + Item("eve", "eve-at-outside") + "]}";

            // The feasibility check reports each item separately; index 1 is the invalid eve
            // entry.
            var feasibility = Body(Send(HttpMethod.Put, "exchange/mail-contacts/" + org.Id + "/bulk-feasibility", invalid));
            Assert.False((bool)feasibility["AllowSubmit"]);
            Assert.Contains("not valid", (string)feasibility["MailContacts"][1]["ErrorMsg"]);
            // A bulk list with any invalid item is refused with Conflict as a whole, so bob is not
            // added either.
            Expect(HttpStatusCode.Conflict, Send(HttpMethod.Post, "exchange/mail-contacts/bulk", invalid));
            Assert.Empty(List(org.Id));

            Expect(HttpStatusCode.OK, Send(HttpMethod.Post, "exchange/mail-contacts/bulk", "{\"MailContacts\":[" + Item("bob", "bob@outside.example") + "," + Item("carol", "carol@outside.example") + "]}"));
            var contacts = List(org.Id);
            // The contacts are expected in the order they were submitted.
            Assert.Equal(new[] { "bob@outside.example", "carol@outside.example" }, contacts.Select(x => (string)x["ExternalEmailAddress"]));
        }
    }
}
