// DTOs of the Office 365 tenants' users, licences, subscriptions, offers, SharePoint Online and
// Skype Online, written from their callers (O365OrganizationsController and its transactions):
// the members those read or set.
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Amazon.OffersService.Models;
using BRARENEX.Workflow.Apis.Models.Organization;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.SharePoint;

namespace BRARENEX.Workflow.Apis.Models.Office365
{
    /// <summary>A user's profile and the licences asked for: one count a SKU (a count above 0 asks for that SKU).</summary>
    public class O365UserLicencesDto : StatusDto
    {
        /// <summary>
        /// Each licence count is int?, so an omitted SKU stays null rather than 0. By the rule in
        /// the summary, null, 0 and any negative count all leave that SKU unrequested, while 2 asks
        /// for it.
        /// </summary>
        public int? ExchangeArchivingLicences { get; set; }
        public int? ExchangeOnlineLicences { get; set; }
        public int? ExchangeOnlineKioskLicences { get; set; }
        public int? ExchangeOnlinePlan2Licences { get; set; }
        public int? PowerBiLicences { get; set; }
        public int? PowerBiProLicences { get; set; }
        public int? Project1ELicences { get; set; }
        public int? Project3ELicences { get; set; }
        public int? Project5ELicences { get; set; }
        public int? ProjectClientLicences { get; set; }
        public int? ProjectOnlineWithProjectLicences { get; set; }
        public int? ProjectOnlineWithSharepointLicences { get; set; }
        public int? SharepointEnterpriseK1Licences { get; set; }
        public int? SharepointOnlineServerLicences { get; set; }
        public int? SharepointOnlineStandardLicences { get; set; }
        public int? SkypeOnlineLicences { get; set; }
        public int? SkypeForBusinessPlan1Licences { get; set; }
        public int? SkypeForBusinessPlan2Licences { get; set; }
        public int? SkypeForBusinessPlan3Licences { get; set; }
        public int? SkypeForBusinessPlan2ZHubLicences { get; set; }
        public int? StreamLicences { get; set; }
        public int? VisioProPlanTwoLicences { get; set; }
        public int? ProjectOnlineLicences { get; set; }
        /// <summary>
        /// AgentId is non-nullable and reads as 0 when omitted. The address, phone and identity
        /// strings that follow are all optional, with no validation attributes.
        /// </summary>
        public int AgentId { get; set; }
        public string Country { get; set; }
        public string State { get; set; }
        public string City { get; set; }
        public string StreetAddress { get; set; }
        public string PostCode { get; set; }
        public string PhoneNumber { get; set; }
        public string MobilePhone { get; set; }
        public string FaxNumber { get; set; }
        public string ExchangeStorageGuidId { get; set; }
        public string UserPrincipalName { get; set; }
        public string MicrosoftOnlineServicesId { get; set; }
        /// <summary>
        /// EnablePhoneService and ReplaceIfExists are plain bools that default to false.
        /// SubscriptionId is nullable, so having no subscription can be told apart from id 0.
        /// </summary>
        public bool EnablePhoneService { get; set; }
        public int? SubscriptionId { get; set; }
        public bool ReplaceIfExists { get; set; }
    }

    /// <summary>
    /// Adds the user's name, sign-in and usage-location fields to the licence counts and profile
    /// fields it inherits, so one body carries both the user and the licences. None of the added
    /// fields is validated.
    /// </summary>
    public class O365UpdateLicenseDto : O365UserLicencesDto
    {
        public string FirstName { get; set; }
        public string Surname { get; set; }
        public string DisplayName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string UsageLocation { get; set; }
        public int OrganizationId { get; set; }
    }

    /// <summary>
    /// Not a PaginationDto; it carries its own CurrentPage and PageSize, and both read as 0 when
    /// omitted.
    /// </summary>
    public class O365UserSearchDto
    {
        public string ExternalOrganizationId { get; set; }
        public int CurrentPage { get; set; }
        public int PageSize { get; set; }
        public string Search { get; set; }
        public string LicenceSku { get; set; }
    }

    /// <summary>The mailbox of a user of the tenant.</summary>
    public class O365MailboxDto : StatusDto
    {
        public int MailboxId { get; set; }
        public int OrganizationId { get; set; }
        public int O365UserId { get; set; }
        public string EmailAddress { get; set; }
        public string DisplayName { get; set; }
    }

    public class O365MailboxesDto : StatusDto
    {
        public List<O365MailboxDto> Mailboxes { get; set; }
        public int TotalRecords { get; set; }
    }

    public class O365MailboxSearchDto
    {
        public int OrganizationId { get; set; }
        public string SearchTerm { get; set; }
    }

    /// <summary>
    /// MailboxSize is an int, while the two quota values are kept as strings, not numbers.
    /// </summary>
    public class O365MailboxStatsDto : StatusDto
    {
        public int MailboxId { get; set; }
        public int MailboxSize { get; set; }
        public string IssueWarningQuota { get; set; }
        public string ProhibitSendQuota { get; set; }
    }

    public class O365UserListDto : StatusDto
    {
        public List<O365UserDto> Users { get; set; }
        public int TotalRecords { get; set; }
    }

    /// <summary>
    /// Not a StatusDto; Required rejects a null or empty password.
    /// </summary>
    public class Office365UserPasswordDto
    {
        [Required]
        public string Password { get; set; }
    }

    /// <summary>An entry of the offer catalogue as the organization settings keep it.</summary>
    public class Office365CustomerOfferModificationDto
    {
        /// <summary>
        /// Pairs one offer tree with the agreement and order identifiers kept alongside it.
        /// </summary>
        public Office365SubscriptionUpgradeOfferDto SubscriptionDto { get; set; }
        public string MicrosoftCustomerAgreementId { get; set; }
        public string OrderId { get; set; }
    }

    public class Office365SubscriptionUpgradeOfferDto
    {
        public string ProductId { get; set; }
        public int? SkuId { get; set; }
        public string OfferName { get; set; }
        public bool OfferActive { get; set; }
        /// <summary>
        /// Each offer may list further offers of the same type, so the catalogue forms a tree of
        /// any depth. A leaf has UpgradeOffers null or empty.
        /// </summary>
        public List<Office365SubscriptionUpgradeOfferDto> UpgradeOffers { get; set; }
    }

    /// <summary>A stored detail row of an offer: its billing period and next billing date.</summary>
    public class O365CustomerOfferDetailsDto
    {
        public string Region { get; set; }
        public int OfferId { get; set; }
        public int BillingFrequencyPeriod { get; set; }
        /// <summary>
        /// NextBillingDate is a non-nullable DateTime, so an unset date reads as DateTime.MinValue.
        /// </summary>
        public DateTime NextBillingDate { get; set; }
    }

    /// <summary>
    /// Pairs one add-on product with its list of offers.
    /// </summary>
    public class AddOnsDto
    {
        public ProductDto AddOnProduct { get; set; }
        public List<AddOnOffersDto> AddOnOffers { get; set; }
    }

    /// <summary>
    /// Holds an offer's price data flat: SetupFee and Price as decimals, and the commitment and
    /// billing periods as plain ints. CustomerOfferDetailDto nests the same data in OfferPriceDto
    /// and OfferPeriodDto objects. Exist and CurrentOffer are plain flags that default to false.
    /// </summary>
    public class AddOnOffersDto
    {
        public bool Exist { get; set; }
        public bool CurrentOffer { get; set; }
        public int OfferId { get; set; }
        public string OfferName { get; set; }
        public int? SkuId { get; set; }
        public string Name { get; set; }
        public bool InTrial { get; set; }
        public bool IsFree { get; set; }
        public int AvailableSubscriptions { get; set; }
        public int OfferType { get; set; }
        public bool IsRecommended { get; set; }
        public decimal SetupFee { get; set; }
        public int CommitmentInterval { get; set; }
        public int CommitmentUnit { get; set; }
        public decimal Price { get; set; }
        public string DisplayPrice { get; set; }
        public string CurrencySymbol { get; set; }
        public string CurrencyCode { get; set; }
        public int BillingFrequencyPeriod { get; set; }
        public int BillingFrequencyUnit { get; set; }
    }

    public class O365SharePointGetWebTemplateDto
    {
        public int OrganizationId { get; set; }
        /// <summary>
        /// Language is an int and reads as 0 when omitted.
        /// </summary>
        public int Language { get; set; }
    }

    public class O365SharePointOnlineWebTemplateDto
    {
        public string Name { get; set; }
        public string Title { get; set; }
    }

    public class O365SharePointOnlineWebTemplateListDto : StatusDto
    {
        public List<O365SharePointOnlineWebTemplateDto> WebTemplates { get; set; }
    }

    /// <summary>A site collection of the tenant's SharePoint Online.</summary>
    public class O365SharePointSiteDto : StatusDto
    {
        public int SharePointSiteId { get; set; }
        public int OrganizationId { get; set; }
        public int OwnerApiUserId { get; set; }
        public string Url { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Template { get; set; }
        /// <summary>
        /// Status is a plain int with no named values here.
        /// </summary>
        public int Status { get; set; }
    }

    /// <summary>A group of a site collection, with the roles or users a change names.</summary>
    public class Office365SharePointGroupDto : StatusDto
    {
        public int SharePointSiteId { get; set; }
        /// <summary>
        /// GroupName is required; Roles and Users are optional and null until set.
        /// </summary>
        [Required]
        public string GroupName { get; set; }
        public SharePointRoleListDto Roles { get; set; }
        public List<string> Users { get; set; }
    }

    /// <summary>
    /// Unlike Office365SharePointGroupDto, GroupName has no validation attribute here.
    /// </summary>
    public class Office365SharePointGroupDeleteDto
    {
        public int SharePointSiteId { get; set; }
        public string GroupName { get; set; }
    }

    public class Office365SharePointGroupListDto : StatusDto
    {
        public List<string> Groups { get; set; }
    }

    public class Office365SharePointUserListDto : StatusDto
    {
        public List<string> Users { get; set; }
    }

    /// <summary>The rights a user holds on a feature of an organization.</summary>
    public class O365FeaturePermissionsDto
    {
        /// <summary>
        /// A list of FeaturePermissionAccesLevel values, so one user can hold several rights at
        /// once.
        /// </summary>
        public List<BRARENEX.Common.Constants.Common.FeaturePermissionAccesLevel> UserRightsList { get; set; }
    }

    public class O365SharePointSiteSearchDto
    {
        public int OrganizationId { get; set; }
        public string SearchTerm { get; set; }
    }

    public class O365SharePointSiteListDto : StatusDto
    {
        public List<O365SharePointSiteDto> SharePointSites { get; set; }
    }

    public class O365SharePointSiteDeleteDto
    {
        public int SharePointSiteId { get; set; }
    }

    public class O365SharePointOnlineTenantDetailsDto : StatusDto
    {
        public int OrganizationId { get; set; }
        public string TenantName { get; set; }
        public string RootSiteUrl { get; set; }
    }

    public class GetO365SharePointSiteRolesDto
    {
        public int SharePointSiteId { get; set; }
    }

    /// <summary>
    /// Not a StatusDto; pairs OrganizationId with ExternalOrganizationId and an InstanceUrl.
    /// </summary>
    public class O365IntegrationDetailsDto
    {
        public int OrganizationId { get; set; }
        public string ExternalOrganizationId { get; set; }
        public string InstanceUrl { get; set; }
    }
}

namespace BRARENEX.Workflow.Apis.Models.Organization
{
    public class SubscriptionSearchDto
    {
        public string Search { get; set; }
        /// <summary>
        /// IsActive is bool?, so a search can carry true, false or no value at all.
        /// </summary>
        public bool? IsActive { get; set; }
    }

    /// <summary>A purchase: Quantity seats of the offer for the organization.</summary>
    public class SubscriptionListDto : StatusDto
    {
        public int OrganizationId { get; set; }
        /// <summary>
        /// Required works on int? because a missing OfferId binds as null and fails, though an
        /// explicit 0 still passes. Range(1, int.MaxValue) makes Quantity at least 1. An omitted
        /// quantity reads as 0 and fails, as does -1, while 5 passes.
        /// </summary>
        [Required]
        public int? OfferId { get; set; }
        public string ProductId { get; set; }
        [Range(1, int.MaxValue)]
        public int Quantity { get; set; }
        /// <summary>
        /// Subscriptions is null until set and carries no validation.
        /// </summary>
        public List<SubscriptionDto> Subscriptions { get; set; }
    }

    /// <summary>A subscription as the not-found answer names it.</summary>
    public class O365Subscription : SubscriptionDto
    {
    }

    /// <summary>
    /// Pairs a subscription id with an IsActive flag that is false when omitted.
    /// </summary>
    public class SubscriptionStatusDto
    {
        public int SubscriptionId { get; set; }
        public bool IsActive { get; set; }
    }

    /// <summary>An add-on purchase of a subscription: Quantity seats of the add-on offer.</summary>
    public class Office365AddOnOfferOrdersDto : StatusDto
    {
        public int SubscriptionId { get; set; }
        /// <summary>
        /// Same rules as SubscriptionListDto: a null OfferId fails Required, and Quantity must lie
        /// between 1 and int.MaxValue.
        /// </summary>
        [Required]
        public int? OfferId { get; set; }
        [Range(1, int.MaxValue)]
        public int Quantity { get; set; }
    }

    /// <summary>
    /// Office365AddOnSubscriptionsDto and Office365OfferAddOnsDto have the same single AddOns list
    /// and differ only by type name.
    /// </summary>
    public class Office365AddOnSubscriptionsDto : StatusDto
    {
        public List<SubscriptionDto> AddOns { get; set; }
    }

    public class Office365OfferAddOnsDto : StatusDto
    {
        public List<SubscriptionDto> AddOns { get; set; }
    }
}

namespace BRARENEX.Workflow.Apis.Models.Shared
{
    /// <summary>A filter of a details query: the column and the value it must hold.</summary>
    public class Param
    {
        /// <summary>
        /// Value is an object, so one filter shape can carry a number, text, date or null, and its
        /// runtime type decides how it serializes.
        /// </summary>
        public string Name { get; set; }
        public object Value { get; set; }
    }
}

namespace BRARENEX.Workflow.Amazon.OffersService.Models
{
    /// <summary>An offer of the partner's catalogue (product, region and its offers).</summary>
    public class CustomerOfferDto
    {
        /// <summary>
        /// Products holds a single ProductDto despite its plural name. Offers lists the offer
        /// details, and OffersType says whether they are base or add-on offers.
        /// </summary>
        public ProductDto Products { get; set; }
        public List<CustomerOfferDetailDto> Offers { get; set; }
        public OfferType OffersType { get; set; }
        public string Region { get; set; }
    }

    public class CustomerOfferDetailDto
    {
        public int OfferId { get; set; }
        public int? SkuId { get; set; }
        public string Name { get; set; }
        public bool InTrial { get; set; }
        public bool IsFree { get; set; }
        public int AvailableSubscriptions { get; set; }
        public bool IsRecommended { get; set; }
        public OfferPriceDto SetupFee { get; set; }
        public OfferPeriodDto BillingFrequency { get; set; }
        public List<OfferPriceDto> Prices { get; set; }
        /// <summary>
        /// IsMonthlyBilling is bool?, so a missing value stays null rather than false. SetupFee and
        /// BillingFrequency are nested objects that may be null.
        /// </summary>
        public bool? IsMonthlyBilling { get; set; }
    }

    public class OfferPriceDto
    {
        /// <summary>
        /// Price and Amount are two separate decimals; DisplayPrice, CurrencySymbol and
        /// CurrencyCode hold the text forms.
        /// </summary>
        public decimal Price { get; set; }
        public decimal Amount { get; set; }
        public string DisplayPrice { get; set; }
        public string CurrencySymbol { get; set; }
        public string CurrencyCode { get; set; }
        public OfferPeriodDto CommitmentInterval { get; set; }
        public OfferPeriodDto BillingFrequency { get; set; }
    }

    public class OfferPeriodDto
    {
        /// <summary>
        /// Period is the only member, so a period is a bare int with no unit.
        /// </summary>
        public int Period { get; set; }
    }

    public class ProductDto
    {
        public string ProductId { get; set; }
        public string ProductKey { get; set; }
        public string ProductName { get; set; }
    }

    public enum OfferType
    {
        /// <summary>
        /// Base has the underlying value 0 and AddOn has 1, so an OffersType that was never set
        /// reads as Base.
        /// </summary>
        Base,
        AddOn
    }
}

namespace BRARENEX.Workflow.Apis.Models.Office365Skype
{
    /// <summary>
    /// Base of the Skype Online settings shapes: every setting group and user policy below inherits
    /// OrganizationId and the StatusDto members from it.
    /// </summary>
    public class SkypeOnlineConfigDto : StatusDto
    {
        public int OrganizationId { get; set; }
    }

    public class SkypeOnlinePrivacyConfigDto : SkypeOnlineConfigDto
    {
        public bool EnablePrivacyMode { get; set; }
        public bool AutoInitiateContacts { get; set; }
    }

    public class SkypeOnlineMeetingConfigDto : SkypeOnlineConfigDto
    {
        public bool AdmitAnonymousUsersByDefault { get; set; }
        public bool AssignedConferenceTypeByDefault { get; set; }
    }

    public class SkypeOnlinePushNotificationConfigDto : SkypeOnlineConfigDto
    {
        public bool EnableApplePushNotificationService { get; set; }
        public bool EnableMicrosoftPushNotificationService { get; set; }
    }

    public class SkypeOnlineFederationSettingsDto : SkypeOnlineConfigDto
    {
        public bool AllowFederatedUsers { get; set; }
        public bool AllowPublicUsers { get; set; }
    }

    public class SkypeOnlineFederatedDomainDto : SkypeOnlineConfigDto
    {
        /// <summary>
        /// Allowed and blocked domains are separate lists, each null until set; nothing here stops
        /// a domain from appearing in both.
        /// </summary>
        public List<string> AllowedDomains { get; set; }
        public List<string> BlockedDomains { get; set; }
    }

    public class SkypeOnlineFederatedDomainListDto : StatusDto
    {
        public List<string> Domains { get; set; }
    }

    /// <summary>The parts of the Skype Online settings of an organization that were asked for.</summary>
    public class Office365SkypeOrganizationDetailsDto : StatusDto
    {
        /// <summary>
        /// Composes the setting groups as nested objects, each with its own OrganizationId and
        /// status besides the outer ones. The two domain lists sit at the top level rather than
        /// inside a SkypeOnlineFederatedDomainDto. Each part stays null until assigned.
        /// </summary>
        public int OrganizationId { get; set; }
        public SkypeOnlinePrivacyConfigDto PrivacyConfiguration { get; set; }
        public SkypeOnlineMeetingConfigDto MeetingConfiguration { get; set; }
        public SkypeOnlinePushNotificationConfigDto PushNotificationConfiguration { get; set; }
        public SkypeOnlineFederationSettingsDto FederationSettings { get; set; }
        public List<string> AllowedDomains { get; set; }
        public List<string> BlockedDomains { get; set; }
    }

    /// <summary>A policy given to a user (PolicyType: Voice, DialPlan, Conferencing, ...).</summary>
    public class SkypeOnlineUserPolicyDto : SkypeOnlineConfigDto
    {
        /// <summary>
        /// Names the user twice, once by ExchangeUserId and once by the UserIdentity string, next
        /// to PolicyName.
        /// </summary>
        public int ExchangeUserId { get; set; }
        public string PolicyName { get; set; }
        public string UserIdentity { get; set; }
    }

    public class SkypeOnlineUserPoliciesListDto : StatusDto
    {
        public int ExchangeUserId { get; set; }
        /// <summary>
        /// Policies is a string-to-string map using the default case-sensitive comparer. It is null
        /// until set, and adding a key twice with Add throws.
        /// </summary>
        public Dictionary<string, string> Policies { get; set; }
    }

    public class SkypeOnlineUserAudioVideoSettingsDto : SkypeOnlineConfigDto
    {
        public int ExchangeUserId { get; set; }
        /// <summary>
        /// AudioVideoDisabled defaults to false, so an omitted value reads as not disabled.
        /// </summary>
        public bool AudioVideoDisabled { get; set; }
    }

    public class SkypeOnlineUserDetailsDto : StatusDto
    {
        /// <summary>
        /// Keyed by O365UserId, where the user policy shapes use ExchangeUserId.
        /// </summary>
        public int O365UserId { get; set; }
        public string UserPrincipalName { get; set; }
        public bool Enabled { get; set; }
        public Dictionary<string, string> Policies { get; set; }
    }
}

namespace BRARENEX.Workflow.Apis.Models.Organization
{
    /// <summary>The settings of an organization as they are saved and read back.</summary>
    public class OrganizationSettingsDto : O365OrganizationDto
    {
    }

    /// <summary>
    /// Names an organization, its current owner in OldOwnerId and the target user in UserId,
    /// together with the old and new organization codes.
    /// </summary>
    public class TransferO365Organization
    {
        public int OrganizationId { get; set; }
        public int OldOwnerId { get; set; }
        [Required]
        public int UserId { get; set; }
        public string OrganizationCode { get; set; }
        public string NewOrganizationCode { get; set; }
    }
}
