/*
 * Data shapes for Active Directory work: search filters, lists of directory objects and
 * organizational units, profiles, password changes and group management. Several classes give a
 * second name to the same value through a JsonIgnore alias, so code may use either name while the
 * JSON carries only one. Some list aliases also create their list on first read. Two list classes
 * present themselves as their own Status. A server extension builds the connection settings for a
 * server's directory from its address, name, domain and first stored credential.
 */
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Organization;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Common.Models;
using Newtonsoft.Json;

namespace BRARENEX.Workflow.Apis.Models.ActiveDirectory
{
    /// <summary>The kinds of Active Directory object an organization holds (0: none).</summary>
    public enum ActiveDirectoryObjectType
    {
        User = 1,
        Contact = 2,
        Group = 3
    }

    public static class ActiveDirectoryObjectTypeExtensions
    {
        /// <summary>
        /// Any nonzero number counts, including numbers outside the enum, so 7 gives true and 0
        /// gives false.
        /// </summary>
        public static bool HasValue(this int objectType) => objectType != 0;
    }

    public class ActiveDirectoryObjectSearchDto
    {
        /// <summary>
        /// Model validation rejects 0 and negative ids.
        /// </summary>
        [Range(1, int.MaxValue)]
        public int OrganizationId { get; set; }
        public string SearchTerm { get; set; }
        /// <summary>An ActiveDirectoryObjectType (0: every type).</summary>
        public int ObjectType { get; set; }
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
    }

    public class ActiveDirectoryObjectListDto : StatusDto
    {
        public IList<ActiveDirectoryObjectDto> Items { get; set; }
        /// <summary>
        /// TotalCount is set on its own, and nothing ties it to Items.Count.
        /// </summary>
        public int TotalCount { get; set; }
    }

    public class ActiveDirectoryChangePasswordDto
    {
        public int EndpointId { get; set; }
        public string NewPassword { get; set; }
        public bool ForceChangePasswordNextLogon { get; set; }
        /// <summary>
        /// Defaults to true, so a request that omits Enable reads as true.
        /// </summary>
        public bool Enable { get; set; } = true;
    }

    public class ActiveDirectoryObjectStatusDto
    {
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Alias for IsEnabled: both names read and write the same value, and only IsEnabled is
        /// serialized.
        /// </summary>
        [JsonIgnore]
        public bool Enabled { get => IsEnabled; set => IsEnabled = value; }
    }

    public class ActiveDirectoryGeneralProfileDto : StatusDto
    {
        public string UserPrincipalName { get; set; }
        public string DisplayName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public bool IsEnabled { get; set; }
    }

    public class UserGeneralProfileDto : StatusDto
    {
        public int EndpointId { get; set; }
        public ProvisionedUserDto ProvisionedUser { get; set; }
        /// <summary>
        /// Each entry is a Property, whose AdditionalProps can hold further nested attributes.
        /// </summary>
        public List<Property> Properties { get; set; }
        public string DdObjectGudId { get; set; }
        public int OrganizationId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string DisplayName { get; set; }
        public string EmailAddress { get; set; }
        public string Office { get; set; }
        public string Department { get; set; }
        public string Company { get; set; }
        public string JobTitle { get; set; }
        public string PhoneNumber { get; set; }
    }

    public class AdUsersDto
    {
        public int EndpointId { get; set; }
        /// <summary>
        /// UserDn is the same value as DistinguishedName, but only DistinguishedName appears in the
        /// JSON and carries the Required check.
        /// </summary>
        [JsonIgnore]
        public string UserDn { get => DistinguishedName; set => DistinguishedName = value; }
        public int OrganizationId { get; set; }
        [Required]
        public string DistinguishedName { get; set; }
    }

    public class AdUserPasswordDto
    {
        public int Endpoint { get; set; }
        [JsonIgnore]
        public string UserDn { get => DistinguishedName; set => DistinguishedName = value; }
        public int OrganizationId { get; set; }
        [Required]
        public string DistinguishedName { get; set; }
        /// <summary>
        /// Validation passes only when both the object's name and the new password are present.
        /// </summary>
        [Required]
        public string NewPassword { get; set; }
    }

    public class AdObjectDetailsDto : StatusDto
    {
        public string EndpointDnsHostName { get; set; }
        public string SamAccountName { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// Additional properties travel as name and value pairs.
        /// </summary>
        public List<NameValueModelDto> AdditionalProperties { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string ObjectType { get; set; }
        public string DistinguishedName { get; set; }
        public string EmailAddress { get; set; }
        public string UserPrincipalName { get; set; }
        /// <summary>
        /// This is nullable, so a missing value stays distinct from false.
        /// </summary>
        public bool? IsEnabled { get; set; }
    }

    /// <summary>Objects of a group (its members) or of an object (the groups it is a member of).</summary>
    public class AdObjectsListDto : StatusDto
    {
        public int OrganizationId { get; set; }
        /// <summary>The group or object the list belongs to.</summary>
        public string DistinguishedName { get; set; }
        public IList<AdObjectDto> Items { get; set; }
        public int TotalCount { get; set; }
        public string EndpointDnsHostName { get; set; }
        public int EndpointId { get; set; }

        /// <summary>
        /// Dn is a second name for DistinguishedName and is kept out of the JSON.
        /// </summary>
        [JsonIgnore]
        public string Dn { get => DistinguishedName; set => DistinguishedName = value; }

        /// <summary>Items under the name the panel-users job reads.</summary>
        [JsonIgnore]
        public IList<AdObjectDto> AdObjectDtos { get => Items; set => Items = value; }

        /// <summary>
        /// Reading Objects while Items is null stores a new empty list in Items, so Items is
        /// non-null from then on.
        /// </summary>
        [JsonIgnore]
        public IList<AdObjectDto> Objects { get => Items ?? (Items = new List<AdObjectDto>()); set => Items = value; }

        /// <summary>The status itself, under the name the first commit's Active Directory transaction gives it.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public new StatusDto Status { get => this; set => CopyStatus(value); }
    }

    public class GroupMangaedByDto : StatusDto
    {
        public int OrganizationId { get; set; }
        /// <summary>The group.</summary>
        public string DistinguishedName { get; set; }
        /// <summary>"org-admin" for the organization's administrators, else the managing object.</summary>
        public string GroupManagedBy { get; set; }
        public string ManagedBy { get; set; }
        public AdObjectsListDto People { get; set; }
        public string EndpointDnsHostName { get; set; }
        /// <summary>
        /// GeneralProperity adds nothing to StatusDto, so this bag holds only status fields.
        /// </summary>
        public GeneralProperity GrossPropertyBag { get; set; }
    }

    /// <summary>
    /// GetAdConnectionDetails joins the server name and domain with a dot: Name dc1 and Domain
    /// example.local give dc1.example.local, while an empty or null domain gives dc1 alone. A null
    /// or empty credential list leaves both the admin name and the password null.
    /// </summary>
    public static class ActiveDirectoryServerExtensions
    {
        /// <summary>How the Active Directory of the server is reached: its address, name and first credential.</summary>
        public static ExchangeServer.ActiveDirectorySettingsDto GetAdConnectionDetails(this Servers.ServerDto server) => new ExchangeServer.ActiveDirectorySettingsDto
        {
            ServerIp = server.Ip,
            DomainController = string.IsNullOrEmpty(server.Domain) ? server.Name : server.Name + "." + server.Domain,
            ADAdmin = server.ServerCredential?.FirstOrDefault()?.UserName,
            ADAdminPassword = server.ServerCredential?.FirstOrDefault()?.Password
        };
    }

    public class OrganizationalUnitDto
    {
        public string Name { get; set; }
        public string OuPath { get; set; }
        /// <summary>
        /// OrganizationalUnitPath is an alias for OuPath, and only OuPath is serialized.
        /// </summary>
        [JsonIgnore]
        public string OrganizationalUnitPath { get => OuPath; set => OuPath = value; }
        /// <summary>The domain controllers (and their accounts) the OU is read through; SSL when IsUseSSLConfigured.</summary>
        public List<ExchangeServer.DomainControllerDto> DomainControllerConfiguredOu { get; set; }
        public string AdminUserName { get; set; }
        public string AdminUserPassword { get; set; }
        public bool IsUseSSLConfigured { get; set; }
    }

    public class OrganizationalUnitListDto : StatusDto
    {
        public IList<OrganizationalUnitDto> OrganizationalUnits { get; set; }

        /// <summary>
        /// OUList is read-only, and it creates an empty OrganizationalUnits list on first read if
        /// none was set.
        /// </summary>
        [JsonIgnore]
        public IList<OrganizationalUnitDto> OUList => OrganizationalUnits ?? (OrganizationalUnits = new List<OrganizationalUnitDto>());
        public int TrustedActiveDirectoryId { get; set; }
        public string OrganizationalUnitPath { get; set; }
        public List<ExchangeServer.DomainControllerDto> DomainControllerConfiguredOu { get; set; }
        /// <summary>
        /// The audit data is left out of JSON in both directions.
        /// </summary>
        [JsonIgnore]
        public BRARENEX.Common.Models.AuditLinkDataDto ManageAdOrganizationTrustAuditData { get; set; }

        /// <summary>The status itself, under the name the first commit's Active Directory transaction gives it.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public new StatusDto Status { get => this; set => CopyStatus(value); }
    }

    /// <summary>An attribute of a directory object as the first commit's profile forms carry it (a block's AdditionalProps its attributes).</summary>
    public class Property
    {
        public string PropertyName { get; set; }
        public string Value { get; set; }
        public bool IsValueChanged { get; set; }
        /// <summary>
        /// Starts as an empty list, so nested attributes can be added without a null check unless
        /// the list is set to null.
        /// </summary>
        public List<Property> AdditionalProps { get; set; } = new List<Property>();
    }

    /// <summary>The attributes of a directory object as read from the directory.</summary>
    public class ObjectPropertiesDto
    {
        public string DistingusiedName { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// This also starts as an empty list.
        /// </summary>
        public List<Property> AdditionalProps { get; set; } = new List<Property>();
    }

    public class ProvisionedUserDto
    {
        /// <summary>
        /// Both levels are plain references with no defaults, so either one may be null.
        /// </summary>
        public RelatedExchangeUserDto RelatedExchangeUser { get; set; }
    }

    public class RelatedExchangeUserDto
    {
        public string RelatedMailboxUpn { get; set; }
    }

    /// <summary>
    /// Adds nothing to StatusDto and carries only the status fields.
    /// </summary>
    public class GeneralProperity : StatusDto
    {
    }
}
