/*
 * Reads and writes the Skype Online settings of an Office 365 organization, all kept on one tenant
 * settings object, and reads one user's Skype policy values. Each configuration part (Privacy,
 * Meeting, PushNotifications, Federation) is stored as a JSON string under a property of that
 * name. The allowed and blocked federated domains are stored as comma-joined strings. Reads fetch
 * the settings object once through Settings and turn each requested part into a DTO with Part.
 * Writes go through Save, which updates the object when it exists and adds it otherwise. Endpoints
 * has to be set before any call, since every tenant call takes it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.Common.Provisioning.Dtos.Office365;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Office365Skype;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using Newtonsoft.Json;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Skype Online settings of the Office 365 organizations: the tenant keeps them on its settings
    /// object SkypeOnline (privacy, meeting, push notification and federation settings, the allowed
    /// and blocked federated domains); the users' policies are kept on the tenant's users.
    /// </summary>
    public class Office365SkypeOrganizationTransaction : TransactionBase, IOffice365SkypeOrganizationTransaction
    {
        /// <summary>
        /// Name of the one settings object. Settings reads under it and Save writes under it, so
        /// parts stored under another name would no longer be found.
        /// </summary>
        public const string SettingsName = "SkypeOnline";
        /// <summary>
        /// Each entry names a user property once "Policy" is appended, e.g. "Voice" reads
        /// "VoicePolicy". Office365SkypeUserTransaction builds its Policies dictionary from this
        /// same array, so both classes answer with the same keys.
        /// </summary>
        public static readonly string[] PolicyTypes = { "Voice", "DialPlan", "Conferencing", "ExternalAccess", "Archiving", "Location", "Client", "Mobility" };

        /// <summary>
        /// Not set by the constructor; every Office365Tenant.List and Run call below receives it.
        /// </summary>
        public IEndpointsTransaction Endpoints { get; set; }

        public Office365SkypeOrganizationTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>
        /// The first settings object of that name on the tenant, or null when the tenant holds none
        /// yet.
        /// </summary>
        private Office365ObjectPDto Settings(Organization org) => Office365Tenant.List(Endpoints, org, Office365Kinds.Settings, SettingsName).FirstOrDefault();

        /// <summary>Sets the properties of the organization's Skype Online settings; a refusal is the request's answer.</summary>
        private StatusDto Save(int organizationId, Dictionary<string, string> properties)
        {
            var org = Find(organizationId);
            // Chooses between updating and adding: when the organization fails the Visible check
            // or holds no settings object, AddObject is used.
            var exists = Office365Tenant.Visible(org, 0) && Settings(org) != null;
            // Both branches build the same item from the given properties alone; only exists
            // decides which call runs.
            return SkypeServerCommunication.Check(Office365Tenant.Run(Endpoints, org, new StatusDto(), o => exists
                ? o.UpdateObject(Office365Tenant.Item(org, Office365Kinds.Settings, SettingsName, properties))
                : o.AddObject(Office365Tenant.Item(org, Office365Kinds.Settings, SettingsName, properties))));
        }

        /// <summary>
        /// The whole DTO, OrganizationId included, becomes the JSON value of the single property
        /// named by part. E.g. a privacy DTO saved with "Privacy" sends a dictionary whose only key
        /// is "Privacy". A later Save of the same part replaces that stored JSON as a whole.
        /// </summary>
        private StatusDto Save(SkypeOnlineConfigDto config, string part) =>
            Save(config.OrganizationId, new Dictionary<string, string> { [part] = JsonConvert.SerializeObject(config) });

        /// <summary>
        /// Turns one stored part into its DTO. A missing settings object or an empty property gives
        /// a fresh default T, and the result is marked successful either way.
        /// </summary>
        private static T Part<T>(Office365ObjectPDto settings, string part, int organizationId) where T : SkypeOnlineConfigDto, new()
        {
            var json = settings?.Property(part);
            var config = string.IsNullOrEmpty(json) ? new T() : JsonConvert.DeserializeObject<T>(json);
            // The stored JSON carries the id it was saved with; overwriting it makes the answer
            // name the organization that was asked for.
            config.OrganizationId = organizationId;
            return Ok(config);
        }

        /// <summary>
        /// Rewrites a whole domain list. It reads the current list, removes every given domain
        /// ignoring case, appends the domain again when adding, and stores the list joined by
        /// commas. E.g. current "a.com,B.com" with add ["b.com"] gives "a.com,b.com", and removing
        /// ["A.COM"] from the same list gives "B.com". A null domains list stores the current list
        /// unchanged.
        /// </summary>
        private StatusDto Domains(int organizationId, string property, IEnumerable<string> domains, bool add)
        {
            var org = Find(organizationId);
            // When the organization fails the Visible check, the work starts from an empty list.
            var current = Office365Tenant.Visible(org, 0) ? Settings(org).Values(property) : new List<string>();
            foreach (var domain in domains ?? new List<string>())
            {
                // Removing before adding keeps one entry per domain and lets the casing of the
                // latest request win. A domain repeated within one request still ends up in the
                // list only once.
                current.RemoveAll(x => string.Equals(x, domain, System.StringComparison.OrdinalIgnoreCase));
                if (add)
                {
                    current.Add(domain);
                }
            }
            // Only this one property is sent; an empty list is stored as an empty string.
            return Save(organizationId, new Dictionary<string, string> { [property] = string.Join(",", current) });
        }

        /// <summary>The parts asked for, in the order of the flags.</summary>
        public Office365SkypeOrganizationDetailsDto GetOffice365SkypeOrganizationDetails(int organizationId, bool privacy, bool meeting, bool pushNotifications, bool federation = false, bool federationUpdated = false, bool allowedDomains = false, bool blockedDomains = false)
        {
            var org = Find(organizationId);
            // An organization that fails the Visible check is answered with 404 and the
            // NotOffice365 message, passed through Check.
            if (!Office365Tenant.Visible(org, 0))
            {
                return SkypeServerCommunication.Check(Fail(new Office365SkypeOrganizationDetailsDto { OrganizationId = organizationId }, HttpStatusCode.NotFound, Office365Tenant.NotOffice365));
            }
            // One tenant read serves every part below; any part whose flag is false stays null in
            // the answer.
            var settings = Settings(org);
            // Either federation flag loads the Federation part. The two domain lists are read
            // straight from the settings object's property values, not through Part.
            return Ok(new Office365SkypeOrganizationDetailsDto
            {
                OrganizationId = organizationId,
                PrivacyConfiguration = privacy ? Part<SkypeOnlinePrivacyConfigDto>(settings, "Privacy", organizationId) : null,
                MeetingConfiguration = meeting ? Part<SkypeOnlineMeetingConfigDto>(settings, "Meeting", organizationId) : null,
                PushNotificationConfiguration = pushNotifications ? Part<SkypeOnlinePushNotificationConfigDto>(settings, "PushNotifications", organizationId) : null,
                FederationSettings = federation || federationUpdated ? Part<SkypeOnlineFederationSettingsDto>(settings, "Federation", organizationId) : null,
                AllowedDomains = allowedDomains ? settings.Values("AllowedDomains") : null,
                BlockedDomains = blockedDomains ? settings.Values("BlockedDomains") : null
            });
        }

        /// <summary>
        /// Each of the four update methods sends only its own part's property, so saving Meeting
        /// sends nothing for Privacy.
        /// </summary>
        public StatusDto UpdateOffice365OrganizationPrivacySettings(SkypeOnlinePrivacyConfigDto input) => Save(input, "Privacy");

        public StatusDto UpdateOffice365OrganizationMeetingConfigSettings(SkypeOnlineMeetingConfigDto input) => Save(input, "Meeting");

        public StatusDto UpdateOffice365OrganizationPushNotificationSettings(SkypeOnlinePushNotificationConfigDto input) => Save(input, "PushNotifications");

        public StatusDto UpdateFederationSettingsForOffice365Organization(SkypeOnlineFederationSettingsDto input) => Save(input, "Federation");

        /// <summary>
        /// The add and remove pairs below share Domains; they differ only in the property name and
        /// the add flag.
        /// </summary>
        public StatusDto AddAllowedFederatedDomain(int organizationId, List<string> domains) => Domains(organizationId, "AllowedDomains", domains, true);

        public StatusDto AddBlockedFederatedDomain(int organizationId, List<string> domains) => Domains(organizationId, "BlockedDomains", domains, true);

        public StatusDto RemoveAllowedFederatedDomain(int organizationId, List<string> domains) => Domains(organizationId, "AllowedDomains", domains, false);

        public StatusDto RemoveBlockedFederatedDomain(int organizationId, List<string> domains) => Domains(organizationId, "BlockedDomains", domains, false);

        /// <summary>The policies of the user (ExchangeUserId, the O365 user) by policy type.</summary>
        public SkypeOnlineUserPoliciesListDto GetOffice365SkypeUserPolicies(int organizationId, SkypeOnlineUserPolicyDto userPolicy)
        {
            var org = Find(organizationId);
            // A null userPolicy searches for id 0. The organization filter means a user of another
            // organization is not found, even with the right id.
            var user = new UnitOfWork().Repository<O365User>().FirstOrDefault(x => x.Id == (userPolicy == null ? 0 : userPolicy.ExchangeUserId) && x.OrganizationId == organizationId);
            // item stays null when the user is missing, when the organization fails the Visible
            // check, or when the tenant has no object under that user name.
            var item = user == null || !Office365Tenant.Visible(org, 0) ? null : Office365Tenant.List(Endpoints, org, Office365Kinds.User, user.UserName).FirstOrDefault();
            // A missing user or tenant object still answers success. ExchangeUserId is then 0 when
            // the user is missing.
            return Ok(new SkypeOnlineUserPoliciesListDto
            {
                ExchangeUserId = user?.Id ?? 0,
                Policies = PolicyTypes.ToDictionary(x => x, x => item?.Property(x + "Policy"))
            });
        }

        #region The first forms of the contract

        /// <summary>
        /// Asks for every part. federationUpdated stays false because federation already loads the
        /// same part.
        /// </summary>
        public Office365SkypeOrganizationDetailsDto GetOffice365SkypeOrganizationDetails(int organizationId) =>
            GetOffice365SkypeOrganizationDetails(organizationId, true, true, true, true, false, true, true);

        public StatusDto UpdateOrganizationPrivacyConfiguration(SkypeOnlinePrivacyConfigDto privacyConfigDto) => UpdateOffice365OrganizationPrivacySettings(privacyConfigDto);
        public StatusDto UpdateOrganizationMeetingConfiguration(SkypeOnlineMeetingConfigDto meetingConfigDto) => UpdateOffice365OrganizationMeetingConfigSettings(meetingConfigDto);
        public StatusDto UpdateOrganizationPushNotificationConfiguration(SkypeOnlinePushNotificationConfigDto notifyConfigDto) => UpdateOffice365OrganizationPushNotificationSettings(notifyConfigDto);
        /// <summary>
        /// The three positional flags are privacy, meeting and pushNotifications; each of these
        /// three forms sets only its own flag.
        /// </summary>
        public SkypeOnlinePrivacyConfigDto GetOffice365SkypeOrganizationPrivacyConfiguration(int organizationId) => GetOffice365SkypeOrganizationDetails(organizationId, true, false, false).PrivacyConfiguration;
        public SkypeOnlineMeetingConfigDto GetOffice365SkypeOrganizationMeetingConfiguration(int organizationId) => GetOffice365SkypeOrganizationDetails(organizationId, false, true, false).MeetingConfiguration;
        public SkypeOnlinePushNotificationConfigDto GetOffice365SkypeOrganizationPushNotificatioConfiguration(int organizationId) => GetOffice365SkypeOrganizationDetails(organizationId, false, false, true).PushNotificationConfiguration;
        public StatusDto AddAllowedFederatedDomain(SkypeOnlineFederatedDomainDto federatedDomainDto) => AddAllowedFederatedDomain(federatedDomainDto.OrganizationId, federatedDomainDto.AllowedDomains);
        public StatusDto AddBlockedFederatedDomain(SkypeOnlineFederatedDomainDto federatedDomainDto) => AddBlockedFederatedDomain(federatedDomainDto.OrganizationId, federatedDomainDto.BlockedDomains);
        /// <summary>
        /// The allowed-domains flag is the seventh argument and the blocked-domains flag the
        /// eighth; each of these two forms sets only one of them.
        /// </summary>
        public SkypeOnlineFederatedDomainListDto GetAllowedFederatedDomains(int organizationId) => Ok(new SkypeOnlineFederatedDomainListDto { Domains = GetOffice365SkypeOrganizationDetails(organizationId, false, false, false, false, false, true, false).AllowedDomains });
        public SkypeOnlineFederatedDomainListDto GetBlockedFederatedDomains(int organizationId) => Ok(new SkypeOnlineFederatedDomainListDto { Domains = GetOffice365SkypeOrganizationDetails(organizationId, false, false, false, false, false, false, true).BlockedDomains });
        public StatusDto RemoveAllowedFederatedDomain(SkypeOnlineFederatedDomainDto federatedDomainDto) => RemoveAllowedFederatedDomain(federatedDomainDto.OrganizationId, federatedDomainDto.AllowedDomains);
        public StatusDto RemoveBlockedFederatedDomain(SkypeOnlineFederatedDomainDto federatedDomainDto) => RemoveBlockedFederatedDomain(federatedDomainDto.OrganizationId, federatedDomainDto.BlockedDomains);
        public StatusDto UpdateFederationSettings(SkypeOnlineFederationSettingsDto settings) => UpdateFederationSettingsForOffice365Organization(settings);
        /// <summary>
        /// The fifth argument is the federation flag.
        /// </summary>
        public SkypeOnlineFederationSettingsDto GetFederationSettings(int organizationId) => GetOffice365SkypeOrganizationDetails(organizationId, false, false, false, true).FederationSettings;

        #endregion
    }
}
