using System;
using System.Collections.Generic;
using System.Net;
using Autofac;
using BRARENEX.Common.Constants;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis;
using BRARENEX.Workflow.Apis.Models.Skype;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>Skype for Business, through the program's own container and the agents' stand-in.</summary>
    public class SkypeTests : IClassFixture<ConfiguredAgentsFixture>
    {
        public SkypeTests()
        {
            DatabaseSchema.EnsureCreated();
        }

        /// <summary>A server holding the Skype (Lync) role, as the servers' rows record it.</summary>
        internal static int SkypeRole(UnitOfWork uow)
        {
            var server = uow.Repository<Server>().Add(new Server { Name = "sfb-" + Guid.NewGuid().ToString("N"), Ip = "127.0.0.21" });
            var role = uow.Repository<ServerRole>().Add(new ServerRole { Name = ServerRoleNames.Lync });
            uow.Repository<ServerRoleSetting>().Add(new ServerRoleSetting { ServerId = server.Id, ServerRoleId = role.Id, Settings = "<LyncServerRole />" });
            return role.Id;
        }

        [Fact]
        public void Policies_and_dial_plans_are_kept_on_the_skype_server_and_a_taken_name_refused()
        {
            Assert.NotNull(ApiStartTests.Client);
            using (var lifetime = AutofacWebApiConfig.Container.BeginLifetimeScope())
            using (new UnitOfWorkScope()) // never completed: the rows are not kept
            {
                var roleId = SkypeRole(new UnitOfWork());
                var voice = lifetime.Resolve<ISkypeVoicePolicyTransaction>();
                var conferencing = lifetime.Resolve<ISkypeConferencingPolicyTransaction>();
                var dialPlans = lifetime.Resolve<ISkypeDialPlanPolicyTransaction>();
                var name = "vp" + Guid.NewGuid().ToString("N").Substring(0, 8);

                var added = voice.AddSkypeVoicePolicy(new VoicePolicyDto { SkypeServerRoleId = roleId, Name = name, EnableCallPark = true, PstnUsages = new List<string> { "Local" } });
                var again = voice.AddSkypeVoicePolicy(new VoicePolicyDto { SkypeServerRoleId = roleId, Name = name });
                var changed = voice.UpdateSkypeVoicePolicy(new VoicePolicyDto { SkypeServerRoleId = roleId, Name = name, EnableCallPark = false, PstnUsages = new List<string> { "Long distance" } });
                var listed = voice.ListSkypeVoicePolicies(roleId);
                Assert.True(listed.Success, listed.Message);
                var policy = Assert.Single(listed.VoicePolicy, p => p.Name == name);
                Assert.Contains("Long distance", voice.GetUsageList(roleId).PstnUsage);
                Assert.True(conferencing.AddConferencingPolicy(new ConferencingPolicyDto { SkypeServerRoleId = roleId, Name = "cp-" + name, MaxMeetingSize = 250 }).Success);
                Assert.True(dialPlans.AddSkypeDialPlanPolicy(new SkypeDialPlanPolicyDto { ServerRoleId = roleId, Name = "dp-" + name, SimpleName = "dp" }).Success);

                Assert.True(added.Success, added.Message);
                Assert.True(changed.Success, changed.Message);
                Assert.False(policy.EnableCallPark);
                Assert.Equal(HttpStatusCode.BadRequest, again.HttpStatus);
                Assert.Equal(250, Assert.Single(conferencing.ListConferencingPolicies(roleId).ConferencingPolicy, p => p.Name == "cp-" + name).MaxMeetingSize);
                Assert.Equal("dp", Assert.Single(dialPlans.ListSkypeDialPlanPolicies(roleId).DialPlanPolicy, p => p.Name == "dp-" + name).SimpleName);
                Assert.True(voice.RemoveSkypeVoicePolicy(roleId, name).Success);
                Assert.Equal(HttpStatusCode.BadRequest, voice.RemoveSkypeVoicePolicy(roleId, name).HttpStatus);
                Assert.Equal(HttpStatusCode.BadGateway, voice.ListSkypeVoicePolicies(int.MaxValue).HttpStatus);
            }
        }
    }
}
