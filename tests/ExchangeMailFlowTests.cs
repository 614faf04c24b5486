/*
 * Tests the mail-flow features of the API as the host against a recorded Exchange server: mail
 * domains, blocked-domain and journal rules, disclaimers, transport rules, distribution lists and
 * public folders. Each test makes its own organization, first on the server's agent and then as an
 * Organization row on the base class's role. It then drives the routes through Send and this
 * class's Expect, which checks the status and parses the body. The public-folder test calls the
 * folder transaction resolved from the API's Autofac container directly. The last test drives the
 * web controller through the nested TransportRulePage inside FakeApi.InProcess, using the base
 * class's token.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Common.Provisioning.Dtos.Exchange;
using Newtonsoft.Json.Linq;
using Autofac;
using BRARENEX.Workflow.Apis;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>
    /// The API's Exchange mail flow routes (mail domains), as the host, on a recorded Exchange server
    /// whose agent is the stand-in.
    /// </summary>
    public class ExchangeMailFlowTests : RecordedExchangeServer, IClassFixture<ConfiguredAgentsFixture>
    {
        public ExchangeMailFlowTests() : base("mflow-")
        {
        }

        /// <summary>
        /// The failure message carries the status and the body; Parse throws on an empty or
        /// non-object body, so raw status checks use StatusCode instead.
        /// </summary>
        private static JObject Expect(HttpStatusCode status, HttpResponseMessage response)
        {
            var body = response.Content?.ReadAsStringAsync().Result;
            Assert.True(response.StatusCode == status, response.StatusCode + ": " + body);
            return JObject.Parse(body);
        }

        /// <summary>An Exchange organization of the recorded server, made on its agent.</summary>
        private Organization NewOrganization()
        {
            // A twelve-hex-digit suffix keeps the organization and its domain unique across tests.
            var name = "org-" + Guid.NewGuid().ToString("N").Substring(0, 12);
            // The organization is created on the server's agent first and must succeed before the
            // database row refers to it.
            Assert.True(new BRARENEX.Workflow.Apis.Transactions.EndpointsTransaction().GetExchangeServerEndpoint(_server.Ip).CreateVirtualOrganization(new ExchangeOrganizationPDto { OrganizationName = name }).IsSucceed);
            using (var scope = new UnitOfWorkScope())
            {
                // The row sits on the base class's role, which is what ties it to the recorded
                // server.
                var org = new UnitOfWork().Repository<Organization>().Add(new Organization { SystemName = name, DisplayName = name, OrganizationType = "Exchange", ServerRoleId = _role.Id, CreatedDate = DateTime.Now });
                scope.Complete();
                // Add returns the entity with its Id, and it is handed back after the scope
                // completes.
                return org;
            }
        }

        [Fact]
        public void Host_adds_changes_disables_and_deletes_a_mail_domain_and_a_taken_name_is_refused()
        {
            var org = NewOrganization();
            // The domain is derived from the unique organization name, so it is never already
            // taken.
            var domain = org.SystemName + ".example";
            var input = "{\"OrganizationId\":" + org.Id + ",\"DomainName\":\"" + domain + "\"}";

            var id = (int)Expect(HttpStatusCode.OK, Send(HttpMethod.Post, "exchange/mail-domains", input))["MailDomainId"];
            // A taken domain gives Conflict, and the message is matched ignoring case.
            Assert.Contains("Already exists", (string)Expect(HttpStatusCode.Conflict, Send(HttpMethod.Post, "exchange/mail-domains", input))["Message"], StringComparison.OrdinalIgnoreCase);
            var list = Expect(HttpStatusCode.OK, Send(HttpMethod.Get, "exchange/mail-domains?OrganizationId=" + org.Id));
            Assert.Equal(domain, (string)list["MailDomains"][0]["DomainName"]);

            // The type is changed and the domain then disabled; the details read below must show
            // both.
            Expect(HttpStatusCode.OK, Send(HttpMethod.Put, "exchange/mail-domains/" + id, "{\"DomainType\":\"InternalRelay\"}"));
            Expect(HttpStatusCode.OK, Send(HttpMethod.Put, "exchange/mail-domains/" + id + "/enable-disable", "{\"IsEnabled\":false}"));
            var details = Expect(HttpStatusCode.OK, Send(HttpMethod.Get, "exchange/mail-domains/" + id));
            Assert.Equal("InternalRelay", (string)details["DomainType"]);
            Assert.False((bool)details["IsEnabled"]);

            Expect(HttpStatusCode.OK, Send(HttpMethod.Delete, "exchange/mail-domains/" + id));
            Expect(HttpStatusCode.NotFound, Send(HttpMethod.Get, "exchange/mail-domains/" + id));
        }

        [Fact]
        public void Host_adds_disables_and_deletes_the_blocked_domain_rule_of_an_organization_and_a_second_one_is_refused()
        {
            var org = NewOrganization();
            // The rule is addressed by organization in the path, since an organization has at most
            // one.
            var url = "exchange/organizations/" + org.Id + "/blocked-domain-rules";
            var input = "{\"OrganizationId\":" + org.Id + ",\"RuleName\":\"block\",\"FromAddressMatchesPatterns\":\"spam.example\"}";

            Expect(HttpStatusCode.OK, Send(HttpMethod.Post, url, input));
            // A second rule is refused with BadGateway and an "already has" message, not with
            // Conflict.
            Assert.Contains("already has", (string)Expect(HttpStatusCode.BadGateway, Send(HttpMethod.Post, url, input))["Message"]);
            Expect(HttpStatusCode.OK, Send(HttpMethod.Put, url + "/enable-disable", "{\"Enabled\":false}"));
            var list = Expect(HttpStatusCode.OK, Send(HttpMethod.Get, "exchange/organizations/blocked-domain-rules?OrganizationId=" + org.Id));
            Assert.Equal("spam.example", (string)list["BlockedDomainRules"][0]["FromAddressMatchesPatterns"]);
            Assert.False((bool)list["BlockedDomainRules"][0]["Enabled"]);

            Expect(HttpStatusCode.OK, Send(HttpMethod.Delete, url));
            Expect(HttpStatusCode.NotFound, Send(HttpMethod.Get, url));
        }

        [Fact]
        public void Host_adds_changes_disables_and_deletes_the_mail_disclaimer_of_an_organization()
        {
            var org = NewOrganization();
            var url = "exchange/organizations/" + org.Id + "/mail-disclaimers";

            // The body has no OrganizationId; the organization comes from the path.
            Expect(HttpStatusCode.OK, Send(HttpMethod.Post, url, "{\"DisclaimerName\":\"legal\",\"DisclaimerText\":\"Confidential\"}"));
            // A PUT with the same name replaces the text.
            Expect(HttpStatusCode.OK, Send(HttpMethod.Put, url, "{\"DisclaimerName\":\"legal\",\"DisclaimerText\":\"Private\"}"));
            Expect(HttpStatusCode.OK, Send(HttpMethod.Put, url + "/enable-disable", "{\"Enabled\":false}"));
            var disclaimer = Expect(HttpStatusCode.OK, Send(HttpMethod.Get, url))["MailDisclaimers"][0];
            Assert.Equal("Private", (string)disclaimer["DisclaimerText"]);
            Assert.False((bool)disclaimer["Enabled"]);

            Expect(HttpStatusCode.OK, Send(HttpMethod.Delete, url));
            // After deletion the list still answers OK, only empty, unlike the blocked-domain
            // rule, which answers NotFound.
            Assert.Empty(Expect(HttpStatusCode.OK, Send(HttpMethod.Get, url))["MailDisclaimers"]);
            // A second delete answers BadGateway, and its body must still be a JSON object for
            // Expect.
            Expect(HttpStatusCode.BadGateway, Send(HttpMethod.Delete, url));
        }

        [Fact]
        public void Host_adds_disables_and_deletes_a_transport_rule_and_a_taken_name_is_refused()
        {
            var org = NewOrganization();
            // One condition and one action, each given as a CmdParam and a Value.
            var input = "{\"OrganizationId\":" + org.Id + ",\"TransportRuleName\":\"tag\",\"TransportRuleConditionsList\":{\"TransportRuleConditions\":[{\"CmdParam\":\"-SentTo\",\"Value\":\"a@x.example\"}]},"
                + "\"TransportRuleActionsList\":{\"TransportRuleActions\":[{\"CmdParam\":\"-PrependSubject\",\"Value\":\"[x]\"}]}}";

            var id = (int)Expect(HttpStatusCode.OK, Send(HttpMethod.Post, "exchange/transport-rules", input))["TransportRuleId"];
            // A taken name is checked only by its message, whatever the status.
            Assert.Contains("already exists", Send(HttpMethod.Post, "exchange/transport-rules", input).Content.ReadAsStringAsync().Result);
            Assert.Equal("tag", (string)Expect(HttpStatusCode.OK, Send(HttpMethod.Get, "exchange/transport-rules/rules-list?OrganizationId=" + org.Id))["ExchangeTransportRules"][0]["TransportRuleName"]);

            // RuleState false disables the rule, which the details report as IsDisabled true.
            Expect(HttpStatusCode.OK, Send(HttpMethod.Put, "exchange/transport-rules/" + id, "{\"RuleState\":false}"));
            var details = Expect(HttpStatusCode.OK, Send(HttpMethod.Get, "exchange/transport-rules/" + id + "/rules-details"));
            Assert.True((bool)details["IsDisabled"]);
            Assert.Equal("-PrependSubject", (string)details["TransportRuleActionsList"]["TransportRuleActions"][0]["CmdParam"]);

            Expect(HttpStatusCode.OK, Send(HttpMethod.Delete, "exchange/transport-rules/" + id));
            // After deletion even a PUT on the rule's id answers NotFound.
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Put, "exchange/transport-rules/" + id, "{\"RuleState\":true}").StatusCode);
        }

        [Fact]
        public void Host_adds_disables_and_deletes_the_journal_rule_of_an_organization_and_a_rule_without_mailbox_is_refused()
        {
            var org = NewOrganization();
            var url = "exchange/organizations/" + org.Id + "/journal-rules";

            // A rule without JournalingMailbox is refused with BadRequest.
            Assert.Equal(HttpStatusCode.BadRequest, Send(HttpMethod.Post, url, "{\"IsEnabled\":true}").StatusCode);
            // A created rule answers with 201 Created; the Scope of Global was not sent, so it is
            // the value filled in for it.
            var rule = Expect(HttpStatusCode.Created, Send(HttpMethod.Post, url, "{\"JournalingMailbox\":\"journal@x.example\",\"IsEnabled\":true,\"IncludeAllInboundMails\":true,\"Exclusions\":[{\"Value\":\"ceo@x.example\"}]}"));
            Assert.Equal("Global", (string)rule["Scope"]);
            Assert.Equal("ceo@x.example", (string)rule["Exclusions"][0]["Value"]);

            // The enable-disable answer returns the rule in its new state.
            Assert.False((bool)Expect(HttpStatusCode.OK, Send(HttpMethod.Put, url + "/enable-disable", "{\"IsEnabled\":false}"))["IsEnabled"]);
            var list = Expect(HttpStatusCode.OK, Send(HttpMethod.Get, "exchange/organizations/journal-rules?OrganizationId=" + org.Id));
            Assert.Equal("journal@x.example", (string)list["Items"][0]["JournalingMailbox"]);

            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Delete, url).StatusCode);
            // A second delete answers InternalServerError, unlike the disclaimer's BadGateway.
            Assert.Equal(HttpStatusCode.InternalServerError, Send(HttpMethod.Delete, url).StatusCode);
        }
    

        [Fact]
        public void Host_creates_a_distribution_list_with_members_and_an_administrator_changes_and_deletes_it()
        {
            var org = NewOrganization();
            // Members is one semicolon-separated string, and the organization is passed as a
            // nested object.
            var input = "{\"DisplayName\":\"Sales\",\"Email\":\"sales@" + org.SystemName + ".example\",\"Organization\":{\"OrganizationId\":" + org.Id + ",\"SystemName\":\"" + org.SystemName + "\"},"
                + "\"Members\":\"a@x.example;b@x.example\",\"DistributionListAdmin\":\"boss@x.example\"}";

            var list = Expect(HttpStatusCode.OK, Send(HttpMethod.Post, "exchange/distribution-lists", input));
            var id = (int)list["Id"];
            Assert.Equal("a@x.example;b@x.example", (string)list["Members"]);
            Assert.Contains("boss@x.example", (string)list["DistributionListAdmin"]);
            // Posting the same list again answers OK with the same Id instead of refusing it.
            Assert.Equal(id, (int)Expect(HttpStatusCode.OK, Send(HttpMethod.Post, "exchange/distribution-lists", input))["Id"]);
            Assert.Equal("Sales", (string)Expect(HttpStatusCode.OK, Send(HttpMethod.Get, "exchange/distribution-lists?OrganizationId=" + org.Id))["List"][0]["DisplayName"]);

            Expect(HttpStatusCode.OK, Send(HttpMethod.Delete, "exchange/distribution-lists/" + id + "/members", "{\"SenderList\":\"a@x.example\"}"));
            Assert.Equal("b@x.example", (string)Expect(HttpStatusCode.OK, Send(HttpMethod.Get, "exchange/distribution-lists/" + id + "/members"))["Members"]);
            Expect(HttpStatusCode.OK, Send(HttpMethod.Put, "exchange/distribution-lists/" + id + "/rejected-senders", "{\"SenderList\":\"spam@y.example\"}"));
            Assert.Equal("spam@y.example", (string)Expect(HttpStatusCode.OK, Send(HttpMethod.Get, "exchange/distribution-lists/" + id + "/rejected-senders"))["SenderList"]);
            // Removing the list's own address, the Email it was created with, is refused with
            // BadGateway.
            Assert.Equal(HttpStatusCode.BadGateway, Send(HttpMethod.Delete, "exchange/distribution-lists/" + id + "/email-addresses?email=sales@" + org.SystemName + ".example").StatusCode);

            Expect(HttpStatusCode.OK, Send(HttpMethod.Delete, "exchange/distribution-lists/" + id));
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, "exchange/distribution-lists/" + id).StatusCode);
        }
    

        [Fact]
        public void Host_creates_a_dynamic_distribution_list_with_a_rule_removes_the_rule_and_deletes_it_and_a_taken_address_is_refused()
        {
            var org = NewOrganization();
            var url = "exchange/dynamic-distribution-list";
            // Rules and AdvProp are nested objects, and each is read back through its own route
            // below.
            var input = "{\"DisplayName\":\"Contoso staff\",\"EmailAddress\":\"staff@" + org.SystemName + ".example\",\"RecipientName\":\"staff\",\"OrganizationId\":" + org.Id + ",\"ServerRoleId\":" + _role.Id + ","
                + "\"Rules\":{\"RuleCompany\":\"Contoso\",\"IncludeResourceMailboxes\":false},\"AdvProp\":{\"MaxSendSize\":\"10MB\"}}";

            var id = (int)Expect(HttpStatusCode.OK, Send(HttpMethod.Post, url, input))["Id"];
            // The same address again answers Conflict.
            Assert.Equal(HttpStatusCode.Conflict, Send(HttpMethod.Post, url, input).StatusCode);
            var rules = Expect(HttpStatusCode.OK, Send(HttpMethod.Get, url + "/" + id + "/rules"));
            Assert.Equal("Contoso", (string)rules["RuleCompany"]);
            Assert.False((bool)rules["IncludeResourceMailboxes"]);
            Assert.Equal("10MB", (string)Expect(HttpStatusCode.OK, Send(HttpMethod.Get, url + "/" + id + "/advprop"))["MaxSendSize"]);

            // A rule is removed by its field name, after which RuleCompany reads back as null.
            Expect(HttpStatusCode.OK, Send(HttpMethod.Put, url + "/" + id + "/rule-remove", "{\"RuleName\":\"RuleCompany\"}"));
            Assert.Null((string)Expect(HttpStatusCode.OK, Send(HttpMethod.Get, url + "/" + id + "/rules"))["RuleCompany"]);
            Expect(HttpStatusCode.OK, Send(HttpMethod.Put, url + "/" + id + "/accepted-senders", "{\"SenderList\":\"boss@x.example\"}"));
            Assert.Equal("boss@x.example", (string)Expect(HttpStatusCode.OK, Send(HttpMethod.Get, url + "/" + id + "/accepted-senders"))["SenderList"]);

            Expect(HttpStatusCode.OK, Send(HttpMethod.Delete, url + "/" + id));
            // After deletion the list's rules answer NotFound.
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, url + "/" + id + "/rules").StatusCode);
        }
    

        [Fact]
        public void A_public_folder_is_made_with_a_permission_and_mail_enabled_only_on_an_accepted_domain_then_deleted()
        {
            var org = NewOrganization();
            // The transaction is resolved in its own lifetime scope, which is disposed when the
            // test ends.
            using (var lifetime = AutofacWebApiConfig.Container.BeginLifetimeScope())
            {
                var folders = lifetime.Resolve<IExchangePublicFolderTransaction>();
                var folder = folders.AddExchangePublicFolder(new ExchangePublicFolderDto { OrganizationId = org.Id, PFName = "Projects" });
                Assert.True(folder.Success, folder.Message);
                // A second folder with the same PFName answers Conflict through HttpStatus.
                Assert.Equal(HttpStatusCode.Conflict, folders.AddExchangePublicFolder(new ExchangePublicFolderDto { OrganizationId = org.Id, PFName = "Projects" }).HttpStatus);

                Assert.True(folders.UpdatePublicFolderClientPermission(new UpdatePFClientPermission { PublicFolderId = folder.Id, User = "ann@x.example", Editor = true }).Success);
                // A permission request that sets no access right is refused with BadRequest, so
                // only ann is listed.
                Assert.Equal(HttpStatusCode.BadRequest, folders.UpdatePublicFolderClientPermission(new UpdatePFClientPermission { PublicFolderId = folder.Id, User = "bob@x.example" }).HttpStatus);
                var user = Assert.Single(folders.GetPublicFolderClientPermission(folder.Id).Users);
                Assert.Equal("Editor", user.AccessRights);

                // Mail-enabling fails while the organization has no accepted domain.
                Assert.Contains("no accepted domain", folders.MailEnablePublicFolder(new ExchangePublicFolderEnableDisableDto { PublicFolderId = folder.Id }).Message);
                // Once the domain is added through the API, the same mail-enable call succeeds.
                Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Post, "exchange/mail-domains", "{\"OrganizationId\":" + org.Id + ",\"DomainName\":\"" + org.SystemName + ".example\"}").StatusCode);
                Assert.True(folders.MailEnablePublicFolder(new ExchangePublicFolderEnableDisableDto { PublicFolderId = folder.Id }).Success);
                // The mail address is the folder name on the accepted domain.
                Assert.Equal("Projects@" + org.SystemName + ".example", folders.GetExchangePublicFolderDetails(folder.Id).MailEntityAddress);

                Assert.True(folders.DeletePublicFolder(new ExchangePublicFolderDeleteDto { PublicFolderId = folder.Id }).Success);
                // After deletion, a search of the organization finds no folders.
                Assert.Empty(folders.GetAllExchangePublicFolders(new ExchangePublicFolderSearchDto { OrganizationId = org.Id }).PublicFolders);
            }
        }
    

        /// <summary>The web transport-rule pages (ExchangeTransportRuleController with its client), made in the web domain.</summary>
        public class TransportRulePage : WebPage
        {
            /// <summary>
            /// Each call gets a new controller, signed in and marked as an ajax request.
            /// </summary>
            private BRARENEX.Web.Controllers.ExchangeTransportRuleController Controller() => SignedIn(new BRARENEX.Web.Controllers.ExchangeTransportRuleController(), ajax: true);

            /// <summary>Posts the add form with one condition and one action; its answer as JSON.</summary>
            public string Add(int organizationId, string name)
            {
                // The GET action's view model is the form, which is then filled in and posted
                // back.
                var form = (BRARENEX.Web.Models.Exchange.ExchangeTransportRuleModel)((System.Web.Mvc.ViewResult)Controller().AddTransportRule(organizationId)).Model;
                form.OrganizationId = organizationId;
                form.TransportRuleName = name;
                form.Conditions.Add(new BRARENEX.Web.Models.Exchange.ExchangeTransRuleConditionsModel { ConditionName = "Sent to", CmdParam = "-SentTo", Value = "a@x.example" });
                form.Actions.Add(new BRARENEX.Web.Models.Exchange.ExchangeTransRuleActionsModel { ActionName = "Prepend subject", CmdParam = "-PrependSubject", Value = "[x]" });
                // JsonResult.Data is serialized so the test can look for "success" in the text.
                return Newtonsoft.Json.JsonConvert.SerializeObject(((System.Web.Mvc.JsonResult)Controller().AddTransportRule(form)).Data);
            }

            /// <summary>The list page's rules: "name disabled" each.</summary>
            public List<string> List(int organizationId) =>
                ((BRARENEX.Web.Models.Exchange.ExchangeTransportRulesListModel)Controller().ListExchangeTransportRules(new BRARENEX.Web.Models.Exchange.ExchangeTransRuleSearchModel { OrganizationId = organizationId }).Model)
                    .ExchangeTransportRules.ConvertAll(x => x.TransportRuleName + " " + x.IsDisabled);

            /// <summary>
            /// Takes the organization's first rule from the service client, so it expects at least
            /// one rule and throws on an empty list.
            /// </summary>
            public void DisableAndDelete(int organizationId)
            {
                var id = new BRARENEX.Web.Common.ServiceClients.ExchangeTransportRuleServiceClient().GetFilteredList(new BRARENEX.Web.Models.Exchange.ExchangeTransRuleSearchModel { OrganizationId = organizationId })[0].TransportRuleId;
                Controller().EnableDisableMailFlowRule(id, true);
                Controller().DeleteExchangeTransportRule(id);
            }
        }

        [Fact]
        public void The_transport_rules_page_adds_a_rule_lists_it_disables_and_deletes_it()
        {
            var org = NewOrganization();
            // The page is built through WebPage.Create, and all its calls run inside
            // FakeApi.InProcess with the test's token.
            var page = WebPage.Create<TransportRulePage>();
            using (FakeApi.InProcess(page, _token))
            {
                Assert.Contains("\"success\":true", page.Add(org.Id, "tag"));
                // Adding the same name a second time gives success false instead of an error.
                Assert.Contains("\"success\":false", page.Add(org.Id, "tag"));
                // Each entry is the name and IsDisabled, so "tag False" is an enabled rule.
                Assert.Equal(new List<string> { "tag False" }, page.List(org.Id));
                page.DisableAndDelete(org.Id);
                // After DisableAndDelete the list page shows no rules.
                Assert.Empty(page.List(org.Id));
            }
        }
    }
}
