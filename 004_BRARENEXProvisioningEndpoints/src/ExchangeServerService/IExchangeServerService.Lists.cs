// The Exchange agent's distribution-list (static and dynamic) operations that WinExchangeServerEndpoint calls and the
// generated contract did not carry: same form as the rebuilt ones (svcutil's tempuri Action names).
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Exchange;

namespace BRARENEX.Provisioning.Endpoints.ExchangeServerService {
    public partial interface IExchangeServerService {
        /// <summary>
        /// The service picks the operation by this Action string, so it must match the service's
        /// value exactly. Because Action and ReplyAction are set explicitly, renaming the method
        /// keeps them. The operation name still defaults to the method name, though, and it names
        /// the request wrapper element (CreateList) and the reply's CreateListResponse and
        /// CreateListResult elements. A rename therefore changes the message body even though the
        /// Action stays the same.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/CreateList", ReplyAction="http://tempuri.org/IExchangeServerService/CreateListResponse")]
        StatusPDto CreateList(ExchangeGroupSettingPDto groupInfo);

        /// <summary>
        /// RemoveList takes the same ExchangeGroupSettingPDto as CreateList and has no separate
        /// identifier argument. The list to act on can only be named through the fields the caller
        /// fills in that object.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveList", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveListResponse")]
        StatusPDto RemoveList(ExchangeGroupSettingPDto groupInfo);

        /// <summary>
        /// AddMemberToList and RemoveMemberFromList also take only the group object. Any member
        /// details must be set on that same ExchangeGroupSettingPDto before the call, because there
        /// is no other argument to carry them.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddMemberToList", ReplyAction="http://tempuri.org/IExchangeServerService/AddMemberToListResponse")]
        StatusPDto AddMemberToList(ExchangeGroupSettingPDto groupInfo);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveMemberFromList", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveMemberFromListResponse")]
        StatusPDto RemoveMemberFromList(ExchangeGroupSettingPDto groupInfo);

        /// <summary>
        /// This is a query and returns MemberListPDto rather than StatusPDto. The client reads it
        /// from the GetListMembersResult element inside GetListMembersResponse, and both names
        /// follow the method name.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetListMembers", ReplyAction="http://tempuri.org/IExchangeServerService/GetListMembersResponse")]
        MemberListPDto GetListMembers(ExchangeGroupSettingPDto groupInfo);

        /// <summary>
        /// GetAllListsOfUser is the only list operation keyed by a mailbox
        /// (ExchangeMailboxSettingsPDto) instead of a group object.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetAllListsOfUser", ReplyAction="http://tempuri.org/IExchangeServerService/GetAllListsOfUserResponse")]
        ExchangeRecipientListPDto GetAllListsOfUser(ExchangeMailboxSettingsPDto mailboxInfo);

        /// <summary>
        /// With two parameters, both arguments travel inside one request wrapper, each under an
        /// element named after its parameter. Renaming groupInfo or oProperties therefore changes
        /// the wire format even though the types stay the same. The ExchAdvancePropertiesPDto that
        /// GetListSettings returns is the same type this operation takes. A caller can read the
        /// settings, change them and send them back without conversion.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateListSettings", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateListSettingsResponse")]
        StatusPDto UpdateListSettings(ExchangeGroupSettingPDto groupInfo, ExchAdvancePropertiesPDto oProperties);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetListSettings", ReplyAction="http://tempuri.org/IExchangeServerService/GetListSettingsResponse")]
        ExchAdvancePropertiesPDto GetListSettings(ExchangeGroupSettingPDto groupInfo);

        /// <summary>
        /// AddListAdministrators and RemoveListAdministrators take users as
        /// ExchangeRecipientListPDto, but GetListAdministrators returns MemberListPDto. Passing the
        /// getter's result back into remove therefore needs a conversion first.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddListAdministrators", ReplyAction="http://tempuri.org/IExchangeServerService/AddListAdministratorsResponse")]
        StatusPDto AddListAdministrators(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetListAdministrators", ReplyAction="http://tempuri.org/IExchangeServerService/GetListAdministratorsResponse")]
        MemberListPDto GetListAdministrators(ExchangeGroupSettingPDto groupInfo);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveListAdministrators", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveListAdministratorsResponse")]
        StatusPDto RemoveListAdministrators(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers);

        /// <summary>
        /// GetAllLists returns a collection type, yet its only input is an
        /// ExchangeGroupSettingPDto. Any scoping of the result has to be carried in that object.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetAllLists", ReplyAction="http://tempuri.org/IExchangeServerService/GetAllListsResponse")]
        ExchangeDistributionGroupListPDto GetAllLists(ExchangeGroupSettingPDto groupInfo);

        /// <summary>
        /// GetListEmailAddresses returns EmailAddressListPDto. The add, delete and set-primary
        /// operations below take only the group object, so the address they act on must be set
        /// inside it.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetListEmailAddresses", ReplyAction="http://tempuri.org/IExchangeServerService/GetListEmailAddressesResponse")]
        EmailAddressListPDto GetListEmailAddresses(ExchangeGroupSettingPDto groupInfo);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddListEmailAddress", ReplyAction="http://tempuri.org/IExchangeServerService/AddListEmailAddressResponse")]
        StatusPDto AddListEmailAddress(ExchangeGroupSettingPDto groupInfo);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/DeleteListEmailAddress", ReplyAction="http://tempuri.org/IExchangeServerService/DeleteListEmailAddressResponse")]
        StatusPDto DeleteListEmailAddress(ExchangeGroupSettingPDto groupInfo);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/SetListPrimaryEmailAddress", ReplyAction="http://tempuri.org/IExchangeServerService/SetListPrimaryEmailAddressResponse")]
        StatusPDto SetListPrimaryEmailAddress(ExchangeGroupSettingPDto groupInfo);

        /// <summary>
        /// GetListAcceptedSenders returns ExchangeRecipientListPDto. That is the same type
        /// AddListAcceptedSenders takes as toUsers, so a returned list can be passed straight back.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetListAcceptedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/GetListAcceptedSendersResponse")]
        ExchangeRecipientListPDto GetListAcceptedSenders(ExchangeGroupSettingPDto groupInfo);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddListAcceptedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/AddListAcceptedSendersResponse")]
        StatusPDto AddListAcceptedSenders(ExchangeGroupSettingPDto groupInfo, ExchangeRecipientListPDto toUsers);

        /// <summary>
        /// Dynamic lists use their own input types for creation and updates. The parameter here is
        /// named pDto, and that name is also its element name on the wire.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/CreateDynamicList", ReplyAction="http://tempuri.org/IExchangeServerService/CreateDynamicListResponse")]
        StatusPDto CreateDynamicList(ExchangeDynamicGroupSettingPDto pDto);

        /// <summary>
        /// UpdateDynamicListSettings and UpdateDynamicListRules have identical signatures. Only the
        /// Action string and the operation name tell them apart, so swapping the two Action values
        /// would send each request to the other operation without any compile error.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateDynamicListSettings", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateDynamicListSettingsResponse")]
        StatusPDto UpdateDynamicListSettings(ExchangeDynamicGroupUpdateSettingsPDto groupInfo);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/UpdateDynamicListRules", ReplyAction="http://tempuri.org/IExchangeServerService/UpdateDynamicListRulesResponse")]
        StatusPDto UpdateDynamicListRules(ExchangeDynamicGroupUpdateSettingsPDto groupInfo);

        /// <summary>
        /// ruleName is a plain string sent as a second part after groupInfo, in declaration order,
        /// inside the RemoveDynamicListRule wrapper.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/RemoveDynamicListRule", ReplyAction="http://tempuri.org/IExchangeServerService/RemoveDynamicListRuleResponse")]
        StatusPDto RemoveDynamicListRule(ExchangeDynamicGroupUpdateSettingsPDto groupInfo, string ruleName);

        /// <summary>
        /// GetDynamicListRules and GetDynamicListAdvProp take and return the same type. The
        /// argument is serialized and sent, and the reply arrives as a separately deserialized
        /// object. Read the returned instance, because the one passed in is not filled in place.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetDynamicListRules", ReplyAction="http://tempuri.org/IExchangeServerService/GetDynamicListRulesResponse")]
        ExchangeDynamicGroupRulesPDto GetDynamicListRules(ExchangeDynamicGroupRulesPDto groupInfo);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetDynamicListAdvProp", ReplyAction="http://tempuri.org/IExchangeServerService/GetDynamicListAdvPropResponse")]
        ExchangeDynamicListAdvPropPDto GetDynamicListAdvProp(ExchangeDynamicListAdvPropPDto groupInfo);

        /// <summary>
        /// The dynamic-list address and accepted-sender operations take the plain
        /// ExchangeGroupSettingPDto, the same as their static-list counterparts. They differ from
        /// those only by Action and operation name.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetDynamicListEmailAddresses", ReplyAction="http://tempuri.org/IExchangeServerService/GetDynamicListEmailAddressesResponse")]
        EmailAddressListPDto GetDynamicListEmailAddresses(ExchangeGroupSettingPDto groupInfo);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/AddDynamicListEmailAddress", ReplyAction="http://tempuri.org/IExchangeServerService/AddDynamicListEmailAddressResponse")]
        StatusPDto AddDynamicListEmailAddress(ExchangeGroupSettingPDto groupInfo);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/DeleteDynamicListEmailAddress", ReplyAction="http://tempuri.org/IExchangeServerService/DeleteDynamicListEmailAddressResponse")]
        StatusPDto DeleteDynamicListEmailAddress(ExchangeGroupSettingPDto groupInfo);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/SetDynamicListPrimaryEmailAddress", ReplyAction="http://tempuri.org/IExchangeServerService/SetDynamicListPrimaryEmailAddressResponse")]
        StatusPDto SetDynamicListPrimaryEmailAddress(ExchangeGroupSettingPDto groupInfo);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExchangeServerService/GetDynamicListAcceptedSenders", ReplyAction="http://tempuri.org/IExchangeServerService/GetDynamicListAcceptedSendersResponse")]
        ExchangeRecipientListPDto GetDynamicListAcceptedSenders(ExchangeGroupSettingPDto groupInfo);
    }
}
