// The Skype for Business agent's users (see Program.cs and SkypeAgent.cs): each user enabled on the
// server is kept in memory by SIP address with its state, line URI, voice type and policy, PIN,
// policies, delegates and team members, so what the panel sets can be read back.
using System;
using System.Collections.Generic;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Skype;

namespace Agents
{
    public partial class SkypeAgent
    {
        readonly Dictionary<string, SkypeUserAdvancedSettingsPDto> _users = Names.Map<SkypeUserAdvancedSettingsPDto>();

        public StatusPDto AddSkypeUser(SkypeUserAdvancedSettingsPDto user)
        {
            if (string.IsNullOrEmpty(user.SipAddress) || _users.ContainsKey(user.SipAddress))
                return Program.Failed("User " + user.SipAddress + " is already enabled or has no SIP address");
            _users[user.SipAddress] = new SkypeUserAdvancedSettingsPDto
            {
                SipAddress = user.SipAddress, DisplayName = user.DisplayName, RegistrarPool = user.RegistrarPool, Enabled = true,
                Policies = new Dictionary<string, int>(), Delegates = new List<string>(), TeamMembers = new List<string>()
            };
            return Program.Succeeded();
        }

        /// <summary>Changes the user of that SIP address; an unknown one answers a failed status.</summary>
        StatusPDto ChangeUser(string sipAddress, Action<SkypeUserAdvancedSettingsPDto> change)
        {
            if (!_users.TryGetValue(sipAddress ?? "", out var user))
                return Program.Failed("User " + sipAddress + " is not enabled");
            change(user);
            return Program.Succeeded();
        }

        public SkypeUserAdvancedSettingsPDto GetSkypeUserAdvancedSettings(SkypeUserPDto user) =>
            _users.TryGetValue(user.SipAddress ?? "", out var found) ? found : throw new ArgumentException("User " + user.SipAddress + " is not enabled");

        public StatusPDto DeleteSkypeUser(SkypeUserPDto user) =>
            _users.Remove(user.SipAddress ?? "") ? Program.Succeeded() : Program.Failed("User " + user.SipAddress + " is not enabled");

        public StatusPDto UpdateSkypeUserStatus(SkypeUserStatusPDto user) => ChangeUser(user.SipAddress, u => u.Enabled = user.Enabled);

        public StatusPDto UpdateSkypeUserAdvancedSettings(SkypeUserAdvancedSettingsPDto user) =>
            ChangeUser(user.SipAddress, u => { u.LineUri = user.LineUri; u.VoiceType = user.VoiceType; u.VoicePolicyId = user.VoicePolicyId; });

        public StatusPDto UpdateSkypeUserTelephonySettings(SkypeUserTelephonySettingsPDto user) =>
            ChangeUser(user.SipAddress, u => { u.LineUri = user.LineUri; u.VoicePolicyId = user.VoicePolicyId; });

        public StatusPDto UpdateSkypeUserPolicySettings(SkypeUserPolicySettingsPDto user) =>
            ChangeUser(user.SipAddress, u => u.Policies = user.Policies ?? new Dictionary<string, int>());

        public StatusPDto UpdateSkypeUserPin(SkypeUserPinSettingPDto userPinSetting) => ChangeUser(userPinSetting.SipAddress, u => u.Pin = userPinSetting.Pin);

        /// <summary>Adds or removes the other user in one of the user's lists; the answer holds both lists.</summary>
        SkypeUserForwardingSettingsPDto Member(string sipAddress, string member, Func<SkypeUserAdvancedSettingsPDto, List<string>> list, bool add)
        {
            if (!_users.ContainsKey(member ?? ""))
                return Answer(Program.Failed("User " + member + " is not enabled"), null);
            var status = ChangeUser(sipAddress, u =>
            {
                list(u).Remove(member);
                if (add)
                    list(u).Add(member);
            });
            return Answer(status, status.IsSucceed ? _users[sipAddress] : null);
        }

        static SkypeUserForwardingSettingsPDto Answer(StatusPDto status, SkypeUserAdvancedSettingsPDto user) =>
            new SkypeUserForwardingSettingsPDto { IsSucceed = status.IsSucceed, Errors = status.Errors, Delegates = user?.Delegates, TeamMembers = user?.TeamMembers };

        public SkypeUserForwardingSettingsPDto AddSkypeUserDelegate(SkypeUserDelegatePDto delegateMember) => Member(delegateMember.SipAddress, delegateMember.DelegateSipAddress, u => u.Delegates, true);
        public SkypeUserForwardingSettingsPDto RemoveSkypeUserDelegate(SkypeUserDelegatePDto delegateMember) => Member(delegateMember.SipAddress, delegateMember.DelegateSipAddress, u => u.Delegates, false);
        public SkypeUserForwardingSettingsPDto AddSkypeUserTeamMember(SkypeUserTeamPDto teamMember) => Member(teamMember.SipAddress, teamMember.TeamMemberSipAddress, u => u.TeamMembers, true);
        public SkypeUserForwardingSettingsPDto RemoveSkypeUserTeamMember(SkypeUserTeamPDto teamMember) => Member(teamMember.SipAddress, teamMember.TeamMemberSipAddress, u => u.TeamMembers, false);
    }
}
