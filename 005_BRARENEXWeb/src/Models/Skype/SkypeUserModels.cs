/*
 * Holds the data of the Skype users pages as plain models. SkypeUserModel carries one user, and
 * other types reuse it: SkypeUsersModel holds a paged list of them, SkypeBulkUsersModel a list of
 * bulk rows, and SkypeUserDashboardModel inherits from it. Most types extend TemplateModel or
 * PaginationModel and only add fields. The only computed members are the Id alias of UserId and
 * SipDomain, which is worked out from SipAddress on every read. The only method,
 * CheckFeasibilityModel.FormatObjectTags, pulls the {tag} names out of an object format string,
 * and no type shares state with another.
 */
using System.Collections.Generic;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Skype
{
    /// <summary>A Skype user (the API's Skype user) and what the users pages set on it.</summary>
    public class SkypeUserModel : TemplateModel
    {
        public int UserId { get; set; }
        /// <summary>
        /// Has no storage of its own: reading Id returns UserId and setting Id writes UserId. A
        /// binder that fills either name therefore sets the same value, so setting Id to 7 makes
        /// UserId 7.
        /// </summary>
        public int Id { get => UserId; set => UserId = value; }
        public int OrganizationId { get; set; }
        public string OrganizationType { get; set; }
        public string UserName { get; set; }
        /// <summary>
        /// SipDomain is derived from this value on every read and keeps the text after the first
        /// '@'. So "a@b" gives "b" and "a@b@c" gives "b@c". With no '@', IndexOf gives -1, the
        /// start becomes 0 and the whole address comes back. A null address gives null through the
        /// ?. operator.
        /// </summary>
        public string SipAddress { get; set; }
        /// <summary>The SIP domain of the user's address (the API asks for both).</summary>
        public string SipDomain => SipAddress?.Substring(SipAddress.IndexOf('@') + 1);
        public string Password { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string DisplayName { get; set; }
        public int CountryId { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string JobTitle { get; set; }
        public string Company { get; set; }
        public string Department { get; set; }
        public string OfficeName { get; set; }
        public string IpPhonePolicy { get; set; }
        public int IpPhonePolicyProfileId { get; set; }
        public string SecondaryPhoneNumber { get; set; }
        public string UserPincode { get; set; }
        public bool CreateSkypeOnly { get; set; }
        public bool IsFederated { get; set; }
        public int LineURIId { get; set; }
        public string LineURI { get; set; }
        /// <summary>
        /// Left uninitialized, so it is null until filled, unlike SkypeUserPolicyList below, which
        /// starts as an empty list.
        /// </summary>
        public List<LineUriModel> LineURIs { get; set; }
        public string UserPathName { get; set; }
        public bool IsArchived { get; set; }
        public bool IsCleanedUp { get; set; }
        public bool IsPendingDelete { get; set; }
        public bool IsTeamMember { get; set; }
        public bool EnableUserVoicemail { get; set; }
        public bool EnterpriseVoiceEnabled { get; set; }
        public bool ThrottleAsServer { get; set; }
        public string AdminDescription { get; set; }
        public string CreatedByName { get; set; }
        public int CreatedBy { get; set; }
        public int UsersCount { get; set; }
        /// <summary>
        /// Starts as an empty list, so a new model can be enumerated or added to without a null
        /// check; each item pairs a Key with a Policy.
        /// </summary>
        public List<SkypeUserPolicyItemModel> SkypeUserPolicyList { get; set; } = new List<SkypeUserPolicyItemModel>();
        public string SelectedClientPolicyProfileId { get; set; }
        public string SelectedDialPlanPolicyProfileId { get; set; }
        public string SelectedExternalAccessPolicyId { get; set; }
        public string SelectedLobbyPolicyId { get; set; }
        public string SelectedArchivingPolicyId { get; set; }
        public string SelectedPinPolicyId { get; set; }
        public string SelectedMobilityPolicyId { get; set; }
    }

    /// <summary>A policy of a user's policy list: its kind (Key, see SkypePolicyProfiledIds) and the policy.</summary>
    public class SkypeUserPolicyItemModel
    {
        public string Key { get; set; }
        public string Policy { get; set; }
    }

    /// <summary>An organization's Skype users page.</summary>
    public class SkypeUsersModel : TemplateModel
    {
        public int OrganizationId { get; set; }
        public string Organization { get; set; }
        public int OrganizationParentId { get; set; }
        public PagedList<SkypeUserModel> PagedList { get; set; }
    }

    /// <summary>A Skype user's page: its state and general profile.</summary>
    public class EditSkypeUserModel : TemplateModel
    {
        public int UserId { get; set; }
        public int OrganizationId { get; set; }
        public string OrganizationType { get; set; }
        public bool IsArchived { get; set; }
        public bool IsCleanedUp { get; set; }
        public bool IsPendingDelete { get; set; }
        public string UserPathName { get; set; }
        public bool IsUserInServer { get; set; }
        /// <summary>
        /// Created together with the model, so views can read the general profile's members on a
        /// fresh instance without a null check.
        /// </summary>
        public SkypeGeneralProfileModel SkypeUserGeneralProfile { get; set; } = new SkypeGeneralProfileModel();
    }

    public class AddSkypeUserModel : TemplateModel
    {
        public int OrganizationId { get; set; }
        public string OrganizationType { get; set; }
        public IEnumerable<AyncComboboxDataOptionModel> TelephonyType { get; set; }
    }

    public class SkypeUserResetPasswordModel : TemplateModel
    {
        public int UserId { get; set; }
        public string OrganizationType { get; set; }
    }

    /// <summary>
    /// Adds nothing, so each bulk row carries every SkypeUserModel field, including the Id alias
    /// and the SipDomain derived from its address.
    /// </summary>
    public class SkypeBulkUserModel : SkypeUserModel { }

    public class SkypeBulkUsersModel : TemplateModel
    {
        public int OrganizationId { get; set; }
        public string OrganizationType { get; set; }
        /// <summary>
        /// Neither list in this model is initialized; both are null until set.
        /// </summary>
        public List<string> ObjectPlaceHolders { get; set; }
        public List<SkypeBulkUserModel> SkypeBulkUsers { get; set; }
    }

    public class BrowseCSVFileModel : TemplateModel
    {
        public int OrganizationId { get; set; }
    }

    public class SkypeUserManageDelegatesModel : TemplateModel
    {
        public int UserId { get; set; }
        public int OrganizationId { get; set; }
        public string ErrorMessage { get; set; }
        public string IsForwardDelegate { get; set; }
        public List<SkypeUserDelegateModel> SkypeUserDelegates { get; set; }
    }

    public class SkypeUserManageTeamDelegatesModel : TemplateModel
    {
        public int UserId { get; set; }
        public List<SkypeUserDelegateModel> SkypeUserDelegates { get; set; }
    }

    /// <summary>
    /// Carries every SkypeUserModel field and adds only the flag for the view right.
    /// </summary>
    public class SkypeUserDashboardModel : SkypeUserModel
    {
        public bool HasSkypeUserViewRight { get; set; }
    }

    /// <summary>A policy profile as the users pages offer it.</summary>
    public class SkypePolicyProfileViewModel
    {
        public int SkypePolicyProfileId { get; set; }
        public string ProfileName { get; set; }
    }

    /// <summary>A Skype user's PIN (the API's pin-policy settings).</summary>
    public class SkypeUserPinPolicySettingsModel
    {
        public int UserId { get; set; }
        /// <summary>
        /// Nullable, so besides true and false it can stay null when no choice is given.
        /// </summary>
        public bool? HasCustomPin { get; set; }
        public string Pin { get; set; }
    }

    /// <summary>An organization as the Skype users pages read it.</summary>
    public class SkypeOrganizationInfoModel
    {
        public string OrganizationName { get; set; }
        public string OrganizationType { get; set; }
        public string ObjectFormat { get; set; }
        public string UsernamePolicy { get; set; }
        public string UsageLocation { get; set; }
    }

    /// <summary>A kind a user may choose (its name and description).</summary>
    public class TypeItemModel
    {
        public string Name { get; set; }
        public string Description { get; set; }
    }

    /// <summary>The user-manager picker of a form.</summary>
    public class UserMailboxUserManagerViewModel
    {
        public int Id { get; set; }
        public string FormId { get; set; }
    }

    /// <summary>The checks of a bulk file: the tags an object name format holds ({FirstName}...).</summary>
    public static class CheckFeasibilityModel
    {
        /// <summary>
        /// Each call builds and returns a new list, so a caller that changes it affects no other
        /// call.
        /// </summary>
        public static List<string> FormatObjectTags(string objectFormat)
        {
            var tags = new List<string>();
            // The pattern takes each brace pair with at least one non-'}' character inside and
            // keeps the inner text, in order and with duplicates. So
            // "{FirstName}.{LastName}{FirstName}" gives FirstName, LastName, FirstName. "{}"
            // matches nothing, and a '{' inside is kept: "{a{b}" gives "a{b". A null format is
            // searched as an empty string, so the result is an empty list, never null.
            foreach (System.Text.RegularExpressions.Match tag in System.Text.RegularExpressions.Regex.Matches(objectFormat ?? "", @"\{([^}]+)\}"))
                tags.Add(tag.Groups[1].Value);
            return tags;
        }
    }

    /// <summary>The search of the Skype users list: an organization's users, as a user sees them, one page.</summary>
    public class SkypeUserSearchModel : PaginationModel
    {
        public int OrganizationId { get; set; }
        public int UserId { get; set; }
        public int Page { get; set; }
        public int RowCount { get; set; }
    }

    public class SkypeBulkUsersListModel : TemplateModel
    {
        public int UpdatedByUserId { get; set; }
    }
}
