/*
 * Exercises the program's Skype for Business features in two ways: by resolving the Skype
 * transactions from the Autofac container, and by sending HTTP requests to the API through
 * ApiStartTests.Send with a Basic header of user name and sign-in token. Every test first records
 * a server role named ServerRoleNames.Lync, whose server has the IP 127.0.0.21. The registrar pool
 * names and the endpoint that later checks what reached the Skype server both use that address.
 * Roles committed to the database are deleted in a finally block by RemoveRole, which also deletes
 * the servers and organizations tied to them. The first test instead keeps its rows inside a scope
 * that is never completed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Autofac;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Provisioning.Dtos.Skype;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis;
using BRARENEX.Workflow.Apis.Models.Skype;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>Skype for Business, through the program's own container and the agents' stand-in.</summary>
    public class SkypeTests : IClassFixture<ConfiguredAgentsFixture>
    {
        /// <summary>
        /// xUnit builds a new instance for each test method, so this runs before every test and the
        /// tables exist before any repository is used.
        /// </summary>
        public SkypeTests()
        {
            // Done before any UnitOfWork is created; all helpers below assume the schema is
            // present.
            DatabaseSchema.EnsureCreated();
        }

        /// <summary>A server holding the Skype (Lync) role, as the servers' rows record it.</summary>
        internal static int SkypeRole(UnitOfWork uow)
        {
            var server = uow.Repository<Server>().Add(new Server { Name = "sfb-" + Guid.NewGuid().ToString("N"), Ip = "127.0.0.21" });
            // Each call adds its own role row, so tests never share a role id.
            var role = uow.Repository<ServerRole>().Add(new ServerRole { Name = ServerRoleNames.Lync });
            // The setting row is what ties the server to the role. RemoveRole finds the server to
            // delete through this row's ServerId.
            uow.Repository<ServerRoleSetting>().Add(new ServerRoleSetting { ServerId = server.Id, ServerRoleId = role.Id, Settings = "<LyncServerRole />" });
            // Only the role id is returned; callers reach the server through the setting row.
            return role.Id;
        }

        /// <summary>
        /// Uses the transactions directly, not the HTTP routes, and checks both the success paths
        /// and the refusals of each policy kind.
        /// </summary>
        [Fact]
        public void Policies_and_dial_plans_are_kept_on_the_skype_server_and_a_taken_name_refused()
        {
            // Fails the test at once, with a clear null, when ApiStartTests has no client, instead
            // of later inside a transaction call.
            Assert.NotNull(ApiStartTests.Client);
            // A lifetime scope per test, so each transaction resolved below is disposed with it.
            using (var lifetime = AutofacWebApiConfig.Container.BeginLifetimeScope())
            using (new UnitOfWorkScope()) // never completed: the rows are not kept
            {
                // Created inside the uncompleted UnitOfWorkScope, so the role exists for this test
                // only.
                var roleId = SkypeRole(new UnitOfWork());
                var voice = lifetime.Resolve<ISkypeVoicePolicyTransaction>();
                var conferencing = lifetime.Resolve<ISkypeConferencingPolicyTransaction>();
                var dialPlans = lifetime.Resolve<ISkypeDialPlanPolicyTransaction>();
                // Eight hex characters from a new GUID make a policy name that earlier runs cannot
                // have taken on the Skype server.
                var name = "vp" + Guid.NewGuid().ToString("N").Substring(0, 8);

                // The first add of the name must succeed; the result is checked after the others
                // are made.
                var added = voice.AddSkypeVoicePolicy(new VoicePolicyDto { SkypeServerRoleId = roleId, Name = name, EnableCallPark = true, PstnUsages = new List<string> { "Local" } });
                // A second add with the same name on the same role is what produces the BadRequest
                // asserted below.
                var again = voice.AddSkypeVoicePolicy(new VoicePolicyDto { SkypeServerRoleId = roleId, Name = name });
                // The update turns EnableCallPark off and swaps the usage, so the listed policy
                // must show false and the usage list must contain "Long distance".
                var changed = voice.UpdateSkypeVoicePolicy(new VoicePolicyDto { SkypeServerRoleId = roleId, Name = name, EnableCallPark = false, PstnUsages = new List<string> { "Long distance" } });
                var listed = voice.ListSkypeVoicePolicies(roleId);
                Assert.True(listed.Success, listed.Message);
                // Filters by the generated name, because the server may also list policies added
                // by other tests.
                var policy = Assert.Single(listed.VoicePolicy, p => p.Name == name);
                Assert.Contains("Long distance", voice.GetUsageList(roleId).PstnUsage);
                // The conferencing transaction reports failure through Error, so null here means
                // it was accepted.
                Assert.Null(conferencing.AddConferencingPolicy(new ConferencingPolicyDto { SkypeServerRoleId = roleId, Name = "cp-" + name, MaxMeetingSize = 250 }).Error);
                // Dial plans use ServerRoleId rather than SkypeServerRoleId for the role.
                Assert.True(dialPlans.AddSkypeDialPlanPolicy(new SkypeDialPlanPolicyDto { ServerRoleId = roleId, Name = "dp-" + name, SimpleName = "dp" }).Success);

                Assert.True(added.Success, added.Message);
                Assert.True(changed.Success, changed.Message);
                // Proves the update, not the add, is what the listing reflects.
                Assert.False(policy.EnableCallPark);
                Assert.Equal(HttpStatusCode.BadRequest, again.HttpStatus);
                Assert.Equal(250, Assert.Single(conferencing.ListConferencingPolicies(roleId).ConferencingPolicy, p => p.Name == "cp-" + name).MaxMeetingSize);
                Assert.Equal("dp", Assert.Single(dialPlans.ListSkypeDialPlanPolicies(roleId).DialPlanPolicy, p => p.Name == "dp-" + name).SimpleName);
                // The first remove succeeds; the second, for a name already gone, must answer
                // BadRequest.
                Assert.True(voice.RemoveSkypeVoicePolicy(roleId, name).Success);
                Assert.Equal(HttpStatusCode.BadRequest, voice.RemoveSkypeVoicePolicy(roleId, name).HttpStatus);
                // int.MaxValue is a role id these tests never record. Listing for it is answered
                // with BadGateway rather than an empty list.
                Assert.Equal(HttpStatusCode.BadGateway, voice.ListSkypeVoicePolicies(int.MaxValue).HttpStatus);
                // The same unrecorded role makes the conferencing and archiving adds report an
                // Error.
                Assert.NotNull(conferencing.AddConferencingPolicy(new ConferencingPolicyDto { SkypeServerRoleId = int.MaxValue, Name = "cp-" + name }).Error);
                Assert.NotNull(lifetime.Resolve<ISkypeArchivingPolicyTransaction>().AddArchivingPolicy(new ArchivingPolicyDto { SkypeServerRoleId = int.MaxValue, Name = "ap-" + name }).Error);
            }
        }

        /// <summary>
        /// Here the rows are committed, because the policies are checked through their own
        /// listings, so the role is removed in finally.
        /// </summary>
        [Fact]
        public void Pin_persistent_chat_mobility_and_meeting_policies_go_to_the_skype_server_and_the_panel_keeps_its_pin_copies()
        {
            Assert.NotNull(ApiStartTests.Client);
            // RecordedRole completes its scope, so this role stays in the database until
            // RemoveRole runs.
            var roleId = RecordedRole();
            try
            {
                using (var lifetime = AutofacWebApiConfig.Container.BeginLifetimeScope())
                {
                    var pin = lifetime.Resolve<ISkypePinPolicyTransaction>();
                    var chat = lifetime.Resolve<ISkypePersistanChatPolicyTransaction>();
                    var mobility = lifetime.Resolve<ISkypeMobilityPolicyTransaction>();
                    var meeting = lifetime.Resolve<ISkypeMeetingConfigurationTransaction>();

                    // All four flags given here are read back from the panel's PIN copy below.
                    Assert.True(pin.AddSkypePinPolicy(new PinPolicyDto { ServerID = roleId, Name = "pin", IsDefault = true, IsHostedVoiceMailEnabled = true, IsMaliciousCallTracingEnabled = true }, 0).Success);
                    Assert.True(chat.AddSkypePersistentChatPolicy(new PersistentChatPolicyDto { ServerID = roleId, Name = "chat" }, 0).Success);
                    Assert.True(mobility.AddSkypeMobilityPolicy(new MobilityPolicyDto { ServerRoleId = roleId, Name = "mobile", EnableIPAudioVideo = true }, 0).Success);
                    Assert.True(meeting.AddSkypeMeetingConfiguration(new MeetingConfigurationDto { ServerRoleId = roleId, Name = "meet", LogoUrl = "http://logo.example" }, 0).Success);
                    // Unlike the voice policy add, a duplicate mobility policy is refused by
                    // throwing HttpResponseException, whose response carries the status.
                    var taken = Assert.Throws<System.Web.Http.HttpResponseException>(() => mobility.AddSkypeMobilityPolicy(new MobilityPolicyDto { ServerRoleId = roleId, Name = "mobile" }, 0));

                    Assert.Equal(HttpStatusCode.BadRequest, taken.Response.StatusCode);
                    // The role is new, so exactly one PIN policy is listed.
                    var pinPolicy = Assert.Single(pin.ListPinPolicies(roleId).PinPolicyItems);
                    Assert.True(pinPolicy.IsDefault);
                    Assert.True(pinPolicy.IsHostedVoiceMailEnabled && pinPolicy.IsMaliciousCallTracingEnabled);
                    // The update omits IsHostedVoiceMailEnabled, and the next assertion shows it
                    // is then stored as false. An update replaces every flag instead of merging.
                    Assert.True(pin.UpdateSkypePinPolicy(new PinPolicyDto { Id = pinPolicy.Id, ServerID = roleId, Name = "pin", IsDefault = true, IsMaliciousCallTracingEnabled = true }, 0).Success);
                    Assert.False(Assert.Single(pin.ListPinPolicies(roleId).PinPolicyItems).IsHostedVoiceMailEnabled);
                    // The persistent chat listing gives the policy name in ActionType.
                    Assert.Equal("chat", (string)Assert.Single(chat.ListSkypePersistentChatPolicies(roleId, 0).Items).ActionType);
                    Assert.Equal("mobile", Assert.Single(mobility.ListMobilityPolicies(roleId).MobilityPolicy).Name);
                    Assert.Equal("http://logo.example", Assert.Single(meeting.ListMeetingConfiguration(roleId).MeetingConfiguration).LogoURL);
                    // After the delete the panel's PIN copies for the role are empty again.
                    Assert.True(pin.DeleteSkypePinPolicy(roleId, "pin", 0).Success);
                    Assert.Empty(pin.ListPinPolicies(roleId).PinPolicyItems);
                }
            }
            finally
            {
                RemoveRole(roleId);
            }
        }

        /// <summary>
        /// Walks one Skype user through its life over the HTTP routes as an organization's user,
        /// then checks on the Skype server endpoint what each call left there.
        /// </summary>
        [Fact]
        public void Organization_user_enables_a_skype_user_gives_it_policies_a_pin_and_a_delegate_disables_and_deletes_it_and_a_wrong_sip_domain_is_refused()
        {
            Assert.NotNull(ApiStartTests.Client);
            // Committed role; the two organizations created below use it, so RemoveRole deletes
            // them too.
            var roleId = RecordedRole();
            // A random SIP domain that no earlier run can have enabled users under.
            var domain = "sfb" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".example";
            User admin, outsider;
            // This scope is completed so the users can sign in through the API, which reads
            // committed rows.
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // The organization and its SIP domain both point at the recorded role.
                var organizationId = uow.Repository<Organization>().Add(new Organization { SystemName = domain, ServerRoleId = roleId, CreatedDate = DateTime.Now }).Id;
                uow.Repository<SipDomain>().Add(new SipDomain { OrganizationId = organizationId, Name = domain, ServerRoleId = roleId });
                // IsActive is set so that signing in with this user name and password is possible.
                admin = uow.Repository<User>().Add(new User { UserName = "sfb-" + domain, Password = "secret", IsHost = true, IsActive = true, CreatedDate = DateTime.Now });
                uow.Repository<UserOrganizations>().Add(new UserOrganizations { UserId = admin.Id, OrganizationId = organizationId });
                // A user of another organization (on the same role: RemoveRole deletes that organization).
                outsider = uow.Repository<User>().Add(new User { UserName = "sfb-other-" + domain, Password = "secret", IsHost = true, IsActive = true, CreatedDate = DateTime.Now });
                uow.Repository<UserOrganizations>().Add(new UserOrganizations { UserId = outsider.Id, OrganizationId = uow.Repository<Organization>().Add(new Organization { SystemName = "other-" + domain, ServerRoleId = roleId, CreatedDate = DateTime.Now }).Id });
                scope.Complete();
            }
            try
            {
                // Sign-in gives a token, and every later request sends "user name:token" as Basic
                // credentials.
                var token = (string)ApiCoreTests.SignIn(admin.UserName, "secret")["Token"];
                // The SIP domain id is read after the commit, from a fresh UnitOfWork, for use in
                // the JSON bodies.
                var sipDomainId = new UnitOfWork().Repository<SipDomain>().FirstOrDefault(x => x.Name == domain).Id;
                Func<HttpMethod, string, string, HttpResponseMessage> call = (method, path, json) =>
                {
                    var request = new HttpRequestMessage(method, path) { Content = json == null ? null : new StringContent(json, Encoding.UTF8, "application/json") };
                    request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(admin.UserName + ":" + token)));
                    return ApiStartTests.Send(request);
                };
                // Asserts the body is a JSON object before parsing. On failure the message shows
                // the URI, status and body instead of a parse error.
                Func<HttpResponseMessage, JObject> read = response =>
                {
                    var body = response.Content.ReadAsStringAsync().Result;
                    Assert.True(body.StartsWith("{"), response.RequestMessage.RequestUri + " " + response.StatusCode + " " + body);
                    return JObject.Parse(body);
                };
                Func<string, string, int> enable = (name, sip) =>
                {
                    // The SIP address is name@domain under the organization's SIP domain, and
                    // LocationReference names the recorded role.
                    var made = call(HttpMethod.Post, "skype/users", "{\"SipDomainId\":" + sipDomainId + ",\"SipDomain\":\"" + sip + "\",\"SipAddress\":\"" + name + "@" + domain + "\",\"LocationReference\":{\"Id\":" + roleId + "}}");
                    Assert.Equal(HttpStatusCode.Created, made.StatusCode);
                    return (int)read(made)["Id"];
                };
                // Both users are enabled first, so bob's id exists when ann's delegate is added.
                var ann = enable("ann", domain);
                var bob = enable("bob", domain);
                // SipDomain "other.example" does not match the domain of the SIP address, which is
                // why this request must answer BadRequest.
                var wrong = call(HttpMethod.Post, "skype/users", "{\"SipDomainId\":" + sipDomainId + ",\"SipDomain\":\"other.example\",\"SipAddress\":\"eve@" + domain + "\"}");
                var policies = call(HttpMethod.Put, "skype/users/" + ann + "/policy-settings", "{\"Policies\":{\"VPId\":3}}");
                var advanced = call(HttpMethod.Put, "skype/users/" + ann + "/advanced-properties", "{\"SkypeUserId\":" + ann + ",\"VoiceType\":0,\"VoicePolicy\":{\"Id\":3}}");
                // Sent after the advanced properties. Its voice policy id 4 is what later reads
                // show, replacing the 3 set there; the VPId of 3 in the policy settings stays.
                var telephony = call(HttpMethod.Put, "skype/users/" + ann + "/telephony-settings", "{\"VoicePolicyDetails\":{\"Id\":4}}");
                // A custom PIN of 2468 is stored, and the answer reports HasCustomPin; the
                // endpoint later returns the same PIN.
                var pin = read(call(HttpMethod.Put, "skype/users/pin-policy", "{\"SkypeUserId\":" + ann + ",\"Pin\":\"2468\"}"));
                // The same PIN request, sent as the user of the other organization, must be
                // refused with BadRequest.
                var foreign = new HttpRequestMessage(HttpMethod.Put, "skype/users/pin-policy") { Content = new StringContent("{\"SkypeUserId\":" + ann + ",\"Pin\":\"1357\"}", Encoding.UTF8, "application/json") };
                foreign.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(outsider.UserName + ":" + (string)ApiCoreTests.SignIn(outsider.UserName, "secret")["Token"])));
                var foreignPin = ApiStartTests.Send(foreign);
                var delegated = call(HttpMethod.Post, "skype/users/delegate", "{\"SkypeUserId\":" + ann + ",\"SkypeUserAssignedId\":" + bob + ",\"IsAccepted\":true}");
                var forwarding = read(call(HttpMethod.Get, "skype/users/" + ann + "/forwarding", null));
                // Status 1 disables the user. The route answers Created, the listing shows State
                // 1, and the endpoint reports Enabled as false.
                var disabled = call(HttpMethod.Put, "skype/users/" + ann + "/status", "{\"Status\":1}");
                var listed = read(call(HttpMethod.Get, "skype/users?PageNumber=1", null));

                Assert.Equal(HttpStatusCode.BadRequest, wrong.StatusCode);
                Assert.Equal(HttpStatusCode.NoContent, policies.StatusCode);
                Assert.Equal(3, (int)read(call(HttpMethod.Get, "skype-server/" + roleId + "/user-policies/" + ann, null))["Policies"]["VPId"]);
                Assert.Equal(HttpStatusCode.NoContent, advanced.StatusCode);
                Assert.Equal(HttpStatusCode.NoContent, telephony.StatusCode);
                Assert.True((bool)pin["HasCustomPin"]);
                Assert.Equal(HttpStatusCode.BadRequest, foreignPin.StatusCode);
                Assert.Equal(HttpStatusCode.NoContent, delegated.StatusCode);
                Assert.Equal(bob, (int)Assert.Single(forwarding["Delegates"]));
                Assert.Equal(HttpStatusCode.Created, disabled.StatusCode);
                Assert.Equal(1, (int)Assert.Single(listed["SkypeUsers"], x => (int)x["Id"] == ann)["State"]);
                Assert.Equal(4, (int)read(call(HttpMethod.Get, "skype/users/" + ann, null))["AdvancedProperties"]["VoicePolicy"]["Id"]);
                // The endpoint is reached by the server IP recorded by SkypeRole and is disposed
                // after the checks.
                using (var skype = AutofacWebApiConfig.Container.Resolve<IEndpointsTransaction>().GetSkypeEndpoint("127.0.0.21"))
                {
                    var onServer = skype.GetSkypeUserAdvancedSettings(new SkypeUserPDto { SipAddress = "ann@" + domain });
                    Assert.False(onServer.Enabled);
                    Assert.Equal("2468", onServer.Pin);
                    Assert.Equal(4, onServer.VoicePolicyId);
                    Assert.Equal(3, onServer.Policies["VPId"]);
                    // Delegates are held on the server as SIP addresses, so bob's id becomes
                    // bob@domain.
                    Assert.Equal("bob@" + domain, Assert.Single(onServer.Delegates));
                }
                // Deleting the user makes a later GET of the same id answer NotFound.
                Assert.Equal(HttpStatusCode.NoContent, call(HttpMethod.Delete, "skype/users/" + ann, null).StatusCode);
                Assert.Equal(HttpStatusCode.NotFound, call(HttpMethod.Get, "skype/users/" + ann, null).StatusCode);
            }
            finally
            {
                RemoveRole(roleId);
            }
        }

        /// <summary>A call of the API as the host.</summary>
        internal static HttpResponseMessage Call(HttpMethod method, string path, string token, string json = null)
        {
            // Content is left null when no JSON is given, as the GET and DELETE calls need.
            var request = new HttpRequestMessage(method, path) { Content = json == null ? null : new StringContent(json, Encoding.UTF8, "application/json") };
            // Always signs in as the user named host; the token must come from signing in as host.
            request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes("host:" + token)));
            return ApiStartTests.Send(request);
        }

        /// <summary>
        /// The host adds every kind of Skype server item over the routes, then reads them back and
        /// removes the line URI.
        /// </summary>
        [Fact]
        public void Host_adds_policies_a_dial_plan_a_line_uri_and_a_federated_domain_on_the_skype_server_routes_and_a_wrong_line_uri_is_refused()
        {
            Assert.NotNull(ApiStartTests.Client);
            var token = (string)ApiCoreTests.SignIn("host", "host-password")["Token"];
            int roleId;
            // Committed so the API, which reads committed rows, sees the role.
            using (var scope = new UnitOfWorkScope())
            {
                roleId = SkypeRole(new UnitOfWork());
                scope.Complete();
            }
            var name = Guid.NewGuid().ToString("N").Substring(0, 8);
            // The uint cast makes the hash non-negative, so the number has no minus sign. A hash
            // of -5, for example, gives tel:+274294967291.
            var number = "tel:+27" + (uint)Guid.NewGuid().GetHashCode();
            try
            {
                var voice = Call(HttpMethod.Post, "skype-server/voice-policy", token, "{\"SkypeServerRoleId\":" + roleId + ",\"Name\":\"vp-" + name + "\",\"PstnUsages\":[\"Local\"]}");
                // Same name on the same role as the previous post, so the answer must be
                // BadRequest.
                var taken = Call(HttpMethod.Post, "skype-server/voice-policy", token, "{\"SkypeServerRoleId\":" + roleId + ",\"Name\":\"vp-" + name + "\"}");
                var conferencing = Call(HttpMethod.Post, "skype-server/conferencing-policy", token, "{\"SkypeServerRoleId\":" + roleId + ",\"Name\":\"cp-" + name + "\"}");
                var dialPlan = Call(HttpMethod.Post, "skype-server/dial-plan-policy", token, "{\"ServerRoleId\":" + roleId + ",\"Name\":\"dp-" + name + "\"}");
                var domain = Call(HttpMethod.Post, "skype-server/" + roleId + "/federated-domains", token, "{\"DomainName\":\"partner-" + name + ".example\"}");
                var uri = Call(HttpMethod.Post, "skype-server/line-uris", token, "{\"LineURI\":\"" + number + "\",\"ServerRoleId\":" + roleId + "}");
                // "0123 456" has no tel: prefix and contains a space. The route must refuse it
                // with BadRequest.
                var wrong = Call(HttpMethod.Post, "skype-server/line-uris", token, "{\"LineURI\":\"0123 456\",\"ServerRoleId\":" + roleId + "}");
                var voices = JObject.Parse(Call(HttpMethod.Get, "skype-server/voice-policy/" + roleId, token).Content.ReadAsStringAsync().Result);
                var domains = JObject.Parse(Call(HttpMethod.Get, "skype-server/" + roleId + "/federated-domains", token).Content.ReadAsStringAsync().Result);
                // IsPaged=false lists every line URI, so the new number is found whatever else
                // earlier tests left.
                var uris = JObject.Parse(Call(HttpMethod.Get, "skype-server/line-uris?IsPaged=false", token).Content.ReadAsStringAsync().Result);

                Assert.Equal(HttpStatusCode.OK, voice.StatusCode);
                Assert.Equal(HttpStatusCode.BadRequest, taken.StatusCode);
                Assert.Equal(HttpStatusCode.OK, conferencing.StatusCode);
                Assert.Equal(HttpStatusCode.OK, dialPlan.StatusCode);
                Assert.Equal(HttpStatusCode.OK, domain.StatusCode);
                Assert.True(uri.StatusCode == HttpStatusCode.OK, uri.Content.ReadAsStringAsync().Result);
                Assert.Equal(HttpStatusCode.BadRequest, wrong.StatusCode);
                // The voice policy listing gives each policy's name in ActionType.
                Assert.Contains("vp-" + name, voices["Policies"].Select(x => (string)x["ActionType"]));
                Assert.Equal("partner-" + name + ".example", (string)Assert.Single(domains["ListOfDomains"])["ActionType"]);
                // The listed Id is the one the delete routes take.
                var listed = Assert.Single(uris["ListOfLineUris"], x => (string)x["LineURI"] == number);
                Assert.Equal(HttpStatusCode.OK, Call(HttpMethod.Delete, "skype-server/line-uris/" + (int)listed["Id"], token).StatusCode);
                // A second delete of the same line URI must answer NotFound.
                Assert.Equal(HttpStatusCode.NotFound, Call(HttpMethod.Delete, "skype-server/line-uris/" + (int)listed["Id"], token).StatusCode);
            }
            finally
            {
                RemoveRole(roleId);
            }
        }

        /// <summary>
        /// Deletes a committed role together with its setting rows, the servers they point to, and
        /// every organization on the role, all in one completed scope.
        /// </summary>
        internal static void RemoveRole(int roleId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // ToList materialises the settings first, so deleting rows does not disturb the
                // query being walked.
                foreach (var setting in uow.Repository<ServerRoleSetting>().Where(x => x.ServerRoleId == roleId).ToList())
                {
                    // The server is found through the setting's ServerId before the setting itself
                    // is deleted.
                    uow.Repository<Server>().Delete(uow.Repository<Server>().FirstOrDefault(x => x.Id == setting.ServerId));
                    uow.Repository<ServerRoleSetting>().Delete(setting);
                }
                // The role is deleted once its settings are gone.
                uow.Repository<ServerRole>().Delete(uow.Repository<ServerRole>().FirstOrDefault(x => x.Id == roleId));
                // Organizations reference the role through ServerRoleId, so each one on it is
                // deleted here as well.
                foreach (var organization in uow.Repository<Organization>().Where(x => x.ServerRoleId == roleId).ToList())
                {
                    uow.Repository<Organization>().Delete(organization);
                }
                // Without Complete none of the deletes above would be kept.
                scope.Complete();
            }
        }

        /// <summary>
        /// A response group is made for an organization on the recorded role, then changed, read
        /// back, listed and deleted over the routes.
        /// </summary>
        [Fact]
        public void Response_group_is_made_on_the_organizations_skype_server_changed_and_removed_and_a_taken_name_refused()
        {
            Assert.NotNull(ApiStartTests.Client);
            var token = (string)ApiCoreTests.SignIn("host", "host-password")["Token"];
            int roleId, organizationId;
            using (var scope = new UnitOfWorkScope())
            {
                roleId = SkypeRole(new UnitOfWork());
                // The organization is committed with the role, so RemoveRole deletes it along with
                // the role.
                organizationId = new UnitOfWork().Repository<Organization>().Add(new Organization { SystemName = "sfb" + Guid.NewGuid().ToString("N").Substring(0, 8), ServerRoleId = roleId, CreatedDate = DateTime.Now }).Id;
                scope.Complete();
            }
            try
            {
                // The same body is posted twice, so the second post carries a name already taken.
                var group = "{\"OrganizationId\":" + organizationId + ",\"Name\":\"Sales desk\",\"RoutingMethod\":\"Serial\",\"AgentAlertTime\":20,\"AgentsByUri\":[\"sip:ann@contoso.example\"]}";
                var made = Call(HttpMethod.Post, "skype/response-groups", token, group);
                // The duplicate group is refused with Conflict, unlike the BadRequest of duplicate
                // voice policies.
                var taken = Call(HttpMethod.Post, "skype/response-groups", token, group);
                // The id of the new group is given as SkypeGroupId.
                var id = (int)JObject.Parse(made.Content.ReadAsStringAsync().Result)["SkypeGroupId"];
                // Switches routing to Parallel, raises the alert time to 30 and adds a second
                // agent, which the properties read below must show.
                var changed = Call(HttpMethod.Put, "skype/response-groups/" + id + "/properties", token, "{\"RoutingMethod\":\"Parallel\",\"AgentAlertTime\":30,\"AgentsByUri\":[\"sip:ann@contoso.example\",\"sip:bob@contoso.example\"]}");
                var onServer = JObject.Parse(Call(HttpMethod.Get, "skype/response-groups/" + id + "/properties", token).Content.ReadAsStringAsync().Result);
                // Listing by organization id gives the one group of this new organization.
                var listed = JObject.Parse(Call(HttpMethod.Get, "skype/response-groups?OrganizationId=" + organizationId, token).Content.ReadAsStringAsync().Result);

                Assert.Equal(HttpStatusCode.Created, made.StatusCode);
                Assert.Equal(HttpStatusCode.Conflict, taken.StatusCode);
                Assert.Equal(HttpStatusCode.OK, changed.StatusCode);
                Assert.Equal("Parallel", (string)onServer["RoutingMethod"]);
                Assert.Equal(2, onServer["AgentsByUri"].Count());
                Assert.Equal("Sales desk", (string)Assert.Single(listed["SkypeGroups"])["Name"]);
                Assert.Equal(HttpStatusCode.OK, Call(HttpMethod.Delete, "skype/response-groups/" + id, token).StatusCode);
                // After the first delete a second one must answer NotFound.
                Assert.Equal(HttpStatusCode.NotFound, Call(HttpMethod.Delete, "skype/response-groups/" + id, token).StatusCode);
            }
            finally
            {
                RemoveRole(roleId);
            }
        }

        /// <summary>A Skype server role recorded for a test of the routes; RemoveRole forgets it.</summary>
        static int RecordedRole()
        {
            using (var scope = new UnitOfWorkScope())
            {
                var roleId = SkypeRole(new UnitOfWork());
                scope.Complete();
                return roleId;
            }
        }

        /// <summary>
        /// A profile is added, given to the host user, read back through its holders, taken back
        /// and deleted over the routes.
        /// </summary>
        [Fact]
        public void Policy_profile_is_recorded_given_to_a_user_and_taken_back_and_a_taken_name_refused()
        {
            Assert.NotNull(ApiStartTests.Client);
            var token = (string)ApiCoreTests.SignIn("host", "host-password")["Token"];
            // The host user's id is the SkypePolicyProfileUserId assigned below and the id in the
            // unassign route.
            var host = new UnitOfWork().Repository<User>().FirstOrDefault(x => x.UserName == "host").Id;
            var roleId = RecordedRole();
            try
            {
                // The role id in the profile name keeps it distinct from the profiles of other
                // runs.
                var profile = "{\"ProfileName\":\"Sales-" + roleId + "\",\"ServerRoleId\":" + roleId + ",\"VoicePolicy\":\"Local\"}";
                var added = Call(HttpMethod.Post, "skype-server/user-policy-profiles", token, profile);
                // Posting the same profile again is refused with Conflict.
                var taken = Call(HttpMethod.Post, "skype-server/user-policy-profiles", token, profile);
                var id = (int)JObject.Parse(added.Content.ReadAsStringAsync().Result)["Id"];
                var given = Call(HttpMethod.Post, "skype-server/user-policy-profiles/assign", token, "{\"SkypePolicyProfileId\":" + id + ",\"AssignedUsers\":[{\"SkypePolicyProfileUserId\":" + host + "}]}");
                var holders = JObject.Parse(Call(HttpMethod.Get, "skype-server/user-policy-profiles/assign/" + id, token).Content.ReadAsStringAsync().Result);

                Assert.Equal(HttpStatusCode.OK, added.StatusCode);
                Assert.Equal(HttpStatusCode.Conflict, taken.StatusCode);
                Assert.Equal(HttpStatusCode.OK, given.StatusCode);
                Assert.Equal("host", (string)Assert.Single(holders["ListOfProfileUsersList"])["Name"]);
                // Taking the profile back from the host works once; the repeat must answer
                // NotFound.
                Assert.Equal(HttpStatusCode.OK, Call(HttpMethod.Delete, "skype-server/user-policy-profiles/assign/" + id + "/" + host, token).StatusCode);
                Assert.Equal(HttpStatusCode.NotFound, Call(HttpMethod.Delete, "skype-server/user-policy-profiles/assign/" + id + "/" + host, token).StatusCode);
                // The profile is deleted only after it has no holders.
                Assert.Equal(HttpStatusCode.OK, Call(HttpMethod.Delete, "skype-server/user-policy-profiles/" + id, token).StatusCode);
            }
            finally
            {
                RemoveRole(roleId);
            }
        }

        /// <summary>
        /// Reads the role's registrar pools, assigns one to the host user, sets its policies and
        /// adds and removes an XMPP partner, all over the routes.
        /// </summary>
        [Fact]
        public void Registrar_pool_and_policies_are_given_to_a_user_an_xmpp_partner_added_and_an_unknown_pool_refused()
        {
            Assert.NotNull(ApiStartTests.Client);
            var token = (string)ApiCoreTests.SignIn("host", "host-password")["Token"];
            var host = new UnitOfWork().Repository<User>().FirstOrDefault(x => x.UserName == "host").Id;
            var roleId = RecordedRole();
            try
            {
                // Listing the role's pools gives a single pool whose Value contains the recorded
                // server IP.
                var pools = JObject.Parse(Call(HttpMethod.Get, "skype-server/" + roleId + "/registrar-pools", token).Content.ReadAsStringAsync().Result);
                // Pool id 1 is accepted for this role, while pool id 9 in the next call is refused
                // with BadRequest.
                var given = Call(HttpMethod.Post, "skype-server/registrar-pools/" + host + "/assign", token, "{\"ServerRoleId\":" + roleId + ",\"ServerPools\":[{\"ServerPoolId\":1}]}");
                var unknown = Call(HttpMethod.Post, "skype-server/registrar-pools/" + host + "/assign", token, "{\"ServerRoleId\":" + roleId + ",\"ServerPools\":[{\"ServerPoolId\":9}]}");
                // The host user's pools now hold the one accepted pool, named like the listing's
                // Value.
                var held = JObject.Parse(Call(HttpMethod.Get, "skype-server/" + roleId + "/registrar-pools/" + host, token).Content.ReadAsStringAsync().Result);
                var policies = Call(HttpMethod.Post, "skype-server/user-policies/" + host + "/assign", token, "{\"ServerRoleId\":" + roleId + ",\"Policies\":{\"VPId\":3}}");
                var features = JObject.Parse(Call(HttpMethod.Get, "skype-server/" + roleId + "/user-policies/" + host, token).Content.ReadAsStringAsync().Result);
                // The XMPP route takes the role id as ServerId.
                var xmpp = Call(HttpMethod.Post, "skype-server/xmpp", token, "{\"ServerId\":" + roleId + ",\"DomainName\":\"jabber.example\",\"Port\":5269}");
                var partners = JObject.Parse(Call(HttpMethod.Get, "skype-server/xmpp/" + roleId, token).Content.ReadAsStringAsync().Result);

                Assert.Equal("Registrar:127.0.0.21", (string)Assert.Single(pools["RegistrarPools"])["Value"]);
                Assert.Equal(HttpStatusCode.OK, given.StatusCode);
                Assert.Equal(HttpStatusCode.BadRequest, unknown.StatusCode);
                Assert.Equal("Registrar:127.0.0.21", (string)Assert.Single(held["RegistrarPools"])["Name"]);
                Assert.Equal(HttpStatusCode.OK, policies.StatusCode);
                Assert.Equal(3, (int)features["Policies"]["VPId"]);
                Assert.Equal(HttpStatusCode.OK, xmpp.StatusCode);
                // The partner listing gives the domain name in ActionType.
                Assert.Equal("jabber.example", (string)Assert.Single(partners["Partners"])["ActionType"]);
                // The partner is removed by role id and domain name.
                Assert.Equal(HttpStatusCode.OK, Call(HttpMethod.Delete, "skype-server/xmpp/" + roleId + "/jabber.example", token).StatusCode);
            }
            finally
            {
                RemoveRole(roleId);
            }
        }
    }
}
