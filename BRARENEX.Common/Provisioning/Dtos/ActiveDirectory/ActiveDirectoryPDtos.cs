// Provisioning DTOs of BRARENEX.Common.Provisioning.Dtos.ActiveDirectory, shared by the endpoints (004), the API (002) and the agents' stand-in.
// Written from their callers: only the members that code reads or sets; the others are empty contracts.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BRARENEX.Common.Provisioning.Dtos.ActiveDirectory
{
    /// <summary>
    /// As with every type in these files, only members marked DataMember are serialized. A missing
    /// IsEnabled arrives as false.
    /// </summary>
    [DataContract]
    public class ADOrganizationListObjectModePDto
    {
        [DataMember] public string OrganizationName { get; set; }
        [DataMember] public bool IsEnabled { get; set; }
    }

    /// <summary>
    /// Suffixes has no initializer, so it is null until assigned. Readers must handle null as well
    /// as an empty list.
    /// </summary>
    [DataContract]
    public class ADOrganizationUpnSuffixesPDto
    {
        [DataMember] public string OrganizationName { get; set; }
        [DataMember] public string OuPath { get; set; }
        [DataMember] public List<string> Suffixes { get; set; }
    }

    /// <summary>
    /// ExpiryDateTime is a non-nullable DateTime, so it always holds a value, default(DateTime)
    /// when never set. SetToNeverExpire is therefore a separate flag, not a null date, unlike the
    /// nullable pair in ExchangeUpdateAccountExpiryDatePDto.
    /// </summary>
    [DataContract]
    public class ADUpdateAccountExpiryDatePDto
    {
        [DataMember] public string OrganizationName { get; set; }
        [DataMember] public string DistinguishedName { get; set; }
        [DataMember] public DateTime ExpiryDateTime { get; set; }
        [DataMember] public bool SetToNeverExpire { get; set; }
        [DataMember] public bool RequirePasswordOnNextLogon { get; set; }
    }

    /// <summary>
    /// Declares no members, so it serializes with no data and carries only its type across the
    /// contract. ActiveDirectoryPasswordPropertiesPDto, ActiveDirectorySearchPDto and
    /// ExistingUsersPDto below are empty in the same way.
    /// </summary>
    [DataContract]
    public class ADUserUpnSuffixPDto
    {
    }

    /// <summary>
    /// ObjectType is plain text, so nothing in this type limits it to known object kinds.
    /// DistinguishedName, Name and OuPath are separate strings, and none is derived from another
    /// here.
    /// </summary>
    [DataContract]
    public class ActiveDirectoryObjectPDto
    {
        [DataMember] public string OrganizationName { get; set; }
        [DataMember] public string OuPath { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string ObjectType { get; set; }
        [DataMember] public string DistinguishedName { get; set; }
        [DataMember] public string DisplayName { get; set; }
        [DataMember] public string FirstName { get; set; }
        [DataMember] public string LastName { get; set; }
        [DataMember] public string EmailAddress { get; set; }
        [DataMember] public string UserPrincipalName { get; set; }
        [DataMember] public string Password { get; set; }
        [DataMember] public bool IsEnabled { get; set; }
    }

    /// <summary>
    /// All four members are plain strings, and this type checks none of them for format or
    /// presence. DomainController and RootOu also appear, under the same names, in
    /// ActiveDirectorySettingsPDto.
    /// </summary>
    [DataContract]
    public class ActiveDirectoryOrganizationPDto
    {
        [DataMember] public string OrganizationName { get; set; }
        [DataMember] public string ParentOu { get; set; }
        [DataMember] public string DomainController { get; set; }
        [DataMember] public string RootOu { get; set; }
    }

    [DataContract]
    public class ActiveDirectoryPasswordPropertiesPDto
    {
    }

    [DataContract]
    public class ActiveDirectorySearchPDto
    {
    }

    /// <summary>
    /// Carries a domain controller and root OU together with a UserName and Password pair. All are
    /// strings that arrive null when their elements are absent.
    /// </summary>
    [DataContract]
    public class ActiveDirectorySettingsPDto
    {
        [DataMember] public string DomainController { get; set; }
        [DataMember] public string RootOu { get; set; }
        [DataMember] public string UserName { get; set; }
        [DataMember] public string Password { get; set; }
    }

    /// <summary>
    /// UserName and UserPrincipalName are separate members, so the two values may differ and
    /// neither is computed from the other here. IsEnabled reads false when absent.
    /// </summary>
    [DataContract]
    public class ActiveDirectoryUserPDto
    {
        [DataMember] public string OrganizationName { get; set; }
        [DataMember] public string UserName { get; set; }
        [DataMember] public string UserPrincipalName { get; set; }
        [DataMember] public string FirstName { get; set; }
        [DataMember] public string LastName { get; set; }
        [DataMember] public string DisplayName { get; set; }
        [DataMember] public string Password { get; set; }
        [DataMember] public bool IsEnabled { get; set; }
    }

    /// <summary>
    /// Unlike ActiveDirectoryUserPDto, this type carries Description and Email but has no Password,
    /// UserPrincipalName or IsEnabled. A properties update sent with it cannot change those three.
    /// </summary>
    [DataContract]
    public class ActiveDirectoryUserPropertiesPDto
    {
        [DataMember] public string OrganizationName { get; set; }
        [DataMember] public string UserName { get; set; }
        [DataMember] public string FirstName { get; set; }
        [DataMember] public string LastName { get; set; }
        [DataMember] public string DisplayName { get; set; }
        [DataMember] public string Description { get; set; }
        [DataMember] public string Email { get; set; }
    }

    /// <summary>
    /// Users has no initializer and stays null until assigned, so readers should check it before
    /// iterating. It keeps the order and any duplicates exactly as sent.
    /// </summary>
    [DataContract]
    public class ActiveDirectoryUsersListPDto
    {
        [DataMember] public List<ActiveDirectoryUserPDto> Users { get; set; }
    }

    /// <summary>
    /// Repeats most of AdObjectPDto's fields and adds ManagedBy, but carries no OrganizationName or
    /// OuPath of its own.
    /// </summary>
    [DataContract]
    public class AdObjectDetailsPDto
    {
        [DataMember] public string Name { get; set; }
        [DataMember] public string ObjectType { get; set; }
        [DataMember] public string DistinguishedName { get; set; }
        [DataMember] public string DisplayName { get; set; }
        [DataMember] public string FirstName { get; set; }
        [DataMember] public string LastName { get; set; }
        [DataMember] public string EmailAddress { get; set; }
        [DataMember] public string UserPrincipalName { get; set; }
        [DataMember] public bool IsEnabled { get; set; }
        /// <summary>
        /// IsEnabled and IsActive are independent flags. Nothing here ties one to the other, and
        /// both read false when absent.
        /// </summary>
        [DataMember] public bool IsActive { get; set; }
        [DataMember] public string Office { get; set; }
        [DataMember] public string Department { get; set; }
        [DataMember] public string Company { get; set; }
        [DataMember] public string JobTitle { get; set; }
        [DataMember] public string PhoneNumber { get; set; }
        [DataMember] public string Description { get; set; }
        [DataMember] public string ManagedBy { get; set; }
    }

    /// <summary>
    /// Serves as the element type of AdObjectsListPDto and OrganizationObjectsPDto, so adding,
    /// renaming or removing a member here changes both lists' contracts at once.
    /// </summary>
    [DataContract]
    public class AdObjectPDto
    {
        [DataMember] public string OrganizationName { get; set; }
        [DataMember] public string OuPath { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string ObjectType { get; set; }
        [DataMember] public string DistinguishedName { get; set; }
        [DataMember] public string DisplayName { get; set; }
        [DataMember] public string FirstName { get; set; }
        [DataMember] public string LastName { get; set; }
        [DataMember] public string EmailAddress { get; set; }
        [DataMember] public string UserPrincipalName { get; set; }
        [DataMember] public bool IsEnabled { get; set; }
        [DataMember] public bool IsActive { get; set; }
        [DataMember] public string Office { get; set; }
        [DataMember] public string Department { get; set; }
        [DataMember] public string Company { get; set; }
        [DataMember] public string JobTitle { get; set; }
        [DataMember] public string PhoneNumber { get; set; }
        [DataMember] public string Description { get; set; }
    }

    /// <summary>
    /// TargetOu and DistinguishedName sit beside the Objects list. Objects has no initializer and
    /// is null until set.
    /// </summary>
    [DataContract]
    public class AdObjectsListPDto
    {
        [DataMember] public string OrganizationName { get; set; }
        [DataMember] public string DistinguishedName { get; set; }
        [DataMember] public string TargetOu { get; set; }
        [DataMember] public List<AdObjectPDto> Objects { get; set; }
    }

    /// <summary>
    /// DistinguishedNames is a List, so order and duplicates are kept exactly as sent, and nothing
    /// here removes repeats.
    /// </summary>
    [DataContract]
    public class AdObjectsPDto
    {
        [DataMember] public string OrganizationName { get; set; }
        [DataMember] public List<string> DistinguishedNames { get; set; }
    }

    /// <summary>
    /// NewPassword travels as a plain string member like every other field here, and this type
    /// applies no complexity check to it.
    /// </summary>
    [DataContract]
    public class AdUserPasswordPDto
    {
        [DataMember] public string OrganizationName { get; set; }
        [DataMember] public string DistinguishedName { get; set; }
        [DataMember] public string NewPassword { get; set; }
    }

    [DataContract]
    public class DomainControllerListPDto
    {
        [DataMember] public List<string> DomainControllers { get; set; }
    }

    [DataContract]
    public class ExistingUsersPDto
    {
    }

    /// <summary>
    /// ManagedBy is a single string, so one object carries at most one manager value for the object
    /// named by DistinguishedName.
    /// </summary>
    [DataContract]
    public class GroupMangaedByPDto
    {
        [DataMember] public string OrganizationName { get; set; }
        [DataMember] public string DistinguishedName { get; set; }
        [DataMember] public string ManagedBy { get; set; }
    }

    /// <summary>
    /// All four members are plain strings. SearchKey and ObjectType may be null or empty, and this
    /// type rejects neither.
    /// </summary>
    [DataContract]
    public class OrganizationObjectSearchPDto
    {
        [DataMember] public string OrganizationName { get; set; }
        [DataMember] public string OuPath { get; set; }
        [DataMember] public string ObjectType { get; set; }
        [DataMember] public string SearchKey { get; set; }
    }

    [DataContract]
    public class OrganizationObjectsPDto
    {
        [DataMember] public List<AdObjectPDto> Objects { get; set; }
    }

    [DataContract]
    public class OrganizationStatsInputPDto
    {
        [DataMember] public string OrganizationName { get; set; }
        [DataMember] public string OuPath { get; set; }
    }

    /// <summary>
    /// The four totals are int, so each reads 0 when absent and holds at most 2,147,483,647.
    /// OrganizationDn travels beside them as plain text.
    /// </summary>
    [DataContract]
    public class OrganizationStatsPDto
    {
        [DataMember] public string OrganizationDn { get; set; }
        [DataMember] public int TotalUsers { get; set; }
        [DataMember] public int TotalGroups { get; set; }
        [DataMember] public int TotalContacts { get; set; }
        [DataMember] public int TotalSubOus { get; set; }
    }

    /// <summary>
    /// ParentOu and Name are separate strings, so one object holds both parts as given, with no
    /// combined path.
    /// </summary>
    [DataContract]
    public class OrganizationSubOuPDto
    {
        [DataMember] public string OrganizationName { get; set; }
        [DataMember] public string ParentOu { get; set; }
        [DataMember] public string Name { get; set; }
    }

    [DataContract]
    public class OrganizationSuffixesPDto
    {
        [DataMember] public List<string> Suffixes { get; set; }
    }

    [DataContract]
    public class OrganizationUnitDnPDto
    {
        [DataMember] public string DistinguishedName { get; set; }
    }

    /// <summary>
    /// OrganizationalUnits, like DomainControllers and Suffixes in the neighbouring list types, is
    /// null until assigned.
    /// </summary>
    [DataContract]
    public class OrganizationalUnitListPDto
    {
        [DataMember] public List<string> OrganizationalUnits { get; set; }
    }

}
