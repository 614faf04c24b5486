using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Organization
{
    /// <summary>
    /// An organization (tenant) of one service on the server role that hosts it.
    /// </summary>
    public class OrganizationDto : StatusDto
    {
        public int OrganizationId { get; set; }

        /// <summary>OrganizationId under the name the mailbox jobs read.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Id => OrganizationId;
        /// <summary>The server holding the organization's role.</summary>
        public int CurrentExchangeServerId { get; set; }
        [Required]
        [RegularExpression(@"^[A-Za-z0-9][A-Za-z0-9._-]*$")]
        public string SystemName { get; set; }
        /// <summary>SystemName under the name the distribution-list routes read.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public string Name => SystemName;
        /// <summary>The organization itself, under the name the bulk mailbox job reads (it awaited the lookup as a task).</summary>
        [Newtonsoft.Json.JsonIgnore]
        public OrganizationDto Result => this;
        /// <summary>SystemName under the name the Office 365 routes read.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public string Identity => SystemName;
        public string OrganizationCode { get; set; }
        public string MicrosoftOnlineServicesId { get; set; }
        public string DisplayName { get; set; }
        /// <summary>DisplayName under the name the public-folder permissions read.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public string CompanyName => DisplayName;
        public string ContactEmail { get; set; }
        public string OrganizationType { get; set; }
        public int OwnerId { get; set; }
        public string OwnerName { get; set; }
        public int ServerRoleId { get; set; }
        public int ParentId { get; set; }
        public string OuPath { get; set; }
        public string DefaultDomain { get; set; }
        public bool IsListObjectEnabled { get; set; }
        public bool IsManagedAndConfigured { get; set; }
        public DateTime CreatedDate { get; set; }
        [IgnoreDataMember]
        public int AddedBy { get; set; }
        [IgnoreDataMember]
        public int ApiUserId { get; set; }
        /// <summary>The distributor that owns the organization; none in this panel.</summary>
        public int? DistributorAccountId { get; set; }
        /// <summary>The on-premises Exchange of the organization (GetOrganizationByOFSId): the address of the server holding its role, and the service account (the password encrypted).</summary>
        [IgnoreDataMember]
        public string AutoDiscoverUrl { get; set; }
        [IgnoreDataMember]
        public string AutoDiscoverUsername { get; set; }
        [IgnoreDataMember]
        public string AutoDiscoverPassword { get; set; }
        [IgnoreDataMember]
        public string AutoDiscoverDomain { get; set; }
    }

    public class SharePointOrganizationDto : OrganizationDto
    {
    }

    public class SkypeOrganizationDto : OrganizationDto
    {
        public string SipDomain { get; set; }
    }

    public class ActiveDirectoryOrganizationDto : OrganizationDto
    {
        public string OrganizationSuffix { get; set; }
    }

    /// <summary>A sub-OU under an Active Directory organization.</summary>
    public class ActiveDirectorySubOrganizationDto : StatusDto
    {
        [Range(1, int.MaxValue)]
        public int OrganizationId { get; set; }
        [Required]
        public string SystemName { get; set; }
        public string ParentOu { get; set; }
        /// <summary>Outcome of the creation; its LogStatus is the HTTP status answered.</summary>
        [IgnoreDataMember]
        public StatusDto AdSubOuUserCreationResult { get; set; } = new StatusDto();
    }

    /// <summary>Brings an organization that already exists on the server under the panel.</summary>
    public class ImportOrganizationDto : StatusDto
    {
        public int OrganizationId { get; set; }
        [Required]
        public string SystemName { get; set; }
        public string DisplayName { get; set; }
        public int OwnerId { get; set; }
        public int ServerRoleId { get; set; }
        [IgnoreDataMember]
        public int AddedBy { get; set; }
    }

    public class OrganizationSearchDto
    {
        public int OrganizationId { get; set; }
        public int OwnerId { get; set; }
        /// <summary>The owner an organization is transferred to.</summary>
        public int NewOwnerId { get; set; }
        public string SearchTerm { get; set; }
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
    }

    public class OrganizationDeleteDto
    {
        public int OrganizationId { get; set; }
        public int ApiUserId { get; set; }
    }

    public class OrganizationAdUsersSearchDto
    {
        public string SearchKey { get; set; }
    }

    public class OrganizationExistingRecipientsDto
    {
        public int ServerRoleId { get; set; }
        public string OrganizationName { get; set; }
        public string SearchKey { get; set; }
    }

    /// <summary>An object (user, contact, group or OU) of an organization's directory.</summary>
    public class AdObjectDto
    {
        /// <summary>The object's id in the panel (its ActiveDirectoryObject row).</summary>
        public string DdObjectGudId { get; set; }
        public int OrganizationId { get; set; }
        public string DistinguishedName { get; set; }
        public string GroupName { get; set; }
        /// <summary>In a membership list: true to add the object, false to remove it.</summary>
        public bool IsActive { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string ObjectType { get; set; }
        public string OuPath { get; set; }
        public string UserPrincipalName { get; set; }
        public string EmailAddress { get; set; }
        public bool IsEnabled { get; set; }

        /// <summary>The object's directory and account, as the first commit's Active Directory transaction reads them.</summary>
        public string UserName { get; set; }
        public int ObjectTypeId { get; set; }
        public string ObjectGuid { get; set; }
        public string RootOu { get; set; }
        public string AdminUserName { get; set; }
        public string AdminUserPassword { get; set; }
        public string DomainControllerAddress { get; set; }
        public string DomainControllerAdmin { get; set; }
        public string DomainControllerAdminPassword { get; set; }

        /// <summary>The object and its server as the first commit's Active Directory object transaction names them.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public string Dn { get => DistinguishedName; set => DistinguishedName = value; }
        public int EndpointId { get; set; }
        public System.Collections.Generic.List<BRARENEX.Common.Models.NameValueModelDto> Props { get; set; }
    }

    public class ProfileDefaultDto
    {
        public int OrganizationId { get; set; }
        public string Company { get; set; }
        public string Department { get; set; }
        public string Office { get; set; }
        public string Country { get; set; }
    }

    public class CustomerAgreementDto : StatusDto
    {
        public int OrganizationId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string EmailAddress { get; set; }
        public string PhoneNumber { get; set; }
        public DateTime DateAgreed { get; set; }
    }

    /// <summary>A subscription of an Office 365 organization: an order of Quantity seats of the offer (or of an add-on of it).</summary>
    public class SubscriptionDto
    {
        public int SubscriptionId { get; set; }
        public int OrganizationId { get; set; }
        public string ProductId { get; set; }
        public int? OfferId { get; set; }
        public string OfferName { get; set; }
        public bool OfferActive { get; set; }
        public int? AddOnOfferId { get; set; }
        public string AddOnOfferName { get; set; }
        public bool AddOnOfferActive { get; set; }
        public int Quantity { get; set; }
        public string OrderId { get; set; }
        public bool IsActive { get; set; }
        public bool IsPaid { get; set; }
        public DateTime EndDate { get; set; }
    }

    public class O365OrganizationSearchDto : OrganizationSearchDto
    {
    }

    public class O365OrganizationsDto : StatusDto
    {
        public System.Collections.Generic.IList<O365OrganizationDto> Organizations { get; set; }
        public int TotalRecords { get; set; }
    }
}
