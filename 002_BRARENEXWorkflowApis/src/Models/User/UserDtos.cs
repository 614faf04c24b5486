/*
 * Request and response shapes for panel users. They cover creating, updating, disabling, password
 * and description changes, paged searches, profiles, billing status and billing profiles, sign-in
 * devices, and password checks. Validation attributes on requests are checked during model
 * binding. Responses inherit StatusDto. Several types carry the acting user's id (CreatedBy,
 * LastModifiedBy, ModifiedBy) next to the id of the user being changed.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.User
{
    /// <summary>A new panel user (POST panel-users).</summary>
    public class AddUserDto : StatusDto
    {
        public int UserId { get; set; }

        [Required]
        public string UserName { get; set; }

        /// <summary>
        /// Only Required is checked here, which rejects null or empty. Unlike
        /// UserChangePasswordDto, there is no MinLength rule.
        /// </summary>
        [Required]
        public string Password { get; set; }

        public string FullName { get; set; }

        public string Email { get; set; }

        public int RoleId { get; set; }

        /// <summary>
        /// Nullable, so a user can be created without an organization.
        /// </summary>
        public int? OrganizationId { get; set; }

        public string TimeZone { get; set; }

        /// <summary>The web-panel resources a user who is no administrator must name.</summary>
        public WebPanelSpecificationsDto WebPanelSpecifications { get; set; }

        public int CreatedBy { get; set; }
    }

    /// <summary>
    /// Id lists of pools, servers, sites and database server roles. Any of them is null when the
    /// body leaves it out.
    /// </summary>
    public class WebPanelSpecificationsDto
    {
        public List<int> PoolIds { get; set; }

        public List<int> ServerIds { get; set; }

        public List<int> SiteIds { get; set; }

        public List<int> DbServerRoleIds { get; set; }
    }

    /// <summary>A user's role, name and e-mail address (PUT panel-users/{userId}).</summary>
    public class UserUpdateDto
    {
        public string FullName { get; set; }

        /// <summary>
        /// EmailAddress accepts null, so leaving Email out is not a validation error. Only a
        /// non-null value has to look like an address.
        /// </summary>
        [EmailAddress]
        public string Email { get; set; }

        /// <summary>
        /// A plain int, so leaving it out of the body binds 0 rather than "unset".
        /// </summary>
        public int RoleId { get; set; }

        public int LastModifiedBy { get; set; }
    }

    public class UserDisableOptionDto
    {
        /// <summary>Also suspends the user's resources.</summary>
        public bool SuspendResources { get; set; }
    }

    public class UserChangePasswordDto
    {
        /// <summary>
        /// Required rejects null or empty. MinLength(6) counts characters, so "abc12" (5) fails and
        /// "abc123" passes.
        /// </summary>
        [Required]
        [MinLength(6)]
        public string Password { get; set; }
    }

    public class UserChangeDescriptionDto
    {
        public string Description { get; set; }

        public string DescriptionType { get; set; }
    }

    public class UsersSearchDto : PaginationDto
    {
        public string UserName { get; set; }

        /// <summary>
        /// RoleId and Status are nullable, so "no filter" can be told apart from a real value of 0.
        /// </summary>
        public int? RoleId { get; set; }

        public int? Status { get; set; }

        /// <summary>Administrators are listed too only when this is true.</summary>
        public bool IsAdmin { get; set; }
    }

    public class UsersDto : StatusDto
    {
        /// <summary>
        /// Holds User objects rather than a DTO, so the response takes whatever members User has.
        /// </summary>
        public List<User> Users { get; set; }

        public int TotalRecords { get; set; }
    }

    public class UserProfilesDto : StatusDto
    {
        public List<UserProfileDto> UserProfiles { get; set; }
    }

    public class UserMicrosoftProfileDto
    {
        public int UserId { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        [EmailAddress]
        public string Email { get; set; }
    }

    /// <summary>A user's billing status: whether it is billed, is a defaulter and since when.</summary>
    public class UserBillingDetailDto : StatusDto
    {
        public int UserId { get; set; }

        public bool IsInBillingCycle { get; set; }

        public bool IsDefaulter { get; set; }

        /// <summary>
        /// A free string next to the two flags. Nothing here keeps it consistent with
        /// IsInBillingCycle or IsDefaulter.
        /// </summary>
        public string BillingStatus { get; set; }

        public System.DateTime? BillingStatusStartDate { get; set; }
    }

    /// <summary>A contact and address a user is billed at.</summary>
    public class BillingProfileDto : StatusDto
    {
        public int BillingProfileId { get; set; }

        public int UserId { get; set; }

        /// <summary>
        /// Required applies on binding, so every request with this type must carry a non-empty
        /// UserName even when UserId is set.
        /// </summary>
        [Required]
        public string UserName { get; set; }

        public string CompanyName { get; set; }

        [EmailAddress]
        public string Email { get; set; }

        public string Address { get; set; }

        public string City { get; set; }

        public string Country { get; set; }

        public bool IsActive { get; set; }

        /// <summary>
        /// A plain flag. Nothing in this type stops several profiles of one user from being marked
        /// default.
        /// </summary>
        public bool IsDefault { get; set; }

        public int ModifiedBy { get; set; }
    }

    public class BillingProfilesDto : StatusDto
    {
        public List<BillingProfileDto> BillingProfiles { get; set; }

        public int TotalRecords { get; set; }
    }

    public class BillingProfileSearchDto : PaginationDto
    {
        public int UserId { get; set; }

        /// <summary>
        /// Nullable, so a search can ask for active profiles, inactive ones, or leave the filter
        /// out.
        /// </summary>
        public bool? IsActive { get; set; }
    }

    /// <summary>A device a user signs in from (PUT panel-users/device-signin).</summary>
    public class UserDeviceDto
    {
        public int UserId { get; set; }

        /// <summary>
        /// Required rejects a null or empty DeviceId. DeviceTypeCode and SubscriptionId may be
        /// absent.
        /// </summary>
        [Required]
        public string DeviceId { get; set; }

        public string DeviceTypeCode { get; set; }

        public string SubscriptionId { get; set; }
    }

    public class UserDevicesDto : StatusDto
    {
        public List<UserDeviceDto> UserDevices { get; set; }
    }

    public class VerifyAuthSettingsDto
    {
        public int UserId { get; set; }

        /// <summary>
        /// A user id paired with a password string, with no validation rules on either.
        /// </summary>
        public string Password { get; set; }
    }

    /// <summary>The outcome of a password request or confirmation.</summary>
    public class PasswordResultDto : StatusDto
    {
        /// <summary>
        /// An application-level code returned next to the inherited StatusDto fields.
        /// </summary>
        public string AppStatusCode { get; set; }
    }
}
