/*
 * Forwards public folder, resource mailbox, server discovery, virtual organization and mail domain
 * operations to the Exchange agent through the WCF channel that ClientBase<IExchangeServerService>
 * holds. Each method hands its DTOs to base.Channel unchanged and returns the agent's reply, so no
 * validation, mapping or retry happens here. All methods of one instance share that channel, which
 * ClientBase opens on first use. A transport or service fault throws instead of returning a status
 * object, and once the channel is faulted, every later call on that instance fails until a new
 * client is created.
 */
namespace BRARENEX.Provisioning.Endpoints.ExchangeServerService
{
    using System.ServiceModel;
    using System.CodeDom.Compiler;
    using System.Threading.Tasks;
    using System.ServiceModel.Channels;
    using BRARENEX.Common.Provisioning.Dtos;
    using BRARENEX.Common.Provisioning.Dtos.Exchange;
    using BRARENEX.Common.Provisioning.Dtos.ActiveDirectory;
    
    
    public partial class ExchangeServerServiceClient : System.ServiceModel.ClientBase<IExchangeServerService>, IExchangeServerService
    {
        
        /// <summary>
        /// Every operation comes as a blocking method and a Task-returning twin with the same
        /// parameters. Both implement IExchangeServerService, so a signature change must also be
        /// made in the interface and in the twin, or the class stops compiling. NoInlining stops
        /// the JIT from folding a method into its caller, so each one keeps its own stack frame in
        /// stack traces and in frame-based caller lookups.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusPDto UpdatePublicFolderSettings(ExchangePFSettingPDto pfInfo, ExchAdvancePropertiesPDto oProperties)
        {
            // Both DTOs are passed through as given, and nothing here checks them for null. The
            // StatusPDto only reports outcomes the agent itself returns, because a communication
            // failure throws before any status exists.
            return base.Channel.UpdatePublicFolderSettings(pfInfo, oProperties);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<StatusPDto> UpdatePublicFolderSettingsAsync(ExchangePFSettingPDto pfInfo, ExchAdvancePropertiesPDto oProperties)
        {
            // The channel's Task is returned without awaiting, so this method adds no
            // continuation. The caller sees completion, the reply and any fault only through that
            // task.
            return base.Channel.UpdatePublicFolderSettingsAsync(pfInfo, oProperties);
        }
        
        /// <summary>
        /// This returns the same ExchAdvancePropertiesPDto type that UpdatePublicFolderSettings
        /// takes as oProperties, so a value read here has the right shape to pass back.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ExchAdvancePropertiesPDto GetPublicFolderSettings(ExchangePFSettingPDto pfInfo)
        {
            // To change settings, read them here, edit the returned object and hand it with the
            // same pfInfo to UpdatePublicFolderSettings.
            return base.Channel.GetPublicFolderSettings(pfInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<ExchAdvancePropertiesPDto> GetPublicFolderSettingsAsync(ExchangePFSettingPDto pfInfo)
        {
            // Task form of the folder settings read, with the same pfInfo input and the same
            // result type.
            return base.Channel.GetPublicFolderSettingsAsync(pfInfo);
        }

        /// <summary>
        /// Mail settings use the same ExchAdvancePropertiesPDto as the general folder settings but
        /// go through a separate operation pair. The service tells the two groups apart only by
        /// which operation is called, not by the DTO.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusPDto UpdatePublicFolderMailSettings(ExchangePFSettingPDto pfInfo, ExchAdvancePropertiesPDto oProperties)
        {
            // Because this pair shares the ExchAdvancePropertiesPDto type with the general folder
            // settings, a value read from GetPublicFolderSettings would also compile here. Only
            // the caller keeps the two groups from being mixed.
            return base.Channel.UpdatePublicFolderMailSettings(pfInfo, oProperties);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<StatusPDto> UpdatePublicFolderMailSettingsAsync(ExchangePFSettingPDto pfInfo, ExchAdvancePropertiesPDto oProperties)
        {
            // Task form of the mail settings update. Its result carries the same StatusPDto as the
            // blocking call.
            return base.Channel.UpdatePublicFolderMailSettingsAsync(pfInfo, oProperties);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ExchAdvancePropertiesPDto GetPublicFolderMailSettings(ExchangePFSettingPDto pfInfo)
        {
            // Read this pair's values here before calling UpdatePublicFolderMailSettings, so the
            // object that goes back holds the mail settings and not the general folder settings.
            return base.Channel.GetPublicFolderMailSettings(pfInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<ExchAdvancePropertiesPDto> GetPublicFolderMailSettingsAsync(ExchangePFSettingPDto pfInfo)
        {
            // Task form of the mail settings read.
            return base.Channel.GetPublicFolderMailSettingsAsync(pfInfo);
        }

        /// <summary>
        /// The address calls take only pfInfo. Any address to add, delete or make primary has to be
        /// carried inside that descriptor, because none of these signatures has a separate
        /// parameter for it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public EmailAddressListPDto GetPublicFolderEmailAddresses(ExchangePFSettingPDto pfInfo)
        {
            // The list comes back as EmailAddressListPDto, but add, delete and set-primary take
            // only pfInfo. An address picked from this list has to be copied into a pfInfo before
            // it can be removed or promoted.
            return base.Channel.GetPublicFolderEmailAddresses(pfInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<EmailAddressListPDto> GetPublicFolderEmailAddressesAsync(ExchangePFSettingPDto pfInfo)
        {
            // Task form of the address list read.
            return base.Channel.GetPublicFolderEmailAddressesAsync(pfInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusPDto AddPublicFolderEmailAddress(ExchangePFSettingPDto pfInfo)
        {
            // Whatever address pfInfo carries is sent as it is. A StatusPDto answer means the
            // agent processed the request, and its contents tell success from refusal.
            return base.Channel.AddPublicFolderEmailAddress(pfInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<StatusPDto> AddPublicFolderEmailAddressAsync(ExchangePFSettingPDto pfInfo)
        {
            // Task form of adding an address.
            return base.Channel.AddPublicFolderEmailAddressAsync(pfInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusPDto DeletePublicFolderEmailAddress(ExchangePFSettingPDto pfInfo)
        {
            // Takes the same single pfInfo as add, so the operation name alone decides whether the
            // carried address is added or deleted.
            return base.Channel.DeletePublicFolderEmailAddress(pfInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<StatusPDto> DeletePublicFolderEmailAddressAsync(ExchangePFSettingPDto pfInfo)
        {
            // Task form of deleting an address.
            return base.Channel.DeletePublicFolderEmailAddressAsync(pfInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusPDto SetPublicFolderPrimaryEmailAddress(ExchangePFSettingPDto pfInfo)
        {
            // Same input shape as add and delete. Only the called operation makes the carried
            // address the primary one.
            return base.Channel.SetPublicFolderPrimaryEmailAddress(pfInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<StatusPDto> SetPublicFolderPrimaryEmailAddressAsync(ExchangePFSettingPDto pfInfo)
        {
            // Task form of setting the primary address.
            return base.Channel.SetPublicFolderPrimaryEmailAddressAsync(pfInfo);
        }

        /// <summary>
        /// Accepted senders are read as ExchangeRecipientListPDto, the same type that the add and
        /// remove calls take as toUsers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ExchangeRecipientListPDto GetPublicFolderAcceptedSenders(ExchangePFSettingPDto pfInfo)
        {
            // The result is an ExchangeRecipientListPDto, so it can be passed back unchanged as
            // toUsers to the add or remove call for the same folder.
            return base.Channel.GetPublicFolderAcceptedSenders(pfInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<ExchangeRecipientListPDto> GetPublicFolderAcceptedSendersAsync(ExchangePFSettingPDto pfInfo)
        {
            // Task form of the accepted senders read.
            return base.Channel.GetPublicFolderAcceptedSendersAsync(pfInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusPDto AddPublicFolderAcceptedSenders(ExchangePFSettingPDto pfInfo, ExchangeRecipientListPDto toUsers)
        {
            // toUsers is sent as given. If a caller wants to avoid re-sending senders that are
            // already listed, it has to compare against the read result first, because nothing
            // here does.
            return base.Channel.AddPublicFolderAcceptedSenders(pfInfo, toUsers);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<StatusPDto> AddPublicFolderAcceptedSendersAsync(ExchangePFSettingPDto pfInfo, ExchangeRecipientListPDto toUsers)
        {
            // Task form of adding accepted senders.
            return base.Channel.AddPublicFolderAcceptedSendersAsync(pfInfo, toUsers);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusPDto RemovePublicFolderAcceptedSenders(ExchangePFSettingPDto pfInfo, ExchangeRecipientListPDto toUsers)
        {
            // Takes the same pair of types as add, so swapping add for remove still compiles, and
            // only the method name separates the two effects.
            return base.Channel.RemovePublicFolderAcceptedSenders(pfInfo, toUsers);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<StatusPDto> RemovePublicFolderAcceptedSendersAsync(ExchangePFSettingPDto pfInfo, ExchangeRecipientListPDto toUsers)
        {
            // Task form of removing accepted senders.
            return base.Channel.RemovePublicFolderAcceptedSendersAsync(pfInfo, toUsers);
        }

        /// <summary>
        /// Rejected senders mirror the accepted-sender calls exactly: the same pfInfo and toUsers
        /// types, only different operation names.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ExchangeRecipientListPDto GetPublicFolderRejectedSenders(ExchangePFSettingPDto pfInfo)
        {
            // Because accepted and rejected lists share one type, a list read from either call
            // also compiles when passed to the other call's add or remove. Keeping them apart is
            // left to the caller.
            return base.Channel.GetPublicFolderRejectedSenders(pfInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<ExchangeRecipientListPDto> GetPublicFolderRejectedSendersAsync(ExchangePFSettingPDto pfInfo)
        {
            // Task form of the rejected senders read.
            return base.Channel.GetPublicFolderRejectedSendersAsync(pfInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusPDto AddPublicFolderRejectedSenders(ExchangePFSettingPDto pfInfo, ExchangeRecipientListPDto toUsers)
        {
            // Adds the given toUsers to the folder's rejected senders. The input types match the
            // accepted-sender add exactly.
            return base.Channel.AddPublicFolderRejectedSenders(pfInfo, toUsers);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<StatusPDto> AddPublicFolderRejectedSendersAsync(ExchangePFSettingPDto pfInfo, ExchangeRecipientListPDto toUsers)
        {
            // Task form of adding rejected senders.
            return base.Channel.AddPublicFolderRejectedSendersAsync(pfInfo, toUsers);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusPDto RemovePublicFolderRejectedSenders(ExchangePFSettingPDto pfInfo, ExchangeRecipientListPDto toUsers)
        {
            // Removes the given toUsers from the rejected senders, with the same input types as
            // the accepted-sender remove.
            return base.Channel.RemovePublicFolderRejectedSenders(pfInfo, toUsers);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<StatusPDto> RemovePublicFolderRejectedSendersAsync(ExchangePFSettingPDto pfInfo, ExchangeRecipientListPDto toUsers)
        {
            // Task form of removing rejected senders.
            return base.Channel.RemovePublicFolderRejectedSendersAsync(pfInfo, toUsers);
        }

        /// <summary>
        /// Forwarding is read as PfForwardingListPDto but written as ExchangeMailboxForwardingPDto.
        /// A fetched value therefore has to be mapped into the other type before it can go to
        /// UpdatePublicFolderForwardingAddresses.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PfForwardingListPDto GetPublicFolderForwardingAddresses(ExchangePFSettingPDto pfInfo)
        {
            // Returns the PfForwardingListPDto form, not the ExchangeMailboxForwardingPDto that
            // GetUserForwardingAddress returns for mailboxes.
            return base.Channel.GetPublicFolderForwardingAddresses(pfInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<PfForwardingListPDto> GetPublicFolderForwardingAddressesAsync(ExchangePFSettingPDto pfInfo)
        {
            return base.Channel.GetPublicFolderForwardingAddressesAsync(pfInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusPDto UpdatePublicFolderForwardingAddresses(ExchangePFSettingPDto pfInfo, ExchangeMailboxForwardingPDto forwardingInfo)
        {
            // Unlike UpdateUserForwardingAddress, which takes only forwardingInfo, this update
            // names the folder separately through pfInfo. The same forwarding DTO type can
            // therefore describe targets without identifying the folder.
            return base.Channel.UpdatePublicFolderForwardingAddresses(pfInfo, forwardingInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<StatusPDto> UpdatePublicFolderForwardingAddressesAsync(ExchangePFSettingPDto pfInfo, ExchangeMailboxForwardingPDto forwardingInfo)
        {
            // Task form of the forwarding update.
            return base.Channel.UpdatePublicFolderForwardingAddressesAsync(pfInfo, forwardingInfo);
        }

        /// <summary>
        /// bIsExcludedFromServingHierarchy is sent only when the mailbox is created. No other call
        /// on this client takes it, so this call is the only place it appears in these signatures.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusPDto CreatePublicFolderMailbox(ExchangePFSettingPDto pfInfo, bool bIsExcludedFromServingHierarchy)
        {
            // The flag is forwarded unchanged, so whatever bool the caller passes, including the
            // default false, is what the agent receives.
            return base.Channel.CreatePublicFolderMailbox(pfInfo, bIsExcludedFromServingHierarchy);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<StatusPDto> CreatePublicFolderMailboxAsync(ExchangePFSettingPDto pfInfo, bool bIsExcludedFromServingHierarchy)
        {
            // Task form of public folder mailbox creation, passing the same flag through.
            return base.Channel.CreatePublicFolderMailboxAsync(pfInfo, bIsExcludedFromServingHierarchy);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusPDto DeletePublicFolderMailbox(ExchangePFSettingPDto pfInfo)
        {
            // Delete takes only pfInfo, without the flag that creation takes.
            return base.Channel.DeletePublicFolderMailbox(pfInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<StatusPDto> DeletePublicFolderMailboxAsync(ExchangePFSettingPDto pfInfo)
        {
            // Task form of deleting a public folder mailbox.
            return base.Channel.DeletePublicFolderMailboxAsync(pfInfo);
        }
 
        /// <summary>
        /// The PF mailbox settings pair uses the same ExchAdvancePropertiesPDto as the folder and
        /// mail settings pairs. The operation name alone decides which group of settings is read or
        /// written.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ExchAdvancePropertiesPDto GetPFMailboxSettings(ExchangePFSettingPDto pfInfo)
        {
            // Read here and pass the edited result back with the same pfInfo to
            // UpdatePFMailboxSettings, so this pair's group of settings is not overwritten with
            // values from the folder or mail settings reads.
            return base.Channel.GetPFMailboxSettings(pfInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<ExchAdvancePropertiesPDto> GetPFMailboxSettingsAsync(ExchangePFSettingPDto pfInfo)
        {
            // Task form of the PF mailbox settings read.
            return base.Channel.GetPFMailboxSettingsAsync(pfInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusPDto UpdatePFMailboxSettings(ExchangePFSettingPDto pfInfo, ExchAdvancePropertiesPDto oProperties)
        {
            // The update returns only a StatusPDto, so a caller that wants to see the applied
            // values has to read them again with GetPFMailboxSettings.
            return base.Channel.UpdatePFMailboxSettings(pfInfo, oProperties);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<StatusPDto> UpdatePFMailboxSettingsAsync(ExchangePFSettingPDto pfInfo, ExchAdvancePropertiesPDto oProperties)
        {
            // Task form of the PF mailbox settings update.
            return base.Channel.UpdatePFMailboxSettingsAsync(pfInfo, oProperties);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ExchangeRecipientListPDto GetPublicFolderMailboxes(ExchangePFSettingPDto pfInfo)
        {
            // The mailbox list shares the ExchangeRecipientListPDto type with the sender lists, so
            // the compiler will not stop it from being passed as toUsers to a sender call.
            return base.Channel.GetPublicFolderMailboxes(pfInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<ExchangeRecipientListPDto> GetPublicFolderMailboxesAsync(ExchangePFSettingPDto pfInfo)
        {
            // Task form of the public folder mailbox list.
            return base.Channel.GetPublicFolderMailboxesAsync(pfInfo);
        }
        
        /// <summary>
        /// The Ex variant takes and returns the same types as GetPublicFolderMailboxes. Nothing in
        /// the signature separates the two, so switching between them changes only which operation
        /// the service runs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ExchangeRecipientListPDto GetPublicFolderMailboxesEx(ExchangePFSettingPDto pfInfo)
        {
            // Both variants take pfInfo only, so any difference in what the Ex list contains comes
            // from the agent and not from this method.
            return base.Channel.GetPublicFolderMailboxesEx(pfInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<ExchangeRecipientListPDto> GetPublicFolderMailboxesExAsync(ExchangePFSettingPDto pfInfo)
        {
            // Task form of the Ex mailbox list.
            return base.Channel.GetPublicFolderMailboxesExAsync(pfInfo);
        }

        /// <summary>
        /// Resource mailbox creation returns MailboxStatusPDto, unlike the other create calls here,
        /// which return StatusPDto.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MailboxStatusPDto CreateResourceMailbox(ExchangeMailboxSettingsPDto mbxSettingsPDto)
        {
            // Takes ExchangeMailboxSettingsPDto, the same type the delegate calls below use to
            // identify a resource mailbox. A caller that needs more than success or failure reads
            // MailboxStatusPDto instead of StatusPDto.
            return base.Channel.CreateResourceMailbox(mbxSettingsPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<MailboxStatusPDto> CreateResourceMailboxAsync(ExchangeMailboxSettingsPDto mbxSettingsPDto)
        {
            // Task form of resource mailbox creation, yielding the same MailboxStatusPDto.
            return base.Channel.CreateResourceMailboxAsync(mbxSettingsPDto);
        }
        
        /// <summary>
        /// The public folder existence check is keyed by OrganizationalUnitPDto, not by the
        /// ExchangePFSettingPDto that the other public folder calls take.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusPDto CheckPublicFolderExists(OrganizationalUnitPDto orgUnitPDto)
        {
            // Existence is reported inside a StatusPDto rather than as a bool, so the caller has
            // to read the status contents to tell "exists" from "does not exist" and from a
            // failure.
            return base.Channel.CheckPublicFolderExists(orgUnitPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<StatusPDto> CheckPublicFolderExistsAsync(OrganizationalUnitPDto orgUnitPDto)
        {
            // Task form of the public folder existence check.
            return base.Channel.CheckPublicFolderExistsAsync(orgUnitPDto);
        }
 
        /// <summary>
        /// The resource mailbox list is requested per ExchangeOrganizationPDto, the same type the
        /// organization create, delete and check calls take.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ResourceMailboxListPDto GetResourceMailboxList(ExchangeOrganizationPDto exgOrgPDto)
        {
            // The result lists the resource mailboxes of the organization that exgOrgPDto names.
            return base.Channel.GetResourceMailboxList(exgOrgPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<ResourceMailboxListPDto> GetResourceMailboxListAsync(ExchangeOrganizationPDto exgOrgPDto)
        {
            // Task form of the resource mailbox list.
            return base.Channel.GetResourceMailboxListAsync(exgOrgPDto);
        }

        /// <summary>
        /// The delegate calls identify the resource mailbox by ExchangeMailboxSettingsPDto. Add and
        /// update take delegates as ExchangeRecipientListPDto, while the read returns
        /// ResourceDelegateListPDto, so a read result needs mapping before it can be sent back.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusPDto AddDelegatesForResourceMailbox(ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto, ExchangeRecipientListPDto toUsers)
        {
            // Add and update take identical parameter types. The method name alone tells the agent
            // whether toUsers is added to the existing delegates or applied as an update.
            return base.Channel.AddDelegatesForResourceMailbox(exgMbxMailboxSettingsPDto, toUsers);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<StatusPDto> AddDelegatesForResourceMailboxAsync(ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto, ExchangeRecipientListPDto toUsers)
        {
            // Task form of adding delegates.
            return base.Channel.AddDelegatesForResourceMailboxAsync(exgMbxMailboxSettingsPDto, toUsers);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusPDto UpdateDelegatesForResourceMailbox(ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto, ExchangeRecipientListPDto toUsers)
        {
            // Update sends toUsers with the same two types as add, so a caller that switches
            // between them gets no compile-time signal of the different effect.
            return base.Channel.UpdateDelegatesForResourceMailbox(exgMbxMailboxSettingsPDto, toUsers);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<StatusPDto> UpdateDelegatesForResourceMailboxAsync(ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto, ExchangeRecipientListPDto toUsers)
        {
            // Task form of updating delegates.
            return base.Channel.UpdateDelegatesForResourceMailboxAsync(exgMbxMailboxSettingsPDto, toUsers);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ResourceDelegateListPDto GetDelegatesForResourceMailbox(ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto)
        {
            // The ResourceDelegateListPDto read here is not accepted by add or update, which take
            // ExchangeRecipientListPDto, so editing delegates starts with mapping this result.
            return base.Channel.GetDelegatesForResourceMailbox(exgMbxMailboxSettingsPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<ResourceDelegateListPDto> GetDelegatesForResourceMailboxAsync(ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto)
        {
            // Task form of the delegate read.
            return base.Channel.GetDelegatesForResourceMailboxAsync(exgMbxMailboxSettingsPDto);
        }
 
        /// <summary>
        /// Connectivity and discovery calls take only ExchangeSettingsPDto and no organization,
        /// folder or mailbox DTO.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusPDto CheckConnectivity(ExchangeSettingsPDto exchangeSettingsPDto)
        {
            // A returned StatusPDto means the agent was reached and answered. If the endpoint
            // cannot be reached at all, the WCF call throws, for example
            // EndpointNotFoundException, and no status is produced.
            return base.Channel.CheckConnectivity(exchangeSettingsPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<StatusPDto> CheckConnectivityAsync(ExchangeSettingsPDto exchangeSettingsPDto)
        {
            // Task form of the connectivity check. An unreachable endpoint faults the returned
            // task instead of yielding a status.
            return base.Channel.CheckConnectivityAsync(exchangeSettingsPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DomainControllerListPDto GetDomainControllers(ExchangeSettingsPDto exchangeSettingsPDto)
        {
            // Domain controllers come back as DomainControllerListPDto, not as the
            // ExchangeServerListPDto that the four server lookups return.
            return base.Channel.GetDomainControllers(exchangeSettingsPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<DomainControllerListPDto> GetDomainControllersAsync(ExchangeSettingsPDto exchangeSettingsPDto)
        {
            // Task form of the domain controller lookup.
            return base.Channel.GetDomainControllersAsync(exchangeSettingsPDto);
        }
 
        /// <summary>
        /// The four server lookups all return ExchangeServerListPDto from the same input type.
        /// Which server role is listed depends only on which method is called.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ExchangeServerListPDto GetClientAccessServers(ExchangeSettingsPDto exchangeSettingsPDto)
        {
            // Lists servers of one role for the environment given by exchangeSettingsPDto. The
            // result type is the same as for the other three lookups.
            return base.Channel.GetClientAccessServers(exchangeSettingsPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<ExchangeServerListPDto> GetClientAccessServersAsync(ExchangeSettingsPDto exchangeSettingsPDto)
        {
            // Task form of the client access server lookup.
            return base.Channel.GetClientAccessServersAsync(exchangeSettingsPDto);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ExchangeServerListPDto GetExchangeServers(ExchangeSettingsPDto exchangeSettingsPDto)
        {
            // Same input and result types as the role-specific lookups, so nothing in the types
            // shows whether the list is filtered by role.
            return base.Channel.GetExchangeServers(exchangeSettingsPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<ExchangeServerListPDto> GetExchangeServersAsync(ExchangeSettingsPDto exchangeSettingsPDto)
        {
            // Task form of the Exchange server lookup.
            return base.Channel.GetExchangeServersAsync(exchangeSettingsPDto);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ExchangeServerListPDto GetMailboxServers(ExchangeSettingsPDto exchangeSettingsPDto)
        {
            // Returns mailbox servers in the same ExchangeServerListPDto type, so a list from any
            // of the lookups fits wherever that type is taken.
            return base.Channel.GetMailboxServers(exchangeSettingsPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<ExchangeServerListPDto> GetMailboxServersAsync(ExchangeSettingsPDto exchangeSettingsPDto)
        {
            // Task form of the mailbox server lookup.
            return base.Channel.GetMailboxServersAsync(exchangeSettingsPDto);
        }
 
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ExchangeServerListPDto GetPublicFolderServers(ExchangeSettingsPDto exchangeSettingsPDto)
        {
            // Returns public folder servers in the shared list type.
            return base.Channel.GetPublicFolderServers(exchangeSettingsPDto);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<ExchangeServerListPDto> GetPublicFolderServersAsync(ExchangeSettingsPDto exchangeSettingsPDto)
        {
            // Task form of the public folder server lookup.
            return base.Channel.GetPublicFolderServersAsync(exchangeSettingsPDto);
        }

        /// <summary>
        /// Create, delete and existence check for an organization all take
        /// ExchangeOrganizationPDto, so one instance can serve the check and the call that follows
        /// it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusPDto CreateVirtualOrganization(ExchangeOrganizationPDto orgInfo)
        {
            // The check and the create share one input type, but nothing here runs the check
            // first. A caller that wants to avoid creating an existing organization has to call
            // CheckVirtualOrganizationExists itself.
            return base.Channel.CreateVirtualOrganization(orgInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<StatusPDto> CreateVirtualOrganizationAsync(ExchangeOrganizationPDto orgInfo)
        {
            // Task form of organization creation.
            return base.Channel.CreateVirtualOrganizationAsync(orgInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusPDto DeleteVirtualOrganization(ExchangeOrganizationPDto orgInfo)
        {
            // Delete takes the same orgInfo as create, so the object used to create an
            // organization can later be passed to delete it.
            return base.Channel.DeleteVirtualOrganization(orgInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<StatusPDto> DeleteVirtualOrganizationAsync(ExchangeOrganizationPDto orgInfo)
        {
            // Task form of organization deletion.
            return base.Channel.DeleteVirtualOrganizationAsync(orgInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusPDto CheckVirtualOrganizationExists(ExchangeOrganizationPDto orgInfo)
        {
            // Existence is reported inside a StatusPDto, so the caller reads its contents to tell
            // an existing organization from a missing one or a failed check.
            return base.Channel.CheckVirtualOrganizationExists(orgInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<StatusPDto> CheckVirtualOrganizationExistsAsync(ExchangeOrganizationPDto orgInfo)
        {
            // Task form of the organization existence check.
            return base.Channel.CheckVirtualOrganizationExistsAsync(orgInfo);
        }

        /// <summary>
        /// The mail domain check takes ExchangeMailDomainPDto and reports through StatusPDto, like
        /// the organization existence check.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusPDto CheckMailDomainExists(ExchangeMailDomainPDto domainInfo)
        {
            // Only the domain is checked; no organization DTO is sent, so anything tying the
            // domain to an organization has to be inside domainInfo.
            return base.Channel.CheckMailDomainExists(domainInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Threading.Tasks.Task<StatusPDto> CheckMailDomainExistsAsync(ExchangeMailDomainPDto domainInfo)
        {
            // Task form of the mail domain existence check.
            return base.Channel.CheckMailDomainExistsAsync(domainInfo);
        }
    }
}
