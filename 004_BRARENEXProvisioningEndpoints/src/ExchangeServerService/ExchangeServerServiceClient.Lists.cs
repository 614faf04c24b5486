// The client side of IExchangeServerService.Lists.cs.
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Exchange;

namespace BRARENEX.Provisioning.Endpoints.ExchangeServerService {
    public partial class ExchangeServerServiceClient {
        /// <summary>
        /// Forwards to the channel that ClientBase&lt;IExchangeServerService&gt; supplies through
        /// the other part of this class; the call blocks until the service replies, and any fault
        /// or communication exception reaches the caller unhandled.
        /// </summary>
        public StatusPDto CreateList(ExchangeGroupSettingPDto groupInfo) {
            return base.Channel.CreateList(groupInfo);
        }

        public StatusPDto RemoveList(ExchangeGroupSettingPDto groupInfo) {
            return base.Channel.RemoveList(groupInfo);
        }

        public StatusPDto AddMemberToList(ExchangeGroupSettingPDto groupInfo) {
            return base.Channel.AddMemberToList(groupInfo);
        }

        public StatusPDto RemoveMemberFromList(ExchangeGroupSettingPDto groupInfo) {
            return base.Channel.RemoveMemberFromList(groupInfo);
        }

        /// <summary>
        /// GetListMembers and GetListAdministrators both return MemberListPDto, so code that reads
        /// one reply can read the other; the client adds no filtering.
        /// </summary>
        public MemberListPDto GetListMembers(ExchangeGroupSettingPDto groupInfo) {
            return base.Channel.GetListMembers(groupInfo);
        }

        /// <summary>
        /// Unlike its neighbours, this lookup is keyed by a mailbox DTO rather than a group DTO,
        /// and returns whatever ExchangeRecipientListPDto the service builds for that mailbox.
        /// </summary>
        public ExchangeRecipientListPDto GetAllListsOfUser(ExchangeMailboxSettingsPDto mailboxInfo) {
            return base.Channel.GetAllListsOfUser(mailboxInfo);
        }

        /// <summary>
        /// Group identity and the new properties travel in one request; ExchAdvancePropertiesPDto
        /// is the type GetListSettings returns, so a caller can read it, change it and send it
        /// back.
        /// </summary>
        public StatusPDto UpdateListSettings(ExchangeGroupSettingPDto groupInfo, ExchAdvancePropertiesPDto oProperties) {
            return base.Channel.UpdateListSettings(groupInfo, oProperties);
        }

        public ExchAdvancePropertiesPDto GetListSettings(ExchangeGroupSettingPDto groupInfo) {
            return base.Channel.GetListSettings(groupInfo);
        }

        /// <summary>
        /// Administrators are added as a batch: the whole ExchangeRecipientListPDto goes over in
        /// one call, and one StatusPDto comes back for all of them.
        /// </summary>
        public StatusPDto AddListAdministrators(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers) {
            return base.Channel.AddListAdministrators(groupInfo, toUsers);
        }

        public MemberListPDto GetListAdministrators(ExchangeGroupSettingPDto groupInfo) {
            return base.Channel.GetListAdministrators(groupInfo);
        }

        public StatusPDto RemoveListAdministrators(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers) {
            return base.Channel.RemoveListAdministrators(groupInfo, toUsers);
        }

        public ExchangeDistributionGroupListPDto GetAllLists(ExchangeGroupSettingPDto groupInfo) {
            return base.Channel.GetAllLists(groupInfo);
        }

        public EmailAddressListPDto GetListEmailAddresses(ExchangeGroupSettingPDto groupInfo) {
            return base.Channel.GetListEmailAddresses(groupInfo);
        }

        public StatusPDto AddListEmailAddress(ExchangeGroupSettingPDto groupInfo) {
            return base.Channel.AddListEmailAddress(groupInfo);
        }

        public StatusPDto DeleteListEmailAddress(ExchangeGroupSettingPDto groupInfo) {
            return base.Channel.DeleteListEmailAddress(groupInfo);
        }

        public StatusPDto SetListPrimaryEmailAddress(ExchangeGroupSettingPDto groupInfo) {
            return base.Channel.SetListPrimaryEmailAddress(groupInfo);
        }

        public ExchangeRecipientListPDto GetListAcceptedSenders(ExchangeGroupSettingPDto groupInfo) {
            return base.Channel.GetListAcceptedSenders(groupInfo);
        }

        public StatusPDto AddListAcceptedSenders(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers) {
            return base.Channel.AddListAcceptedSenders(groupInfo, toUsers);
        }

        /// <summary>
        /// Dynamic lists are created from their own ExchangeDynamicGroupSettingPDto, while their
        /// settings and rules are changed through ExchangeDynamicGroupUpdateSettingsPDto.
        /// </summary>
        public StatusPDto CreateDynamicList(ExchangeDynamicGroupSettingPDto pDto) {
            return base.Channel.CreateDynamicList(pDto);
        }

        public StatusPDto UpdateDynamicListSettings(ExchangeDynamicGroupUpdateSettingsPDto groupInfo) {
            return base.Channel.UpdateDynamicListSettings(groupInfo);
        }

        public StatusPDto UpdateDynamicListRules(ExchangeDynamicGroupUpdateSettingsPDto groupInfo) {
            return base.Channel.UpdateDynamicListRules(groupInfo);
        }

        /// <summary>
        /// The rule to drop is named by a separate string argument passed unchanged; the client
        /// does not check it for null or empty.
        /// </summary>
        public StatusPDto RemoveDynamicListRule(ExchangeDynamicGroupUpdateSettingsPDto groupInfo, string ruleName) {
            return base.Channel.RemoveDynamicListRule(groupInfo, ruleName);
        }

        /// <summary>
        /// Request and reply share the type ExchangeDynamicGroupRulesPDto, but the reply is a new
        /// object deserialized from the response, not the instance passed in.
        /// </summary>
        public ExchangeDynamicGroupRulesPDto GetDynamicListRules(ExchangeDynamicGroupRulesPDto groupInfo) {
            return base.Channel.GetDynamicListRules(groupInfo);
        }

        public ExchangeDynamicListAdvPropPDto GetDynamicListAdvProp(ExchangeDynamicListAdvPropPDto groupInfo) {
            return base.Channel.GetDynamicListAdvProp(groupInfo);
        }

        /// <summary>
        /// Address operations for dynamic lists take the plain ExchangeGroupSettingPDto, as static
        /// lists do, so the address to add, delete or make primary rides inside that DTO.
        /// </summary>
        public EmailAddressListPDto GetDynamicListEmailAddresses(ExchangeGroupSettingPDto groupInfo) {
            return base.Channel.GetDynamicListEmailAddresses(groupInfo);
        }

        public StatusPDto AddDynamicListEmailAddress(ExchangeGroupSettingPDto groupInfo) {
            return base.Channel.AddDynamicListEmailAddress(groupInfo);
        }

        public StatusPDto DeleteDynamicListEmailAddress(ExchangeGroupSettingPDto groupInfo) {
            return base.Channel.DeleteDynamicListEmailAddress(groupInfo);
        }

        public StatusPDto SetDynamicListPrimaryEmailAddress(ExchangeGroupSettingPDto groupInfo) {
            return base.Channel.SetDynamicListPrimaryEmailAddress(groupInfo);
        }

        public ExchangeRecipientListPDto GetDynamicListAcceptedSenders(ExchangeGroupSettingPDto groupInfo) {
            return base.Channel.GetDynamicListAcceptedSenders(groupInfo);
        }
    }
}
