/*
 * Gives callers a typed WCF client for IExchangeServerService. Every member passes its arguments
 * unchanged to base.Channel, the one channel held by this ClientBase instance, and returns
 * whatever the service sends back. The members cover dynamic list operations, organisation and OWA
 * policy settings, regular list operations and contact operations, and nearly every synchronous
 * call has a Task-returning twin. No fields are kept, so the only shared state is that channel,
 * and whether it is open, closed or faulted decides whether any member succeeds. Nothing here
 * enforces an order of calls, and each member is one independent round trip.
 */
namespace BRARENEX.Provisioning.Endpoints.ExchangeServerService {
    public partial class ExchangeServerServiceClient : System.ServiceModel.ClientBase<IExchangeServerService>, IExchangeServerService {
        /// <summary>
        /// Each method is marked NoInlining so the JIT keeps it as its own call frame. It then
        /// shows up by name in stack traces and profilers, and can be intercepted per method. If
        /// the attribute is removed from one member, only that member loses this. The other members
        /// keep it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddDynamicListAcceptedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            // Passes groupInfo and toUsers through with no null check or copy, so the values the
            // caller supplies are the ones that get serialised. Nothing here catches anything, so
            // any fault or communication exception raised by the channel reaches the caller as it
            // was thrown.
            return base.Channel.AddDynamicListAcceptedSenders(groupInfo, toUsers);
        }
        
        /// <summary>
        /// This Task-returning twin of the add above uses the same channel, so sync and async calls
        /// made on one client instance share one open, closed or faulted state.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddDynamicListAcceptedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            // Hands back the channel's own Task without awaiting it, so no state machine is built
            // here. Anything thrown before the channel returns that Task escapes this method
            // synchronously, and later failures appear only when the caller awaits.
            return base.Channel.AddDynamicListAcceptedSendersAsync(groupInfo, toUsers);
        }
        
        /// <summary>
        /// The regular list members further down mirror this dynamic list group one for one, with
        /// the same parameter and return types. A signature change here usually needs the same
        /// change there and on the IExchangeServerService contract. The class implements that
        /// contract directly, so any mismatch is a compile error.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto GetDynamicListRejectedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo) {
            // Only the group selector is sent. The recipient list is fetched from the service on
            // every call, because this client keeps no copy of earlier results.
            return base.Channel.GetDynamicListRejectedSenders(groupInfo);
        }
        
        /// <summary>
        /// Awaiting this Task gives the same ExchangeRecipientListPDto type the add and remove
        /// members take as toUsers, so a result read here can be edited and sent back to them
        /// directly.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto> GetDynamicListRejectedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo) {
            // The signature has no CancellationToken, so once the Task is started the caller
            // cannot cancel it through this member.
            return base.Channel.GetDynamicListRejectedSendersAsync(groupInfo);
        }
        
        /// <summary>
        /// The outcome comes back as a StatusPDto object. Nothing in this class reads it, so the
        /// caller must inspect it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddDynamicListRejectedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            // groupInfo goes first and toUsers second, matching the contract. The two parameter
            // types differ, so swapping the arguments would not compile.
            return base.Channel.AddDynamicListRejectedSenders(groupInfo, toUsers);
        }
        
        /// <summary>
        /// The async form of the rejected-sender add, forwarding the same two arguments in the same
        /// order.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddDynamicListRejectedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            // As with every async member here, a caller that never awaits this Task never sees a
            // service fault.
            return base.Channel.AddDynamicListRejectedSendersAsync(groupInfo, toUsers);
        }
        
        /// <summary>
        /// Takes the same group selector and recipient list types as the add, so a list read from
        /// GetDynamicListRejectedSenders can be passed here as it stands.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveDynamicListRejectedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            // Nothing here compares toUsers with the group's current list first. The whole list
            // goes to the service in one call.
            return base.Channel.RemoveDynamicListRejectedSenders(groupInfo, toUsers);
        }
        
        /// <summary>
        /// The async remove of rejected senders. Its contract, arguments and return type match the
        /// synchronous member above.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveDynamicListRejectedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            // Returns the channel's Task unawaited, so failures arrive through that Task once the
            // call has started.
            return base.Channel.RemoveDynamicListRejectedSendersAsync(groupInfo, toUsers);
        }
        
        /// <summary>
        /// Watch the names when searching or renaming: this getter is spelled with Lists, while the
        /// add and remove members beside it use List.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto GetDynamicListsSendOnBehalfUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo) {
            // Sends only groupInfo and returns the service's recipient list untouched.
            return base.Channel.GetDynamicListsSendOnBehalfUsers(groupInfo);
        }
        
        /// <summary>
        /// The async getter keeps the plural Lists spelling of its synchronous twin.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto> GetDynamicListsSendOnBehalfUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo) {
            // The channel's Task is returned directly, and its result is the
            // ExchangeRecipientListPDto that the send-on-behalf add and remove accept.
            return base.Channel.GetDynamicListsSendOnBehalfUsersAsync(groupInfo);
        }
        
        /// <summary>
        /// Grants send-on-behalf rights for the users in toUsers. The reply is a StatusPDto and is
        /// not checked here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddDynamicListSendOnBehalfUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            // Forwards both arguments in contract order. A null toUsers is passed on as it is,
            // because nothing here tests for it.
            return base.Channel.AddDynamicListSendOnBehalfUsers(groupInfo, toUsers);
        }
        
        /// <summary>
        /// The async add for send-on-behalf users, using the same two parameter types.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddDynamicListSendOnBehalfUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            // Awaiting the returned Task is the only way to get the StatusPDto or see a fault.
            return base.Channel.AddDynamicListSendOnBehalfUsersAsync(groupInfo, toUsers);
        }
        
        /// <summary>
        /// Removal takes the same recipient list type that the getter returns, so the users read
        /// earlier can be passed back for removal.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveDynamicListSendOnBehalfUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            // One channel call removes the whole list. Nothing here loops or batches.
            return base.Channel.RemoveDynamicListSendOnBehalfUsers(groupInfo, toUsers);
        }
        
        /// <summary>
        /// The async remove for send-on-behalf users.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveDynamicListSendOnBehalfUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            // The channel's Task is returned unawaited, matching the other async members.
            return base.Channel.RemoveDynamicListSendOnBehalfUsersAsync(groupInfo, toUsers);
        }
        
        /// <summary>
        /// Removing accepted senders uses the same parameter and return types as
        /// AddDynamicListAcceptedSenders at the top, so both can take one recipient list object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveDynamicListAcceptedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            // Forwards groupInfo and toUsers unchanged and returns the service's status.
            return base.Channel.RemoveDynamicListAcceptedSenders(groupInfo, toUsers);
        }
        
        /// <summary>
        /// The async counterpart of the accepted-sender removal.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveDynamicListAcceptedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            // Anything thrown before the channel produces its Task surfaces synchronously here,
            // because this method is not async.
            return base.Channel.RemoveDynamicListAcceptedSendersAsync(groupInfo, toUsers);
        }
        
        /// <summary>
        /// The send-as members take their users as an ExchangeRecipientListPDto. The matching
        /// getter returns an ExchangePermissionUserListPDto instead, so a read result cannot be
        /// passed straight back into add or remove.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddDynamicListSendAsPermission(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto permissionUsers) {
            // The parameter is named permissionUsers rather than toUsers, but it has the same
            // recipient list type that the sender members use.
            return base.Channel.AddDynamicListSendAsPermission(groupInfo, permissionUsers);
        }
        
        /// <summary>
        /// The async add of send-as permission, forwarding groupInfo and permissionUsers in that
        /// order.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddDynamicListSendAsPermissionAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto permissionUsers) {
            // Returns the channel's Task directly. Its StatusPDto must be checked by the caller.
            return base.Channel.AddDynamicListSendAsPermissionAsync(groupInfo, permissionUsers);
        }
        
        /// <summary>
        /// Removes send-as permission for the listed users and returns the service's status
        /// unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveDynamicListSendAsPermission(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto permissionUsers) {
            // Makes one channel call with both arguments as given. No merge with the current
            // permission set happens here.
            return base.Channel.RemoveDynamicListSendAsPermission(groupInfo, permissionUsers);
        }
        
        /// <summary>
        /// The async remove of send-as permission.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveDynamicListSendAsPermissionAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto permissionUsers) {
            // Hands back the channel's Task, so faults appear when it is awaited.
            return base.Channel.RemoveDynamicListSendAsPermissionAsync(groupInfo, permissionUsers);
        }
        
        /// <summary>
        /// Only groupInfo is sent. The permission list is read from the service on every call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePermissionUserListPDto GetDynamicListSendAsPermission(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo) {
            // Returns the service's ExchangePermissionUserListPDto without change.
            return base.Channel.GetDynamicListSendAsPermission(groupInfo);
        }
        
        /// <summary>
        /// The async getter for send-as permissions. Its Task result has the same permission list
        /// type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePermissionUserListPDto> GetDynamicListSendAsPermissionAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo) {
            // The channel's Task is passed straight through.
            return base.Channel.GetDynamicListSendAsPermissionAsync(groupInfo);
        }
        
        /// <summary>
        /// Listing every dynamic list still needs an ExchangeGroupSettingPDto argument, and the
        /// reply is an ExchangeDistributionGroupListPDto rather than a recipient list.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeDistributionGroupListPDto GetAllDynamicLists(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo) {
            // Forwards groupInfo and returns the service's group list as it is.
            return base.Channel.GetAllDynamicLists(groupInfo);
        }
        
        /// <summary>
        /// The async form of the list query. The awaited result has the same
        /// ExchangeDistributionGroupListPDto type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeDistributionGroupListPDto> GetAllDynamicListsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo) {
            // Returned unawaited, as with the other async members.
            return base.Channel.GetAllDynamicListsAsync(groupInfo);
        }
        
        /// <summary>
        /// RemoveDynamicList takes an ExchangeDynamicGroupSettingPDto. The other dynamic list
        /// members take an ExchangeGroupSettingPDto, so callers need the dynamic settings type to
        /// remove a list.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveDynamicList(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeDynamicGroupSettingPDto groupInfo) {
            // The synchronous call blocks the calling thread until the service replies, or until
            // the binding's send timeout ends the call with an exception.
            return base.Channel.RemoveDynamicList(groupInfo);
        }
        
        /// <summary>
        /// The async removal takes the same ExchangeDynamicGroupSettingPDto as its synchronous
        /// twin.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveDynamicListAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeDynamicGroupSettingPDto groupInfo) {
            // The channel's Task is handed back, and awaiting it gives the StatusPDto.
            return base.Channel.RemoveDynamicListAsync(groupInfo);
        }
        
        /// <summary>
        /// The only member keyed by a ContentFilterPDto rather than a group, contact, organisation,
        /// mailbox or policy value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto SetContentFilteringSettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ContentFilterPDto filterPDto) {
            // Sends filterPDto as given and returns the service's StatusPDto.
            return base.Channel.SetContentFilteringSettings(filterPDto);
        }
        
        /// <summary>
        /// The async form of the content filter update.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> SetContentFilteringSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ContentFilterPDto filterPDto) {
            // Faults from the service arrive through the returned Task.
            return base.Channel.SetContentFilteringSettingsAsync(filterPDto);
        }
        
        /// <summary>
        /// The existence check answers with a StatusPDto, not a bool, so the caller has to read the
        /// answer from that object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CheckOrganizationExist(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeOrganizationPDto orgInfo) {
            // Forwards orgInfo unchanged. No result is cached, so repeated checks each reach the
            // service.
            return base.Channel.CheckOrganizationExist(orgInfo);
        }
        
        /// <summary>
        /// The async existence check for the same ExchangeOrganizationPDto.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> CheckOrganizationExistAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeOrganizationPDto orgInfo) {
            // Returns the channel's Task directly.
            return base.Channel.CheckOrganizationExistAsync(orgInfo);
        }
        
        /// <summary>
        /// This is the only synchronous member with no return value, so a caller gets no StatusPDto
        /// to inspect. The organisation name travels as a separate string beside the settings
        /// object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UpdateOrganizationAddressLists(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeSettingsPDto orgDrtails, string orgName) {
            // With a void return, a caller learns of failure here only through an exception from
            // the channel. Callers that use named arguments must write orgDrtails and orgName, and
            // the positional order is settings first, name second.
            base.Channel.UpdateOrganizationAddressLists(orgDrtails, orgName);
        }
        
        /// <summary>
        /// The async form returns a plain Task because the synchronous form is void.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task UpdateOrganizationAddressListsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeSettingsPDto orgDrtails, string orgName) {
            // The Task carries no value, so awaiting it only tells the caller that the call ended
            // or failed.
            return base.Channel.UpdateOrganizationAddressListsAsync(orgDrtails, orgName);
        }
        
        /// <summary>
        /// Takes a MailboxOWAPolicySettingsPDto, the type GetUserOWASettings returns, so a value
        /// read there can be edited and sent back here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateMailboxOWAPolicy(BRARENEX.Common.Provisioning.Dtos.Exchange.MailboxOWAPolicySettingsPDto owaSettingsPDto) {
            // Forwards owaSettingsPDto unchanged and returns the service's status.
            return base.Channel.UpdateMailboxOWAPolicy(owaSettingsPDto);
        }
        
        /// <summary>
        /// The async OWA policy update.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateMailboxOWAPolicyAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.MailboxOWAPolicySettingsPDto owaSettingsPDto) {
            // The channel's Task is returned unawaited.
            return base.Channel.UpdateMailboxOWAPolicyAsync(owaSettingsPDto);
        }
        
        /// <summary>
        /// Reads OWA settings for the mailbox named by an ExchangeMailboxSettingsPDto and returns
        /// the policy settings type that UpdateMailboxOWAPolicy accepts.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.MailboxOWAPolicySettingsPDto GetUserOWASettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto) {
            // Makes a single channel call with no caching.
            return base.Channel.GetUserOWASettings(mbxSettingsPDto);
        }
        
        /// <summary>
        /// The async read of a user's OWA settings.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.MailboxOWAPolicySettingsPDto> GetUserOWASettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto mbxSettingsPDto) {
            // Awaiting the Task gives the MailboxOWAPolicySettingsPDto or surfaces the fault.
            return base.Channel.GetUserOWASettingsAsync(mbxSettingsPDto);
        }
        
        /// <summary>
        /// Returns the service's OWAMailboxPolicyListPDto for the given settings. Nothing here
        /// filters, sorts or merges it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.OWAMailboxPolicyListPDto GetAllOWAMailboxPolicies(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeSettingsPDto exchangeSettingsPDto) {
            // Forwards exchangeSettingsPDto as it is.
            return base.Channel.GetAllOWAMailboxPolicies(exchangeSettingsPDto);
        }
        
        /// <summary>
        /// The async form. Its result has the same policy list type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.OWAMailboxPolicyListPDto> GetAllOWAMailboxPoliciesAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeSettingsPDto exchangeSettingsPDto) {
            // Passes the channel's Task straight through.
            return base.Channel.GetAllOWAMailboxPoliciesAsync(exchangeSettingsPDto);
        }
        
        /// <summary>
        /// Both this member and GetAllOWAMailboxPolicies take an ExchangeSettingsPDto and return an
        /// OWAMailboxPolicyListPDto. Only the name tells them apart, so take care when renaming
        /// either one.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.OWAMailboxPolicyListPDto GetOWAMailboxPolicies(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeSettingsPDto exchangeSettingsPDto) {
            // Forwards to the channel operation of the same name, so the two members stay apart
            // only through their contract names.
            return base.Channel.GetOWAMailboxPolicies(exchangeSettingsPDto);
        }
        
        /// <summary>
        /// The async counterpart. Its signature matches GetAllOWAMailboxPoliciesAsync apart from
        /// the name.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.OWAMailboxPolicyListPDto> GetOWAMailboxPoliciesAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeSettingsPDto exchangeSettingsPDto) {
            // Returned unawaited, like the others.
            return base.Channel.GetOWAMailboxPoliciesAsync(exchangeSettingsPDto);
        }
        
        /// <summary>
        /// From here the regular list members call contract operations whose names lack Dynamic,
        /// while taking the same group selector and recipient list types as the dynamic members.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveListAcceptedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            // Forwards both arguments unchanged and returns the service's status.
            return base.Channel.RemoveListAcceptedSenders(groupInfo, toUsers);
        }
        
        /// <summary>
        /// The async removal of accepted senders from a regular list.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveListAcceptedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            // Faults arrive through the returned Task once the call has started.
            return base.Channel.RemoveListAcceptedSendersAsync(groupInfo, toUsers);
        }
        
        /// <summary>
        /// Reads the rejected senders of a regular list. The ExchangeRecipientListPDto result fits
        /// straight into the add and remove members below.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto GetListRejectedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo) {
            // Sends only groupInfo, with nothing cached between calls.
            return base.Channel.GetListRejectedSenders(groupInfo);
        }
        
        /// <summary>
        /// The async getter for rejected senders of a regular list.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto> GetListRejectedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo) {
            // Returns the channel's Task directly.
            return base.Channel.GetListRejectedSendersAsync(groupInfo);
        }
        
        /// <summary>
        /// Adds rejected senders to a regular list. The StatusPDto reply is not examined here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddListRejectedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            // groupInfo comes before toUsers, matching the contract order.
            return base.Channel.AddListRejectedSenders(groupInfo, toUsers);
        }
        
        /// <summary>
        /// The async add of rejected senders.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddListRejectedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            // The channel's Task is passed back unawaited.
            return base.Channel.AddListRejectedSendersAsync(groupInfo, toUsers);
        }
        
        /// <summary>
        /// Removes the listed rejected senders in one service call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveListRejectedSenders(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            // Forwards the arguments unchanged. No check against the current list is made.
            return base.Channel.RemoveListRejectedSenders(groupInfo, toUsers);
        }
        
        /// <summary>
        /// The async remove of rejected senders.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveListRejectedSendersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            // Awaiting the Task is needed to see the status or a fault.
            return base.Channel.RemoveListRejectedSendersAsync(groupInfo, toUsers);
        }
        
        /// <summary>
        /// Like its dynamic counterpart, this getter is spelled with Lists while the neighbouring
        /// add and remove use List.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto GetListsSendOnBehalfUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo) {
            // Returns the service's recipient list without change.
            return base.Channel.GetListsSendOnBehalfUsers(groupInfo);
        }
        
        /// <summary>
        /// The async getter. It keeps the plural Lists spelling.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto> GetListsSendOnBehalfUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo) {
            // Passes the channel's Task straight through.
            return base.Channel.GetListsSendOnBehalfUsersAsync(groupInfo);
        }
        
        /// <summary>
        /// Grants send-on-behalf rights on a regular list for the users in toUsers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddListSendOnBehalfUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            // Makes one channel call with both arguments as given.
            return base.Channel.AddListSendOnBehalfUsers(groupInfo, toUsers);
        }
        
        /// <summary>
        /// The async add for send-on-behalf users.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddListSendOnBehalfUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            // Returned unawaited, matching the other async members.
            return base.Channel.AddListSendOnBehalfUsersAsync(groupInfo, toUsers);
        }
        
        /// <summary>
        /// Takes the same recipient list type the getter returns, so users read earlier can be
        /// removed directly.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveListSendOnBehalfUsers(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            // Forwards both arguments and returns the service's status.
            return base.Channel.RemoveListSendOnBehalfUsers(groupInfo, toUsers);
        }
        
        /// <summary>
        /// The async removal of send-on-behalf users.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveListSendOnBehalfUsersAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto toUsers) {
            // Faults appear only when the returned Task is awaited.
            return base.Channel.RemoveListSendOnBehalfUsersAsync(groupInfo, toUsers);
        }
        
        /// <summary>
        /// The add for send-as permission on a regular list takes a recipient list, even though its
        /// getter returns a permission user list.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto AddListSendAsPermission(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto permissionUsers) {
            // Forwards groupInfo and permissionUsers in contract order.
            return base.Channel.AddListSendAsPermission(groupInfo, permissionUsers);
        }
        
        /// <summary>
        /// The async add of send-as permission.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> AddListSendAsPermissionAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto permissionUsers) {
            // Returns the channel's Task directly.
            return base.Channel.AddListSendAsPermissionAsync(groupInfo, permissionUsers);
        }
        
        /// <summary>
        /// Removes send-as permission for the listed users in one call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto RemoveListSendAsPermission(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto permissionUsers) {
            // Passes both arguments unchanged and returns the service's status.
            return base.Channel.RemoveListSendAsPermission(groupInfo, permissionUsers);
        }
        
        /// <summary>
        /// The async removal of send-as permission.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> RemoveListSendAsPermissionAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeRecipientListPDto permissionUsers) {
            // The channel's Task is handed back unawaited.
            return base.Channel.RemoveListSendAsPermissionAsync(groupInfo, permissionUsers);
        }
        
        /// <summary>
        /// Returns an ExchangePermissionUserListPDto, so the caller must build a recipient list
        /// before adding or removing these users.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePermissionUserListPDto GetListSendAsPermission(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo) {
            // Sends only groupInfo and reads the permissions afresh on each call.
            return base.Channel.GetListSendAsPermission(groupInfo);
        }
        
        /// <summary>
        /// The async getter for send-as permissions on a regular list.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangePermissionUserListPDto> GetListSendAsPermissionAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeGroupSettingPDto groupInfo) {
            // Passes the channel's Task straight through.
            return base.Channel.GetListSendAsPermissionAsync(groupInfo);
        }
        
        /// <summary>
        /// CreateContact returns the contact's general properties rather than a StatusPDto. The
        /// other contact operations return a status, apart from the two getters.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchGeneralPropertiesPDto CreateContact(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo) {
            // The returned properties have the type UpdateContactGeneralSettings takes as
            // oProperties, so they can be edited and sent back together with the same contactInfo.
            return base.Channel.CreateContact(contactInfo);
        }
        
        /// <summary>
        /// The async creation of a contact. Awaiting it gives the general properties or surfaces a
        /// fault.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchGeneralPropertiesPDto> CreateContactAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo) {
            // Returns the channel's Task unawaited.
            return base.Channel.CreateContactAsync(contactInfo);
        }
        
        /// <summary>
        /// Delete, disable and enable each take only the contact settings object and return a
        /// StatusPDto. Nothing here checks the contact's current state first.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteContact(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo) {
            // Forwards contactInfo unchanged.
            return base.Channel.DeleteContact(contactInfo);
        }
        
        /// <summary>
        /// The async delete of a contact.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DeleteContactAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo) {
            // The channel's Task is returned directly.
            return base.Channel.DeleteContactAsync(contactInfo);
        }
        
        /// <summary>
        /// Disabling uses the same contact settings object as deleting and enabling.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DisableContact(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo) {
            // Makes one channel call and returns the status as the service sent it.
            return base.Channel.DisableContact(contactInfo);
        }
        
        /// <summary>
        /// The async disable of a contact.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> DisableContactAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo) {
            // Faults arrive through the returned Task.
            return base.Channel.DisableContactAsync(contactInfo);
        }
        
        /// <summary>
        /// Enabling takes the same ExchangeContactSettingPDto as disabling, so one settings object
        /// can be reused for both.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto EnableContact(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo) {
            // Forwards contactInfo and returns the service's status.
            return base.Channel.EnableContact(contactInfo);
        }
        
        /// <summary>
        /// The async enable of a contact.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> EnableContactAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo) {
            // Passes the channel's Task straight through.
            return base.Channel.EnableContactAsync(contactInfo);
        }
        
        /// <summary>
        /// Advanced and general contact settings are updated through separate members, each paired
        /// with its own properties type and getter.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateContactAdvancedSettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchAdvancePropertiesPDto oProperties) {
            // contactInfo picks the contact and oProperties carries the advanced values. Both go
            // to the channel in that order.
            return base.Channel.UpdateContactAdvancedSettings(contactInfo, oProperties);
        }
        
        /// <summary>
        /// The async advanced-settings update.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateContactAdvancedSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchAdvancePropertiesPDto oProperties) {
            // Returns the channel's Task unawaited.
            return base.Channel.UpdateContactAdvancedSettingsAsync(contactInfo, oProperties);
        }
        
        /// <summary>
        /// Returns ExchAdvancePropertiesPDto, the type UpdateContactAdvancedSettings takes, so a
        /// read, edit and write round trip needs no conversion.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchAdvancePropertiesPDto GetContactAdvancedSettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo) {
            // Sends only contactInfo, with no caching between calls.
            return base.Channel.GetContactAdvancedSettings(contactInfo);
        }
        
        /// <summary>
        /// The async read of advanced contact settings.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.Exchange.ExchAdvancePropertiesPDto> GetContactAdvancedSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo) {
            // The channel's Task is returned directly.
            return base.Channel.GetContactAdvancedSettingsAsync(contactInfo);
        }
        
        /// <summary>
        /// Updates general contact settings with the same ExchGeneralPropertiesPDto type that
        /// CreateContact returns.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.StatusPDto UpdateContactGeneralSettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchGeneralPropertiesPDto oProperties) {
            // Forwards contactInfo and oProperties unchanged and returns the service's status.
            return base.Channel.UpdateContactGeneralSettings(contactInfo, oProperties);
        }
        
        /// <summary>
        /// The async general-settings update.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<BRARENEX.Common.Provisioning.Dtos.StatusPDto> UpdateContactGeneralSettingsAsync(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo, BRARENEX.Common.Provisioning.Dtos.Exchange.ExchGeneralPropertiesPDto oProperties) {
            // Awaiting the Task is needed to see the status or a fault.
            return base.Channel.UpdateContactGeneralSettingsAsync(contactInfo, oProperties);
        }
        
        /// <summary>
        /// Unlike most members here, GetContactGeneralSettings has no async counterpart in this
        /// class.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BRARENEX.Common.Provisioning.Dtos.Exchange.ExchGeneralPropertiesPDto GetContactGeneralSettings(BRARENEX.Common.Provisioning.Dtos.Exchange.ExchangeContactSettingPDto contactInfo) {
            // Blocks until the service replies and returns the ExchGeneralPropertiesPDto as it was
            // received.
            return base.Channel.GetContactGeneralSettings(contactInfo);
        }
    }
}
