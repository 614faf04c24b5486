/*
 * Drives the panel's configuration routes end to end with the host signed in. Each test goes
 * through Send, which attaches Basic credentials made from a user name and a session token, and
 * Read, which asserts the status and parses the JSON body. Some tests first write rows straight
 * through UnitOfWork inside a UnitOfWorkScope and call Complete before the scope ends, so the rows
 * are there for the API calls that follow. Most names carry a fresh GUID, so repeated runs against
 * the same database do not collide. Where a test restores shared state, it does so in a finally
 * block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using BRARENEX.DAL.Core;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>The panel's configuration, messages, licence and logs through the API's own pipeline.</summary>
    public class PanelConfigurationTests
    {
        /// <summary>
        /// Host session token, fetched in the constructor. xUnit builds a new instance for each
        /// test, so every test signs in afresh. The token is used as the password half of the Basic
        /// header.
        /// </summary>
        private readonly string _token;

        public PanelConfigurationTests()
        {
            // The schema is ensured before signing in, because the sign-in below goes through the
            // API against this database.
            DatabaseSchema.EnsureCreated();
            _token = (string)ApiCoreTests.SignIn("host", "host-password")["Token"];
        }

        /// <summary>
        /// Sends as the host: the Basic header carries "host:" plus the session token, not the
        /// password. A body, when given, is serialised through JObject.FromObject, so anonymous
        /// objects become JSON with their property names as written.
        /// </summary>
        private HttpResponseMessage Send(HttpMethod method, string url, object body = null)
        {
            var request = new HttpRequestMessage(method, url);
            request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes("host:" + _token)));
            // With no body the request has no content at all; the error-log test relies on this to
            // make the API fail.
            if (body != null)
            {
                request.Content = new StringContent(JObject.FromObject(body).ToString(), Encoding.UTF8, "application/json");
            }
            return ApiStartTests.Send(request);
        }

        private JToken Read(HttpResponseMessage response, HttpStatusCode expected = HttpStatusCode.OK)
        {
            // The body is read before the status is asserted, so a failing assertion shows the
            // status and the body together.
            var body = response.Content == null ? "" : response.Content.ReadAsStringAsync().Result;
            Assert.True(response.StatusCode == expected, response.StatusCode + " " + body);
            // An empty body gives null instead of a JToken.Parse error; the notification test
            // relies on this after deleting.
            return body.Length == 0 ? null : JToken.Parse(body);
        }

        [Fact]
        public void A_custom_field_is_added_listed_changed_and_deleted()
        {
            var name = "field-" + Guid.NewGuid().ToString("N");
            // The POST response supplies CustomFieldId, and every later step addresses the field
            // by that id.
            var id = (int)Read(Send(HttpMethod.Post, "panel-conf/custom-fields", new { FieldName = name, IsGeneral = true }))["CustomFieldId"];

            // The list is filtered on IsGeneral=true, matching the flag set when the field was
            // added.
            Assert.Contains(Read(Send(HttpMethod.Get, "panel-conf/custom-fields?IsGeneral=true"))["Items"], x => (string)x["FieldName"] == name);
            // The PUT sends only the new name, and the response carries the changed field back.
            Assert.Equal(name + "-2", (string)Read(Send(HttpMethod.Put, "panel-conf/custom-fields/" + id, new { FieldName = name + "-2" }))["FieldName"]);
            Read(Send(HttpMethod.Delete, "panel-conf/custom-fields/" + id));
            // Once deleted, a GET by that id must answer 404.
            Read(Send(HttpMethod.Get, "panel-conf/custom-fields/" + id), HttpStatusCode.NotFound);
        }

        [Fact]
        public void A_custom_field_without_a_name_is_refused()
        {
            // An empty FieldName must be answered with 400.
            Read(Send(HttpMethod.Post, "panel-conf/custom-fields", new { FieldName = "" }), HttpStatusCode.BadRequest);
        }

        [Fact]
        public void A_log_rotation_is_added_read_changed_and_deleted()
        {
            var platform = "os-" + Guid.NewGuid().ToString("N");
            Read(Send(HttpMethod.Post, "log-rotation", new { PlatformName = platform, DaysLimit = 7 }));
            // A second POST for the same platform answers 409, even without DaysLimit, so the
            // platform name acts as the key.
            Read(Send(HttpMethod.Post, "log-rotation", new { PlatformName = platform }), HttpStatusCode.Conflict);
            // The change addresses the entry by PlatformName in the body, while reads and deletes
            // pass it as the platForm query parameter.
            Read(Send(HttpMethod.Put, "log-rotation", new { PlatformName = platform, DaysLimit = 30 }));
            Assert.Equal(30, (int)Read(Send(HttpMethod.Get, "log-rotation?platForm=" + platform))["DaysLimit"]);
            Read(Send(HttpMethod.Delete, "log-rotation?platForm=" + platform));
            Read(Send(HttpMethod.Get, "log-rotation?platForm=" + platform), HttpStatusCode.NotFound);
        }

        [Fact]
        public void The_error_log_lists_an_error_the_api_hit()
        {
            // A change with no body reaches the transaction with no input: the API answers 500 and logs it.
            var message = (string)Read(Send(HttpMethod.Put, "log-rotation"), HttpStatusCode.InternalServerError)["Message"];
            // Limit=5 caps the list, and the call that failed just before is expected to be among
            // those entries.
            var logs = Read(Send(HttpMethod.Get, "error-logs?Limit=5"));
            // Source holds the verb and path of the failed call, here "PUT /log-rotation"; First
            // throws if no entry matches.
            var logged = logs["ErrorLogs"].First(x => (string)x["Source"] == "PUT /log-rotation");
            Assert.Equal(message, (string)logged["Message"]);
            // The same message must come back when the entry is fetched by its Id.
            Assert.Equal(message, (string)Read(Send(HttpMethod.Get, "error-logs/" + logged["Id"]))["Message"]);
        }

        [Fact]
        public void An_email_template_is_added_listed_changed_and_deleted()
        {
            var name = "template-" + Guid.NewGuid().ToString("N");
            // The add response is not used. The template is found by its unique name in the list
            // under data.EmailTemplates, and Single requires exactly one match.
            Read(Send(HttpMethod.Post, "panel-email-conf/email-templates/advance-settings", new { TemplateName = name, Subject = "Hello", TemplateBody = "Body" }));
            var template = Read(Send(HttpMethod.Get, "panel-email-conf/email-templates?TemplateName=" + name))["data"]["EmailTemplates"].Single();
            var id = (int)template["EmailTemplateId"];

            Read(Send(HttpMethod.Put, "panel-email-conf/email-templates/" + id, new { TemplateName = name, Subject = "Changed", TemplateBody = "Body" }));
            // The change is read back by name through the advance-settings route rather than by
            // id.
            Assert.Equal("Changed", (string)Read(Send(HttpMethod.Get, "panel-email-conf/email-templates/advance-settings/" + name))["data"]["Subject"]);
            Read(Send(HttpMethod.Delete, "panel-email-conf/email-templates/" + id));
            // A second delete of the same id answers 403, not 404.
            Read(Send(HttpMethod.Delete, "panel-email-conf/email-templates/" + id), HttpStatusCode.Forbidden);
        }

        [Fact]
        public void A_ticket_is_opened_and_replied_to()
        {
            var ticket = Read(Send(HttpMethod.Post, "tickets", new { Subject = "Disk full", Description = "help" }));
            var id = (int)ticket["TicketId"];
            // A new ticket starts with status "Open".
            Assert.Equal("Open", (string)ticket["Status"]);

            Read(Send(HttpMethod.Post, "tickets/" + id + "/replies", new { Message = "Cleaned up" }));
            // Exactly one reply is expected: the one just posted.
            Assert.Equal("Cleaned up", (string)Read(Send(HttpMethod.Get, "tickets/" + id + "/replies"))["Responses"].Single()["Message"]);
            // An empty reply message is refused with 400 after the valid reply has been stored.
            Read(Send(HttpMethod.Post, "tickets/" + id + "/replies", new { Message = "" }), HttpStatusCode.BadRequest);
            Read(Send(HttpMethod.Delete, "tickets/" + id));
            // After the ticket is deleted, a GET by id answers 404.
            Read(Send(HttpMethod.Get, "tickets/" + id), HttpStatusCode.NotFound);
        }

        [Fact]
        public void A_message_sent_through_the_message_centre_is_read_by_its_recipient()
        {
            BRARENEX.DAL.Entities.User recipient;
            using (var scope = new UnitOfWorkScope())
            {
                // A second administrator: the rights checks pass and it reads as itself.
                recipient = new UnitOfWork().Repository<BRARENEX.DAL.Entities.User>().Add(new BRARENEX.DAL.Entities.User
                {
                    UserName = "msg-" + Guid.NewGuid().ToString("N"), Password = "secret", FullName = "Ada Lovelace", Email = "ada@example.test", IsHost = true, IsActive = true, CreatedDate = DateTime.Now
                });
                // Complete is called inside the scope so the new user is kept and can sign in
                // below.
                scope.Complete();
            }
            var subject = "hello-" + Guid.NewGuid().ToString("N");
            // ContactId is an array of user ids, here the recipient alone. The response's Id is
            // the message id that every later step uses.
            var sent = Read(Send(HttpMethod.Post, "message-center", new { MessageSubject = subject, MessageDescription = "body", ContactId = new[] { recipient.Id } }));
            Assert.Contains(Read(Send(HttpMethod.Get, "message-center/sent-messages"))["Messages"], x => (string)x["MessageSubject"] == subject);

            // The recipient signs in with its own password, and ApiCoreTests.Get sends as that
            // user instead of the host.
            var token = (string)ApiCoreTests.SignIn(recipient.UserName, "secret")["Token"];
            var received = JObject.Parse(ApiCoreTests.Get("message-center/received-messages", recipient.UserName, token).Content.ReadAsStringAsync().Result);
            var message = received["Messages"].Single(x => (string)x["MessageSubject"] == subject);
            // The received copy has the same Id as the sent message and starts unread.
            Assert.Equal((int)sent["Id"], (int)message["Id"]);
            Assert.False((bool)message["IsRead"]);
            // The recipient may open the message by its id.
            Assert.Equal(HttpStatusCode.OK, ApiCoreTests.Get("message-center/" + sent["Id"], recipient.UserName, token).StatusCode);

            // The host's id is read straight from the users table, because the host's reply names
            // its sender explicitly.
            int host;
            using (new UnitOfWorkScope())
                host = new UnitOfWork().Repository<BRARENEX.DAL.Entities.User>().FirstOrDefault(x => x.UserName == "host").Id;
            // the reply is mailed (with the seeded template, to the recipient's address): "Sent!"
            Func<int> mailsToRecipient = () => new UnitOfWork().Repository<BRARENEX.DAL.Entities.Email>().Count(x => x.ToAddress == recipient.Email);
            var mailed = mailsToRecipient();
            // The host replies as itself, and exactly one more mail to the recipient must follow.
            Read(Send(HttpMethod.Post, "message-center/" + sent["Id"] + "/message-replies", new { MessageId = (int)sent["Id"], SenderId = host, ReplySubject = "re: " + subject, ReplyMessage = "thanks" }));
            Assert.Equal(mailed + 1, mailsToRecipient());

            // the recipient replies without naming itself: the reply is stored as its own
            var reply = new HttpRequestMessage(HttpMethod.Post, "message-center/" + sent["Id"] + "/message-replies") { Content = new StringContent(JObject.FromObject(new { MessageId = (int)sent["Id"], ReplySubject = "re: re: " + subject, ReplyMessage = "welcome" }).ToString(), Encoding.UTF8, "application/json") };
            // The recipient's own name and token are used here rather than Send's host header.
            reply.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(recipient.UserName + ":" + token)));
            Read(ApiStartTests.Send(reply));
            // The stored reply is found by message id and subject. Its SenderId must be the
            // caller's id, because the body named no sender.
            Assert.Equal(recipient.Id, new UnitOfWork().Repository<BRARENEX.DAL.Entities.MessageReply>().Single(x => x.MessageId == (int)sent["Id"] && x.ReplySubject == "re: re: " + subject).SenderId);

            // a user who is not party to the message may not reply to it
            BRARENEX.DAL.Entities.User stranger;
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // Random.Next(100000) gives 0 to 99999, so roleId falls between 1000 and 100999.
                // The stranger gets a role of its own for the permission row below.
                var roleId = 1000 + new Random().Next(100000);
                stranger = uow.Repository<BRARENEX.DAL.Entities.User>().Add(new BRARENEX.DAL.Entities.User { UserName = "msg-" + Guid.NewGuid().ToString("N"), Password = "secret", RoleId = roleId, OwnerId = host, CreatedBy = host, IsActive = true, CreatedDate = DateTime.Now });
                // Reuses the MessageCenter category if one exists and adds it otherwise, so
                // repeated runs do not add it twice.
                var messages = uow.Repository<BRARENEX.DAL.Entities.PermissionCategory>().FirstOrDefault(x => x.Name == "MessageCenter") ?? uow.Repository<BRARENEX.DAL.Entities.PermissionCategory>().Add(new BRARENEX.DAL.Entities.PermissionCategory { Name = "MessageCenter" });
                // Gives the stranger's role input rights on the message centre.
                uow.Repository<BRARENEX.DAL.Entities.PermissionCategoryPermissions>().Add(new BRARENEX.DAL.Entities.PermissionCategoryPermissions { PermissionCategoryId = messages.Id, RoleId = roleId, AllocatedInput = true });
                scope.Complete();
            }
            // The stranger names itself as sender and the recipient as receiver of a reply to a
            // message it is not party to.
            var intruding = new HttpRequestMessage(HttpMethod.Post, "message-center/" + sent["Id"] + "/message-replies") { Content = new StringContent(JObject.FromObject(new { MessageId = (int)sent["Id"], SenderId = stranger.Id, ReceiverId = recipient.Id, ReplySubject = "re: " + subject, ReplyMessage = "me too" }).ToString(), Encoding.UTF8, "application/json") };
            // Signs the stranger in and sends with its own name and token.
            intruding.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(stranger.UserName + ":" + (string)ApiCoreTests.SignIn(stranger.UserName, "secret")["Token"])));
            // The reply must be refused with 403.
            Read(ApiStartTests.Send(intruding), HttpStatusCode.Forbidden);
            // No reply from the stranger may have been stored.
            Assert.Equal(0, new UnitOfWork().Repository<BRARENEX.DAL.Entities.MessageReply>().Count(x => x.MessageId == (int)sent["Id"] && x.SenderId == stranger.Id));
        }

        [Fact]
        public void Sign_in_applies_the_password_complexity_setting()
        {
            // The strict setting requires 40 characters and a digit. "host-password" has 13
            // characters and no digit, so it fails. The loose setting needs only 4 characters and
            // no digit, which it passes.
            var strict = new { ConfigurationItems = new[] { new { SystemName = "MinPasswordLength", Value = "40" }, new { SystemName = "RequireDigit", Value = "true" } } };
            var loose = new { ConfigurationItems = new[] { new { SystemName = "MinPasswordLength", Value = "4" }, new { SystemName = "RequireDigit", Value = "false" } } };
            try
            {
                // The new setting is applied before the next sign-in checks the password against
                // it.
                Read(Send(HttpMethod.Put, "panel-conf/password-complexity", strict));
                var items = Read(Send(HttpMethod.Get, "panel-conf/password-complexity"))["ConfigurationItems"];
                Assert.Equal("40", (string)items.Single(x => (string)x["SystemName"] == "MinPasswordLength")["Value"]);
                // Under the strict setting, sign-in reports IsPasswordUpdated as false.
                Assert.False((bool)ApiCoreTests.SignIn("host", "host-password")["IsPasswordUpdated"]);
            }
            finally
            {
                // The loose setting is restored even when an assertion fails, so other tests can
                // still sign in as the host.
                Read(Send(HttpMethod.Put, "panel-conf/password-complexity", loose));
            }
            // Under the loose setting the flag is absent, so the nullable cast gives null.
            Assert.Null((bool?)ApiCoreTests.SignIn("host", "host-password")["IsPasswordUpdated"]);
        }

        [Fact]
        public void A_notification_is_listed_read_and_deleted_by_its_user()
        {
            var title = "note-" + Guid.NewGuid().ToString("N");
            var hostId = (int)ApiCoreTests.SignIn("host", "host-password")["UserId"];
            // The notification is added directly through NotificationTransaction rather than over
            // HTTP, and its NotificationId is kept for the calls below.
            var id = new BRARENEX.Workflow.Apis.Transactions.NotificationTransaction(null, "test")
                .AddNotification(new BRARENEX.Workflow.Apis.Models.Notification.NotificationDto { UserId = hostId, Title = title, ActionURL = "/Trigger" }).NotificationId;

            // The new notification is listed for its user as unread.
            Assert.Contains(Read(Send(HttpMethod.Get, "notifications?UserId=" + hostId))["Items"], x => (string)x["Title"] == title && !(bool)x["IsRead"]);
            // Fetching the notification by id marks it read, which the second GET confirms.
            Read(Send(HttpMethod.Get, "notifications/" + id));
            Assert.True((bool)Read(Send(HttpMethod.Get, "notifications/" + id))["IsRead"]);
            Read(Send(HttpMethod.Delete, "notifications/" + id));
            // After deletion, a GET answers 200 with an empty body, which Read turns into null.
            Assert.Null(Read(Send(HttpMethod.Get, "notifications/" + id)));
        }

        [Fact]
        public void The_debug_log_level_is_read_and_set()
        {
            // The API's own NLog.config, as the hosted API loads it from its folder.
            NLog.LogManager.Configuration = new NLog.Config.XmlLoggingConfiguration(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../002_BRARENEXWorkflowApis/NLog.config"));
            // The "*" key holds the level for all loggers, which this configuration starts at
            // Info.
            Assert.Equal("Info", (string)Read(Send(HttpMethod.Get, "debug-logs"))["LogLevels"]["*"]);

            Read(Send(HttpMethod.Put, "debug-logs", new { LogLevels = new Dictionary<string, string> { { "*", "Debug" } } }));
            Assert.Equal("Debug", (string)Read(Send(HttpMethod.Get, "debug-logs"))["LogLevels"]["*"]);
            // An unknown level name is answered with 500.
            Read(Send(HttpMethod.Put, "debug-logs", new { LogLevels = new Dictionary<string, string> { { "*", "Loud" } } }), HttpStatusCode.InternalServerError);
            // A log file that does not exist is answered with 500.
            Read(Send(HttpMethod.Get, "debug-logs/no-such.log/logfile"), HttpStatusCode.InternalServerError);
        }

        [Fact]
        public void The_licence_service_refuses_the_details_and_a_made_up_key()
        {
            // The licence service stand-in on the port of LicenseServiceUrl in App.config.
            if (_licensing == null) _licensing = Licensing.LicenseService.Start(18702);
            int serverId;
            using (var scope = new UnitOfWorkScope())
            {
                // A server row with a unique name is added for the licence calls to address.
                serverId = new UnitOfWork().Repository<BRARENEX.DAL.Entities.Server>().Add(new BRARENEX.DAL.Entities.Server { Name = "lic-" + Guid.NewGuid().ToString("N"), Ip = "127.0.0.1" }).Id;
                scope.Complete();
            }

            var details = Read(Send(HttpMethod.Get, "license/" + serverId));
            // The HTTP status is 200, but the body reports 403, an inactive licence and no key.
            Assert.Equal(403, (int)details["StatusCode"]);
            Assert.False((bool)details["IsActive"]);
            Assert.Null((string)details["Key"]);

            // The key is refused with 400, a body Status of 0 and a message containing "refused".
            var key = Read(Send(HttpMethod.Post, "license", new { LicenseKey = "MADE-UP-KEY-1234", ServerId = serverId }), HttpStatusCode.BadRequest);
            Assert.Equal(0, (int)key["Status"]);
            Assert.Contains("refused", (string)key["Message"]);
            // An empty key with no server is refused with 400.
            Read(Send(HttpMethod.Post, "license", new { LicenseKey = "" }), HttpStatusCode.BadRequest);
        }

        /// <summary>
        /// Static so that one service serves every test instance for the whole run.
        /// </summary>
        private static Licensing.LicenseService _licensing;

        [Fact]
        public void A_servers_dedicated_users_and_a_users_load_balancer_are_saved_and_read_back()
        {
            // Record(0) supplies a server and a role, and the third value is discarded. Forget in
            // the finally block removes both.
            var (server, role, _) = ServersAreaTests.Record(0);
            try
            {
                // Assigns user 77 to the server as a shared user.
                Read(Send(HttpMethod.Post, $"customer-settings/{server.Id}/dedicated-server/byserver", new { AssignedUsers = new[] { new { UserId = 77, IsShared = true } } }));
                // The assignment reads back both ways: the user's list holds the server, and the
                // server's list holds user 77 alone.
                Assert.Contains(Read(Send(HttpMethod.Get, "customer-settings/77/dedicated-server/byuser"))["AssignedServers"], x => (int)x["ServerId"] == server.Id);
                Assert.Equal(77, (int)Read(Send(HttpMethod.Get, $"customer-settings/{server.Id}/dedicated-server/byserver"))["AssignedUsers"].Single()["UserId"]);

                // Sets this server as both the user's load balancer and its default.
                Read(Send(HttpMethod.Post, "customer-settings/77/load-balancer-settings", new { UserId = 77, UserLBSId = server.Id, DefaultLBSId = server.Id }));
                Assert.Equal(server.Name, (string)Read(Send(HttpMethod.Get, "customer-settings/77/load-balancer-settings"))["UserLBSName"]);
            }
            finally
            {
                // Clears the assignments with an empty list before the server is removed. It goes
                // through Send, not Read, so a failing status here does not throw during cleanup.
                Send(HttpMethod.Post, $"customer-settings/{server.Id}/dedicated-server/byserver", new { AssignedUsers = new object[0] });
                ServersAreaTests.Forget(server, role);
            }
        }

        [Fact]
        public void A_mail_sent_through_the_emails_routes_is_stored_listed_resent_and_deleted()
        {
            // A unique address means the list filtered by ToAddress holds only this mail.
            var to = "support-" + Guid.NewGuid().ToString("N") + "@example.test";
            Read(Send(HttpMethod.Post, "panel-email-conf/emails/invoice-email", new { EmailSubject = "Invoice 7", EmailBody = "<p>due</p>", ToEmailAddress = to }));
            var email = Read(Send(HttpMethod.Get, "panel-email-conf/emails?ToAddress=" + to))["Emails"].Single();
            // The mail is stored and marked sent.
            Assert.True((bool)email["IsSent"]);
            var id = (int)email["EmailId"];

            // A resend also reports IsSent.
            Assert.True((bool)Read(Send(HttpMethod.Put, "panel-email-conf/emails/" + id + "/resend"))["IsSent"]);
            Assert.Equal("Invoice 7", (string)Read(Send(HttpMethod.Get, "panel-email-conf/emails/" + id))["Subject"]);
            // Deletes by recipient address, which removes this mail.
            Read(Send(HttpMethod.Delete, "panel-email-conf/emails/sent-to/" + to));
            Read(Send(HttpMethod.Get, "panel-email-conf/emails/" + id), HttpStatusCode.NotFound);
            // A second delete for the same address finds nothing and answers 404.
            Read(Send(HttpMethod.Delete, "panel-email-conf/emails/sent-to/" + to), HttpStatusCode.NotFound);
        }

        [Fact]
        public void A_mail_without_an_address_is_refused()
        {
            // A mail without ToEmailAddress is refused with 400.
            Read(Send(HttpMethod.Post, "panel-email-conf/emails/invoice-email", new { EmailSubject = "Invoice 8", EmailBody = "due" }), HttpStatusCode.BadRequest);
        }

        [Fact]
        public void The_widgets_are_listed_with_their_state()
        {
            var name = "widget-" + Guid.NewGuid().ToString("N");
            BRARENEX.DAL.Entities.Widget widget;
            using (var scope = new UnitOfWorkScope())
            {
                // The widget is inserted directly with WidgetState true.
                widget = new UnitOfWork().Repository<BRARENEX.DAL.Entities.Widget>().Add(new BRARENEX.DAL.Entities.Widget { WidgetName = name, WidgetState = true });
                scope.Complete();
            }
            // The list lies under "Value", and Single picks the row with the unique name.
            var listed = Read(Send(HttpMethod.Get, "widgets"))["Value"].Single(x => (string)x["WidgetName"] == name);
            Assert.Equal(widget.WidgetID, (int)listed["WidgetID"]);
            Assert.True((bool)listed["WidgetState"]);
        }

        [Fact]
        public void The_display_settings_are_saved_the_background_agent_is_switched_off_and_a_blank_value_for_it_refused()
        {
            var path = "/srv/sites-" + Guid.NewGuid().ToString("N");
            // The PUT answers with the settings after the change, and the following GET shows the
            // change was stored.
            Assert.Equal(path, (string)Read(Send(HttpMethod.Put, "settings/display-settings", new { ConfigurationItems = new[] { new { Key = "WebsitePath", Value = path } } }))["WebsitePath"]);
            Assert.Equal(path, (string)Read(Send(HttpMethod.Get, "settings/display-settings"))["WebsitePath"]);

            // "false" is accepted as the value that switches the background agent off.
            Read(Send(HttpMethod.Put, "settings/display-settings", new { ConfigurationItems = new[] { new { Key = "BackgroundAgentActive", Value = "false" } } }));
            var refused = Send(HttpMethod.Put, "settings/display-settings", new { ConfigurationItems = new[] { new { Key = "BackgroundAgentActive", Value = "" } } });
            Assert.Equal(HttpStatusCode.BadRequest, refused.StatusCode);
            // The refusal's body is checked as raw text rather than through Read.
            Assert.StartsWith("The Background agent is not configured", refused.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void The_exchange_hybrid_settings_keep_only_their_own_keys()
        {
            var server = "hybrid-" + Guid.NewGuid().ToString("N");
            // The keys S1 and WebsitePath are sent to the exchange hybrid route.
            var saved = Read(Send(HttpMethod.Put, "exchange-hybrid-settings", new { ConfigurationItems = new[] { new { Key = "S1", Value = server }, new { Key = "WebsitePath", Value = "/nowhere" } } }))["ServerConfiguration"];
            // S1 is kept with the value sent.
            Assert.Equal(server, (string)saved.Single(x => (string)x["SettingName"] == "S1")["Value"]);
            // WebsitePath is left out of what this route saved.
            Assert.DoesNotContain(saved, x => (string)x["SettingName"] == "WebsitePath");
            // The display setting is not changed to "/nowhere".
            Assert.NotEqual("/nowhere", (string)Read(Send(HttpMethod.Get, "settings/display-settings"))["WebsitePath"]);
        }

        [Fact]
        public void A_click_app_update_is_seen_and_its_install_refused_by_the_activation_service()
        {
            var hostId = (int)ApiCoreTests.SignIn("host", "host-password")["UserId"];
            // A first check is made before the stored versions are lowered, and only its status is
            // asserted.
            Read(Send(HttpMethod.Put, "third-party-apps/check-click-app-update"));
            using (var scope = new UnitOfWorkScope())
            {
                // The host last saw version 1.0 of the ClickApp; 2.0 is installed (App.config).
                var repository = new UnitOfWork().Repository<BRARENEX.DAL.Entities.UserAppConfiguration>();
                // Only the host's rows with Status set are changed, each to version "1.0".
                foreach (var row in repository.Where(x => x.UserId == hostId && x.Status).ToList())
                {
                    row.Version = "1.0";
                    repository.Update(row);
                }
                scope.Complete();
            }
            // With "1.0" stored, the check now answers true.
            Assert.True((bool)Read(Send(HttpMethod.Put, "third-party-apps/check-click-app-update")));

            // Stores key "1" with the temp folder as its value.
            Read(Send(HttpMethod.Put, "third-party-apps", new { ConfigurationItems = new[] { new { Key = "1", Value = Path.GetTempPath() } } }));
            // The stored app is read back with the name "ClickUp".
            Assert.Equal("ClickUp", (string)Read(Send(HttpMethod.Get, "third-party-apps"))["ThirdPartyAppSettings"]["Name"]);
            // Caches update info with version 9.0 under "ClickAppUpdateInfo" for one minute, for
            // the install call to use. The finally block removes it, so other tests do not see it.
            System.Runtime.Caching.MemoryCache.Default.Set("ClickAppUpdateInfo", new BRARENEX.Workflow.Apis.Models.ThirdPartyAppConfig.UpdateInfo { ProductVersion = new Version(9, 0) }, DateTimeOffset.Now.AddMinutes(1));
            try
            {
                var install = Read(Send(HttpMethod.Put, "third-party-apps/click-app-update"));
                // The HTTP status is 200, but the body carries Status 400 and a single Info line
                // containing "refuses".
                Assert.Equal(400, (int)install["Status"]);
                Assert.Contains("refuses", (string)install["Info"].Single());
            }
            finally
            {
                System.Runtime.Caching.MemoryCache.Default.Remove("ClickAppUpdateInfo");
            }
        }

        [Fact]
        public void The_panel_configuration_of_a_server_role_is_read_by_platform()
        {
            var platform = "platform-" + Guid.NewGuid().ToString("N");
            // Adds a cluster configuration for the unique platform with role "HyperV" and provider
            // "provider-a", directly through the transaction.
            new BRARENEX.Workflow.Apis.Transactions.ClusterConfigurationsTransaction(null, "test").AddUpdateClusterConfigurations(1, false, platform, "HyperV", "provider-a");

            // The role goes in the path and the platform in the query, and Single expects one
            // configuration.
            var configuration = Read(Send(HttpMethod.Get, "panel-configuration/HyperV?platform=" + platform))["ClusterConfigurations"].Single();
            Assert.Equal("provider-a", (string)configuration["ProviderList"]);
            // An unknown role gives an empty list rather than 404.
            Assert.Empty(Read(Send(HttpMethod.Get, "panel-configuration/no-such-role?platform=" + platform))["ClusterConfigurations"]);
        }
    }
}
