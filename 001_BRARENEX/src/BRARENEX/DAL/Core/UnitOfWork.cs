/*
 * Bundles one database context with a separate typed repository object for each entity type the
 * data layer exposes. Callers reach their data through the properties and commit through a single
 * SaveChanges call. The scope-taking constructor first takes the context from the scope and then
 * builds every repository over that same instance. The parameterless constructor, which the
 * derived zenbelix_DEVEntities also reaches through its implicit base call, passes a null scope
 * into it. Repository<T>() and GetRepository<T>() build fresh repositories on demand over the same
 * context. Dispose disposes that shared context, so no repository taken from the instance should
 * be used after it.
 */
using System;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Entities;



namespace BRARENEX.DAL.Core
{
    using BRARENEX.DAL.Entities; // before the static helpers of BRARENEX.DAL named like entities
    /// <summary>
    /// Implements IUnitOfWork as one flat object: a readonly context field, a disposal flag and a
    /// long list of get-only repository properties, all of them filled by the scope constructor.
    /// The regions group properties by feature but have no effect at run time. What matters is that
    /// each property is built over the same _dbContext instance, so work done through two different
    /// properties meets in one context. An instance owns that context and disposes it, so it
    /// belongs in a using block or needs an explicit Dispose call.
    /// </summary>
    public class UnitOfWork : IUnitOfWork
    {
        /// <summary>
        /// Set only after _dbContext.Dispose() returns. A repeated Dispose call therefore skips the
        /// context, while a Dispose whose context disposal threw leaves this false and will try the
        /// context again next time.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// The single context behind every repository on this instance. It is assigned once in the
        /// scope constructor from scope.ToDb(), is readonly afterwards, and is disposed by
        /// Dispose(true); repositories built over it keep using that disposed object after
        /// disposal.
        /// </summary>
        private readonly IDatabaseContext _dbContext;

        #region Users & Reports
        /// <summary>
        /// Like every repository property here, this is get-only with no initializer, so its only
        /// value is the one the scope constructor assigns. Users and UserTaxReport are the first
        /// two built there.
        /// </summary>
        public IRepository<User> Users { get; }
        public IRepository<UserTaxReport> UserTaxReport { get; }
        #endregion

        #region CronJobs
        public IRepository<CronJob> CronJobs { get; }

        #endregion
        
        #region Triggers

        /// <summary>
        /// The five trigger repositories are separate objects that share one context, so a single
        /// SaveChanges call on this unit of work covers the context all five use.
        /// </summary>
        public IRepository<TriggerEntities> TriggerEntities { get; }
        public IRepository<Triggers> Triggers { get; }
        public IRepository<TriggerEntityTags> TriggerEntityTags { get; }
        public IRepository<TriggerTags> TriggerTags { get; }
        public IRepository<TriggerActions> TriggerActions { get; }
        #endregion

        #region PermissionCategory

        /// <summary>
        /// The property names differ from the entity type names (PermissionCategories over
        /// PermissionCategory), so search by the type argument when looking for where an entity
        /// type is reached.
        /// </summary>
        public IRepository<PermissionCategory> PermissionCategories { get; }
        public IRepository<PermissionCategoryPermissions> PermissionCategoryPermissions { get; }

        #endregion

        #region Hosting Panel Access

        /// <summary>
        /// Declared through IRepositoryNew rather than IRepository, and assigned a
        /// RepositoryNew&lt;HostPanelAccess&gt; in the constructor. Callers get the members
        /// IRepositoryNew declares, so changing the declared interface here changes what every
        /// caller can call.
        /// </summary>
        public IRepositoryNew<HostPanelAccess> HostPanelAccess { get; }

        #endregion

        #region AuthSetting


        /// <summary>
        /// AuthSetting has a second repository, TwoFactorAuthSettings, over the same entity type.
        /// The two are distinct objects that both sit on this unit of work's context.
        /// </summary>
        public IRepository<AuthSetting> AuthSetting { get; }

        #endregion

        #region CreditCardTypes


        public IRepository<CreditCardTypes> CreditCardTypes { get; }

        #endregion


        #region Domain Register Settings

        /// <summary>
        /// This region mixes both interface kinds: DomainRegistrants is an IRepository, while
        /// DomainTLDs is an IRepositoryNew. Check the declared type before calling a member that
        /// only one interface has.
        /// </summary>
        public IRepository<DomainRegistrants> DomainRegistrants { get; }

        /// <summary>
        /// This repo represents the domain tld table
        /// </summary>
        public IRepositoryNew<DomainTLDs> DomainTLDs { get; }

        /// <summary>
        /// This repo represents the registrant secondary info
        /// </summary>
        public IRepository<DomainRegistrantConfiguration> DomainRegistrantConfiguration { get; }

        /// <summary>
        /// This repo represent the privacy settings for each Registered Domain by User.
        /// </summary>
        public IRepository<DomainRegistrantPrivacy> DomainRegistrantPrivacy { get; }

        public IRepository<RegisteredDomains> RegisteredDomains { get; }

        public IRepository<TransferedDomains> TransferedDomains { get; }

        #endregion


        #region Dynamic Reports 

        /// <summary>
        /// Besides the report repositories, this region holds SysUsers, the user profiles and the
        /// billing, invoice, tax and currency repositories. Its name does not bound its contents;
        /// the constructor builds all of them in one run starting at DynamicReportResult.
        /// </summary>
        public IRepository<DynamicReportResult> DynamicReportResult { get; }

        public IRepository<DynamicReportsColumn> DynamicReportsColumn { get; }

        public IRepository<DynamicReports> DynamicReports { get; }

        public IRepository<SysUser> SysUsers { get; }

        /// <summary>
        ///  general:=>General settings for the users
        /// </summary>
        public IRepository<UserProfile> UserGeneralProfiles { get; }

        public IRepository<BillingFilterReport> BillingFilterReports { get; }

        /// <summary>
        /// The property name UserBillingProfiles differs from its entity type, BillingProfile. The
        /// same holds for UserGeneralProfiles over UserProfile just above it.
        /// </summary>
        public IRepository<BillingProfile> UserBillingProfiles { get; }

        public IRepository<BillingReports> BillingReports { get; }

        public IRepository<BillingConfig> BillingConfig { get; }

        public IRepository<UserBillingConfig> UserBillingConfig { get; }

        public IRepository<ItemBillingDetails> ItemBillingDetails { get; }

        public IRepository<ItemRecurringDurations> ItemRecurringDurations { get; }

        public IRepository<RecurringDurations> RecurringDurations { get; }

        /// <summary>
        /// Invoices, InvoiceItems and InvoiceTaxDetails are three separate repository objects over
        /// the shared context. One SaveChanges after working with all three reaches them in a
        /// single call rather than one per repository.
        /// </summary>
        public IRepository<Invoice> Invoices { get; }

        public IRepository<InvoiceItems> InvoiceItems { get; }

        public IRepository<InvoiceTaxDetails> InvoiceTaxDetails { get; }

        public IRepository<TaxRule> TaxRules { get; }

        public IRepository<Currency> Currencies { get; }

        public IRepository<ConsumedRes2SoldPlan> ConsumedRes2SoldPlans { get; }

        #endregion

        #region User Roles

        public IRepository<Platform> Platforms { get; }      
        
        public IRepository<UserRole> UserRoles { get; }

        #endregion

        #region Hosting Services

        public IRepository<HostingService> HostingServices { get; }

        #endregion

        #region States

        public IRepository<State> States { get; }

        #endregion

        #region Country

        public IRepository<Country> Countries { get; }

        #endregion

        #region LanGUages

        public IRepository<Language> Languages { get; }

        #endregion



        #region Menu Item

        public IRepository<MenuItem> MenuItems { get; }

        #endregion

        #region User Permission

        public IRepository<UserPermission> UserPermissions { get; }

        #endregion

        #region TypeItems

        public IRepository<TypeItems> TypeItems { get; }

        #endregion

        #region Audit Log

        /// <summary>
        /// AuditLog shares its entity type with ExchangeAuditLogsRepository in the PrivateAPI
        /// region. Both are separate Repository&lt;AuditLog&gt; objects over this context.
        /// </summary>
        public IRepository<AuditLog> AuditLog { get; }

        #endregion

        #region VLAN

        public IRepository<VLAN> VLANs { get; }

        #endregion

        #region ErrorLog

        public IRepository<ErrorLog> ErrorLog { get; }

        #endregion

        #region HcConfigurations

        public IRepository<HcConfigurations> HcConfigurations { get; }

        #endregion

        #region Providers

        public IRepository<Providers> Providers { get; }

        #endregion

        #region Roles

        public IRepository<Roles> Roles { get; }

        #endregion

        #region Servers

        public IRepository<Server> Servers { get; }

        #endregion

        #region ControlServers

        public IRepository<ControlServers> ControlServers { get; }
        public IRepository<ControlServersConfiguredOperations> ControlServersConfiguredOperations { get; }

        #endregion

        #region Emails

        public IRepository<Email> Emails { get; }
        #endregion

        #region Email Delivery Settings

        public IRepository<EmailDeliverySettings> EmailDeliverySettings { get; }
        #endregion

        #region ServerRoles

        public IRepository<ServerRole> ServerRoles { get; }

        #endregion

        #region Resources

        /// <summary>
        /// Resources has a twin, Office365Offers, declared as IRepository&lt;Resource&gt; and built
        /// as a second Repository&lt;Resource&gt;. Nothing in this class narrows either one to a
        /// subset.
        /// </summary>
        public IRepository<Resource> Resources { get; }

        #endregion

        #region CResources

        public IRepository<CResource> CResources { get; }

        #endregion

        #region CResourcesResources

        public IRepository<CResourceResource> CResourcesResources { get; }

        #endregion


        #region CResourceResourceComponent

        public IRepository<CResourceResourceComponent> CResourceResourceComponents { get; }

        #endregion

        #region Plan

        public IRepository<Plan> Plans { get; }

        #endregion

        #region SoldPlan

        /// <summary>
        /// SoldPlans is declared as IRepositoryNew, while the neighbouring Plans, PlanResources and
        /// SoldItemBillingDetails are IRepository, so code spanning them may need both interfaces.
        /// </summary>
        public IRepositoryNew<SoldPlan> SoldPlans { get; }

        #endregion

        public IRepository<SoldItemBillingDetails> SoldItemBillingDetails { get; }

        #region PlanResource

        public IRepository<PlanResource> PlanResources { get; }

        #endregion

        #region PlanResourceComponent

        public IRepository<PlanResourceComponent> PlanResourceComponents { get; }

        #endregion

        #region Resource Components

        public IRepository<ResourceComponent> ResourceComponents { get; }
        public IRepository<ResourceComponentProp> ResourceComponentsProps { get; }

        #endregion

        #region QuotaReport

        public IRepository<QuotaReport> QuotaReports { get; }

        #endregion

        #region VmOsTemplates

        public IRepository<VmOsTemplate> VmOsTemplates { get; }

        #endregion

        #region VirtualMachines

        public IRepository<VirtualMachine> VirtualMachines { get; }
        public IRepository<VmUsageData> VmsUsageData { get; }

        #endregion

        #region CustomMenu
        public IRepository<CustomMenu> CustomMenus { get; }
        #endregion

        #region Addons

        /// <summary>
        /// Holds the Addons repository under its IRepositoryNew&lt;Addon&gt; type. The constructor
        /// assigns this field rather than the property because Addons is expression-bodied and has
        /// no setter.
        /// </summary>
        private readonly IRepositoryNew<Addon> _addons;

        /// <summary>
        /// Returns the same object as _addons, seen as IRepository&lt;Addon&gt;. This compiles only
        /// because IRepositoryNew&lt;Addon&gt; is reference-convertible to
        /// IRepository&lt;Addon&gt;. Outside callers see only IRepository members, while code in
        /// this class can reach the IRepositoryNew members through _addons.
        /// </summary>
        public IRepository<Addon> Addons => _addons;

        #endregion

        #region user_stats

        public IRepository<UserStats> UserStats { get; }

        #endregion

        #region websites_stats

        public IRepository<UsersWebsitesStats> UsersWebsitesStats { get; }

        #endregion
        #region panel_stats

        public IRepository<PanelStats> PanelStats { get; }

        #endregion

        #region ip addresses

        public IRepository<IpAddress> IpAddresses { get; }
        public IRepository<NatIpAddress> NatIpAddresses { get; }

        #endregion

        #region Operation Jobs

        public IRepository<OperationJobs> OperationJobs { get; }

        #endregion


        #region SnapShots

        public IRepository<SnapShots> SnapShots { get; }
        #endregion



        #region PlanStats
            /// <summary>
            /// The property is named PlanStats while its entity type is PlansStats.
            /// </summary>
            public IRepository<PlansStats> PlanStats { get; }

        #endregion

        #region ServerStats
        public IRepository<ServerStats> ServerStats { get; }
        public IRepository<ServerRolesStats> ServerRoleStats { get; }

        #endregion


        #region ProgressBar
        public IRepository<ProgressBar> ProgressBar { get; }
        
        #endregion

        #region Mail Settings 
        public IRepository<MailSettings> MailSettings { get; }
        #endregion

        #region Email Templates
        public IRepository<EmailTemplate> EmailTemplates { get; }
        #endregion

        #region BandwidthUsage

        /// <summary>
        /// BandWidthUsages and VmsBandwidthUsageDataReport are both
        /// Repository&lt;BandWidthUsage&gt; over this context and differ only as objects, so the
        /// second name implies no filtering of its own here.
        /// </summary>
        public IRepository<BandWidthUsage> BandWidthUsages { get; }
        #endregion

        #region DiskUsage

        public IRepository<DiskUsage> DiskUsages { get; }

        #endregion

        #region Usage Report

        public IRepository<DiskUsageReport> DiskUsageReport { get; }
        
        public IRepository<BandwidthUsageReport> BandwidthUsageReport { get; }

        /// <summary>
        /// UsersDiskUsageReport and UsersBandwidthUsageReport share the entity type
        /// UsersUsageReport and are built as two separate repositories. Telling disk rows from
        /// bandwidth rows is left to the code that queries them.
        /// </summary>
        public IRepository<UsersUsageReport> UsersDiskUsageReport { get; }

        public IRepository<UsersUsageReport> UsersBandwidthUsageReport { get; }


        #endregion

        #region Gateways

        public IRepository<Gateway> Gateways { get; }

        public IRepository<UserGateway> UserGateways { get; }

        public IRepository<GatewayConfigVariable> GatewayConfigVariables { get; }

        public IRepository<UserGatewayConfig> UserGatewayConfigs { get; }

        /// <summary>
        /// The property is spelled ViolatedResoure over the entity type ViolatedResources, and it
        /// is built with the gateway repositories in the constructor. Callers must use the property
        /// name exactly as written.
        /// </summary>
        public IRepository<ViolatedResources> ViolatedResoure { get; }

        public IRepository<GatewayCustomVariable> GatewayCustomVariables { get; }

        public IRepository<GatewayTransactions> GatewayTransactions { get; }

        #endregion

        #region Payment

        public IRepository<Payment> Payments { get; }

        #endregion


        public IRepository<QueuedOperation> QueuedOperation { get; }


        #region HelpDesk/Tickets

        #region Message

        public IRepository<Message> Messages { get; }

        #endregion


        #region Message User

        public IRepository<MessageUser> MessageUsers { get; }

        #endregion

        #region Message Reply

        public IRepository<MessageReply> MessageReplies { get; }
        #endregion

        /// <summary>
        /// Tickets is the repository for TroubleTickets. Like the message and reply repositories
        /// around it, it works on the shared context, so they can be used together and committed in
        /// one SaveChanges.
        /// </summary>
        public IRepository<TroubleTickets> Tickets { get; }
        public IRepository<TicketCategories> TicketCategories { get; }
        public IRepository<TicketResponse> TicketResponse { get; }
        public IRepository<TicketAttachment> TicketAttachments { get; }
        #endregion

        #region Email Parseing
        public IRepository<EmailTag> EmailTags { get; }

        #endregion
        
        public IRepository<CustomField> CustomFields { get; }
        public IRepository<Token> AuthTokens { get; }
        public IRepository<ResourceProperty> ResourceProperty { get; }
       
        public IRepository<ServerResourcesReport> ServerResourcesReport { get; }
        /// <summary>
        /// PlanVisibile spells the property differently from its entity type, PlanVisibility.
        /// </summary>
        public IRepository<PlanVisibility> PlanVisibile { get; }


        #region Exchange

        public IRepository<ExgMailbox> ExgMailboxes { get; }
        public IRepository<ExgMailboxDatabase> ExgMailBoxDatabase { get; }

        public IRepository<DefaultServerBinding> DefaultServerBindings { get; }

        public IRepository<TroubleTicketsStats> TroubleTicketsStats { get; }

        public IRepository<Notification> Notifications { get; }

        /// <summary>
        /// Organizations, like DedicatedServerSettings below, is declared as IRepositoryNew and
        /// built as RepositoryNew, while the rest of this region uses IRepository.
        /// </summary>
        public IRepositoryNew<Organization> Organizations { get; }

        public IRepository<ExchangeMailDomain> ExchangeMailDomains { get; }

        public IRepository<KeyValuePairVerifcation> KeyValuesPairVerifcation { get; }

        public IRepositoryNew<DedicatedServerSetting> DedicatedServerSettings { get; }

        public IRepository<LoadBalancerSetting> LoadBalancerSettings { get; }

        public IRepository<CustomerSetting> CustomerSettings { get; }

        public IRepository<ArchiveMailbox> ArchiveMailboxes { get; }

        public IRepository<MailboxStatsReport> MailboxStatsReport { get; }

        public IRepository<ExchangeMailboxReport> ExchangeMailboxReport { get; }

        #endregion

        #region Iaas

        public IRepository<IaasBucketConfig> IaasBucketConfig { get; }
        public IRepository<IaasBucketBilling> IaasBucketBilling { get; }
        /// <summary>
        /// FtpUsers is the only IRepositoryNew among these four; the others are IRepository.
        /// </summary>
        public IRepositoryNew<FtpUser> FtpUsers { get; }
        public IRepository<IaasBucketFile> IaasBucketFile { get; }

        #endregion

        #region Widgets

        public IRepository<Widget> Widgets { get; }

        #endregion
        
        #region Website

        public IRepository<Website> Websites { get; }
        public IRepository<SiteproConfig> SiteproConfigs { get; }

        #endregion

        #region SpamExperts

        public IRepository<SpamExpertsConfig> SpamExpertsConfigs { get; }
        public IRepository<SpamExpertsDomain> SpamExpertsDomains { get; }

        #endregion

        #region Domain Parking

        public IRepository<ParkedDomain> ParkedDomains { get; }
        #endregion

        #region ExchangeCustomReports


        public IRepository<ExchangeCustomReport> ExchangeCustomReports { get; }

        public IRepository<ExchangeDistributionList> ExchangeDistributionLists { get; }

        public IRepository<ExchangeMailContact> ExchangeMailContacts { get; }

        #endregion

        #region ResellerDns
        public IRepository<ResellerDns> ResellerDns { get; }
        /// <summary>
        /// DnsZone is an IRepositoryNew, while ResellerDns and Ssl beside it are IRepository.
        /// </summary>
        public IRepositoryNew<DnsZone> DnsZone { get; }

        public IRepository<Ssl> Ssl { get; }

   
        #endregion


        #region Mail Domain

        public IRepository<MailDomain> MailDomains { get; }

        #endregion

        #region Mail boxes/Alias/Fowarders
        /// <summary>
        /// Represents both the mailboxes and the alias and fowarders per domain 
        /// </summary>
        public IRepository<MailBox> MailBoxes { get; }

        #endregion

        public IRepository<ExchangePublicFolder> PublicFolders { get; }
        public IRepository<ExchangePfMailbox> ExchangePfMailboxes { get; }

        #region MyRegion

        public IRepository<Database> Databases { get; }

        #endregion

        #region Database Users

        /// <summary>
        /// Represents the db users
        /// </summary>
        public IRepository<DatabaseUser> DatabaseUsers { get; }


        #endregion
       
        public IRepository<LogRotation> LogRotation { get; }


        #region Database Tasks

        public IRepository<DatabaseTask> DatabaseTasks { get; }

        #endregion Database Tasks


        #region O365 Users


        public IRepository<O365User> O365Users { get; }

        #endregion

        #region O365 Subscription

        /// <summary>
        /// O365Subscriptions and ClusterConfigurations below it are IRepositoryNew, while O365Users
        /// above is IRepository.
        /// </summary>
        public IRepositoryNew<O365Subscription> O365Subscriptions { get; }
        #endregion

        public IRepositoryNew<ClusterConfiguration> ClusterConfigurations { get; }

        #region SharePoint

        public IRepository<SharePointSite> SharePointSites { get; }
        public IRepository<SharePointUser> SharePointUsers { get; }
        public IRepository<SharePointWebApplication> SharePointWebApplications { get; }
        #endregion

        /// <summary>
        /// The property names Rbx and RbxServerLogging differ from their entity types, RbxSettings
        /// and RbxLogging.
        /// </summary>
        public IRepository<RbxSettings> Rbx { get; }

        public IRepository<LineUri> LineUris { get; }

        public IRepository<SkypeServerPool> SkypeServerPools { get; }

        public IRepository<SipDomain> SipDomains { get; }
        public IRepository<SkypeUser> SkypeUsers { get; }
        public IRepository<SkypeApplicationService> ApplicationServices { get; }

        public IRepository<SkypeGroup> SkypeGroups { get; }

        public IRepository<SkypeQueue> SkypeQueues { get; }
        public IRepository<SkypeWorkflow> SkypeWorkflows { get; }

        public IRepository<RbxLogging> RbxServerLogging { get; }

        #region Reports Filter

        /// <summary>
        /// Filters is an IRepositoryNew&lt;DynamicReportsFilter&gt;, declared apart from the other
        /// dynamic report repositories.
        /// </summary>
        public IRepositoryNew<DynamicReportsFilter> Filters { get; }
        #endregion


        /// <summary>
        /// The type argument is the non-generic type named Repository. The compiler tells it apart
        /// from the generic Repository&lt;T&gt; class, and from this class's Repository&lt;T&gt;()
        /// method, by arity and context.
        /// </summary>
        public IRepository<Repository> Repositories { get; }

        #region Active Directory
        public IRepository<ActiveDirectoryTrust> AdTrusts { get; }
        public IRepository<ActiveDirectoryObject> AdObjects { get; }
        #endregion

        #region Office 365 Offer
        /// <summary>
        /// This is a second, separate Repository&lt;Resource&gt; over the same context as
        /// Resources.
        /// </summary>
        public IRepository<Resource> Office365Offers { get; }
        #endregion

        #region CloudPanel Admin Section

        public IRepository<CloudOsTemplate> CloudOsTemplate { get; }
        public IRepository<CloudVirtualMachine> CloudVirtualMachine { get; }

        public IRepository<CloudSnapShots> CloudSnapShot { get; }

        #endregion

        #region Skype for Business Policy

        public IRepository<SkypeUserPolicy> SkypeUserPolicies { get; }

        #endregion

        public IRepository<UserBits> UserBits { get; }


        /// <summary>
        /// UserDevice is named in the singular over the entity type UserDevices and is declared as
        /// IRepositoryNew.
        /// </summary>
        public IRepositoryNew<UserDevices> UserDevice { get; }


        #region Multi Factor 2FA Auth Settings


        /// <summary>
        /// This is the second repository over AuthSetting, next to the AuthSetting property.
        /// UserTwoFactorAuthSettings beside it uses a different entity type, TwoFASetting.
        /// </summary>
        public IRepository<AuthSetting> TwoFactorAuthSettings { get; }
        public IRepository<TwoFASetting> UserTwoFactorAuthSettings { get; }

        #endregion

        #region Skype policy profile
        public IRepository<SkypePolicyProfile> SkypePolicyProfiles { get; }
        public IRepository<SkypePolicyProfile2Users> SkypePolicyProfile2Users { get; }
        #endregion

        public IRepository<ExchangeMigrationEndpoint> ExchangeMigrationEndpoint { get; }

        public IRepository<CspResourceGroups> CspResourceGroups { get; }

        #region Extra reports entities for Vms
        /// <summary>
        /// This is a second Repository&lt;BandWidthUsage&gt;, built separately from
        /// BandWidthUsages.
        /// </summary>
        public IRepository<BandWidthUsage> VmsBandwidthUsageDataReport { get; }
        #endregion

        public IRepository<MacAddress> MacAddresses { get; }

        /// <summary>
        /// GeneralRepository is over the entity type General. It is distinct from GeneralProfiles
        /// over GeneralProfile and from UserGeneralProfiles over UserProfile.
        /// </summary>
        public IRepository<General> GeneralRepository { get; }

        public IRepository<O365ImportData> O365ImportData { get; }

        public IRepository<LoginAttempt> LoginAttempt { get; }
        public IRepository<HostPanelAccessConf> HostPanelAccessConf { get; }


        public IRepository<ExchangeOrganizationUsage> ExchangeOrganizationUsage { get; }

        #region O365 Users/Groups Sync
        public IRepository<O365MailContact> O365MailContacts { get; }
        public IRepository<O365PublicFolder> O365PublicFolders { get; }
        public IRepository<O365Mailbox> O365Mailboxes { get; }
        public IRepository<O365DistributionList> O365DistributionLists { get; }
        public IRepository<O365SharePointSite> O365SharePointSites { get; }
        public IRepository<O365SharePointUser> O365SharePointUsers { get; }
        #endregion

        #region Domain Rgistrants

        /// <summary>
        /// RegDomainContacts is an IRepositoryNew, while SoldTLDs is an IRepository.
        /// </summary>
        public IRepositoryNew<RegDomainContacts> RegDomainContacts { get; }
        public IRepository<SoldTLD> SoldTLDs { get; }
        #endregion

        #region Office 365 Users synchronization


        /// <summary>
        /// These five sync repositories carry a Repository suffix in their names, unlike most
        /// properties here, but they are built the same way as the rest.
        /// </summary>
        public IRepository<MailboxSync> MailboxSyncRepository { get; }
        public IRepository<DlSync> DlSyncRepository { get; }
        public IRepository<MailContactSync> MailContactSyncRepository { get; }
        public IRepository<SkypeUserSync> SkypeUserSyncRepository { get; }
        public IRepository<SharePointUserSync> SharePointUserSyncRepository { get; }

        #endregion

        public IRepository<EnterpriseUser> EnterpriseUserRepository { get; }
        public IRepository<OrganizationSuffix> OrganizationSuffixes { get; }
        public IRepository<FormMandatoryField> FormMandatoryFieldRepository { get; }




        public IRepository<ExchangeOrganizationOffersReport> ExchangeOrganizationOffersReportRepository { get; }

        public IRepository<FailoverCluster> FailoverCluster { get; }

        public IRepository<EventNotifications> EventNotifications { get; }

        public IRepository<ProvisioningItemConfig> ProvisioningItemConfig { get; }

        public IRepository<VmResourceStats> VmResourceStats { get; }
        public IRepository<UserOrganizations> UserOrganizations { get; }



        /// <summary>
        /// A unit of work that works inside whichever UnitOfWorkScope is open when it is used.
        /// </summary>
        public UnitOfWork() : this(null)
        {
        }

        /// <summary>
        /// The context in the form the first commit's transactions call (Commit, Entry(x).Reload()):
        /// every write has gone to the database already, inside the open scope.
        /// </summary>
        public UnitOfWorkContext CurrentContext => new UnitOfWorkContext(this);

        /// <summary>
        /// The LINQ repository of any entity, over this unit of work's context.
        /// </summary>
        public Repository<T> Repository<T>() where T : BusinessBaseObject, new()
        {
            // Builds a fresh Repository<T> on every call; nothing is cached, so two calls return
            // two objects. Both use _dbContext, which is what ties them to this unit of work's
            // SaveChanges. For a type that also has a property here, the result is a different
            // object from the property's repository.
            return new Repository<T>(_dbContext);
        }

        /// <summary>
        /// Gives the same result as Repository&lt;T&gt;() under another name, so each call still
        /// creates a new repository.
        /// </summary>
        public Repository<T> GetRepository<T>() where T : BusinessBaseObject, new()
        {
            return Repository<T>();
        }

        /// <summary>
        /// Initialize Unit Of Work Implementation
        /// </summary>
        /// <param name="scope">Unit of work scope</param>
        public UnitOfWork(UnitOfWorkScope scope)
        {
            // Get Database Context
            _dbContext = scope.ToDb();

            // By this point _dbContext holds the scope's context, and every assignment below
            // passes that one field. None of these assignments reads another property, so the list
            // can be reordered as long as _dbContext is set first. Get-only properties can be set
            // only in a constructor, which is why they are all filled here at once rather than on
            // first use.
            Users = new Repository<User>(_dbContext);
            UserTaxReport = new Repository<UserTaxReport>(_dbContext);
            CronJobs = new Repository<CronJob>(_dbContext);
            TriggerEntities = new Repository<TriggerEntities>(_dbContext);
            Triggers = new Repository<Triggers>(_dbContext);
            TriggerEntityTags = new Repository<TriggerEntityTags>(_dbContext);

            TriggerTags = new Repository<TriggerTags>(_dbContext);
            TriggerActions = new Repository<TriggerActions>(_dbContext);



            PermissionCategories = new Repository<PermissionCategory>(_dbContext);
            PermissionCategoryPermissions = new Repository<PermissionCategoryPermissions>(_dbContext);

            HostPanelAccess = new RepositoryNew<HostPanelAccess>(_dbContext);

            AuthSetting = new Repository<AuthSetting>(_dbContext);

            CreditCardTypes = new Repository<CreditCardTypes>(_dbContext);

            DomainRegistrants = new Repository<DomainRegistrants>(_dbContext);
            DomainTLDs = new RepositoryNew<DomainTLDs>(_dbContext);
            DomainRegistrantConfiguration = new Repository<DomainRegistrantConfiguration>(_dbContext);
            DomainRegistrantPrivacy = new Repository<DomainRegistrantPrivacy>(_dbContext);
            RegisteredDomains = new Repository<RegisteredDomains>(_dbContext);
            TransferedDomains = new Repository<TransferedDomains>(_dbContext);

            DynamicReportResult = new Repository<DynamicReportResult>(_dbContext);
            DynamicReportsColumn = new Repository<DynamicReportsColumn>(_dbContext);
            DynamicReports = new Repository<DynamicReports>(_dbContext);

            SysUsers = new Repository<SysUser>(_dbContext);
            UserGeneralProfiles = new Repository<UserProfile>(_dbContext);
            BillingFilterReports = new Repository<BillingFilterReport>(_dbContext);
            UserBillingProfiles = new Repository<BillingProfile>(_dbContext);
            BillingReports = new Repository<BillingReports>(_dbContext);
            BillingConfig = new Repository<BillingConfig>(_dbContext);
            UserBillingConfig = new Repository<UserBillingConfig>(_dbContext);
            ItemBillingDetails = new Repository<ItemBillingDetails>(_dbContext);
            ItemRecurringDurations = new Repository<ItemRecurringDurations>(_dbContext);
            RecurringDurations = new Repository<RecurringDurations>(_dbContext);
            Invoices = new Repository<Invoice>(_dbContext);
            InvoiceItems = new Repository<InvoiceItems>(_dbContext);
            InvoiceTaxDetails = new Repository<InvoiceTaxDetails>(_dbContext);
            TaxRules = new Repository<TaxRule>(_dbContext);
            Currencies = new Repository<Currency>(_dbContext);
            ConsumedRes2SoldPlans = new Repository<ConsumedRes2SoldPlan>(_dbContext);


            // UserBits and UserDevice are built here, ahead of the user roles, although they are
            // declared near the end. Assignment order does not follow declaration order anywhere
            // in this constructor.
            UserBits = new Repository<UserBits>(_dbContext);

            UserDevice = new RepositoryNew<UserDevices>(_dbContext);


            UserRoles = new Repository<UserRole>(_dbContext);
            Platforms = new Repository<Platform>(_dbContext);
            HostingServices = new Repository<HostingService>(_dbContext);
            States = new Repository<State>(_dbContext);
            Countries = new Repository<Country>(_dbContext);
            Languages = new Repository<Language>(_dbContext);
            MenuItems = new Repository<MenuItem>(_dbContext);
            UserPermissions = new Repository<UserPermission>(_dbContext);
            TypeItems = new Repository<TypeItems>(_dbContext);
            AuditLog = new Repository<AuditLog>(_dbContext);
            VLANs = new Repository<VLAN>(_dbContext);
            ErrorLog = new Repository<ErrorLog>(_dbContext);
            HcConfigurations = new Repository<HcConfigurations>(_dbContext);

            Providers = new Repository<Providers>(_dbContext);
            Roles = new Repository<Roles>(_dbContext);
            Servers = new Repository<Server>(_dbContext);
            ControlServers = new Repository<ControlServers>(_dbContext);
            ControlServersConfiguredOperations = new Repository<ControlServersConfiguredOperations>(_dbContext);
            Emails = new Repository<Email>(_dbContext);
            EmailDeliverySettings = new Repository<EmailDeliverySettings>(_dbContext);
            ServerRoles = new Repository<ServerRole>(_dbContext);
            Resources = new Repository<Resource>(_dbContext);
            CResources = new Repository<CResource>(_dbContext);
            CResourcesResources = new Repository<CResourceResource>(_dbContext);
            CResourceResourceComponents = new Repository<CResourceResourceComponent>(_dbContext);
            Plans = new Repository<Plan>(_dbContext);
            // SoldPlans gets a RepositoryNew to match its IRepositoryNew declaration.
            SoldPlans = new RepositoryNew<SoldPlan>(_dbContext);


            SoldItemBillingDetails = new Repository<SoldItemBillingDetails>(_dbContext);
            PlanResources = new Repository<PlanResource>(_dbContext);
            PlanResourceComponents = new Repository<PlanResourceComponent>(_dbContext);
            ResourceComponents = new Repository<ResourceComponent>(_dbContext);
            ResourceComponentsProps = new Repository<ResourceComponentProp>(_dbContext);
            QuotaReports = new Repository<QuotaReport>(_dbContext);
            VmOsTemplates = new Repository<VmOsTemplate>(_dbContext);
            VirtualMachines = new Repository<VirtualMachine>(_dbContext);
            VmsUsageData = new Repository<VmUsageData>(_dbContext);
            CustomMenus = new Repository<CustomMenu>(_dbContext);
            // Assigns the backing field, since Addons is computed from it and has no setter.
            _addons = new RepositoryNew<Addon>(_dbContext);
            UserStats = new Repository<UserStats>(_dbContext);
            UsersWebsitesStats = new Repository<UsersWebsitesStats>(_dbContext);
            PanelStats = new Repository<PanelStats>(_dbContext);
            IpAddresses = new Repository<IpAddress>(_dbContext);
            NatIpAddresses = new Repository<NatIpAddress>(_dbContext);
            OperationJobs = new Repository<OperationJobs>(_dbContext);
            SnapShots = new Repository<SnapShots>(_dbContext);
            PlanStats = new Repository<PlansStats>(_dbContext);
            ServerStats = new Repository<ServerStats>(_dbContext);
            ServerRoleStats = new Repository<ServerRolesStats>(_dbContext);
            ProgressBar = new Repository<ProgressBar>(_dbContext);
            MailSettings = new Repository<MailSettings>(_dbContext);
            EmailTemplates = new Repository<EmailTemplate>(_dbContext);

            BandWidthUsages = new Repository<BandWidthUsage>(_dbContext);
            DiskUsages = new Repository<DiskUsage>(_dbContext);
            DiskUsageReport = new Repository<DiskUsageReport>(_dbContext);
            BandwidthUsageReport = new Repository<BandwidthUsageReport>(_dbContext);
            // These are two separate Repository<UsersUsageReport> objects, one per property.
            UsersDiskUsageReport = new Repository<UsersUsageReport>(_dbContext);
            UsersBandwidthUsageReport = new Repository<UsersUsageReport>(_dbContext);

            Gateways = new Repository<Gateway>(_dbContext);
            UserGateways = new Repository<UserGateway>(_dbContext);
            GatewayConfigVariables = new Repository<GatewayConfigVariable>(_dbContext);
            UserGatewayConfigs = new Repository<UserGatewayConfig>(_dbContext);
            ViolatedResoure = new Repository<ViolatedResources>(_dbContext);
            GatewayCustomVariables = new Repository<GatewayCustomVariable>(_dbContext);
            GatewayTransactions = new Repository<GatewayTransactions>(_dbContext);

            Payments = new Repository<Payment>(_dbContext);

            QueuedOperation = new Repository<QueuedOperation>(_dbContext);

            Messages = new Repository<Message>(_dbContext);

            MessageUsers = new Repository<MessageUser>(_dbContext);

            MessageReplies = new Repository<MessageReply>(_dbContext);

            Tickets = new Repository<TroubleTickets>(_dbContext);

            TicketCategories = new Repository<TicketCategories>(_dbContext);

            TicketResponse = new Repository<TicketResponse>(_dbContext);

            TicketAttachments = new Repository<TicketAttachment>(_dbContext);

            EmailTags = new Repository<EmailTag>(_dbContext);

            CustomFields = new Repository<CustomField>(_dbContext);

            AuthTokens = new Repository<Token>(_dbContext);

            ResourceProperty = new Repository<ResourceProperty>(_dbContext);
            ServerResourcesReport = new Repository<ServerResourcesReport>(_dbContext);
            
            PlanVisibile = new Repository<PlanVisibility>(_dbContext);

            ExgMailboxes = new Repository<ExgMailbox>(_dbContext);

            ExgMailBoxDatabase = new Repository<ExgMailboxDatabase>(_dbContext);

            DefaultServerBindings = new Repository<DefaultServerBinding>(_dbContext);

            TroubleTicketsStats = new Repository<TroubleTicketsStats>(_dbContext);

            Notifications = new Repository<Notification>(_dbContext);


            Organizations = new RepositoryNew<Organization>(_dbContext);

            ExchangeMailDomains = new Repository<ExchangeMailDomain>(_dbContext);

            KeyValuesPairVerifcation = new Repository<KeyValuePairVerifcation>(_dbContext);

            DedicatedServerSettings = new RepositoryNew<DedicatedServerSetting>(_dbContext);

            LoadBalancerSettings = new Repository<LoadBalancerSetting>(_dbContext);

            CustomerSettings = new Repository<CustomerSetting>(_dbContext);

            ArchiveMailboxes = new Repository<ArchiveMailbox>(_dbContext);

            MailboxStatsReport = new Repository<MailboxStatsReport>(_dbContext);

            ExchangeMailboxReport = new Repository<ExchangeMailboxReport>(_dbContext);

            IaasBucketConfig = new Repository<IaasBucketConfig>(_dbContext);
            IaasBucketBilling = new Repository<IaasBucketBilling>(_dbContext);
            FtpUsers = new RepositoryNew<FtpUser>(_dbContext);
            IaasBucketFile = new Repository<IaasBucketFile>(_dbContext);


            Widgets = new Repository<Widget>(_dbContext);
            Websites = new Repository<Website>(_dbContext);
            SiteproConfigs = new Repository<SiteproConfig>(_dbContext);
            SpamExpertsConfigs = new Repository<SpamExpertsConfig>(_dbContext);
            SpamExpertsDomains = new Repository<SpamExpertsDomain>(_dbContext);

            ParkedDomains = new Repository<ParkedDomain>(_dbContext);

            ExchangeCustomReports = new Repository<ExchangeCustomReport>(_dbContext);

            ExchangeDistributionLists = new Repository<ExchangeDistributionList>(_dbContext);

            ExchangeMailContacts = new Repository<ExchangeMailContact>(_dbContext);

            ResellerDns = new Repository<ResellerDns>(_dbContext);
            DnsZone = new RepositoryNew<DnsZone>(_dbContext);

            Ssl = new Repository<Ssl>(_dbContext);



            MailDomains = new Repository<MailDomain>(_dbContext);

            MailBoxes = new Repository<MailBox>(_dbContext);


            PublicFolders = new Repository<ExchangePublicFolder>(_dbContext);

            ExchangePfMailboxes = new Repository<ExchangePfMailbox>(_dbContext);

            Databases = new Repository<Database>(_dbContext);

            DatabaseUsers = new Repository<DatabaseUser>(_dbContext);
            LogRotation = new Repository<LogRotation>(_dbContext);

            DatabaseTasks = new Repository<DatabaseTask>(_dbContext);

            O365Users = new Repository<O365User>(_dbContext);

            O365Subscriptions = new RepositoryNew<O365Subscription>(_dbContext);

            ClusterConfigurations = new RepositoryNew<ClusterConfiguration>(_dbContext);

            SharePointSites = new Repository<SharePointSite>(_dbContext);
            SharePointUsers = new Repository<SharePointUser>(_dbContext);
            SharePointWebApplications = new Repository<SharePointWebApplication>(_dbContext);

            Rbx = new Repository<RbxSettings>(_dbContext);

            LineUris = new Repository<LineUri>(_dbContext);

            SkypeServerPools = new Repository<SkypeServerPool>(_dbContext);

            SipDomains = new Repository<SipDomain>(_dbContext);

            SkypeUsers = new Repository<SkypeUser>(_dbContext);

            ApplicationServices = new Repository<SkypeApplicationService>(_dbContext);

            SkypeGroups = new Repository<SkypeGroup>(_dbContext);

            SkypeQueues = new Repository<SkypeQueue>(_dbContext);

            SkypeWorkflows = new Repository<SkypeWorkflow>(_dbContext);

            RbxServerLogging = new Repository<RbxLogging>(_dbContext);

            Filters = new RepositoryNew<DynamicReportsFilter>(_dbContext);

            Repositories = new Repository<Repository>(_dbContext);


            AdTrusts = new Repository<ActiveDirectoryTrust>(_dbContext);


            AdObjects = new Repository<ActiveDirectoryObject>(_dbContext);


            // This builds a second Repository<Resource>, separate from the Resources object
            // created above.
            Office365Offers = new Repository<Resource>(_dbContext);

            CloudOsTemplate = new Repository<CloudOsTemplate>(_dbContext);

            CloudVirtualMachine = new Repository<CloudVirtualMachine>(_dbContext);

            CloudSnapShot = new Repository<CloudSnapShots>(_dbContext);

            SkypeUserPolicies = new Repository<SkypeUserPolicy>(_dbContext);

            // This builds a second Repository<AuthSetting>, separate from the AuthSetting object
            // created near the top.
            TwoFactorAuthSettings = new Repository<AuthSetting>(_dbContext);

            UserTwoFactorAuthSettings = new Repository<TwoFASetting>(_dbContext);

            SkypePolicyProfiles = new Repository<SkypePolicyProfile>(_dbContext);

            // ExchangeUserPolicies is declared as IRepository yet receives a RepositoryNew, so
            // RepositoryNew<T> must be usable where IRepository<T> is expected; callers still see
            // only IRepository members. This property and the following ones through
            // ExgMailboxDatabaseToDatabasePool are declared after the constructor, in the
            // PrivateAPI region.
            ExchangeUserPolicies = new RepositoryNew<ExchangeUserPolicy>(_dbContext);

            ExgMailboxDatabasePool = new Repository<ExgMailboxDatabasePools>(_dbContext);

            ExgMailboxDatabaseToDatabasePool = new Repository<ExgMailboxDatabaseToDatabasePool>(_dbContext);
            ExchangeMigrationEndpoint = new Repository<ExchangeMigrationEndpoint>(_dbContext);





            CspResourceGroups = new Repository<CspResourceGroups>(_dbContext);

            SkypePolicyProfile2Users = new Repository<SkypePolicyProfile2Users>(_dbContext);


            VmsBandwidthUsageDataReport = new Repository<BandWidthUsage>(_dbContext);
            MacAddresses = new Repository<MacAddress>(_dbContext);

            // ProvisionedItemsByResource, like InstanceToUser below, is declared after the
            // constructor, yet must still be set here because it is get-only.
            ProvisionedItemsByResource = new Repository<ProvisionedItemsByResource>(_dbContext);

            GeneralRepository = new Repository<General>(_dbContext);

            O365ImportData = new Repository<O365ImportData>(_dbContext);

            LoginAttempt = new Repository<LoginAttempt>(_dbContext);

            HostPanelAccessConf = new Repository<HostPanelAccessConf>(_dbContext);

            InstanceToUser = new Repository<InstanceToUser>(_dbContext);

            ExchangeOrganizationUsage = new Repository<ExchangeOrganizationUsage>(_dbContext);

            O365MailContacts = new Repository<O365MailContact>(_dbContext);

            O365PublicFolders = new Repository<O365PublicFolder>(_dbContext);

            O365Mailboxes = new Repository<O365Mailbox>(_dbContext);

            O365DistributionLists = new Repository<O365DistributionList>(_dbContext);

            O365SharePointSites = new Repository<O365SharePointSite>(_dbContext);

            O365SharePointUsers = new Repository<O365SharePointUser>(_dbContext);

            RegDomainContacts = new RepositoryNew<RegDomainContacts>(_dbContext);

            SoldTLDs = new Repository<SoldTLD>(_dbContext);

            MailboxSyncRepository = new Repository<MailboxSync>(_dbContext);
            DlSyncRepository = new Repository<DlSync>(_dbContext);
            MailContactSyncRepository = new Repository<MailContactSync>(_dbContext);
            SkypeUserSyncRepository = new Repository<SkypeUserSync>(_dbContext);
            SharePointUserSyncRepository = new Repository<SharePointUserSync>(_dbContext);

            EnterpriseUserRepository = new Repository<EnterpriseUser>(_dbContext);
            OrganizationSuffixes = new Repository<OrganizationSuffix>(_dbContext);
            // These five transport rule repositories (conditions, actions, rules, parameters and
            // dependencies) are separate objects over this context. Work spread across them is
            // committed by one SaveChanges.
            ExchangeTransRuleConditions = new Repository<ExchangeTransportRuleConditions>(_dbContext);
            ExchangeTransRuleActions = new Repository<ExchangeTransportRuleActions>(_dbContext);
            ExchangeTransportRules = new Repository<ExchangeTransportRules>(_dbContext);
            ExchangeTransportRulesParams = new Repository<ExchangeTransportRulesParam>(_dbContext);
            ExchangeTransRuleCondDependencies = new Repository<ExchangeTransRuleCondDependency>(_dbContext);
            ExchangePolicies = new Repository<ExchangePolicy>(_dbContext);
            // This builds a second Repository<AuditLog>, separate from the AuditLog property's
            // object.
            ExchangeAuditLogsRepository = new Repository<AuditLog>(_dbContext);

            FormMandatoryFieldRepository = new Repository<FormMandatoryField>(_dbContext);

            ExchangeOrganizationOffersReportRepository = new Repository<ExchangeOrganizationOffersReport>(_dbContext);

            TwoFAUserAccess = new Repository<TwoFAUserAccess>(_dbContext);

            FailoverCluster = new Repository<FailoverCluster>(_dbContext);

            EventNotifications = new Repository<EventNotifications>(_dbContext);

            ProvisioningItemConfig = new Repository<ProvisioningItemConfig>(_dbContext);

            VmResourceStats = new Repository<VmResourceStats>(_dbContext);
            SHExistence = new Repository<SHExistence>(_dbContext);

            UserOrganizations = new Repository<UserOrganizations>(_dbContext);

            // GeneralProfiles and UserProfileSettings are the last assignments; both are declared
            // after the constructor.
            GeneralProfiles = new Repository<GeneralProfile>(_dbContext);
            UserProfileSettings = new Repository<UserProfileSettings>(_dbContext);
            

        }

       
        #region PrivateAPI
        /// <summary>
        /// These properties are declared after the constructor but are still get-only, so the
        /// constructor above is where they are set. Moving a declaration does not change that.
        /// </summary>
        public IRepository<ExchangeUserPolicy> ExchangeUserPolicies { get; }



        public IRepository<ExgMailboxDatabasePools> ExgMailboxDatabasePool { get; }

        public IRepository<ExgMailboxDatabaseToDatabasePool> ExgMailboxDatabaseToDatabasePool { get; }


        public IRepository<ProvisionedItemsByResource> ProvisionedItemsByResource { get; }


        public IRepository<InstanceToUser> InstanceToUser { get; }

        public IRepository<ExchangeTransportRuleConditions> ExchangeTransRuleConditions { get; }
        public IRepository<ExchangeTransportRuleActions> ExchangeTransRuleActions { get; }
        public IRepository<ExchangeTransportRules> ExchangeTransportRules { get; }
        public IRepository<ExchangeTransportRulesParam> ExchangeTransportRulesParams { get; }
        public IRepository<ExchangeTransRuleCondDependency> ExchangeTransRuleCondDependencies { get; }
        public IRepository<ExchangePolicy> ExchangePolicies { get; }
        public IRepository<AuditLog> ExchangeAuditLogsRepository { get; }

        public IRepository<TwoFAUserAccess> TwoFAUserAccess { get; }
        #endregion

        public IRepository<SHExistence> SHExistence { get; }

        #region Organization control =


        /// <summary>
        /// GeneralProfiles, over GeneralProfile, is separate from UserGeneralProfiles over
        /// UserProfile and from GeneralRepository over General.
        /// </summary>
        public IRepository<GeneralProfile> GeneralProfiles { get; }

        public IRepository<UserProfileSettings> UserProfileSettings { get; }

        #endregion
        #region Saving and dispose

        /// <summary>
        /// Save changes on entities in unit of work
        /// </summary>
        public void SaveChanges()
        {
           // Forwards to the shared context. Because every repository here, and every one returned
           // by Repository<T>(), was built over that same context, this one call reaches it for
           // all of them.
           _dbContext.SaveChanges();
        }
        #endregion

        #region Implementation of IDisposable

        /// <summary>
        /// This is the public entry for disposal. It disposes the shared context through
        /// Dispose(true); calling it again does nothing further once the first call has finished.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // No finalizer appears in this class. The call keeps a derived type that adds one from
            // having it run after an explicit Dispose.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the context only when called with disposing true and not yet disposed. Derived
        /// types overriding it should call this base version so the context is still released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            // A false argument returns without touching the context and without setting _disposed,
            // so a later Dispose(true) still disposes the context.
            if (!disposing)
                return;

            // The context is disposed before the flag is set. If Dispose throws, _disposed stays
            // false and the next call retries.
            _dbContext.Dispose();
            _disposed = true;
        }
        #endregion
    }

    /// <summary>The other data layer's context that the failover cluster reads the admin keys through: a unit of work.</summary>
    public class zenbelix_DEVEntities : UnitOfWork
    {
        /// <summary>
        /// Builds a new Repository&lt;AppAdminUserKeys&gt; on each access and returns it as an
        /// IQueryable. This compiles because Repository&lt;T&gt; is reference-convertible to
        /// IQueryable&lt;T&gt;. The query runs over the context that this instance's parameterless
        /// construction produced.
        /// </summary>
        public System.Linq.IQueryable<AppAdminUserKeys> AppAdminUserKeys => Repository<AppAdminUserKeys>();
    }
}
