// The Exchange agent's stand-in, distribution lists (see Program.cs and Agents.cs): each
// organization's lists (static, or dynamic with their membership rules) by address, with their members, administrators, addresses, sender lists,
// send-as rights and settings, kept in memory like the rest of the agent.
using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Exchange;

namespace Agents
{
    public partial class ExchangeAgent
    {
        class DistributionGroup
        {
            public ExchangeGroupSettingPDto Settings;
            public ExchAdvancePropertiesPDto Properties = new ExchAdvancePropertiesPDto();
            /// <summary>A dynamic list's membership rules and settings by name (null for a static list).</summary>
            public Dictionary<string, string> Rules, DynamicProperties;
            public string PrimaryAddress;
            public readonly HashSet<string> Addresses = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            public readonly Dictionary<string, HashSet<string>> Recipients = Names.Map<HashSet<string>>();

            public HashSet<string> Of(string kind) =>
                Recipients.TryGetValue(kind, out var set) ? set : Recipients[kind] = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        }

        readonly Dictionary<string, Dictionary<string, DistributionGroup>> _lists = Names.Map<Dictionary<string, DistributionGroup>>();

        const string Members = "members", Administrators = "administrators", Accepted = "accepted", Rejected = "rejected", OnBehalf = "send-on-behalf", SendAs = "send-as";

        Dictionary<string, DistributionGroup> Lists(string organization)
        {
            if (!_organizations.ContainsKey(organization ?? ""))
                throw new InvalidOperationException("Organization " + organization + " does not exist");
            return _lists.TryGetValue(organization, out var lists) ? lists : _lists[organization] = Names.Map<DistributionGroup>();
        }

        DistributionGroup Group(ExchangeGroupSettingPDto groupInfo) =>
            Lists(groupInfo.OrganizationName).TryGetValue(groupInfo.GroupName ?? "", out var group) ? group : throw new InvalidOperationException("List " + groupInfo.GroupName + " does not exist");

        /// <summary>Runs the change on the list; fails when the organization or the list is unknown.</summary>
        StatusPDto OnGroup(ExchangeGroupSettingPDto groupInfo, Func<DistributionGroup, StatusPDto> change)
        {
            try { return change(Group(groupInfo)); }
            catch (InvalidOperationException e) { return Program.Failed(e.Message); }
        }

        StatusPDto Add(ExchangeGroupSettingPDto groupInfo, string kind, IEnumerable<string> addresses) =>
            OnGroup(groupInfo, g => { foreach (var a in addresses ?? new List<string>()) g.Of(kind).Add(a); return Program.Succeeded(); });

        StatusPDto Remove(ExchangeGroupSettingPDto groupInfo, string kind, IEnumerable<string> addresses) =>
            OnGroup(groupInfo, g => { foreach (var a in addresses ?? new List<string>()) g.Of(kind).Remove(a); return Program.Succeeded(); });

        List<string> Read(ExchangeGroupSettingPDto groupInfo, string kind) => Group(groupInfo).Of(kind).OrderBy(x => x).ToList();

        public StatusPDto CreateList(ExchangeGroupSettingPDto groupInfo)
        {
            Dictionary<string, DistributionGroup> lists;
            try { lists = Lists(groupInfo.OrganizationName); }
            catch (InvalidOperationException e) { return Program.Failed(e.Message); }
            if (string.IsNullOrEmpty(groupInfo.GroupName) || lists.ContainsKey(groupInfo.GroupName))
                return Program.Failed("List " + groupInfo.GroupName + " already exists or has no address");
            var group = new DistributionGroup { Settings = groupInfo, PrimaryAddress = groupInfo.GroupName };
            group.Addresses.Add(groupInfo.GroupName);
            group.Of(Members).UnionWith(groupInfo.Members ?? new List<string>());
            group.Of(Administrators).UnionWith(groupInfo.Administrators ?? new List<string>());
            lists[groupInfo.GroupName] = group;
            return Program.Succeeded();
        }

        public StatusPDto RemoveList(ExchangeGroupSettingPDto groupInfo) =>
            OnGroup(groupInfo, g => { Lists(groupInfo.OrganizationName).Remove(groupInfo.GroupName); return Program.Succeeded(); });

        public ExchangeDistributionGroupListPDto GetAllLists(ExchangeGroupSettingPDto groupInfo) => new ExchangeDistributionGroupListPDto
        {
            Groups = Lists(groupInfo.OrganizationName).Values.Select(g => new ExchangeGroupSettingPDto
            {
                OrganizationName = groupInfo.OrganizationName, GroupName = g.Settings.GroupName, DisplayName = g.Settings.DisplayName,
                EmailAddress = g.PrimaryAddress, Members = g.Of(Members).ToList(), Administrators = g.Of(Administrators).ToList()
            }).ToList()
        };

        public StatusPDto AddMemberToList(ExchangeGroupSettingPDto groupInfo) => Add(groupInfo, Members, new[] { groupInfo.EmailAddress });

        /// <summary>The addresses of the organization's lists that hold the mailbox as a member.</summary>
        public ExchangeRecipientListPDto GetAllListsOfUser(ExchangeMailboxSettingsPDto mailboxInfo) => new ExchangeRecipientListPDto
        {
            EmailAddresses = Lists(mailboxInfo.OrganizationName).Values.Where(g => g.Of(Members).Contains(mailboxInfo.EmailAddress ?? "")).Select(g => g.PrimaryAddress).OrderBy(x => x).ToList()
        };
        public StatusPDto RemoveMemberFromList(ExchangeGroupSettingPDto groupInfo) => Remove(groupInfo, Members, new[] { groupInfo.EmailAddress });
        public MemberListPDto GetListMembers(ExchangeGroupSettingPDto groupInfo) => new MemberListPDto { Members = Read(groupInfo, Members) };

        public StatusPDto AddListAdministrators(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers) => Add(groupInfo, Administrators, toUsers.EmailAddresses);
        public StatusPDto RemoveListAdministrators(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers) => Remove(groupInfo, Administrators, toUsers.EmailAddresses);
        public MemberListPDto GetListAdministrators(ExchangeGroupSettingPDto groupInfo) => new MemberListPDto { Members = Read(groupInfo, Administrators) };

        public StatusPDto AddListAcceptedSenders(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers) => Add(groupInfo, Accepted, toUsers.EmailAddresses);
        public StatusPDto RemoveListAcceptedSenders(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers) => Remove(groupInfo, Accepted, toUsers.EmailAddresses);
        public ExchangeRecipientListPDto GetListAcceptedSenders(ExchangeGroupSettingPDto groupInfo) => new ExchangeRecipientListPDto { EmailAddresses = Read(groupInfo, Accepted) };

        public StatusPDto AddListRejectedSenders(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers) => Add(groupInfo, Rejected, toUsers.EmailAddresses);
        public StatusPDto RemoveListRejectedSenders(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers) => Remove(groupInfo, Rejected, toUsers.EmailAddresses);
        public ExchangeRecipientListPDto GetListRejectedSenders(ExchangeGroupSettingPDto groupInfo) => new ExchangeRecipientListPDto { EmailAddresses = Read(groupInfo, Rejected) };

        public StatusPDto AddListSendOnBehalfUsers(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers) => Add(groupInfo, OnBehalf, toUsers.EmailAddresses);
        public StatusPDto RemoveListSendOnBehalfUsers(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers) => Remove(groupInfo, OnBehalf, toUsers.EmailAddresses);
        public ExchangeRecipientListPDto GetListsSendOnBehalfUsers(ExchangeGroupSettingPDto groupInfo) => new ExchangeRecipientListPDto { EmailAddresses = Read(groupInfo, OnBehalf) };

        public StatusPDto AddListSendAsPermission(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto permissionUsers) => Add(groupInfo, SendAs, permissionUsers.EmailAddresses);
        public StatusPDto RemoveListSendAsPermission(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto permissionUsers) => Remove(groupInfo, SendAs, permissionUsers.EmailAddresses);
        public ExchangePermissionUserListPDto GetListSendAsPermission(ExchangeGroupSettingPDto groupInfo) => new ExchangePermissionUserListPDto { EmailAddresses = Read(groupInfo, SendAs) };

        public EmailAddressListPDto GetListEmailAddresses(ExchangeGroupSettingPDto groupInfo)
        {
            var group = Group(groupInfo);
            return new EmailAddressListPDto { PrimaryEmailAddress = group.PrimaryAddress, EmailAddresses = group.Addresses.OrderBy(x => x).ToList() };
        }

        public StatusPDto AddListEmailAddress(ExchangeGroupSettingPDto groupInfo) =>
            OnGroup(groupInfo, g => g.Addresses.Add(groupInfo.EmailAddress ?? "") ? Program.Succeeded() : Program.Failed("Address " + groupInfo.EmailAddress + " already belongs to the list"));

        public StatusPDto DeleteListEmailAddress(ExchangeGroupSettingPDto groupInfo) =>
            OnGroup(groupInfo, g => string.Equals(g.PrimaryAddress, groupInfo.EmailAddress, StringComparison.OrdinalIgnoreCase) ? Program.Failed("The primary address cannot be removed")
                : g.Addresses.Remove(groupInfo.EmailAddress ?? "") ? Program.Succeeded() : Program.Failed("Address " + groupInfo.EmailAddress + " does not belong to the list"));

        public StatusPDto SetListPrimaryEmailAddress(ExchangeGroupSettingPDto groupInfo) =>
            OnGroup(groupInfo, g =>
            {
                if (!g.Addresses.Contains(groupInfo.EmailAddress ?? ""))
                    return Program.Failed("Address " + groupInfo.EmailAddress + " does not belong to the list");
                g.PrimaryAddress = groupInfo.EmailAddress;
                return Program.Succeeded();
            });

        public StatusPDto UpdateListSettings(ExchangeGroupSettingPDto groupInfo, ExchAdvancePropertiesPDto oProperties) =>
            OnGroup(groupInfo, g =>
            {
                g.Properties = oProperties;
                if (!string.IsNullOrEmpty(groupInfo.DisplayName))
                    g.Settings.DisplayName = groupInfo.DisplayName;
                return Program.Succeeded();
            });

        public ExchAdvancePropertiesPDto GetListSettings(ExchangeGroupSettingPDto groupInfo) => Group(groupInfo).Properties;

        #region Dynamic lists: the same lists, with their rules and settings by name

        static ExchangeGroupSettingPDto Named(string organization, string group) => new ExchangeGroupSettingPDto { OrganizationName = organization, GroupName = group };

        public StatusPDto CreateDynamicList(ExchangeDynamicGroupSettingPDto pDto)
        {
            var status = CreateList(new ExchangeGroupSettingPDto { OrganizationName = pDto.OrganizationName, GroupName = pDto.GroupName, DisplayName = pDto.DisplayName });
            if (status.IsSucceed)
            {
                var group = Group(Named(pDto.OrganizationName, pDto.GroupName));
                // The rules are only stored and are never used to work out members, whereas
                // Exchange computes a dynamic distribution group's members from its recipient
                // filter.
                group.Rules = new Dictionary<string, string>();
                group.DynamicProperties = new Dictionary<string, string>();
                Merge(group.Rules, pDto.Rules);
                Merge(group.DynamicProperties, pDto.Properties);
            }
            return status;
        }

        public StatusPDto RemoveDynamicList(ExchangeDynamicGroupSettingPDto groupInfo) => RemoveList(Named(groupInfo.OrganizationName, groupInfo.GroupName));

        public ExchangeDistributionGroupListPDto GetAllDynamicLists(ExchangeGroupSettingPDto groupInfo) => new ExchangeDistributionGroupListPDto
        {
            Groups = GetAllLists(groupInfo).Groups.Where(g => Lists(groupInfo.OrganizationName)[g.GroupName].Rules != null).ToList()
        };

        /// <summary>Sets the rules named (an empty value removes one).</summary>
        public StatusPDto UpdateDynamicListRules(ExchangeDynamicGroupUpdateSettingsPDto groupInfo) =>
            OnGroup(Named(groupInfo.OrganizationName, groupInfo.GroupName), g => Merge(g.Rules, groupInfo.Rules));

        public StatusPDto UpdateDynamicListSettings(ExchangeDynamicGroupUpdateSettingsPDto groupInfo) =>
            OnGroup(Named(groupInfo.OrganizationName, groupInfo.GroupName), g => Merge(g.DynamicProperties, groupInfo.Properties));

        static StatusPDto Merge(Dictionary<string, string> target, Dictionary<string, string> values)
        {
            if (target == null)
                return Program.Failed("The list is not a dynamic list");
            foreach (var value in values ?? new Dictionary<string, string>())
            {
                if (string.IsNullOrEmpty(value.Value)) target.Remove(value.Key); else target[value.Key] = value.Value;
            }
            return Program.Succeeded();
        }

        public StatusPDto RemoveDynamicListRule(ExchangeDynamicGroupUpdateSettingsPDto groupInfo, string ruleName) =>
            OnGroup(Named(groupInfo.OrganizationName, groupInfo.GroupName), g => g.Rules != null && g.Rules.Remove(ruleName ?? "") ? Program.Succeeded() : Program.Failed("The list has no rule " + ruleName));

        public ExchangeDynamicGroupRulesPDto GetDynamicListRules(ExchangeDynamicGroupRulesPDto groupInfo) =>
            new ExchangeDynamicGroupRulesPDto { OrganizationName = groupInfo.OrganizationName, GroupName = groupInfo.GroupName, Rules = Group(Named(groupInfo.OrganizationName, groupInfo.GroupName)).Rules };

        public ExchangeDynamicListAdvPropPDto GetDynamicListAdvProp(ExchangeDynamicListAdvPropPDto groupInfo) =>
            new ExchangeDynamicListAdvPropPDto { OrganizationName = groupInfo.OrganizationName, GroupName = groupInfo.GroupName, Properties = Group(Named(groupInfo.OrganizationName, groupInfo.GroupName)).DynamicProperties };

        public EmailAddressListPDto GetDynamicListEmailAddresses(ExchangeGroupSettingPDto groupInfo) => GetListEmailAddresses(groupInfo);
        public StatusPDto AddDynamicListEmailAddress(ExchangeGroupSettingPDto groupInfo) => AddListEmailAddress(groupInfo);
        public StatusPDto DeleteDynamicListEmailAddress(ExchangeGroupSettingPDto groupInfo) => DeleteListEmailAddress(groupInfo);
        public StatusPDto SetDynamicListPrimaryEmailAddress(ExchangeGroupSettingPDto groupInfo) => SetListPrimaryEmailAddress(groupInfo);
        public ExchangeRecipientListPDto GetDynamicListAcceptedSenders(ExchangeGroupSettingPDto groupInfo) => GetListAcceptedSenders(groupInfo);
        public StatusPDto AddDynamicListAcceptedSenders(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers) => AddListAcceptedSenders(groupInfo, toUsers);
        public StatusPDto RemoveDynamicListAcceptedSenders(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers) => RemoveListAcceptedSenders(groupInfo, toUsers);
        public ExchangeRecipientListPDto GetDynamicListRejectedSenders(ExchangeGroupSettingPDto groupInfo) => GetListRejectedSenders(groupInfo);
        public StatusPDto AddDynamicListRejectedSenders(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers) => AddListRejectedSenders(groupInfo, toUsers);
        public StatusPDto RemoveDynamicListRejectedSenders(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers) => RemoveListRejectedSenders(groupInfo, toUsers);
        public ExchangeRecipientListPDto GetDynamicListsSendOnBehalfUsers(ExchangeGroupSettingPDto groupInfo) => GetListsSendOnBehalfUsers(groupInfo);
        public StatusPDto AddDynamicListSendOnBehalfUsers(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers) => AddListSendOnBehalfUsers(groupInfo, toUsers);
        public StatusPDto RemoveDynamicListSendOnBehalfUsers(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers) => RemoveListSendOnBehalfUsers(groupInfo, toUsers);
        public ExchangePermissionUserListPDto GetDynamicListSendAsPermission(ExchangeGroupSettingPDto groupInfo) => GetListSendAsPermission(groupInfo);
        public StatusPDto AddDynamicListSendAsPermission(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto permissionUsers) => AddListSendAsPermission(groupInfo, permissionUsers);
        public StatusPDto RemoveDynamicListSendAsPermission(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto permissionUsers) => RemoveListSendAsPermission(groupInfo, permissionUsers);

        #endregion
    }
}
