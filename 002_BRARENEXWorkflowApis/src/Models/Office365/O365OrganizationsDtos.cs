// DTOs of the Office 365 tenants' users, licences and subscriptions, written from their callers (O365OrganizationsController and its transactions):
// the members those read or set.
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Organization;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Office365
{
    /// <summary>A user's profile and the licences asked for: one count a SKU (a count above 0 asks for that SKU).</summary>
    public class O365UserLicencesDto : StatusDto
    {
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
        public bool EnablePhoneService { get; set; }
        public int? SubscriptionId { get; set; }
        public bool ReplaceIfExists { get; set; }
    }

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

    public class O365UserSearchDto
    {
        public string ExternalOrganizationId { get; set; }
        public int CurrentPage { get; set; }
        public int PageSize { get; set; }
        public string Search { get; set; }
        public string LicenceSku { get; set; }
    }

    public class O365UserListDto : StatusDto
    {
        public List<O365UserDto> Users { get; set; }
        public int TotalRecords { get; set; }
    }

    public class Office365UserPasswordDto
    {
        [Required]
        public string Password { get; set; }
    }
}

namespace BRARENEX.Workflow.Apis.Models.Organization
{
    public class SubscriptionSearchDto
    {
        public string Search { get; set; }
        public bool? IsActive { get; set; }
    }

    /// <summary>A purchase: Quantity seats of the offer for the organization.</summary>
    public class SubscriptionListDto : StatusDto
    {
        public int OrganizationId { get; set; }
        [Required]
        public int? OfferId { get; set; }
        public string ProductId { get; set; }
        [Range(1, int.MaxValue)]
        public int Quantity { get; set; }
        public List<SubscriptionDto> Subscriptions { get; set; }
    }

    public class SubscriptionStatusDto
    {
        public int SubscriptionId { get; set; }
        public bool IsActive { get; set; }
    }

    /// <summary>An add-on purchase of a subscription: Quantity seats of the add-on offer.</summary>
    public class Office365AddOnOfferOrdersDto : StatusDto
    {
        public int SubscriptionId { get; set; }
        [Required]
        public int? OfferId { get; set; }
        [Range(1, int.MaxValue)]
        public int Quantity { get; set; }
    }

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
        public string Name { get; set; }
        public object Value { get; set; }
    }
}
