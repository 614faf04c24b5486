/*
 * Defines the shapes that the Active Directory pages bind from forms and exchange with the API as
 * JSON through Newtonsoft.Json. JsonProperty attributes map the API's field names onto the pages'
 * own property names. JsonIgnore properties give a second name to the same storage, so that
 * storage is neither written nor read twice. Collections start as empty lists or arrays, so a
 * response that leaves them out reads as empty rather than null. The empty ...OperationModel
 * subclasses add no members and serialize exactly like their bases.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Web.Models.Organizations;
using BRARENEX.Web.Models.Shared;
using Newtonsoft.Json;

namespace BRARENEX.Web.Models.ActiveDirectory
{
    /// <summary>The Active Directory pages' models, read from and sent to the API's active-directory and organizations routes.</summary>
    public class ActiveDirectorySearchModel
    {
        /// <summary>
        /// Paging is 1-based. When the caller sets neither value, the search asks for the first
        /// page of ten rows.
        /// </summary>
        public int OrganizationId { get; set; }
        public int PageNo { get; set; } = 1;
        public int PageSize { get; set; } = 10;
        public string SearchTerm { get; set; }
    }

    /// <summary>A trusted Active Directory (the API's trust: its id, display name and domain controller).</summary>
    public class ActiveDirectoryModel : Operation
    {
        /// <summary>
        /// The wire name and the property name differ. Renaming the property leaves the JSON
        /// unchanged, while changing this attribute stops the API's trust id from binding.
        /// </summary>
        [JsonProperty("ActiveDirectoryTrustId")]
        public int ADTrustId { get; set; }
        /// <summary>
        /// Holds the API's DisplayName, and TrustDomainName below holds its DomainController.
        /// </summary>
        [JsonProperty("DisplayName")]
        public string TrustOrganization { get; set; }
        [JsonProperty("DomainController")]
        public string TrustDomainName { get; set; }
        /// <summary>
        /// The properties from here down carry no attribute, so they travel under their own names.
        /// </summary>
        public string TrustType { get; set; }
        public bool IsAdInTrust { get; set; }
        public string ADAdmin { get; set; }
        public string ADAdminPassword { get; set; }
        public string ServerIp { get; set; }
    }

    /// <summary>
    /// Adds nothing, so it serializes and binds exactly as ActiveDirectoryModel.
    /// </summary>
    public class ActiveDirectoryOperationModel : ActiveDirectoryModel
    {
    }

    public class ActiveDirectoryListModel : Operation
    {
        [JsonProperty("ActiveDirectoryList")]
        public List<ActiveDirectoryModel> ADTrustList { get; set; } = new List<ActiveDirectoryModel>();
        /// <summary>
        /// Alias of ADTrustList: reading or setting it touches the same list. JsonIgnore keeps the
        /// list from being written a second time under this name. Setting the alias to null also
        /// nulls ADTrustList.
        /// </summary>
        [JsonIgnore]
        public List<ActiveDirectoryModel> ADTrustsSelectedList { get { return ADTrustList; } set { ADTrustList = value; } }
        /// <summary>
        /// Read from the API's TotalRecords and held apart from ADTrustList.Count, which counts
        /// only the items received.
        /// </summary>
        [JsonProperty("TotalRecords")]
        public int TotalCount { get; set; }
    }

    public class ActiveDirectoryTrustOrganizationModel
    {
        [JsonProperty("OrganizationId")]
        public int ADTrustOrgId { get; set; }
        /// <summary>
        /// The API's OrganizationName binds to this property as spelled. TrustOrganizationName
        /// below reads and writes the same value and is left out of JSON.
        /// </summary>
        [JsonProperty("OrganizationName")]
        public string TrustOrgangizationName { get; set; }
        [JsonIgnore]
        public string TrustOrganizationName { get { return TrustOrgangizationName; } set { TrustOrgangizationName = value; } }
    }

    public class ActiveDirectoryTrustOrganizationListModel : Operation
    {
        [JsonProperty("ActiveDirectoryTrustId")]
        public int ADTrustId { get; set; }
        /// <summary>
        /// Starts as a zero-length array, so Length is 0 instead of a null reference when the
        /// answer has no Organizations. An array cannot grow, so adding an organization means
        /// assigning a new array, either here or through TrustOrganizations.
        /// </summary>
        public ActiveDirectoryTrustOrganizationModel[] Organizations { get; set; } = new ActiveDirectoryTrustOrganizationModel[0];
        [JsonIgnore]
        public ActiveDirectoryTrustOrganizationModel[] TrustOrganizations { get { return Organizations; } set { Organizations = value; } }
    }

    public class ActiveDirectoryTrustOrganizationOperationModel : ActiveDirectoryTrustOrganizationListModel
    {
    }

    /// <summary>The search of the organizations and sub-OUs lists.</summary>
    public class ActiveDirectoryOrganizationSearchModel
    {
        public int PageNo { get; set; } = 1;
        public int PageSize { get; set; } = 10;
        public string SortText { get; set; }
        public int OrderBy { get; set; }
        public string SearchTerm { get; set; }
        public int OrganizationId { get; set; }
        public string ParentOuDn { get; set; }
    }

    public class ActiveDirectoryOrganizationsModel : Operation
    {
        public List<ActiveDirectoryOrganizationOperationModel> Organizations { get; set; } = new List<ActiveDirectoryOrganizationOperationModel>();
        public int TotalRecords { get; set; }
    }

    /// <summary>The add-organization form.</summary>
    public class ActiveDirectoryOrganizationModel : TemplateModel
    {
        /// <summary>
        /// Model validation fails when SystemName is null, empty or only white space, because
        /// Required rejects empty strings by default.
        /// </summary>
        [Required]
        public string SystemName { get; set; }
        public string DisplayName { get; set; }
        public string OrganizationSuffix { get; set; }
        public int ParentId { get; set; }
        public int ServerRoleId { get; set; }
        public int OwnerId { get; set; }
        /// <summary>
        /// Only the form has IsDomainGrid; ActiveDirectoryOrganizationOperationModel below lacks
        /// it.
        /// </summary>
        public bool IsDomainGrid { get; set; }
    }

    /// <summary>An organization as the API adds it (POST organizations/active-directory) and answers it.</summary>
    public class ActiveDirectoryOrganizationOperationModel : Operation
    {
        /// <summary>
        /// Mirrors the form's fields plus OrganizationId, but the two types share no base. Copying
        /// a form into it means setting each field by hand, and IsDomainGrid is dropped along the
        /// way.
        /// </summary>
        public int OrganizationId { get; set; }
        public string SystemName { get; set; }
        public string DisplayName { get; set; }
        public string OrganizationSuffix { get; set; }
        public int ParentId { get; set; }
        public int ServerRoleId { get; set; }
        public int OwnerId { get; set; }
    }

    /// <summary>The add-sub-OU form, as the API adds it (POST organizations/active-directory/sub-ou).</summary>
    public class ActiveDirectorySubOuModel : Operation
    {
        public int OrganizationId { get; set; }
        /// <summary>
        /// OrganizationName and OrganizationOperationId are JsonIgnore, so they stay on the page
        /// and are never sent. ParentOuPath goes out as ParentOu.
        /// </summary>
        [JsonIgnore]
        public string OrganizationName { get; set; }
        [JsonProperty("ParentOu")]
        public string ParentOuPath { get; set; }
        [Required]
        public string SystemName { get; set; }
        [JsonIgnore]
        public int OrganizationOperationId { get; set; }
    }

    public class ActiveDirectorySubOuOperationModel : ActiveDirectorySubOuModel
    {
    }

    /// <summary>The Active Directory part of the organizations' import (ImportOrganizationsModel, the import call of ActiveDirectoryOrganizationServiceClient).</summary>
    public class ImportADOrganizationModel
    {
    }

    public class ActiveDirectorySelectedOuModel
    {
        public int Id { get; set; }
        public string Default { get; set; }
        public string Selected { get; set; }
    }

    /// <summary>An organizational unit of the API's answers (name and path).</summary>
    public class OrganizationalUnitModel
    {
        public string Name { get; set; }
        /// <summary>
        /// The API's OuPath binds here as Path.
        /// </summary>
        [JsonProperty("OuPath")]
        public string Path { get; set; }
        public bool IsRootOu { get; set; }
    }

    public class OrganizationalUnitListModel : Operation
    {
        public List<OrganizationalUnitModel> OrganizationalUnits { get; set; } = new List<OrganizationalUnitModel>();
        [JsonIgnore]
        public List<OrganizationalUnitModel> SubOus { get { return OrganizationalUnits; } set { OrganizationalUnits = value; } }
    }

    /// <summary>A sub-OU of an organization as the sub-OUs list shows it.</summary>
    public class SubOuModel
    {
        public int SubOuId { get; set; }
        public int ParentSubOuId { get; set; }
        public string Title { get; set; }
        public string DomainName { get; set; }
        public string Address { get; set; }
        public string AutoDiscoverServer { get; set; }
        public string Role { get; set; }
        public int ChildIds { get; set; }
        public string CompanyName { get; set; }
        public bool ModernAuthentication { get; set; }
        public bool IsRootOu { get; set; }
    }

    public class SubOuListModel : Operation
    {
        public List<SubOuModel> SubOUList { get; set; } = new List<SubOuModel>();
        /// <summary>
        /// TotalCount is a separate number from SubOUList.Count and is kept as the API sends it.
        /// </summary>
        public int TotalCount { get; set; }
    }

    /// <summary>The connection settings of a directory (POST active-directory/ous).</summary>
    public class ExchangeSettingsModel
    {
        public string ExchangeServerType { get; set; }
        public string ServerIp { get; set; }
        public string Host { get; set; }
        public string DomainController { get; set; }
        public string ADAdmin { get; set; }
        public string ADPassword { get; set; }
        public string ParentOU { get; set; }
        public bool WebRole { get; set; }
    }

    public class ActiveDirectorySettingsModel
    {
        public string ServerIp { get; set; }
        public string ADAdmin { get; set; }
        public string ADAdminPassword { get; set; }
        public string DomainController { get; set; }
    }

    public class DomainControllerModel
    {
        public string Name { get; set; }
        public string Fqdn { get; set; }
    }

    public class DomainControllerListModel : Operation
    {
        /// <summary>
        /// Reads the API's DomainControllers array of objects. In C#, the name DomainControllers
        /// belongs to the ignored string list below.
        /// </summary>
        [JsonProperty("DomainControllers")]
        public List<DomainControllerModel> Controllers { get; set; } = new List<DomainControllerModel>();
        [JsonIgnore]
        public List<string> DomainControllers => Controllers.ConvertAll(c => c.Fqdn ?? c.Name);
    }

    /// <summary>The organization an object tree starts at.</summary>
    public class OrganizationDashboardModel : Operation
    {
        /// <summary>
        /// No initializer, so Organization is null until the API's answer or the caller sets it.
        /// </summary>
        public OrganizationModel Organization { get; set; }
    }

    public class AdObjectsTreeviewModel
    {
        public int OrganizationId { get; set; }
        public string ObjectType { get; set; }
        public string ObjName { get; set; }
        public string OuPath { get; set; }
    }

    public class AdObjectsFilterModel
    {
        public string CanonicalFilter { get; set; }
        public string HiddenFilter { get; set; }
        public string NamingContext { get; set; }
        public int NdrLimit { get; set; }
        public string ObjectClass { get; set; }
        public string OuPath { get; set; }
        public string PropertyFilter { get; set; }
        public string Scope { get; set; }
        /// <summary>
        /// Attributes has no initializer and stays null unless set, unlike most lists in this file.
        /// </summary>
        public List<string> Attributes { get; set; }
    }

    public class AdObjectsListingModel
    {
        public AdObjectModel AdRootObject { get; set; }
        /// <summary>
        /// AdRootObject starts null, while the two lists start empty.
        /// </summary>
        public List<AdObjectModel> AdRootObjects { get; set; } = new List<AdObjectModel>();
        public List<AdObjectModel> AdPagedObjects { get; set; } = new List<AdObjectModel>();
    }

    public class AdObjectsTreeviewListModel : Operation
    {
        public AdObjectsListingModel AdObjectsListing { get; set; } = new AdObjectsListingModel();
    }

    /// <summary>A node of the object tree.</summary>
    public class ActiveDirectoryTreeModel
    {
        public string NodeId { get; set; }
        public string Name { get; set; }
        public string DistinguishedName { get; set; }
        public string ObjectClass { get; set; }
        public string EmailAddress { get; set; }
    }

    /// <summary>A row of the objects list of an OU.</summary>
    public class ActiveDirectoryListingModel
    {
        /// <summary>
        /// Defaults to an empty string, so a row whose Guid is never set carries an empty value,
        /// not null.
        /// </summary>
        public string Guid { get; set; } = string.Empty;
        public string Name { get; set; }
        public string DistinguishedName { get; set; }
        public string ObjectClass { get; set; }
        public string EmailAddress { get; set; }
    }

    public class AdObjectSearchModel
    {
        public bool FilterByExchangeObject { get; set; }
        public bool FilterByExchangeObjectVisible { get; set; }
        public bool IsFilterByExchangeObjectVisible { get; set; }
        /// <summary>
        /// Starts as an empty list, so filters can be added without a null check.
        /// </summary>
        public List<string> ObjectTypeFilter { get; set; } = new List<string>();
        public string Scope { get; set; }
        public int OrganizationId { get; set; }
        public string ObjectType { get; set; }
        /// <summary>
        /// Defaults to 1000. LetterFilter and SortAsc default to empty strings, not null, and
        /// SortAsc is text rather than a bool.
        /// </summary>
        public int PagingLimit { get; set; } = 1000;
        public int SearchCols { get; set; }
        public int SortCol { get; set; }
        public string LetterFilter { get; set; } = string.Empty;
        public string SortAsc { get; set; } = string.Empty;
        public string SearchKeyword { get; set; }
    }

    /// <summary>The details of one directory object (GET active-directory/organizations/{id}/objects/details).</summary>
    public class AdObjectDetails
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string ObjectType { get; set; }
        public string DistinguishedName { get; set; }
        public string EmailAddress { get; set; }
        public string UserPrincipalName { get; set; }
        public bool IsEnabled { get; set; }
        public string ParentType { get; set; }
        public string ObjectOrgName { get; set; }
        /// <summary>
        /// The dates arrive and stay as strings. Nothing here parses them, so their format is
        /// whatever the API sends.
        /// </summary>
        public string WhenCreated { get; set; }
        public string WhenChanged { get; set; }
        public string AccountType { get; set; }
    }

    public class AdObjectDetailsResultModel : Operation
    {
        /// <summary>
        /// Null when the answer carries no ObjectDetail.
        /// </summary>
        public AdObjectDetails ObjectDetail { get; set; }
    }

    public class AdObjectPropertiesModel
    {
        public int OrgId { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string DistinguishedName { get; set; }
        public string EmailAddress { get; set; }
        public string UserPrincipalName { get; set; }
        public string IpPhone { get; set; }
        public string LegacyExchangeDn { get; set; }
    }

    public class AdObjectAttributeModel
    {
        public string Name { get; set; }
        public string Value { get; set; }
        /// <summary>
        /// Each attribute has two separate flags, one for user creation and one for server
        /// creation; both default to false.
        /// </summary>
        public bool IsVisibleForUserCreation { get; set; }
        public bool IsVisibleForServerCreation { get; set; }
    }

    public class AdObjectSchemaModel
    {
        public AdObjectAttributeModel[] Attributes { get; set; } = new AdObjectAttributeModel[0];
    }

    public class AdObjectSchemaResultModel : Operation
    {
        /// <summary>
        /// Both levels start filled, so ADObjectSchema.Attributes.Length is 0 rather than a null
        /// reference when the answer has no schema.
        /// </summary>
        public AdObjectSchemaModel ADObjectSchema { get; set; } = new AdObjectSchemaModel();
    }

    public class OuObjectOperationsModel
    {
        /// <summary>
        /// ObjectAttributes has no initializer and is null until set.
        /// </summary>
        public AdObjectAttributeModel[] ObjectAttributes { get; set; }
        public string Ou { get; set; }
        public string ObjectClass { get; set; }
    }

    /// <summary>The general profile of an object as its form posts it.</summary>
    public class AdObjectProfileModel
    {
        public int OrganizationId { get; set; }
        public string ObjectClass { get; set; }
        public string DistinguishedName { get; set; }
        public string Guid { get; set; }
        public string DisplayName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string EmailAddress { get; set; }
        public string Office { get; set; }
        public string Department { get; set; }
        public string Company { get; set; }
        public string JobTitle { get; set; }
        public string PhoneNumber { get; set; }
    }

    /// <summary>The general profile the API changes (PUT active-directory/organizations/{id}/objects/general-profile).</summary>
    public class AdUserOperationsModel : AdObjectProfileModel
    {
        /// <summary>
        /// A get-only copy of Guid, sent under the API's name DdObjectGudId. Newtonsoft writes
        /// get-only properties, so the value goes out twice: once as Guid and once under this name.
        /// When reading, only Guid can take the value.
        /// </summary>
        [JsonProperty("DdObjectGudId")]
        public string ObjectGuid => Guid;
    }

    /// <summary>
    /// This class and ActiveDirectoryGroupOperationsModel add nothing, so both also carry the extra
    /// DdObjectGudId field.
    /// </summary>
    public class ActiveDirectoryServerOperationsModel : AdUserOperationsModel
    {
    }

    public class ActiveDirectoryGroupOperationsModel : AdUserOperationsModel
    {
    }

    public class ADUserAccountOperationsModel
    {
        public int OrganizationId { get; set; }
        public int AccountSettings { get; set; }
        /// <summary>
        /// Dn travels as UserDn.
        /// </summary>
        [JsonProperty("UserDn")]
        public string Dn { get; set; }
        public string Guid { get; set; }
        public string OuPath { get; set; }
        /// <summary>
        /// The password flags are strings. Only IsPwdNeverExpired and IsPwdChangeRequired are
        /// turned into bools below; IsPwdExpired stays text.
        /// </summary>
        public string IsPwdChangeRequired { get; set; }
        public string IsPwdExpired { get; set; }
        public string IsPwdNeverExpired { get; set; }
        /// <summary>
        /// True only for the exact, case-sensitive text True. "True" gives true, while "true", null
        /// or "1" give false. Being get-only, these two bools are also written to JSON.
        /// </summary>
        public bool SetToNeverExpire => IsPwdNeverExpired == "True";
        public bool RequirePasswordOnNextLogon => IsPwdChangeRequired == "True";
    }

    /// <summary>A member, group or manager as a picker lists it.</summary>
    public class MemberOfModel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Text { get; set; }
    }

    public class ObjectMemberOfModel : Operation
    {
        /// <summary>
        /// The API's Items array binds here.
        /// </summary>
        [JsonProperty("Items")]
        public List<AdObjectModel> ObjectMemberOf { get; set; } = new List<AdObjectModel>();
    }

    public class ObjectManagedByModel : Operation
    {
        public string ManagedBy { get; set; }
        /// <summary>
        /// ManagedBy holds one value, and ObjectManagedBy holds the list of objects, which starts
        /// empty.
        /// </summary>
        public List<AdObjectModel> ObjectManagedBy { get; set; } = new List<AdObjectModel>();
    }

    public class GroupMembersModel : Operation
    {
        /// <summary>
        /// The API's Items array binds here as GroupMembers.
        /// </summary>
        [JsonProperty("Items")]
        public List<AdObjectModel> GroupMembers { get; set; } = new List<AdObjectModel>();
    }

    /// <summary>The objects a group or an object is given (the API's AdObjectsListDto).</summary>
    public class ActiveDirectoryMemberOfsModel
    {
        public int OrganizationId { get; set; }
        public string DistinguishedName { get; set; }
        /// <summary>
        /// Starts empty. The subclass ActiveDirectoryGroupMembersModel reuses the same three
        /// fields.
        /// </summary>
        public List<AdObjectModel> Items { get; set; } = new List<AdObjectModel>();
    }

    public class ActiveDirectoryGroupMembersModel : ActiveDirectoryMemberOfsModel
    {
    }

    public class ActiveDirectoryManagedByModel
    {
        public int OrganizationId { get; set; }
        public string DistinguishedName { get; set; }
        public string ManagedBy { get; set; }
    }

    /// <summary>A move of objects to another OU or organization (PUT active-directory/organizations/{id}/objects/move).</summary>
    public class ActiveDirectoryMoveOperationModel
    {
        public int OrganizationId { get; set; }
        public string ObjectType { get; set; }
        /// <summary>
        /// AdObjects has no initializer and is null unless set. DestinationOu is sent as
        /// DestinationOUPath.
        /// </summary>
        public IList<AdObjectModel> AdObjects { get; set; }
        [JsonProperty("DestinationOUPath")]
        public string DestinationOu { get; set; }
        public int OrgDestination { get; set; }
        public string SelectedOuType { get; set; }
    }

    public class ActiveDirectoryObjectsModel
    {
        public string Guid { get; set; }
        public string Name { get; set; }
        public string DistinguishedName { get; set; }
        public string ObjectType { get; set; }
        public int TotalCount { get; set; }
        /// <summary>
        /// Each node holds child nodes of the same type in a list that starts empty. A tree of any
        /// depth built from defaults therefore ends in empty lists rather than nulls. TotalCount is
        /// stored, not counted from the list.
        /// </summary>
        public List<ActiveDirectoryObjectsModel> ListOfObjects { get; set; } = new List<ActiveDirectoryObjectsModel>();
    }

    public class ListOfObjectsModel : Operation
    {
        public ActiveDirectoryObjectsModel ListOfObjects { get; set; } = new ActiveDirectoryObjectsModel();
    }

    public class OrganizationSuffixOperationModel
    {
        public int OrganizationId { get; set; }
        /// <summary>
        /// ADSuffix travels as OrgSuffix.
        /// </summary>
        [JsonProperty("OrgSuffix")]
        public string ADSuffix { get; set; }
        public string OuPath { get; set; }
    }

    /// <summary>The use of one resource (counted objects of an organization).</summary>
    public class QuotaResourceModel
    {
        public string Name { get; set; }
        public int TotalAllocation { get; set; }
        public int Used { get; set; }
        /// <summary>
        /// Available is stored like the other figures, not computed, so nothing keeps it equal to
        /// TotalAllocation minus Used.
        /// </summary>
        public int Available { get; set; }
        public int SuperUsed { get; set; }
        public int NormalUsed { get; set; }
        public int WarningUsed { get; set; }
        public int ProhibitUsed { get; set; }
    }

    public class ResourceStatsModel : QuotaResourceModel
    {
        /// <summary>
        /// Adds counters for disabled, mailbox, group, admin and contact objects to the quota
        /// figures.
        /// </summary>
        public int Disabled { get; set; }
        public int MailboxUsers { get; set; }
        public int Groups { get; set; }
        public int AdminCount { get; set; }
        public int Contacts { get; set; }
    }

    public class StatsModel
    {
        public int OuId { get; set; }
        public string OuName { get; set; }
        public int TotalAllocation { get; set; }
        public int SuperUsed { get; set; }
        public int NormalUsed { get; set; }
        public int WarningUsed { get; set; }
        public int ProhibitUsed { get; set; }
        public int ItemIndex { get; set; }
        /// <summary>
        /// ResourceStats has no initializer and is null until set.
        /// </summary>
        public List<QuotaResourceModel> ResourceStats { get; set; }
    }

    public class ResourceQuotasModel : Operation
    {
        public List<QuotaResourceModel> QuotaResources { get; set; } = new List<QuotaResourceModel>();
    }

    public class SubOusStatsModel : Operation
    {
        /// <summary>
        /// Valid has no initializer, so it is null when the answer lacks it.
        /// </summary>
        public List<StatsModel> Valid { get; set; }
    }
}
