/*
 * Checks that user and Exchange changes sent through the API are only queued, and take effect once
 * the Exchange services' transaction processes its queue synchronously. The user test works on the
 * live database and sign-in: it creates a uniquely named user, then pairs each route call with a
 * DoQueuedOperationsSync run and uses sign-in to prove the change landed only after the run. The
 * Exchange tests reuse the organization, token, server and role set up by RecordedExchangeServer,
 * and query the server's Exchange endpoint before and after the queue run.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using BRARENEX.Common.Provisioning.Dtos.Exchange;
using BRARENEX.Common.Constants;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using Autofac;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>The queued operations of the users routes, carried out by the Exchange services' processor (services/exchange-queued-op).</summary>
    public class QueuedOperationsTests
    {
        [Fact]
        public void Disable_enable_password_and_delete_of_a_user_take_effect_once_the_queued_operations_run()
        {
            // The schema must exist before signing in or adding users.
            DatabaseSchema.EnsureCreated();
            var token = (string)ApiCoreTests.SignIn("host", "host-password")["Token"];
            // The GUID suffix keeps the user name unique across runs, so the First lookup below
            // finds this test's row only.
            var name = "queued-" + Guid.NewGuid().ToString("N");
            Func<HttpMethod, string, object, HttpStatusCode> send = (method, url, body) => UsersTests.Send(method, url, body, "host", token).StatusCode;
            Assert.Equal(HttpStatusCode.Created, send(HttpMethod.Post, "panel-users", new { UserName = name, Password = "secret1", FullName = "Customer", Email = name + "@localhost.localdomain", RoleId = 7 }));
            int id;
            // The id is read back from the database, and the scope is completed so that read is
            // committed.
            using (var scope = new UnitOfWorkScope())
            {
                id = new UnitOfWork().Repository<User>().First(u => u.UserName == name).Id;
                scope.Complete();
            }
            // Resolved from the API's container, so the processor works on the same configuration
            // and database as the routes.
            var processor = AutofacWebApiConfig.Container.Resolve<IExchangeServicesTransaction>();
            Func<string, bool> signsIn = password => (bool)ApiCoreTests.SignIn(name, password)["Success"];

            // Disable answers OK, yet the old password still signs in until the queue runs, which
            // shows the change is deferred.
            Assert.Equal(HttpStatusCode.OK, send(HttpMethod.Put, "panel-users/" + id + "/disable", new { }));
            Assert.True(signsIn("secret1"));
            processor.DoQueuedOperationsSync(false);
            Assert.False(signsIn("secret1"));

            // Enable is sent with a null body, unlike disable's empty object; both are expected to
            // answer OK.
            Assert.Equal(HttpStatusCode.OK, send(HttpMethod.Put, "panel-users/" + id + "/enable", null));
            processor.DoQueuedOperationsSync(false);
            Assert.True(signsIn("secret1"));

            Assert.Equal(HttpStatusCode.OK, send(HttpMethod.Put, "panel-users/" + id + "/change-password", new { Password = "secret2" }));
            processor.DoQueuedOperationsSync(false);
            Assert.True(signsIn("secret2"));

            Assert.Equal(HttpStatusCode.OK, send(HttpMethod.Delete, "panel-users/" + id, null));
            processor.DoQueuedOperationsSync(false);
            // Once the delete has run, reading the user answers BadRequest rather than NotFound.
            Assert.Equal(HttpStatusCode.BadRequest, send(HttpMethod.Get, "panel-users/" + id, null));
            using (var scope = new UnitOfWorkScope())
            {
                // Five rows are expected, matching the five route calls above, all Completed after
                // the last queue run.
                var states = new UnitOfWork().Repository<QueuedOperation>().Where(q => q.UserId == id).Select(q => q.StatusId).ToList();
                scope.Complete();
                Assert.Equal(Enumerable.Repeat((int)QueuedOperationStatus.Completed, 5), states);
            }
        }
    }

    /// <summary>An Exchange route's queued operation (a public folder mail-enabled) carried out on the stand-in by the same processor.</summary>
    public class QueuedExchangeOperationsTests : RecordedExchangeServer, IClassFixture<ConfiguredAgentsFixture>
    {
        public QueuedExchangeOperationsTests() : base("qo-")
        {
        }

        [Fact]
        public void A_public_folder_is_mail_enabled_on_its_server_once_the_queued_operation_runs()
        {
            // NewOrganization supplies the organization and its domain; the folder name is an
            // address in that domain.
            var org = NewOrganization(out var domain);
            var name = "news@" + domain;
            // Builds its own request so it can set MS_IsLocal, the Web API request property
            // holding a Lazy<bool>, marking the call as coming from the local machine.
            Func<HttpMethod, string, string, HttpResponseMessage> local = (method, url, json) =>
            {
                var request = new HttpRequestMessage(method, url) { Content = new StringContent(json, Encoding.UTF8, "application/json") };
                request.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes("host:" + _token)));
                request.Properties["MS_IsLocal"] = new Lazy<bool>(() => true);
                return ApiStartTests.Send(request);
            };
            Expect(HttpStatusCode.Created, local(HttpMethod.Post, "exchange/public-folders", "{\"OrganizationId\":" + org.Id + ",\"PFName\":\"" + name + "\"}"));
            // The organization is new and holds only this folder, so the list's first item is it.
            var id = (int)Body(Send(HttpMethod.Get, "exchange/public-folders?OrganizationId=" + org.Id))["Items"][0]["Id"];
            var exchange = new BRARENEX.Workflow.Apis.Transactions.EndpointsTransaction().GetExchangeServerEndpoint(_server.Ip);
            // Counts the folder's e-mail addresses on the Exchange endpoint, treating a null
            // result or a null list as 0.
            Func<int> addresses = () => exchange.GetPublicFolderEmailAddresses(new ExchangePFSettingPDto { OrganizationName = org.SystemName, Identity = name })?.EmailAddresses?.Count ?? 0;

            // The route answers OK but the count is still 0 afterwards, so the mail-enable only
            // happens when the queue runs.
            Expect(HttpStatusCode.OK, local(HttpMethod.Put, "exchange/public-folders/" + id + "/enable-disable", "{\"OperationVerb\":2}"));
            Assert.Equal(0, addresses());
            AutofacWebApiConfig.Container.Resolve<IExchangeServicesTransaction>().DoQueuedOperationsSync(false);
            Assert.NotEqual(0, addresses());
        }

        [Fact]
        public void A_pst_import_queued_for_a_mailbox_is_made_on_its_server_once_the_queued_operation_runs_and_one_for_an_unknown_mailbox_refused()
        {
            var org = NewOrganization(out var domain);
            Expect(HttpStatusCode.OK, Send(HttpMethod.Post, "exchange/mailboxes", "{\"OrganizationId\":" + org.Id + ",\"DisplayName\":\"pia\",\"UserName\":\"pia\",\"DomainName\":\"" + domain + "\",\"Password\":\"Pass-word1\",\"MailboxType\":\"UserMailbox\"}"));
            var mailbox = new UnitOfWork().Repository<ExgMailbox>().First(m => m.OrganizationId == org.Id);
            // The UNC path is escaped twice, once for C# and once for JSON, so the value sent is
            // \\share\pia.pst; the request name pia-import is what the endpoint reports after the
            // run.
            Func<int, string> import = id => "{\"MailboxId\":" + id + ",\"ServerRoleId\":" + _role.Id + ",\"RequestNameGuid\":\"pia-import\",\"PstImportPath\":\"x\",\"ImportDetails\":{\"UploadNSPath\":\"\\\\\\\\share\\\\pia.pst\"}}";
            // int.MaxValue is a mailbox id that no row has, so the route answers NotFound.
            Expect(HttpStatusCode.NotFound, Send(HttpMethod.Post, "exchange/mailboxes/pst-import", import(int.MaxValue)));
            Expect(HttpStatusCode.OK, Send(HttpMethod.Post, "exchange/mailboxes/pst-import", import(mailbox.Id)));
            var status = "exchange/mailboxes/" + _role.Id + "/" + mailbox.Id + "/pst-import";
            // Before the run, the status route for this role and mailbox reports an import in
            // progress.
            Assert.True((bool)Body(Send(HttpMethod.Get, status))["IsPstImportAlreadyInProgress"]);

            AutofacWebApiConfig.Container.Resolve<IExchangeServicesTransaction>().DoQueuedOperationsSync(false);
            // After the run the status route answers NoContent, and the queued row with
            // OperationTypeId 402 for this mailbox must be listed as Completed.
            Expect(HttpStatusCode.NoContent, Send(HttpMethod.Get, status));
            var operation = new UnitOfWork().Repository<QueuedOperation>().Single(q => q.ItemSourceId == mailbox.Id && q.OperationTypeId == 402);
            var listed = Body(Send(HttpMethod.Get, "queued-operations?OperationTypeId=402"))["data"]["QueuedOperations"].Single(q => (int)q["Id"] == operation.Id);
            Assert.Equal((int)QueuedOperationStatus.Completed, (int)listed["StatusId"]);
            var exchange = new BRARENEX.Workflow.Apis.Transactions.EndpointsTransaction().GetExchangeServerEndpoint(_server.Ip);
            Assert.Equal("pia-import", exchange.GetExgMbImportReqStat(new ExgMbImportExportReqStatInputPDto { OrganizationName = org.SystemName, Identity = mailbox.ResourceId }).Name);
        }
    }
}
