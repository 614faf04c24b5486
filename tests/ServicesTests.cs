/*
 * Drives the scheduled jobs under services/ the way the background agent does, each as a PUT sent
 * as the host, then checks what the job left in the database, on disk or in its answer. The tests
 * build on the recorded Exchange server and organizations of the base class, created with the
 * "svc-" prefix, and on the configured-agents class fixture. Add commits one row in its own scope.
 * Customer builds a customer of the host with a 1 MB disk plan that is due today. The usage,
 * over-usage, e-mail, disabling and billing checks all start from that customer.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using BRARENEX.Common.Provisioning.Dtos.Exchange;
using LogRotation = BRARENEX.DAL.LogRotation;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>The scheduled services (services/...) as the background agent calls them: signed in as the host.</summary>
    public class ServicesTests : RecordedExchangeServer, IClassFixture<ConfiguredAgentsFixture>
    {
        public ServicesTests() : base("svc-")
        {
        }

        /// <summary>
        /// Every job is a PUT to "services/" plus the job name, with any argument, such as a server
        /// id, added to the path.
        /// </summary>
        private HttpResponseMessage Run(string job) => Send(new HttpMethod("PUT"), "services/" + job);

        /// <summary>
        /// Commits the row in its own scope and hands back what the repository's Add returned, so
        /// the caller can use the saved row's Id at once.
        /// </summary>
        private static T Add<T>(T row) where T : BRARENEX.DAL.Core.Base.BusinessBaseObject, new()
        {
            using (var scope = new UnitOfWorkScope())
            {
                row = new UnitOfWork().Repository<T>().Add(row);
                scope.Complete();
                return row;
            }
        }

        /// <summary>A customer of the host with a sold plan (due today) that allows it 1 MB of disk space.</summary>
        private static User Customer()
        {
            // Ten hex digits of a GUID keep the name short yet unique per run; the e-mail address
            // is built from it, so the e-mail check can find the one Email sent to this customer.
            var name = "cust-" + Guid.NewGuid().ToString("N").Substring(0, 10);
            // The host user must already exist; First throws if it does not.
            var host = new UnitOfWork().Repository<User>().First(u => u.UserName == "host");
            var customer = Add(new User { UserName = name, Password = "Pass-word1", Email = name + "@example.org", OwnerId = host.Id, IsActive = true, CreatedDate = DateTime.Now });
            // A Price of 10 and a Quantity of 1 on the sold plan are what the billing test expects
            // to see invoiced as 10.
            var plan = Add(new Plan { Name = name, OwnerId = host.Id, Price = 10, Period = 1, CreatedDate = DateTime.Now });
            // The 1 here is the disk limit that the over-usage message reports as "of 1 MB".
            Add(new PlanResource { PlanId = plan.Id, Name = "DiskSpace", Quantity = 1 });
            // NextInvoiceDate is today, so the billing job treats the plan as due.
            Add(new SoldPlan { PlanId = plan.Id, UserId = customer.Id, OwnerId = host.Id, Quantity = 1, State = "Active", NextInvoiceDate = DateTime.Today, CreatedDate = DateTime.Now });
            return customer;
        }

        [Fact]
        public void Usage_is_read_from_the_agent_and_a_customer_past_its_plan_is_found_told_and_disabled()
        {
            // The jobs run in the order the assertions need: usage is read first, then the
            // over-usage check must name the customer, then an Email to the customer must be sent,
            // and finally the account must be inactive.
            var customer = Customer();
            var org = NewOrganization(out var domain);
            using (var scope = new UnitOfWorkScope())
            {
                // The organization is given to the customer so that the mailbox's usage is
                // recorded under the customer's Id, which both usage sums filter on.
                org.OwnerId = customer.Id;
                new UnitOfWork().Repository<Organization>().Update(org);
                scope.Complete();
            }
            Expect(HttpStatusCode.OK, Send(HttpMethod.Post, "exchange/mailboxes", "{\"OrganizationId\":" + org.Id + ",\"DisplayName\":\"ann\",\"UserName\":\"ann\",\"DomainName\":\"" + domain + "\",\"Password\":\"Pass-word1\",\"MailboxType\":\"UserMailbox\"}"));
            var mailbox = new UnitOfWork().Repository<ExgMailbox>().First(m => m.OrganizationId == org.Id);
            var pst = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pst");
            // 3 × 1048576 bytes is 3 MB of zeros. Once imported into the mailbox, it makes the
            // disk usage 3 against the plan's limit of 1, hence "3 of 1 MB".
            File.WriteAllBytes(pst, new byte[3 * 1048576]);
            // The import is asked of the agent endpoint for the recorded server's IP directly, not
            // through the API.
            Assert.True(new BRARENEX.Workflow.Apis.Transactions.EndpointsTransaction().GetExchangeServerEndpoint(_server.Ip)
                .CreateMailboxImportRequest(new ExchangeMailboxImportRequestPDto { OrganizationName = org.SystemName, Identity = mailbox.ResourceId, FilePath = pst }).IsSucceed);

            Run("disk-usage");
            Run("bandwidth-usage");
            // The third argument is the precision of the double comparison: the sum must round to
            // 3 at three decimal places.
            Assert.Equal(3, new UnitOfWork().Repository<DiskUsage>().Where(x => x.UserId == customer.Id && x.RecordId == mailbox.Id).Sum(x => x.UsageQuantity), 3);
            Assert.Equal(3, new UnitOfWork().Repository<BandWidthUsage>().Where(x => x.UserId == customer.Id).Sum(x => x.UsageQuantity), 3);

            Assert.Contains(customer.UserName + " (3 of 1 MB)", Body(Run("disk-over-usage"))["Message"].ToString());
            Run("send-emails");
            Assert.True(new UnitOfWork().Repository<Email>().Single(x => x.ToAddress == customer.Email).IsSent);
            Run("disableusers");
            Assert.False(new UnitOfWork().Repository<User>().Get(customer.Id).IsActive);
        }

        [Fact]
        public void The_websites_statistics_are_sent_to_the_metadata_service()
        {
            // The metadata service stand-in on the port of HcInfoServiceUrl in App.config.
            if (_metadata == null) _metadata = MetadataService.WebsitesMetadataService.Start(18704);
            Add(new Website { DisplayName = "stats", DomainName = "stats.example", ServerId = _server.Id, CreatedDate = DateTime.Now });
            Expect(HttpStatusCode.OK, Run("web-stats"));
            // Each line of websites-metadata.jsonl is a JSON array, and the last line holds the
            // latest report sent. This server's entry is picked from it by ServerId.
            var sent = Newtonsoft.Json.Linq.JArray.Parse(File.ReadAllLines("websites-metadata.jsonl").Last());
            Assert.Equal(1, (int)sent.Single(x => (int)x["ServerId"] == _server.Id)["WebsiteCount"]);
        }

        private static MetadataService.WebsitesMetadataService _metadata;

        [Fact]
        public void Billing_invoices_a_sold_plan_that_is_due()
        {
            var customer = Customer();
            Run("billing");
            // Single also asserts that the job made exactly one invoice for the new customer.
            Assert.Equal(10m, new UnitOfWork().Repository<Invoice>().Single(x => x.UserId == customer.Id).Amount);
        }

        [Fact]
        public void Log_rotation_compresses_a_log_older_than_its_days_limit()
        {
            // The job's logs folder is under the application's base directory, where the test
            // writes its old log.
            var logs = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs");
            Directory.CreateDirectory(logs);
            var old = Path.Combine(logs, Guid.NewGuid().ToString("N") + ".log");
            File.WriteAllText(old, "old");
            // A last write ten days ago is past the five-day limit of the rotation rule added
            // next.
            File.SetLastWriteTime(old, DateTime.Now.AddDays(-10));
            Add(new LogRotation { ConditionType = "Days", DaysLimit = 5, ActionType = "Compress" });
            Expect(HttpStatusCode.OK, Run("log-rotation"));
            Assert.False(File.Exists(old));
            // The log must be gone and exactly one file must exist named after it with a further
            // part and ".gz" added.
            Assert.Single(Directory.GetFiles(logs, Path.GetFileName(old) + ".*.gz"));
        }

        [Fact]
        public void Directory_objects_are_counted_for_an_organization_and_its_sub_OU_beside_an_Exchange_organization()
        {
            // An Exchange organization is created first so that the count runs beside one; its
            // domain is not needed.
            NewOrganization(out _);
            OrganizationsTests.WithSubOu("cnt", (name, org, sub) =>
            {
                // The user goes into the sub OU and the group into the organization. The expected
                // counts then read 1 user and 1 group for the organization, so its count includes
                // the sub OU's user, and 1 user and 0 groups for the sub OU, whose reported name
                // is the organization's name followed by "s".
                Expect(HttpStatusCode.Created, Send(HttpMethod.Post, "active-directory/organizations/" + sub + "/users", "{\"SystemName\":\"eva\",\"DisplayName\":\"Eva\",\"UPN\":\"eva@" + name + ".example\",\"Password\":\"Secret1!\"}"));
                Expect(HttpStatusCode.Created, Send(HttpMethod.Post, "active-directory/groups", "{\"OrganizationId\":" + org + ",\"SystemName\":\"staff\",\"Email\":\"staff@" + name + ".example\"}"));
                var counted = Run("sync-adobject-count");
                Expect(HttpStatusCode.OK, counted);
                Assert.Contains(name + ": 1 user(s), 1 group(s)", Body(counted)["Message"].ToString());
                Assert.Contains(name + "s: 1 user(s), 0 group(s)", Body(counted)["Message"].ToString());
            });
        }

        [Fact]
        public void A_backup_of_a_server_that_is_not_recorded_is_refused()
        {
            // int.MaxValue serves as a server id that no recorded server has.
            Expect(HttpStatusCode.NotFound, Run("rbx-backup/" + int.MaxValue));
        }
    }
}
