/*
 * Carries Office 365 users between the pages and the API. Office365UserModel inherits every
 * licence count from Office365UserLicencesModel, so one object holds a user's identity, result
 * codes and licences, while the same count fields can also travel alone. Office365UserSearchModel
 * pairs a search's filters and paging with the users and total it finds. The password, Skype and
 * country models are small forms around one user.
 */
using System.Collections.Generic;

namespace BRARENEX.Web.Models.Office365
{
    /// <summary>The licence counts of a user's licences, as the API's office365 user routes take them (each sent, 0 when none).</summary>
    public class Office365UserLicencesModel
    {
        public int ExchangeArchivingLicences { get; set; }
        public int ExchangeOnlineLicences { get; set; }
        public int ExchangeOnlineKioskLicences { get; set; }
        public int ExchangeOnlinePlan2Licences { get; set; }
        public int PowerBiLicences { get; set; }
        public int PowerBiProLicences { get; set; }
        public int Project1ELicences { get; set; }
        public int Project3ELicences { get; set; }
        public int Project5ELicences { get; set; }
        public int ProjectClientLicences { get; set; }
        public int ProjectOnlineWithProjectLicences { get; set; }
        public int ProjectOnlineWithSharepointLicences { get; set; }
        public int SharepointEnterpriseK1Licences { get; set; }
        public int SharepointOnlineServerLicences { get; set; }
        public int SharepointOnlineStandardLicences { get; set; }
        public int SkypeOnlineLicences { get; set; }
        public int SkypeForBusinessPlan1Licences { get; set; }
        public int SkypeForBusinessPlan2Licences { get; set; }
        public int SkypeForBusinessPlan3Licences { get; set; }
        public int SkypeForBusinessPlan2ZHubLicences { get; set; }
        public int StreamLicences { get; set; }
        public int VisioProPlanTwoLicences { get; set; }
        public int ProjectOnlineLicences { get; set; }
        /// <summary>
        /// Nullable, unlike the licence counts, so a missing subscription reads as null rather than
        /// 0.
        /// </summary>
        public int? SubscriptionId { get; set; }
    }

    /// <summary>An Office 365 user of an organization (the API's O365UserDto).</summary>
    public class Office365UserModel : Office365UserLicencesModel
    {
        public int O365UserId { get; set; }
        public int OrganizationId { get; set; }
        public string UserName { get; set; }
        public string DisplayName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Password { get; set; }
        public string MailDomainName { get; set; }
        public string EmailAddress { get; set; }
        public string UsageLocation { get; set; }
        public string Country { get; set; }
        /// <summary>
        /// These result fields sit beside the user's data. The built-in code is nullable, so null
        /// tells that none was set, apart from a code of 0.
        /// </summary>
        public int? BuiltinResultCode { get; set; }
        public string CustomResultCode { get; set; }
        public string CustomErrorMessage { get; set; }
    }

    /// <summary>The search of an organization's users, and the users it finds.</summary>
    public class Office365UserSearchModel
    {
        public int Office365OrganizationId { get; set; }
        public int SubscriptionUsersFilter { get; set; }
        public string Search { get; set; }
        public string LicenceSku { get; set; }
        /// <summary>
        /// Paging starts at page 1 with 50 users a page unless the caller sets otherwise. Users
        /// starts empty, so a search that finds nothing still gives a list.
        /// </summary>
        public int CurrentPage { get; set; } = 1;
        public int PageSize { get; set; } = 50;
        public List<Office365UserModel> Users { get; set; } = new List<Office365UserModel>();
        public int TotalRecords { get; set; }
    }

    public class Office365UserPasswordModel
    {
        public int OrganizationId { get; set; }
        /// <summary>
        /// Names the user by organization id and user id together with a password; nothing here
        /// checks the password.
        /// </summary>
        public int UserId { get; set; }
        public string Password { get; set; }
    }

    /// <summary>The Skype settings page of a user.</summary>
    public class SkypePolicyModel
    {
        /// <summary>
        /// Null until set, since the model has no initializer, so a view reading it needs it filled
        /// first.
        /// </summary>
        public Office365UserModel Office365UserModel { get; set; }
    }

    /// <summary>A country a user's usage location can be: its two-letter code and name.</summary>
    public class Office365CountryModel
    {
        public string CountryCode { get; set; }
        public string CountryName { get; set; }
    }
}
