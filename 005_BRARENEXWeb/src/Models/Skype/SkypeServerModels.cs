/*
 * Form and grid models for the Skype server pages: federated partners and domains, meeting
 * configurations, user policies, registrar pools, application services, line URIs, time zones and
 * policy grids. Several classes expose a second property that reads and writes the same backing
 * value, so the names the grids and forms use all point to one field, and writing either name
 * overwrites the other. SkypeUserPoliciesModel keeps its real data in one property, which a custom
 * MVC binder fills from posted fields. The many empty subclasses only give a base type a name of
 * their own.
 */
using System.Collections.Generic;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Skype
{
    /// <summary>An XMPP federated partner of a Skype server (the API's SkypeXmppFederatedPartnerDto).</summary>
    public class SkypeXmppFederatedPartnersModel : TemplateModel
    {
        public int ServerRoleId { get; set; }
        public string DomainName { get; set; }
        public string AccessProxyFqdn { get; set; }
        public bool Enabled { get; set; }
        /// <summary>
        /// DisplayName and ActionType both read and write DomainName, so all three always hold the
        /// same value; binding DomainName "a.example" and then ActionType "b.example" leaves all
        /// three as "b.example", because the last write wins.
        /// </summary>
        public string DisplayName { get => DomainName; set => DomainName = value; }
        public string ActionType { get => DomainName; set => DomainName = value; }
        /// <summary>
        /// A separate string that is not tied to DomainName.
        /// </summary>
        public string Domains { get; set; }
    }

    /// <summary>
    /// Adds nothing and only gives the grid rows their own type name.
    /// </summary>
    public class SkypeXmppFederatedPartnersForGridModel : SkypeXmppFederatedPartnersModel { }

    /// <summary>
    /// ApiResponse closed over the grid model, with no members of its own.
    /// </summary>
    public class SkypeXmppFederatedPartnersForGridModelResponse : BRARENEX.Web.Common.ApiResponse<SkypeXmppFederatedPartnersForGridModel> { }

    /// <summary>
    /// Like the other empty StatusModel subclasses, it adds no members and only names the list it
    /// stands for.
    /// </summary>
    public class SkypeXmppFederatedPartnersListModel : StatusModel { }

    /// <summary>A meeting configuration of a Skype server (the API's MeetingConfigurationDto) and the video formats of the form.</summary>
    public class MeetingConfigurationModel : TemplateModel
    {
        public int SkypeServerRoleId { get; set; }
        /// <summary>
        /// ServerRoleId is SkypeServerRoleId under a second name, so setting either one changes
        /// both.
        /// </summary>
        public int ServerRoleId { get => SkypeServerRoleId; set => SkypeServerRoleId = value; }
        public string Name { get; set; }
        /// <summary>
        /// ActionType is Name under a second name, so a bound ActionType replaces the
        /// configuration's Name.
        /// </summary>
        public string ActionType { get => Name; set => Name = value; }
        public bool PstnCallersBypassLobby { get; set; }
        public string DesignateAsPresenter { get; set; }
        public bool AssignedConferenceTypeByDefault { get; set; }
        public bool AdmitAnonymousUsersByDefault { get; set; }
        public string LogoURL { get; set; }
        public string HelpURL { get; set; }
        public string LegalURL { get; set; }
        public string CustomFooterText { get; set; }
        /// <summary>
        /// Each video format is its own flag, so any mix of them can be on at once, and each is
        /// false when not posted.
        /// </summary>
        public bool WAV { get; set; }
        public bool QVGA { get; set; }
        public bool VGA { get; set; }
        public bool CIF { get; set; }
        public bool HD720p15 { get; set; }
        public bool HD720p { get; set; }
    }

    public class MeetingConfigurationListModel : StatusModel { }

    /// <summary>A user's Skype policies on a server, each with the server-wide choice (Global...) beside it.</summary>
    public class SkypeUserPoliciesListModel : TemplateModel
    {
        public int UserId { get; set; }
        public int UserADUserId { get; set; }
        public int ServerRoleId { get; set; }
        public string Name { get; set; }
        public string Department { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public string UserSipAddress { get; set; }
        public string RegistrarPool { get; set; }
        /// <summary>
        /// An array with no initializer, so it is null when no profile is posted.
        /// </summary>
        public string[] SelectedPolicyProfiles { get; set; }
        public string ArchivingPolicy { get; set; }
        public string ConferencingPolicy { get; set; }
        public string ExternalAccessPolicy { get; set; }
        public string HostedVoicemailPolicy { get; set; }
        public string LocationPolicy { get; set; }
        public string MeetingConfiguration { get; set; }
        public string MobilityPolicy { get; set; }
        public string PINPolicy { get; set; }
        public string SoftPhoneClientDataPolicy { get; set; }
        public string VoicePolicy { get; set; }
        public string PresencePolicy { get; set; }
        public string ChannelConferencingCallPolicy { get; set; }
        public string TeamsCallingPolicy { get; set; }
        public string MeetingBroadcastPolicy { get; set; }
        /// <summary>
        /// Each Global... value sits beside the user's policy of the same kind; both are stored as
        /// given, and the user's value is not filled from the global one here.
        /// </summary>
        public string GlobalArchivingPolicy { get; set; }
        public string GlobalConferencingPolicy { get; set; }
        public string GlobalExternalAccessPolicy { get; set; }
        public string GlobalHostedVoicemailPolicy { get; set; }
        public string GlobalLocationPolicy { get; set; }
        public string GlobalMeetingConfiguration { get; set; }
        public string GlobalMobilityPolicy { get; set; }
        public string GlobalPINPolicy { get; set; }
        public string GlobalSoftPhoneClientDataPolicy { get; set; }
        public string GlobalVoicePolicy { get; set; }
        public string GlobalPresencePolicy { get; set; }
        public string GlobalChannelConferencingCallPolicy { get; set; }
        public string GlobalTeamsCallingPolicy { get; set; }
        public string GlobalMeetingBroadcastPolicy { get; set; }
    }

    /// <summary>A user's policies (SkypeUserPoliciesListModel) and, by policy kind, what the page shows of each.</summary>
    [System.Web.Mvc.ModelBinder(typeof(SkypeUserPoliciesModelBinder))]
    public class SkypeUserPoliciesModel : Dictionary<string, SkypeUserPoliciesListModel>
    {
        /// <summary>
        /// The only member the binder fills; the binder never adds to the dictionary's own entries,
        /// so they stay empty after binding.
        /// </summary>
        public SkypeUserPoliciesListModel SkypeUserPoliciesListModel { get; set; }
    }

    /// <summary>Binds a posted SkypeUserPoliciesModel from its SkypeUserPoliciesListModel fields (the default binder fills a dictionary's entries, not its properties).</summary>
    public class SkypeUserPoliciesModelBinder : System.Web.Mvc.DefaultModelBinder
    {
        /// <summary>
        /// Builds a new SkypeUserPoliciesModel and binds only its SkypeUserPoliciesListModel. It
        /// copies the incoming binding context, replaces ModelName with the fixed prefix
        /// "SkypeUserPoliciesListModel", and supplies metadata for that type with no model, so
        /// DefaultModelBinder creates a fresh instance and fills it from fields such as
        /// SkypeUserPoliciesListModel.VoicePolicy. The action parameter's own name is not used as a
        /// prefix. When the post has no field under that prefix, the base binder returns null and
        /// the property stays null.
        /// </summary>
        public override object BindModel(System.Web.Mvc.ControllerContext controllerContext, System.Web.Mvc.ModelBindingContext bindingContext) => new SkypeUserPoliciesModel
        {
            SkypeUserPoliciesListModel = (SkypeUserPoliciesListModel)base.BindModel(controllerContext, new System.Web.Mvc.ModelBindingContext(bindingContext)
            {
                ModelName = nameof(SkypeUserPoliciesModel.SkypeUserPoliciesListModel),
                ModelMetadata = System.Web.Mvc.ModelMetadataProviders.Current.GetMetadataForType(null, typeof(SkypeUserPoliciesListModel))
            })
        };
    }

    /// <summary>A policy of a kind the server lists by name only.</summary>
    public class SkypePolicyItemModel
    {
        public string PolicyName { get; set; }
    }

    /// <summary>The server's policies of each kind, for the policy-profile form.</summary>
    public class PoliciesModel
    {
        /// <summary>
        /// Every list starts empty, so a kind with no policies shows as an empty list, not null.
        /// </summary>
        public List<SkypePolicyItemModel> ArchivingPolicyModel { get; set; } = new List<SkypePolicyItemModel>();
        public List<SkypePolicyItemModel> ClientVersionFilterPolicyModel { get; set; } = new List<SkypePolicyItemModel>();
        public List<SkypePolicyItemModel> ExternalAccessPolicyModel { get; set; } = new List<SkypePolicyItemModel>();
        public List<SkypePolicyItemModel> GroupingPolicyModel { get; set; } = new List<SkypePolicyItemModel>();
        public List<SkypePolicyItemModel> HostedVoicemailPolicyModel { get; set; } = new List<SkypePolicyItemModel>();
        public List<SkypePolicyItemModel> LocationPolicyModel { get; set; } = new List<SkypePolicyItemModel>();
        /// <summary>
        /// Meeting configurations are listed as full MeetingConfigurationModel objects, while every
        /// other kind holds names only.
        /// </summary>
        public List<MeetingConfigurationModel> MeetingConfigurationModel { get; set; } = new List<MeetingConfigurationModel>();
        public List<SkypePolicyItemModel> MobilityPolicyModel { get; set; } = new List<SkypePolicyItemModel>();
        public List<SkypePolicyItemModel> PINPolicyModel { get; set; } = new List<SkypePolicyItemModel>();
        public List<SkypePolicyItemModel> SoftPhoneClientDataPolicyModel { get; set; } = new List<SkypePolicyItemModel>();
        public List<SkypePolicyItemModel> SkypeVoicePolicyModel { get; set; } = new List<SkypePolicyItemModel>();
        public List<SkypePolicyItemModel> ConferencingPolicyModel { get; set; } = new List<SkypePolicyItemModel>();
        public List<SkypePolicyItemModel> PresencePolicyModel { get; set; } = new List<SkypePolicyItemModel>();
        public List<SkypePolicyItemModel> ChannelConferencingCallPoliciesModel { get; set; } = new List<SkypePolicyItemModel>();
        public List<SkypePolicyItemModel> TeamsCallingPolicyModel { get; set; } = new List<SkypePolicyItemModel>();
        public List<SkypePolicyItemModel> MeetingBroadcastPoliciesModel { get; set; } = new List<SkypePolicyItemModel>();
    }

    /// <summary>A federated SIP domain of a Skype server (the API's SkypeFederatedDomainDto).</summary>
    public class SkypeFederatedDomainModel : TemplateModel
    {
        public int ServerRoleId { get; set; }
        public string DomainName { get; set; }
        public string ProxyFqdn { get; set; }
    }

    /// <summary>A federated domain as the API lists it (its name in ActionType).</summary>
    public class SkypeFederatedDomainsForGridModel
    {
        public int Id { get; set; }
        public string DomainName { get; set; }
        /// <summary>
        /// ActionType is DomainName under a second name, so writing either one changes both.
        /// </summary>
        public string ActionType { get => DomainName; set => DomainName = value; }
    }

    public class SkypeFederatedDomainListModel : StatusModel { }

    public class SkypeRegistrarPoolsListModel : StatusModel { }

    public class SkypeApplicationServicesListModel : StatusModel { }

    public class SkypeApplicationServiceListModel : StatusModel { }

    /// <summary>A registrar pool of the server (the API's NameIdDto).</summary>
    public class SkypeApplicationServerModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Pools is Name under a second name, so setting either one changes both.
        /// </summary>
        public string Pools { get => Name; set => Name = value; }
    }

    /// <summary>A user's registrar pool on a server.</summary>
    public class AssignSkypeServerPoolListModel : TemplateModel
    {
        public int UserId { get; set; }
        public int ServerRoleId { get; set; }
        public int UserADUserId { get; set; }
        public string ADUserName { get; set; }
        public string SipAddress { get; set; }
        public string Company { get; set; }
        public string SkypePool { get; set; }
        /// <summary>
        /// SkypePool and SkypeApplicationServices are single strings.
        /// </summary>
        public string SkypeApplicationServices { get; set; }
    }

    /// <summary>A user's application services on a server.</summary>
    public class AssignSkypeServerApplicationServicesListModel : TemplateModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int UserId { get; set; }
        public int ServerRoleId { get; set; }
        public int UserADUserId { get; set; }
        public string ADUserName { get; set; }
        public string SipAddress { get; set; }
        /// <summary>
        /// SkypeApplicationServices is Name under a second name, so setting either one changes
        /// both.
        /// </summary>
        public string SkypeApplicationServices { get => Name; set => Name = value; }
    }

    /// <summary>A line URI given to a user.</summary>
    public class AssignSkypeLineURIsModel : TemplateModel
    {
        public int UserId { get; set; }
        public int ServerRoleId { get; set; }
        /// <summary>
        /// The numeric id and the text of the assigned line URI are stored separately, and nothing
        /// keeps them in step.
        /// </summary>
        public int AssignedLineUriId { get; set; }
        public string AssignedLineUri { get; set; }
        public string Name { get; set; }
        public string Department { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public string UserSipAddress { get; set; }
        public string RegistrarPool { get; set; }
        public string SipAddressType { get; set; }
    }

    public class SkypeTimeZoneListModel : StatusModel { }

    /// <summary>A time zone of the server (the API lists names).</summary>
    public class SkypeTimeZoneModel
    {
        public string TimeZoneName { get; set; }
        /// <summary>
        /// A read-only mirror of TimeZoneName with no setter, so binders and deserializers can only
        /// fill TimeZoneName.
        /// </summary>
        public string TimeZoneKeyName => TimeZoneName;
    }

    public class SkypePolicyProfileListModel : StatusModel { }

    /// <summary>Rows of the policy grids: the policies as the API lists them.</summary>
    public class SkypeVoicePoliciesModel : VoicePolicyModel { }
    public class SkypePinPoliciesModel : PinPolicyModel
    {
        /// <summary>
        /// Nullable, so an unset value stays null and stands apart from false.
        /// </summary>
        public bool? AllowSIPPassword { get; set; }
    }
    public class SkypePersistentChatPoliciesModel : PersistentChatPolicyModel { }
    public class SkypeMobilityPoliciesModel : MobilityPolicyModel { }
    public class SkypeLocationPolicyDetail : LocationPolicyModel { }
    public class SkypeExternalAccessPoliciesModel : ExternalAccessPolicyModel { }
    public class SkypeConferencingPoliciesModel : ConferencingPolicyModel { }
    public class SkypeArchivingPoliciesModel : ArchivingPolicyModel
    {
        /// <summary>
        /// A nullable view of ArchiveInternal: the getter returns its value, and the setter stores
        /// false when given null, so writing null and reading back gives false.
        /// </summary>
        public bool? ArchiveInternalCommunications { get => ArchiveInternal; set => ArchiveInternal = value ?? false; }
        /// <summary>
        /// Works the same way over ArchiveExternal.
        /// </summary>
        public bool? ArchiveExternalCommunications { get => ArchiveExternal; set => ArchiveExternal = value ?? false; }
    }
    public class SkypeDialPlanPolicyDetailModel : SkypeDialPlanPolicyModel { }

    /// <summary>
    /// Closed ApiResponse types with no members of their own, one over
    /// SkypeDialPlanPolicyDetailModel and one over SkypeDialPlanPolicyModel.
    /// </summary>
    public class SkypeDialPlanPolicyDetailResponse : BRARENEX.Web.Common.ApiResponse<SkypeDialPlanPolicyDetailModel> { }
    public class SkypeDialPlanPolicyResponse : BRARENEX.Web.Common.ApiResponse<SkypeDialPlanPolicyModel> { }
}
