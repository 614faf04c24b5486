/*
 * Models that the users pages bind to and show. UserModel holds one panel user or customer with
 * contact, billing, role, status and security fields. UserDetailsModel and BillingProfileModel
 * extend it, and BillingProfileModel is extended again by BillingProfileMailServiceModel and by a
 * class of the same name in the CustomerUsers namespace. Smaller types carry the users search,
 * short rows for pickers, the second sign-in level, future-billing contacts, profiles, ownership
 * and the customer tree. The only behavior is data-annotation validation on UserName,
 * ConfirmPassword and OwnerId, plus the PUID property, which stores its value in the public puid
 * field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Web.Models.Setting;
using BRARENEX.Web.Models.Common;
using BRARENEX.Web.Models.CustomField;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.User
{
    /// <summary>A panel user or customer as the users pages show and post it.</summary>
    public class UserModel
    {
        public int UserId { get; set; }
        /// <summary>Whether the user's account is active (the mail application's users).</summary>
        public bool UserAccountStatus { get; set; }
        /// <summary>
        /// Model validation fails when UserName is null, empty or only white space, since Required
        /// rejects empty strings by default.
        /// </summary>
        [Required]
        public string UserName { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Validation fails unless this value equals Password: "abc" against "abc" passes, while
        /// "abc" against "ABC" fails, since the comparison is case-sensitive.
        /// </summary>
        [Compare("Password")]
        public string ConfirmPassword { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string Company { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string StateProvince { get; set; }
        public string StateId { get; set; }
        /// <summary>
        /// Nullable, so an unselected country binds as null instead of 0; OriginalCountryId below
        /// has the same shape and is stored separately.
        /// </summary>
        public int? CountryId { get; set; }
        public int? OriginalCountryId { get; set; }
        public string ZipCode { get; set; }
        public string FaxNumber { get; set; }
        public string TelNumber { get; set; }
        public string Telephone { get; set; }
        public string MobileNumber { get; set; }
        public string BillingFirstName { get; set; }
        public string BillingLastName { get; set; }
        public string BillingAddress { get; set; }
        public string BillingZipCode { get; set; }
        public string BillingFaxNumber { get; set; }
        public int? BillingCountryId { get; set; }
        public string BillingEmail { get; set; }
        public string BillingStateProvince { get; set; }
        public string BillingCity { get; set; }
        public string BillingTelephone { get; set; }
        public string BillingCustomerName { get; set; }
        public string BillingLanguage { get; set; }
        /// <summary>The role the user gets (UserRoles id); "0" is no choice.</summary>
        public string RoleAssignedId { get; set; }
        /// <summary>
        /// An int kept apart from the string RoleAssignedId; nothing in this class keeps the two in
        /// step.
        /// </summary>
        public int RoleId { get; set; }
        public int OwnerId { get; set; }
        public int? SoldPlanId { get; set; }
        public int Status { get; set; }
        public bool IsActive { get; set; }
        public bool IsAdmin { get; set; }
        public DateTime? CreatedDate { get; set; }
        public bool IsAddUser { get; set; }
        public bool IsLeasedUser { get; set; }
        public bool IsFullModel { get; set; }
        public bool IsBillingAddressSame { get; set; }
        public bool IsCallFromAPI { get; set; }
        public bool IsSendCredentialEmail { get; set; }
        public string ThridLevelpassword { get; set; }
        public string password3Level { get; set; }
        public string userpwd { get; set; }
        /// <summary>The user's id at the telephone-number checks. A field under its lower-case name, since MVC binds names case-insensitively and two such properties would clash.</summary>
        public string puid;
        /// <summary>
        /// Reads and writes puid, so a value set through either name is read back through the
        /// other.
        /// </summary>
        public string PUID { get { return puid; } set { puid = value; } }
        public bool IsTwoFalevelAllow { get; set; }
        public TwoLevelModel TwoLevelType { get; set; }
        /// <summary>
        /// Created together with the model, so its members can be read on a new instance without a
        /// null check.
        /// </summary>
        public FutureBillingSettingModel futureBillingSetting { get; set; } = new FutureBillingSettingModel();
        /// <summary>
        /// countrylist and statelist start null and stay null until a caller fills them.
        /// </summary>
        public List<CountryModel> countrylist { get; set; }
        public List<StateModel> statelist { get; set; }
        public bool IsSearchApplied { get; set; }
        public string ResourceQuotaStatus { get; set; }
        public DateTime? RegistrationDate { get; set; }
        public DateTime? ExpirationDate { get; set; }
        public string BillingContactName { get; set; }
        public string BillingContactEmail { get; set; }
        public string UserType { get; set; }
        public string RoNo { get; set; }
        /// <summary>0 asks to disable the user, 1 to enable it.</summary>
        public int isDisable { get; set; }
        /// <summary>
        /// IsDisableUser, DisableUser and isDisable are three separately stored values; none is
        /// computed from another.
        /// </summary>
        public bool IsDisableUser { get; set; }
        public string DisableUser { get; set; }
        public int SelectedProfileOption { get; set; }
        public int? CurrentOrgId { get; set; }
        public double TotalMail { get; set; }
    }

    /// <summary>The search of the users list (one page of it).</summary>
    public class UsersSearchModel : PagedDataModel
    {
        public bool IsSearchApplied { get; set; }
        public string UserName { get; set; }
        public string ResourceQuotaStatus { get; set; }
        public DateTime? RegistrationDate { get; set; }
        public DateTime? ExpirationDate { get; set; }
        public string BillingContactName { get; set; }
        public string BillingContactEmail { get; set; }
        public int Status { get; set; }
        public string UserType { get; set; }
        public string RoNo { get; set; }
        public string BillingLanguage { get; set; }
        /// <summary>
        /// Left null until set, so a caller must tell an empty list from no list.
        /// </summary>
        public List<CustomFieldModel> CustomFields { get; set; }
    }

    public class UserShortModel
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string Company { get; set; }
    }

    public class UserSelectionModel
    {
        /// <summary>
        /// One page of short user rows; TotalCount is a separate value, not derived from the list's
        /// length.
        /// </summary>
        public List<UserShortModel> EntityList { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>The second sign-in level a user may be given.</summary>
    public class TwoLevelModel
    {
        public bool ShowEditLevel { get; set; }
        public bool ShowClearLevel { get; set; }
        /// <summary>
        /// A flag of its own, stored apart from the IsTwoFalevelAllow on UserModel.
        /// </summary>
        public bool IsTwoFalevelAllow { get; set; }
        public string UnlockedFor { get; set; }
        public string UnlocktForValue { get; set; }
        public string SettingReference { get; set; }
        public DateTime? CreatedDate { get; set; }
        public DateTime? UpdatedDate { get; set; }
    }

    public class FutureBillingSettingModel
    {
        public bool IsAuthPhone { get; set; }
        public bool IsAuthEmail { get; set; }
        public string SecurityPhone { get; set; }
        public string SecondaryBillingPhone { get; set; }
        public string SecurityEmail { get; set; }
        public string SecondaryBillingEmail { get; set; }
    }

    /// <summary>A user's general profile (name and e-mail).</summary>
    public class UserProfileModel : PaginationModel
    {
        /// <summary>
        /// UserId and Id are two separately stored values here, unlike SkypeUserModel, where Id is
        /// an alias of UserId.
        /// </summary>
        public int UserId { get; set; }
        /// <summary>A row of the distribution-list settings page's choices: its number and name.</summary>
        public int Id { get; set; }
        public string Name { get; set; }
        public string FullName { get; set; }
        public string EmailPrimary { get; set; }
        public string UserName { get; set; }
    }

    public class UserDashBoardTabModel
    {
        public string UserName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string Company { get; set; }
        public int? CountryId { get; set; }
        public string City { get; set; }
        public string StateProvince { get; set; }
        public bool IsActive { get; set; }
        public string Telephone { get; set; }
        public string Address { get; set; }
        public string ZipCode { get; set; }
        public string FaxNumber { get; set; }
        public string Mobile { get; set; }
        public DateTime? ActivationDate { get; set; }
        public DateTime? CreationDate { get; set; }
    }

    /// <summary>
    /// Inherits every UserModel field and validation rule, including the Required UserName and the
    /// Password match check.
    /// </summary>
    public class UserDetailsModel : UserModel
    {
        /// <summary>The login the user signed in with, and whether the user may see the Skype users.</summary>
        public string UserIdentity { get; set; }
        public bool HasUserViewFeasibility { get; set; }
        public string PlanDescription { get; set; }
        public string PlanMigrationStatus { get; set; }
        public bool IsSpanish { get; set; }
        public List<StateModel> StatesList { get; set; }
    }

    /// <summary>A user who takes the ownership (its id and name).</summary>
    public class ChangeOwnershipModel
    {
        public int UserId { get; set; }
        /// <summary>
        /// Being nullable, an absent owner stays null and fails Required; a non-nullable int would
        /// hold 0 and never count as missing.
        /// </summary>
        [Required]
        public int? OwnerId { get; set; }
        public string UserName { get; set; }
    }

    public class OwnershipModel
    {
        /// <summary>
        /// A plain int, unlike the nullable OwnerId of ChangeOwnershipModel, so an unset value
        /// reads 0.
        /// </summary>
        public int OwnerId { get; set; }
        public string UserName { get; set; }
        public string CompanyName { get; set; }
    }

    public class CustomerFamilyTreeModel
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
        /// <summary>
        /// Each row names its owner by OwnerId, so rows can be linked into a tree by matching one
        /// row's OwnerId with another's UserId.
        /// </summary>
        public int OwnerId { get; set; }
        public string FullName { get; set; }
    }

    public class UserNameModel
    {
        public string UsernameFilter { get; set; }
    }

    /// <summary>A contact and address a user is billed at.</summary>
    public class BillingProfileModel : UserModel
    {
        /// <summary>
        /// Adds the profile's own id, the user it belongs to and whether it is the default to every
        /// UserModel field, so the Required UserName and the Password match check apply here too.
        /// </summary>
        public int BillingProfileId { get; set; }
        public int ReferenceUserId { get; set; }
        public bool IsDefault { get; set; }
        public bool IsAddRequest { get; set; }
        /// <summary>
        /// Country and state choices for the form; both start null.
        /// </summary>
        public List<CountryModel> CountryIdDropLookup { get; set; }
        public List<StateModel> StateProvinceDropLookup { get; set; }
    }

    /// <summary>A billing profile as the API answers it.</summary>
    public class BillingProfileMailServiceModel : BillingProfileModel
    {
    }
}

namespace BRARENEX.Web.Models.CustomerUsers
{
    /// <summary>A customer's billing profile (its credit card) as the credit-card page posts it.</summary>
    public class BillingProfileModel : User.BillingProfileModel
    {
    }
}
