/*
 * Exercises the API's exchange/mailboxes routes over HTTP with Send, Expect and Body from
 * RecordedExchangeServer. Each test makes a new organization and deletes its mailboxes at the end.
 * Add posts a user mailbox, then finds its id by user name in the organization's list, so the
 * tests work with ids the API assigned. One test calls ExgMailboxTransaction directly, with users
 * written through a UnitOfWorkScope, to check that access depends on the calling user.
 */
using System;
using System.Linq;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>The API's user mailboxes (exchange/mailboxes) as the host, on a recorded Exchange server whose agent is the stand-in.</summary>
    public class ExgMailboxTests : RecordedExchangeServer, IClassFixture<ConfiguredAgentsFixture>
    {
        public ExgMailboxTests() : base("exgmbx-")
        {
        }

        private static readonly HttpMethod Put = new HttpMethod("PUT");

        /// <summary>
        /// Posts the mailbox and expects the given status, OK by default, then reads the
        /// organization's list. Single throws if the user name is missing or repeated. After a
        /// Conflict it returns the earlier mailbox's id, because the refused add leaves only one
        /// entry with that name.
        /// </summary>
        private int Add(int organizationId, string user, string domain, HttpStatusCode expected = HttpStatusCode.OK)
        {
            Expect(expected, Send(HttpMethod.Post, "exchange/mailboxes", "{\"OrganizationId\":" + organizationId + ",\"DisplayName\":\"" + user + "\",\"UserName\":\"" + user + "\",\"DomainName\":\"" + domain + "\",\"Password\":\"Pass-word1\",\"MailboxType\":\"UserMailbox\"}"));
            var list = Body(Send(HttpMethod.Get, "exchange/mailboxes?OrganizationId=" + organizationId));
            return (int)list["Mailboxes"].Single(x => (string)x["UserName"] == user)["Id"];
        }

        [Fact]
        public void Host_creates_changes_disables_and_deletes_a_user_mailbox_and_its_address_is_not_taken_twice()
        {
            var org = NewOrganization(out var domain);
            var id = Add(org.Id, "ann", domain);
            // The same user and domain again must answer 409 Conflict because the address is
            // already taken.
            Add(org.Id, "ann", domain, HttpStatusCode.Conflict);
            var other = Add(org.Id, "bob", domain);
            var url = "exchange/mailboxes/" + id;

            // Each change is a PUT on a sub-route of the mailbox and is checked by a GET on the
            // same sub-route.
            Expect(HttpStatusCode.OK, Send(Put, url + "/general-properties", "{\"DisplayName\":\"Ann Bell\"}"));
            Expect(HttpStatusCode.OK, Send(Put, url + "/change-password", "{\"NewPassword\":\"New-pass2\"}"));
            Assert.Equal("Ann Bell", (string)Body(Send(HttpMethod.Get, url + "/general-properties"))["DisplayName"]);
            Expect(HttpStatusCode.OK, Send(HttpMethod.Post, url + "/email-addresses", "{\"EmailAddress\":\"a.bell@" + domain + "\"}"));
            Assert.Contains("a.bell@" + domain, Body(Send(HttpMethod.Get, url + "/email-addresses"))["EmailAddresses"].Select(x => (string)x));

            Expect(HttpStatusCode.OK, Send(Put, url + "/send-as-permissions", "{\"ExchangeRecipients\":[{\"EmailAddress\":\"bob@" + domain + "\"}]}"));
            Assert.Equal("bob@" + domain, (string)Body(Send(HttpMethod.Get, url + "/send-as-permissions"))["ExchangeRecipients"][0]["EmailAddress"]);
            Expect(HttpStatusCode.OK, Send(Put, url + "/forwarding-address", "{\"IsForwardSet\":true,\"EmailAddress\":\"desk@example.org\",\"DeliverToBoth\":true}"));
            Assert.Equal("desk@example.org", (string)Body(Send(HttpMethod.Get, url + "/forwarding-address"))["ForwardingAddress"]);
            Expect(HttpStatusCode.OK, Send(Put, url + "/litigation-hold", "{\"LitigationHoldEnabled\":true}"));
            Assert.True((bool)Body(Send(HttpMethod.Get, url + "/litigation-hold"))["LitigationHoldEnabled"]);
            // A new mailbox's stats report zero items.
            Assert.Equal(0, (int)Body(Send(HttpMethod.Get, url + "/stats"))["ItemCount"]);

            // Disabling sets MailboxAccountStatus false, as the mailbox's own GET then shows.
            Expect(HttpStatusCode.OK, Send(Put, url + "/enable-disable", "{\"MailboxAccountStatus\":false}"));
            Assert.False((bool)Body(Send(HttpMethod.Get, url))["Mailbox"]["MailboxAccountStatus"]);

            // After the delete, the mailbox GET answers 404. The second mailbox, used only as the
            // send-as target, is deleted too.
            Expect(HttpStatusCode.OK, Send(HttpMethod.Delete, url));
            Expect(HttpStatusCode.NotFound, Send(HttpMethod.Get, url));
            Expect(HttpStatusCode.OK, Send(HttpMethod.Delete, "exchange/mailboxes/" + other));
        }

        [Fact]
        public void A_mailboxs_account_expiry_is_set_read_and_cleared_and_a_set_without_a_date_is_refused()
        {
            var org = NewOrganization(out var domain);
            var id = Add(org.Id, "ida", domain);
            var url = "exchange/mailboxes/" + id + "/account-expiry";
            // Setting an expiry takes a date with IsAccntExpirySet true. The flag without a date
            // answers 400, and false clears the setting.
            Expect(HttpStatusCode.OK, Send(Put, url, "{\"MailboxId\":" + id + ",\"AccountExpiryDate\":\"2027-01-31T00:00:00\",\"IsAccntExpirySet\":true}"));
            var expiry = Body(Send(HttpMethod.Get, url));
            Assert.Equal(new DateTime(2027, 1, 31), (DateTime)expiry["AccountExpiryDate"]);
            Assert.True((bool)expiry["IsAccntExpirySet"]);
            Expect(HttpStatusCode.BadRequest, Send(Put, url, "{\"MailboxId\":" + id + ",\"IsAccntExpirySet\":true}"));
            Expect(HttpStatusCode.OK, Send(Put, url, "{\"MailboxId\":" + id + ",\"IsAccntExpirySet\":false}"));
            Assert.False((bool)Body(Send(HttpMethod.Get, url))["IsAccntExpirySet"]);
            Expect(HttpStatusCode.OK, Send(HttpMethod.Delete, "exchange/mailboxes/" + id));
        }

        [Fact]
        public void A_mailboxs_archive_is_enabled_read_and_disabled_and_a_second_one_is_refused()
        {
            var org = NewOrganization(out var domain);
            var id = Add(org.Id, "liv", domain);
            var url = "exchange/mailboxes/" + id + "/archive-mailbox";
            // No archive exists at first, so the GET answers 404. A second enable while one exists
            // answers 400.
            Expect(HttpStatusCode.NotFound, Send(HttpMethod.Get, url));
            Expect(HttpStatusCode.OK, Send(HttpMethod.Post, url, "{\"ArchiveName\":\"Liv archive\"}"));
            Assert.True((bool)Body(Send(HttpMethod.Get, url))["IsEnabled"]);
            Expect(HttpStatusCode.BadRequest, Send(HttpMethod.Post, url, "{\"ArchiveName\":\"Liv archive\"}"));
            // Disabling keeps the archive's name, but IsEnabled then reads false.
            Expect(HttpStatusCode.OK, Send(Put, url + "/enable-disable", "{\"IsDisabledArchiveMailbox\":true}"));
            var archive = Body(Send(HttpMethod.Get, url));
            Assert.Equal("Liv archive False", (string)archive["ArchiveName"] + " " + (bool)archive["IsEnabled"]);
            Expect(HttpStatusCode.OK, Send(HttpMethod.Delete, "exchange/mailboxes/" + id));
        }

        [Fact]
        public void A_mailboxs_photo_is_set_read_and_removed_once()
        {
            var org = NewOrganization(out var domain);
            var id = Add(org.Id, "cat", domain);
            // The photo bytes go as base64 in the JSON and come back unchanged in PictuureBytes. A
            // second removal answers 404 because nothing is left to remove.
            Expect(HttpStatusCode.OK, Send(HttpMethod.Post, "exchange/mailboxes/set-userphoto", "{\"MailboxId\":" + id + ",\"AccessToken\":\"t\",\"Image\":\"AQID\",\"PictuureBytes\":\"AQID\"}"));
            Assert.Equal("AQID", (string)Body(Send(HttpMethod.Get, "exchange/mailboxes/" + id + "/get-userphoto"))["PictuureBytes"]);
            Expect(HttpStatusCode.OK, Send(HttpMethod.Post, "exchange/mailboxes/" + id + "/remove-userphoto"));
            Expect(HttpStatusCode.NotFound, Send(HttpMethod.Post, "exchange/mailboxes/" + id + "/remove-userphoto"));
            Expect(HttpStatusCode.OK, Send(HttpMethod.Delete, "exchange/mailboxes/" + id));
        }
    

        [Fact]
        public void A_mailbox_is_reached_by_the_host_and_not_by_a_user_outside_its_organization()
        {
            var org = NewOrganization(out var domain);
            var id = Add(org.Id, "dan", domain);
            User stranger;
            int hostId;
            // The host is read and the new user is added in one UnitOfWorkScope, completed before
            // the transaction is called.
            using (var scope = new UnitOfWorkScope())
            {
                hostId = new UnitOfWork().Repository<User>().First(u => u.UserName == "host").Id;
                // A random name keeps the user unique across runs; the user is tied to no
                // organization here.
                stranger = new UnitOfWork().Repository<User>().Add(new User { UserName = "exg-" + Guid.NewGuid().ToString("N"), Password = "secret", RoleId = 7, IsActive = true, CreatedDate = DateTime.Now });
                scope.Complete();
            }
            // The transaction is called with user ids. The new user gets null details and an empty
            // list for the organization; the host user gets the mailbox with its address.
            var mailboxes = new BRARENEX.Workflow.Apis.Transactions.ExgMailboxTransaction(null, "test");
            Assert.Null(mailboxes.GetExgMailboxDetailsAsync(id, stranger.Id).Result);
            Assert.Empty(mailboxes.GetAllExgMailboxsAsync(stranger.Id, new BRARENEX.Workflow.Apis.Models.Exchange.ExgMailboxSearchDto { OrganizationId = org.Id }).Result.Mailboxes);
            Assert.Equal("dan@" + domain, mailboxes.GetExgMailboxDetailsAsync(id, hostId).Result.EmailAddress);
            Expect(HttpStatusCode.OK, Send(HttpMethod.Delete, "exchange/mailboxes/" + id));
        }
    

        [Fact]
        public void A_pst_export_is_queued_once_until_it_is_cancelled()
        {
            var org = NewOrganization(out var domain);
            var id = Add(org.Id, "eve", domain);
            // The request names the mailbox, the class's server role, a request name and two
            // paths. Backslashes are escaped twice, once for C# and once for JSON.
            var request = "{\"MailboxId\":" + id + ",\"ServerRoleId\":" + _role.Id + ",\"RequestNameGuid\":\"eve-export\",\"PstExportPath\":\"\\\\\\\\share\\\\eve.pst\",\"ExportDetails\":{\"LocalMachinePath\":\"C:\\\\pst\"}}";
            var queued = Send(HttpMethod.Post, "exchange/mailboxes/pst-export", request);
            Expect(HttpStatusCode.OK, queued);
            Assert.False(string.IsNullOrEmpty((string)Body(queued)["ReferenceNumber"]));
            // A second export of the same mailbox while the first is queued answers 400. After the
            // MbxPstExportRequest is cancelled, the same request is accepted again.
            Expect(HttpStatusCode.BadRequest, Send(HttpMethod.Post, "exchange/mailboxes/pst-export", request));
            Expect(HttpStatusCode.OK, Send(Put, "exchange/mailboxes/" + id + "/pst-cancel-request/MbxPstExportRequest"));
            Expect(HttpStatusCode.OK, Send(HttpMethod.Post, "exchange/mailboxes/pst-export", request));
            Expect(HttpStatusCode.OK, Send(HttpMethod.Delete, "exchange/mailboxes/" + id));
        }
    }
}
