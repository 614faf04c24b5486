/*
 * Tests that terminating a hosting order removes everything sold under it. The test gives a
 * customer a sold plan, an organization with a mail domain and mailbox, a virtual machine on a
 * Hyper-V server role, and a website. It then sends the order to whmcs/terminate-order and checks
 * that each item is gone. Setup mixes direct repository writes, committed in one scope, with API
 * calls that depend on those rows.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>An order's termination (WhmcsController, whmcs/terminate-order), as the host, its services on the agents' stand-in.</summary>
    public class WhmcsTests : RecordedExchangeServer, IClassFixture<ConfiguredAgentsFixture>
    {
        public WhmcsTests() : base("whmcs-")
        {
        }

        [Fact]
        public void A_terminated_order_leaves_its_customer_no_mailbox_mail_domain_organization_sold_plan_machine_or_website()
        {
            var customer = BillingTests.NewCustomer();
            // A GUID makes the plan name unique on every run, and the order later refers to the
            // plan by this name.
            var plan = "plan-" + Guid.NewGuid().ToString("N");
            var planId = (int)new BillingTests().AddPlan(plan)["PlanId"];
            // The sold plan ties the plan to the customer, and its id is checked for absence at
            // the end.
            var soldPlanId = (int)Body(Send(HttpMethod.Post, "sold-plans", "{\"PlanId\":" + planId + ",\"UserId\":" + customer.Id + "}"))["Id"];
            var org = NewOrganization(out var domain);
            int roleId, website;
            // Complete runs only after all four writes, so the API calls that follow see the owner
            // change, the server role and the website.
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // The organization gets the customer as its owner, so it belongs to the user named
                // in the order.
                org.OwnerId = customer.Id;
                uow.Repository<Organization>().Update(org);
                var server = uow.Repository<Server>().Add(new Server { Name = "hv-" + Guid.NewGuid().ToString("N"), Ip = "127.0.0.16" });
                var role = uow.Repository<ServerRole>().Add(new ServerRole { Name = "HyperV" });
                // a website made by the customer, kept under its account's owner (as an imported one is)
                website = uow.Repository<Website>().Add(new Website { DisplayName = "shop", OwnerId = customer.OwnerId, CreatedBy = customer.Id, StatusId = 1, CreatedDate = DateTime.Now }).Id;
                // The role id returned here is used for the OS template and the virtual machine
                // below.
                roleId = uow.Repository<ServerRoleSetting>().Add(new ServerRoleSetting { ServerId = server.Id, ServerRoleId = role.Id, Settings = "<VirtualizationServerRole />" }).Id;
                scope.Complete();
            }
            var mailDomain = "m." + domain;
            Expect(HttpStatusCode.OK, Send(HttpMethod.Post, "exchange/mail-domains", "{\"OrganizationId\":" + org.Id + ",\"DomainName\":\"" + mailDomain + "\"}"));
            Expect(HttpStatusCode.OK, Send(HttpMethod.Post, "exchange/mailboxes", "{\"OrganizationId\":" + org.Id + ",\"DisplayName\":\"ann\",\"UserName\":\"ann\",\"DomainName\":\"" + mailDomain + "\",\"Password\":\"Pass-word1\",\"MailboxType\":\"UserMailbox\"}"));
            var mailbox = (int)Body(Send(HttpMethod.Get, "exchange/mailboxes?OrganizationId=" + org.Id))["Mailboxes"].Single()["Id"];
            // The reply to the create call isn't checked; the template is read back by role id and
            // the first one is taken.
            Send(HttpMethod.Post, "virtualization/os-templates", "{\"DisplayName\":\"Server 2019\",\"OsTemplateName\":\"win2019\",\"ServerRoleId\":" + roleId + "}");
            var template = (int)Body(Send(HttpMethod.Get, "virtualization/os-templates?ServerRoleId=" + roleId))["VmOsTemplates"][0]["OsTemplateId"];
            var vm = (int)Body(Send(HttpMethod.Post, "virtualization/virtual-machines", "{\"DisplayName\":\"web01\",\"ServerRoleId\":" + roleId + ",\"OsTemplateId\":" + template + ",\"UserId\":" + customer.Id + ",\"Cores\":1,\"Ram\":1024,\"HardDisk\":20}"))["VirtualMachineId"];
            // The order names each resource by the name it was created with: the organization's
            // SystemName, mailbox "ann", machine "web01" and website "shop".
            var order = "{\"PlanName\":\"" + plan + "\",\"ModuleName\":\"hosting\",\"OrderDate\":\"2026-01-01\",\"UserName\":\"" + customer.UserName + "\",\"OrganizationName\":\"" + org.SystemName
                + "\",\"MailDomainName\":\"" + mailDomain + "\",\"MailBoxName\":\"ann\",\"VMachineName\":\"web01\",\"WebsiteName\":\"shop\"}";

            // Swapping only the user name must give NotFound. This call comes before the real one,
            // so the resources still exist when the valid order runs.
            Expect(HttpStatusCode.NotFound, Send(HttpMethod.Delete, "whmcs/terminate-order", order.Replace(customer.UserName, "no-such-user")));
            Expect(HttpStatusCode.OK, Send(HttpMethod.Delete, "whmcs/terminate-order", order));

            Expect(HttpStatusCode.NotFound, Send(HttpMethod.Get, "exchange/mailboxes/" + mailbox));
            Assert.Empty(Body(Send(HttpMethod.Get, "exchange/mail-domains?OrganizationId=" + org.Id))["MailDomains"]);
            // The organization and the website are checked straight in the database through a
            // fresh UnitOfWork rather than through the API.
            Assert.False(new UnitOfWork().Repository<Organization>().Any(o => o.Id == org.Id));
            Expect(HttpStatusCode.NotFound, Send(HttpMethod.Get, "sold-plans/" + soldPlanId));
            Expect(HttpStatusCode.NotFound, Send(HttpMethod.Get, "virtualization/virtual-machines/" + vm));
            Assert.False(new UnitOfWork().Repository<Website>().Any(w => w.Id == website));
        }
    }
}
