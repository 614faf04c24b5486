/*
 * Declares the unit of work that hands out data access for every entity type the data layer
 * handles, one get-only property per repository, plus two generic lookups and a single
 * SaveChanges. Each property is typed as IRepository<T> (add or update, delete by id, get by id,
 * list by a criteria entity) or as IRepositoryNew<T>, which adds deletion by entity. A caller that
 * takes all its repositories from one instance works through a single object, with SaveChanges as
 * the one commit call declared for them. The interface extends IDisposable, so an instance should
 * be disposed, for example with a using block, once the work is done.
 */
using System;
using BRARENEX.DAL.Entities;

namespace BRARENEX.DAL.Core.Interfaces
{
    using BRARENEX.DAL.Entities; // before the static helpers of BRARENEX.DAL named like entities
    /// <summary>
    /// A Unit Of Work Pattern interface, we define all the entities here.
    /// </summary>
    public interface IUnitOfWork : IDisposable
    {
        /// <summary>
        /// Typed accessors start here; every one is get-only, so callers cannot replace a
        /// repository on the unit of work, and the entity type argument decides which data a call
        /// reaches. AddOrUpdate returns an int, Get takes an Int32 id, and Delete takes the id
        /// together with the int deletedBy value.
        /// </summary>
        IRepository<User> Users { get; }
        IRepository<UserTaxReport> UserTaxReport { get; }
        IRepository<CronJob> CronJobs { get; }
        IRepository<SysUser> SysUsers { get; }
        IRepository<UserProfile> UserGeneralProfiles { get; }
        IRepository<BillingProfile> UserBillingProfiles { get; }
        /// <summary>
        /// BillingFilterReports and BillingReports are separate entity types, BillingFilterReport
        /// and BillingReports, each with its own accessor.
        /// </summary>
        IRepository<BillingFilterReport> BillingFilterReports { get; }
        IRepository<BillingReports> BillingReports { get; }
        IRepository<BillingConfig> BillingConfig { get; }
        IRepository<UserBillingConfig> UserBillingConfig { get; }
        IRepository<ItemBillingDetails> ItemBillingDetails { get; }
        IRepository<ItemRecurringDurations> ItemRecurringDurations { get; }
        IRepository<RecurringDurations> RecurringDurations { get; }
        IRepository<Invoice> Invoices { get; }
        IRepository<InvoiceItems> InvoiceItems { get; }
        IRepository<InvoiceTaxDetails> InvoiceTaxDetails { get; }
        IRepository<TaxRule> TaxRules { get; }
        IRepository<UserRole> UserRoles { get; }
        IRepository<Platform> Platforms { get; }
        IRepository<HostingService> HostingServices { get; }
        IRepository<State> States { get; }
        IRepository<Country> Countries { get; }
        IRepository<Currency> Currencies { get; }
        IRepository<ConsumedRes2SoldPlan> ConsumedRes2SoldPlans { get; }
        IRepository<Language> Languages { get; }
        IRepository<MenuItem> MenuItems { get; }
        IRepository<UserPermission> UserPermissions { get; }
        IRepository<TypeItems> TypeItems { get; }
        IRepository<AuditLog> AuditLog { get; }
        /// <summary>
        /// AuditLog entities are also reachable through ExchangeAuditLogsRepository further down;
        /// the interface does not say whether both return the same repository, so choose the
        /// property by name.
        /// </summary>
        IRepository<ErrorLog> ErrorLog { get; }
        IRepository<VLAN> VLANs { get; }
        IRepository<HcConfigurations> HcConfigurations { get; }
        IRepository<Providers> Providers { get; }
        IRepository<Roles> Roles { get; }
        IRepository<Server> Servers { get; }
        IRepository<ControlServers> ControlServers { get; }
        IRepository<ControlServersConfiguredOperations> ControlServersConfiguredOperations { get; }
        IRepository<ServerRole> ServerRoles { get; }
        IRepository<Resource> Resources { get; }
        IRepository<CResource> CResources { get; }
        IRepository<CResourceResource> CResourcesResources { get; }
        IRepository<CResourceResourceComponent> CResourceResourceComponents { get; }
        IRepository<Plan> Plans { get; }
        /// <summary>
        /// SoldPlans is the first accessor typed as IRepositoryNew, which inherits all of
        /// IRepository and adds Delete(T), so a sold plan can be removed by passing the entity
        /// instead of an id and deletedBy pair. Code that needs that overload must go through a
        /// property declared with IRepositoryNew; one typed only as IRepository does not offer it.
        /// </summary>
        IRepositoryNew<SoldPlan> SoldPlans { get; }
        IRepository<SoldItemBillingDetails> SoldItemBillingDetails { get; }
        IRepository<PlanResource> PlanResources { get; }
        IRepository<PlanResourceComponent> PlanResourceComponents { get; }
        IRepository<ResourceComponent> ResourceComponents { get; }
        IRepository<ResourceComponentProp> ResourceComponentsProps { get; }
        IRepository<QuotaReport> QuotaReports { get; }
        IRepository<VmOsTemplate> VmOsTemplates { get; }
        IRepository<UserStats> UserStats { get; }
        IRepository<UsersWebsitesStats> UsersWebsitesStats { get; }
        IRepository<PanelStats> PanelStats { get; }
        IRepository<IpAddress> IpAddresses { get; }
        IRepository<NatIpAddress> NatIpAddresses { get; }
        IRepository<VirtualMachine> VirtualMachines { get; }
        IRepository<VmUsageData> VmsUsageData { get; }
        IRepository<CustomMenu> CustomMenus { get; }
        IRepository<OperationJobs> OperationJobs { get; }
        IRepository<Addon> Addons { get; }
        IRepository<SnapShots> SnapShots { get; }
        IRepository<PlansStats> PlanStats { get; }
        IRepository<ServerStats> ServerStats { get; }
        IRepository<ServerRolesStats> ServerRoleStats { get; }
        IRepository<ProgressBar> ProgressBar { get; }
        IRepository<EmailTemplate> EmailTemplates { get; }
        IRepository<MailSettings> MailSettings { get; }
        IRepository<Gateway> Gateways { get; }
        IRepository<GatewayTransactions> GatewayTransactions { get; }
        IRepository<UserGateway> UserGateways { get; }
        IRepository<GatewayConfigVariable> GatewayConfigVariables { get; }
        IRepository<UserGatewayConfig> UserGatewayConfigs { get; }
        IRepository<Payment> Payments { get; }
        IRepository<GatewayCustomVariable> GatewayCustomVariables { get; }
        IRepository<Email> Emails { get; }
        IRepository<EmailDeliverySettings> EmailDeliverySettings { get; }
        IRepository<DiskUsageReport> DiskUsageReport { get; }
        IRepository<BandwidthUsageReport> BandwidthUsageReport { get; }
        IRepository<DiskUsage> DiskUsages { get; }
        /// <summary>
        /// Two accessors expose BandWidthUsage, this one and BandWidthUsages below; only the
        /// property name separates them.
        /// </summary>
        IRepository<BandWidthUsage> VmsBandwidthUsageDataReport { get; }
        IRepository<BandWidthUsage> BandWidthUsages { get; }
        /// <summary>
        /// Disk and bandwidth user reports share the UsersUsageReport type, so the property name is
        /// the only thing that marks which report a caller wants.
        /// </summary>
        IRepository<UsersUsageReport> UsersDiskUsageReport { get; }
        IRepository<UsersUsageReport> UsersBandwidthUsageReport { get; }
        IRepository<ViolatedResources> ViolatedResoure { get; }
        IRepository<QueuedOperation> QueuedOperation { get; }
        IRepository<Message> Messages { get; }
        IRepository<MessageUser> MessageUsers { get; }
        IRepository<MessageReply> MessageReplies { get; }
        IRepository<TroubleTickets> Tickets { get; }
        IRepository<TicketCategories> TicketCategories { get; }
        IRepository<TicketResponse> TicketResponse { get; }
        IRepository<TicketAttachment> TicketAttachments { get; }
        IRepository<PlanVisibility> PlanVisibile { get; }
        IRepository<EmailTag> EmailTags { get; }
        IRepository<ServerResourcesReport> ServerResourcesReport { get; }
        IRepository<CustomField> CustomFields { get; }
        /// <summary>
        /// AuthTokens holds Token entities; the property name differs from the type, so search by
        /// type when tracing its callers.
        /// </summary>
        IRepository<Token> AuthTokens { get; }
        IRepository<DefaultServerBinding> DefaultServerBindings { get; }
        IRepository<ExgMailbox> ExgMailboxes { get; }
        IRepository<ResourceProperty> ResourceProperty { get; }
        IRepository<ExgMailboxDatabase> ExgMailBoxDatabase { get; }
        /// <summary>
        /// Organizations, like SoldPlans and DedicatedServerSettings, FtpUsers, DnsZone,
        /// O365Subscriptions, ClusterConfigurations, Filters, DomainTLDs, HostPanelAccess,
        /// UserDevice and RegDomainContacts, is typed as IRepositoryNew and so also accepts
        /// deletion by entity; these twelve are the only such properties here.
        /// </summary>
        IRepositoryNew<Organization> Organizations { get; }
        IRepository<ExchangeMailDomain> ExchangeMailDomains { get; }
        IRepository<KeyValuePairVerifcation> KeyValuesPairVerifcation { get; }
        IRepository<ArchiveMailbox> ArchiveMailboxes { get; }
        IRepository<MailboxStatsReport> MailboxStatsReport { get; }
        IRepository<ExchangeMailboxReport> ExchangeMailboxReport { get; }
        IRepository<IaasBucketConfig> IaasBucketConfig { get; }
        IRepository<IaasBucketBilling> IaasBucketBilling { get; }
        IRepository<IaasBucketFile> IaasBucketFile { get; }
        IRepository<Widget> Widgets { get; }
        IRepository<TroubleTicketsStats> TroubleTicketsStats { get; }
        IRepository<Notification> Notifications { get; }
        IRepository<Website> Websites { get; }
        IRepository<SiteproConfig> SiteproConfigs { get; }
        IRepository<SpamExpertsConfig> SpamExpertsConfigs { get; }
        IRepository<SpamExpertsDomain> SpamExpertsDomains { get; }
        IRepository<ParkedDomain> ParkedDomains { get; }
        IRepositoryNew<DedicatedServerSetting> DedicatedServerSettings { get; }
        IRepository<LoadBalancerSetting> LoadBalancerSettings { get; }
        IRepository<CustomerSetting> CustomerSettings { get; }
        IRepositoryNew<FtpUser> FtpUsers { get; }
        IRepository<ExchangeCustomReport> ExchangeCustomReports { get; }
        IRepository<ExchangeDistributionList> ExchangeDistributionLists { get; }
        IRepository<ExchangeMailContact> ExchangeMailContacts { get; }
        IRepository<ResellerDns> ResellerDns { get; }
        IRepositoryNew<DnsZone> DnsZone { get; }
        IRepository<Ssl> Ssl { get; }
        IRepository<MailDomain> MailDomains { get; }
        IRepository<MailBox> MailBoxes { get; }
        IRepository<ExchangePublicFolder> PublicFolders { get; }
        IRepository<ExchangePfMailbox> ExchangePfMailboxes { get; }
        IRepository<Database> Databases { get; }
        IRepository<DatabaseUser> DatabaseUsers { get; }
        IRepository<LogRotation> LogRotation { get; }
        IRepository<DatabaseTask> DatabaseTasks { get; }
        IRepository<O365User> O365Users { get; }
        IRepositoryNew<O365Subscription> O365Subscriptions { get; }
        IRepositoryNew<ClusterConfiguration> ClusterConfigurations { get; }
        IRepository<SharePointSite> SharePointSites { get; }
        IRepository<SharePointUser> SharePointUsers { get; }
        IRepository<SharePointWebApplication> SharePointWebApplications { get; }
        IRepository<RbxSettings> Rbx { get; }
        IRepository<LineUri> LineUris { get; }
        IRepository<SkypeServerPool> SkypeServerPools { get; }
        IRepository<SipDomain> SipDomains { get; }
        IRepository<SkypeUser> SkypeUsers { get; }
        IRepository<SkypeApplicationService> ApplicationServices { get; }
        IRepository<SkypeGroup> SkypeGroups { get; }
        IRepository<SkypeQueue> SkypeQueues { get; }
        IRepository<SkypeWorkflow> SkypeWorkflows { get; }
        IRepository<TriggerEntities> TriggerEntities { get; }
        IRepository<TriggerEntityTags> TriggerEntityTags { get; }
        IRepository<TriggerTags> TriggerTags { get; }
        IRepository<TriggerActions> TriggerActions { get; }
        IRepository<Triggers> Triggers { get; }
        IRepository<RbxLogging> RbxServerLogging { get; }
        IRepository<DynamicReportResult> DynamicReportResult { get; }
        IRepository<DynamicReports> DynamicReports { get; }
        IRepository<DynamicReportsColumn> DynamicReportsColumn { get; }
        /// <summary>
        /// Filters is named without its entity prefix; its type, DynamicReportsFilter, places it
        /// with the DynamicReports accessors just above.
        /// </summary>
        IRepositoryNew<DynamicReportsFilter> Filters { get; }
        IRepository<Repository> Repositories { get; }
        IRepository<ActiveDirectoryTrust> AdTrusts { get; }
        IRepository<ActiveDirectoryObject> AdObjects { get; }
        /// <summary>
        /// Office365Offers is typed with Resource, the same entity as Resources near the top;
        /// nothing in this interface ties the two together beyond that type.
        /// </summary>
        IRepository<Resource> Office365Offers { get; }
        IRepository<DomainRegistrants> DomainRegistrants { get; }
        IRepository<DomainRegistrantConfiguration> DomainRegistrantConfiguration { get; }
        IRepositoryNew<DomainTLDs> DomainTLDs { get; }
        IRepository<DomainRegistrantPrivacy> DomainRegistrantPrivacy { get; }
        IRepository<RegisteredDomains> RegisteredDomains { get; }
        IRepository<TransferedDomains> TransferedDomains { get; }
        IRepository<PermissionCategory> PermissionCategories { get; }
        IRepository<PermissionCategoryPermissions> PermissionCategoryPermissions { get; }
        IRepositoryNew<HostPanelAccess> HostPanelAccess { get; }
        IRepository<AuthSetting> AuthSetting { get; }
        IRepository<CreditCardTypes> CreditCardTypes { get; }
        IRepository<CloudOsTemplate> CloudOsTemplate { get; }
        IRepository<CloudVirtualMachine> CloudVirtualMachine { get; }
        IRepository<CloudSnapShots> CloudSnapShot { get; }
        IRepository<SkypeUserPolicy> SkypeUserPolicies { get; }
        IRepository<ExchangeMigrationEndpoint> ExchangeMigrationEndpoint { get; }
        IRepository<CspResourceGroups> CspResourceGroups { get; }
        IRepository<SkypePolicyProfile> SkypePolicyProfiles { get; }
        IRepository<SkypePolicyProfile2Users> SkypePolicyProfile2Users { get; }
        IRepository<MacAddress> MacAddresses { get; }
        /// <summary>
        /// GeneralRepository exposes the same List(General) shape that IGeneralListing declares,
        /// returning an EntityCollection&lt;General&gt; for a criteria entity.
        /// </summary>
        IRepository<General> GeneralRepository { get; }
        IRepository<O365ImportData> O365ImportData { get; }
        IRepository<LoginAttempt> LoginAttempt { get; }
        IRepository<HostPanelAccessConf> HostPanelAccessConf { get; }
        IRepository<UserBits> UserBits { get; }
        IRepositoryNew<UserDevices> UserDevice { get; }
        IRepository<ExchangeOrganizationUsage> ExchangeOrganizationUsage { get; }
        IRepository<O365MailContact> O365MailContacts { get; }
        IRepository<O365PublicFolder> O365PublicFolders { get; }
        IRepository<O365Mailbox> O365Mailboxes { get; }
        IRepository<O365DistributionList> O365DistributionLists { get; }
        IRepository<O365SharePointSite> O365SharePointSites { get; }
        IRepository<O365SharePointUser> O365SharePointUsers { get; }
        IRepositoryNew<RegDomainContacts> RegDomainContacts { get; }
        /// <summary>
        /// TwoFactorAuthSettings uses AuthSetting, the same type as the AuthSetting property above,
        /// while per-user two-factor settings use TwoFASetting.
        /// </summary>
        IRepository<AuthSetting> TwoFactorAuthSettings { get; }
        IRepository<TwoFASetting> UserTwoFactorAuthSettings { get; }
        IRepository<SoldTLD> SoldTLDs { get; }
        /// <summary>
        /// MailboxSyncRepository through SharePointUserSyncRepository carry the word Repository in
        /// their names but are plain IRepository accessors like the rest, with no extra members.
        /// </summary>
        IRepository<MailboxSync> MailboxSyncRepository { get; }
        IRepository<DlSync> DlSyncRepository { get; }
        IRepository<MailContactSync> MailContactSyncRepository { get; }
        IRepository<SkypeUserSync> SkypeUserSyncRepository { get; }
        IRepository<SharePointUserSync> SharePointUserSyncRepository { get; }
        IRepository<EnterpriseUser> EnterpriseUserRepository { get; }
        IRepository<OrganizationSuffix> OrganizationSuffixes { get; }
        IRepository<FormMandatoryField> FormMandatoryFieldRepository { get; }
        IRepository<ExchangeOrganizationOffersReport> ExchangeOrganizationOffersReportRepository { get; }
        IRepository<FailoverCluster> FailoverCluster { get; }
        /// <summary>
        /// GetRepository&lt;T&gt; returns the concrete Repository&lt;T&gt; rather than
        /// IRepository&lt;T&gt;; its constraint matches IRepository's, so any BusinessBaseObject
        /// with a parameterless constructor can be reached, including types with no property here.
        /// When a type has two properties (BandWidthUsage, UsersUsageReport, AuditLog, Resource,
        /// AuthSetting), a lookup by type alone cannot pick between them.
        /// </summary>
        Repository<T> GetRepository<T>() where T : Base.BusinessBaseObject, new();
        IRepository<EventNotifications> EventNotifications { get; }
        IRepository<ProvisioningItemConfig> ProvisioningItemConfig { get; }
        IRepository<VmResourceStats> VmResourceStats { get; }
        IRepository<UserOrganizations> UserOrganizations { get; }
        IRepository<ExchangeUserPolicy> ExchangeUserPolicies { get; }
        IRepository<ExgMailboxDatabasePools> ExgMailboxDatabasePool { get; }
        IRepository<ExgMailboxDatabaseToDatabasePool> ExgMailboxDatabaseToDatabasePool { get; }
        IRepository<ProvisionedItemsByResource> ProvisionedItemsByResource { get; }
        IRepository<InstanceToUser> InstanceToUser { get; }
        IRepository<ExchangeTransportRuleConditions> ExchangeTransRuleConditions { get; }
        IRepository<ExchangeTransportRuleActions> ExchangeTransRuleActions { get; }
        IRepository<ExchangeTransportRules> ExchangeTransportRules { get; }
        IRepository<ExchangeTransportRulesParam> ExchangeTransportRulesParams { get; }
        IRepository<ExchangeTransRuleCondDependency> ExchangeTransRuleCondDependencies { get; }
        IRepository<ExchangePolicy> ExchangePolicies { get; }
        /// <summary>
        /// Second accessor over AuditLog, alongside the AuditLog property near the top.
        /// </summary>
        IRepository<AuditLog> ExchangeAuditLogsRepository { get; }
        IRepository<TwoFAUserAccess> TwoFAUserAccess { get; }
        IRepository<SHExistence> SHExistence { get; }
        /// <summary>
        /// GeneralProfiles uses GeneralProfile, a different type from the UserProfile behind
        /// UserGeneralProfiles near the top; the similar names do not mean a shared entity.
        /// </summary>
        IRepository<GeneralProfile> GeneralProfiles { get; }
        IRepository<UserProfileSettings> UserProfileSettings { get; }
        /// <summary>
        /// Neither IRepository nor IRepositoryNew declares a save, so when changes need committing
        /// this is the call to make, after the repository operations it should cover.
        /// </summary>
        void SaveChanges();
        /// <summary>
        /// The LINQ repository of any entity (Where, FirstOrDefault, GetWithInclude, Add, Update,
        /// Delete).
        /// </summary>
        Repository<T> Repository<T>() where T : Base.BusinessBaseObject, new();
    }
}
