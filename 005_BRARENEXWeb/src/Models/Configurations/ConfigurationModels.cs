/*
 * Gathers models from four namespaces: panel configuration and usage reports, the ResultStatus
 * enum, auth and two-factor settings, and user notification screens. ServiceResponse<T> wraps a
 * call's model with a ResultStatus and a message, and counts as successful only on Success.
 * UserTwoFactorAuthSettingModel derives its Email, SMS and enabled flags from its MethodTypes list
 * instead of storing them.
 */
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Configurations
{
    /// <summary>A settings section as the API's panel-conf routes answer it.</summary>
    public class ConfigurationItemsModel : StatusModel
    {
        /// <summary>
        /// No initializer, so ConfigurationItems is null until set.
        /// </summary>
        public IList<ConfigurationItemModel> ConfigurationItems { get; set; }
    }

    public class UsageSearchModel
    {
        public string FileTypeCode { get; set; }
        public int OwnerId { get; set; }
        public int PageSize { get; set; }
        public int Months { get; set; }
        public string Flag { get; set; }
        public int Day { get; set; }
        public string UserProfileGuid { get; set; }
    }

    public class UsageModel
    {
        public double Value { get; set; }
        public string Label { get; set; }
    }

    public class UserUsageModel
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
        public double Usage { get; set; }
    }

    public class UsersUsageReportModel
    {
        public List<UserUsageModel> Users { get; set; } = new List<UserUsageModel>();
    }

    public class DiskUsageReportModel
    {
        public IList<UsageModel> Total { get; set; }
        /// <summary>
        /// Coutner is a list of its own, while DiskReport below is only another name for Total.
        /// </summary>
        public IList<UsageModel> Coutner { get; set; }
        /// <summary>The API's usage over time (its DiskReport), the graph's series.</summary>
        public IList<UsageModel> DiskReport { get => Total; set => Total = value; }
    }

    public class BandwidthUsageReportModel : DiskUsageReportModel
    {
        /// <summary>
        /// Another alias of Total, so on this type Total, DiskReport and BandwidthReport are one
        /// list, and setting any of them replaces all three. None is JsonIgnore, so Newtonsoft
        /// writes the list under all three names, and when reading, whichever name comes last wins.
        /// </summary>
        public IList<UsageModel> BandwidthReport { get => Total; set => Total = value; }
    }

    public class HostPanelAccessListModel
    {
        public List<HostPanelAccessModel> HostPanelAccesses { get; set; }
    }

    /// <summary>
    /// Adds nothing to ConfigurationModel.
    /// </summary>
    public class VerifyAuthSettingsModel : ConfigurationModel
    {
    }

    public class ConfigurationModel
    {
        public string DomainController { get; set; }
        public string CompanyAuthType { get; set; }
        public string ActiveDirectoryAdminUserName { get; set; }
        public string ActiveDirectoryAdminPassword { get; set; }
        public string ActiveDirectoryRootOu { get; set; }
        public string LoggedInUser { get; set; }
    }

    public class FormMandatoryFieldsModel
    {
        public List<string> Fields { get; set; }
    }

    public class NotificationScreenModel
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsForced { get; set; }
        public string AppPath { get; set; }
    }

    public class TemplateOrganizationItemModel
    {
        public int Id { get; set; }
        public bool IsChecked { get; set; }
        public string DivisionName { get; set; }
        public string Code { get; set; }
        public string AccountOwnerName { get; set; }
        public string ContactPersonEmail { get; set; }
        public string AuditUserName { get; set; }
    }

    public class StatusValueModel : StatusModel
    {
        public string Value { get; set; }
    }

    public class UserProfileDefaultsTemplateRequestModel
    {
        public int TemplateId { get; set; }
        public string SearchText { get; set; }
        public int PageNo { get; set; }
        public int PageSize { get; set; }
        public string SortOrder { get; set; }
        public List<int> OrganizationIds { get; set; }
    }

    /// <summary>What a service call answered: its status, message and model (Entity, also read as Result).</summary>
    public class ServiceResponse<T>
    {
        public ResultStatus Status { get; set; }
        public string Message { get; set; }
        public T Entity { get; set; }
        /// <summary>
        /// Result is a read-only view of Entity, so setting Entity is the only way to change both.
        /// </summary>
        public T Result => Entity;
        /// <summary>
        /// Only Success counts; Warning, Failed and NoRecordFound all give false. A new response
        /// whose Status is never set reads as Success, because Success is the enum's 0.
        /// </summary>
        public bool IsSuccess => Status == ResultStatus.Success;
        /// <summary>
        /// Returns Message whatever the status, so it can hold text on success and can be null on
        /// failure.
        /// </summary>
        public string GetErrors() => Message;
    }
}

namespace BRARENEX.Web.Common.Enums
{
    public enum ResultStatus
    {
        /// <summary>
        /// No explicit values, so the members are 0 to 3 in order. Moving Success from first place
        /// changes what an unset Status means.
        /// </summary>
        Success,
        Warning,
        Failed,
        NoRecordFound
    }
}

namespace BRARENEX.Web.Models.Auth
{
    public class AuthSettingModel
    {
        public string Code { get; set; }
        public bool Status { get; set; }
    }

    public class AuthSettingsModel
    {
        public IList<AuthSettingModel> AuthSettings { get; set; }
    }

    public class ActiveAuthSettingTypeModel : AuthSettingModel
    {
    }

    public class TwoFactorMethodTypeModel
    {
        public string AuthType { get; set; }
        public string Data { get; set; }
    }

    public class TwoFaAuthMethodRequestModel : TwoFactorMethodTypeModel
    {
        public string LoggedInUserName { get; set; }
    }

    public class UserTwoFactorAuthSettingModel
    {
        public string LoggedInUserName { get; set; }
        /// <summary>
        /// Starts empty, so the flags below can read it without a null check. Assigning null here
        /// makes them throw.
        /// </summary>
        public List<TwoFactorMethodTypeModel> MethodTypes { get; set; } = new List<TwoFactorMethodTypeModel>();
        // The API's user settings carry the methods as flags (read and saved as such).
        public bool IsEmailEnabled { get => MethodTypes.Any(t => t.AuthType == "Email"); set { if (value && !IsEmailEnabled) MethodTypes.Add(new TwoFactorMethodTypeModel { AuthType = "Email" }); } }
        /// <summary>
        /// Phone entries back the SMS flag. Setting either flag to true adds an entry only when
        /// none exists, and setting it to false removes nothing. With an empty list, IsSMSEnabled =
        /// true adds one Phone entry, a second true adds none, and false afterwards still reads
        /// true.
        /// </summary>
        public bool IsSMSEnabled { get => MethodTypes.Any(t => t.AuthType == "Phone"); set { if (value && !IsSMSEnabled) MethodTypes.Add(new TwoFactorMethodTypeModel { AuthType = "Phone" }); } }
        /// <summary>
        /// True when any entry's AuthType is not None, including an entry whose AuthType is null;
        /// an empty list gives false.
        /// </summary>
        public bool IsEnabled => MethodTypes.Any(t => t.AuthType != "None");
        public string PreferedAuthType { get; set; }
        public string Email { get; set; }
        public string PhoneNo { get; set; }
        public string CountryCode { get; set; }
        public bool IsUpdate { get; set; }
    }

    public class TwoFAMethodModel
    {
        public string Email { get; set; }
        public string PhoneNo { get; set; }
        public string CountryCode { get; set; }
        public bool SendEmail { get; set; }
        public bool SendSms { get; set; }
        public string IsOtp { get; set; }
        /// <summary>
        /// Starts empty; IsOtp above is a string, not a bool.
        /// </summary>
        public List<string> SelectedUserModes { get; set; } = new List<string>();
    }
}

namespace BRARENEX.Web.Models.Users
{
    public class UserNotificationScreenModel
    {
        public string ScreenName { get; set; }
        public bool IsChecked { get; set; }
        public bool IsForced { get; set; }
        public string AppPath { get; set; }
    }

    public class UserNotificationsModel
    {
        public List<UserNotificationScreenModel> NotificationScreens { get; set; }
    }

    public class UserScreenSettingsModel
    {
        public List<UserNotificationScreenModel> ScreenSettings { get; set; }
    }
}
