/*
 * Shared names for the report pages: session keys, user and product kinds, view names, caption
 * keys, filter groups, and menu and report enums. It also holds small helpers that read
 * appSettings, check representative types and strip markup from form input. Most values are plain
 * text compared with other text, so changing a string changes what it matches.
 */
using System.Configuration;

namespace BRARENEX.Web.Common.Constants
{
    /// <summary>The keys of the session values the report pages read (the sign-in keeps the user's id under "UserId").</summary>
    public static class SessionKey
    {
        public const string UserID = "UserId";
        public const string Name = "UserName";
        public const string UserTypeKey = "UserTypeKey";
        public const string GroupId = "GroupId";
        public const string IsReportSend = "IsReportSend";
        public const string LongAccess = "LongAccess";
        public const string MainOrganizationKey = "MainOrganizationKey";
        public const string MainUserId = "MainUserId";
        public const string OrganizationKey = "OrganizationKey";
        public const string Product = "Product";
        public const string TimeDifference = "TimeDifference";
        public const string UserDomain = "UserDomain";
    }

    /// <summary>The kinds of panel users, as the code compares them.</summary>
    public static class UserTypeKey
    {
        /// <summary>
        /// Short lowercase codes that differ from UserTypeValues and ApiCallUserNames, so "vndr",
        /// "Vendor" and "vendor" are three different texts.
        /// </summary>
        public const string Administrator = "admn";
        public const string Vendor = "vndr";
        public const string User = "user";
    }

    /// <summary>The products a panel is installed as (the appSetting "Product").</summary>
    public static class ProductType
    {
        public const string Exchange = "Exchange";
        public const string ExchangeSubscriptionHosting = "ExchangeSubscriptionHosting";
        public const string PanelBasedHostedSolution = "PanelBasedHostedSolution";
        public const string WhiteLabel = "WhiteLabel";
    }

    /// <summary>The shared views and view-data keys of the report pages.</summary>
    public static class ViewConstants
    {
        /// <summary>
        /// GridPartial and ListPartial hold the same view name, so both display modes render
        /// _GridPartial.
        /// </summary>
        public const string GridPartial = "_GridPartial";
        public const string ListPartial = "_GridPartial";
        public const string FormFilterKey = "FormFilterKey";
        public const string FormReportIdKey = "FormReportIdKey";
        public const string SelectedFiltersKey = "SelectedFiltersKey";
        public const string HostedorgDomianName = "HostedorgDomianName";
        public const string OrganizationName = "OrganizationName";
    }

    /// <summary>
    /// Under the Default route, PageController.Common with PageAction.Detail resolves to
    /// /Common/Detail.
    /// </summary>
    public static class PageAction
    {
        public const string Detail = "Detail";
        public const string GetServerSettings = "GetServerSettings";
    }

    public static class PageController
    {
        public const string Common = "Common";
        public const string Invoice = "Invoice";
    }

    public static class MessageConstant
    {
        public const string DuplicateReportFilter = "DuplicateReportFilter";
    }

    /// <summary>The API's address (the appSetting ApiBaseUrl, without its last slash).</summary>
    public static class AppUrlConstant
    {
        /// <summary>
        /// A missing setting gives an empty string. Every trailing slash is trimmed, so "api//"
        /// becomes "api" and callers add "/path" themselves.
        /// </summary>
        public static string ApiUrl => (ConfigurationManager.AppSettings["ApiBaseUrl"] ?? string.Empty).TrimEnd('/');
    }

    /// <summary>Reads the web's appSettings.</summary>
    public static class ConfigurationKeys
    {
        /// <summary>
        /// Returns null when the key is absent from appSettings.
        /// </summary>
        public static string Get(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }
    }

    /// <summary>The captions of the report files' columns.</summary>
    public static class ConstantResources
    {
        /// <summary>
        /// These are caption keys, not texts. The InActiveUsersSince series steps by 30 days from 0
        /// to 360, then jumps to 375.
        /// </summary>
        public const string ActiveUsers = "ActiveUsers";
        public const string BillingFilter = "BillingFilter";
        public const string Date = "Date";
        public const string InActiveUsers = "InActiveUsers";
        public const string InActiveUsersSince0DaysAgo = "InActiveUsersSince0DaysAgo";
        public const string InActiveUsersSince30DaysAgo = "InActiveUsersSince30DaysAgo";
        public const string InActiveUsersSince60DaysAgo = "InActiveUsersSince60DaysAgo";
        public const string InActiveUsersSince90DaysAgo = "InActiveUsersSince90DaysAgo";
        public const string InActiveUsersSince120DaysAgo = "InActiveUsersSince120DaysAgo";
        public const string InActiveUsersSince150DaysAgo = "InActiveUsersSince150DaysAgo";
        public const string InActiveUsersSince180DaysAgo = "InActiveUsersSince180DaysAgo";
        public const string InActiveUsersSince210DaysAgo = "InActiveUsersSince210DaysAgo";
        public const string InActiveUsersSince240DaysAgo = "InActiveUsersSince240DaysAgo";
        public const string InActiveUsersSince270DaysAgo = "InActiveUsersSince270DaysAgo";
        public const string InActiveUsersSince300DaysAgo = "InActiveUsersSince300DaysAgo";
        public const string InActiveUsersSince330DaysAgo = "InActiveUsersSince330DaysAgo";
        public const string InActiveUsersSince360DaysAgo = "InActiveUsersSince360DaysAgo";
        public const string InActiveUsersSince375DaysAgo = "InActiveUsersSince375DaysAgo";
        public const string MessageSubject = "MessageSubject";
        public const string NotLicensedUsers = "NotLicensedUsers";
        public const string Organization = "Organization";
        public const string Recipient = "Recipient";
        public const string SoftDeletedUsers = "SoftDeletedUsers";
        public const string Status = "Status";
        public const string TaxCollected = "TaxCollected";
        public const string TaxDate = "TaxDate";
        public const string Users = "Users";
    }

    public static class CommonResources
    {
        public const string Select = "Select";
    }

    public static class DynamicReportConstatns
    {
        /// <summary>
        /// Formatting with "{0}" returns the argument's text unchanged:
        /// string.Format(ColumnHeaderFormat, "Users") gives "Users".
        /// </summary>
        public const string ColumnHeaderFormat = "{0}";
    }

    /// <summary>
    /// string.Format(FileNameFormat.TraceReport, "Trace", 5) gives Trace_5.csv.
    /// </summary>
    public static class FileNameFormat
    {
        /// <summary>{0}: the report, {1}: when it was made.</summary>
        public const string TraceReport = "{0}_{1}.csv";
    }

    /// <summary>The groups of the report filters kept per user group.</summary>
    public static class ReportKeyType
    {
        public const string Billing = "Billing";
        public const string DailyReports = "DailyReports";
        public const string ExchangeBilling = "ExchangeBilling";
        public const string MemberUserReports = "MemberUserReports";
        public const string MessageReports = "MessageReports";
        public const string WhiteLabel = "WhiteLabel";
    }

    public static class ConstantReportType
    {
        public const string Billing = "Billing";
        public const string Exchange = "Exchange";
        public const string ExchangeServerUserStats = "ExchangeServerUserStats";
        public const string ExchangeServerVendorStats = "ExchangeServerVendorStats";
    }

    /// <summary>
    /// Members start at 1, so an unset field of this enum holds 0, which names no member;
    /// ExchangeCustomReportState, ReportTypes and ReportCulculationBy behave the same way.
    /// </summary>
    public enum Menus
    {
        Reports = 1,
        QuotaReport
    }

    /// <summary>
    /// ExchangeMenus and ExchangeServerMenus use the same numbers: Reports 1, QuotaUsageReport 2,
    /// DynamicReports 3.
    /// </summary>
    public enum ExchangeMenus
    {
        Reports = 1,
        QuotaUsageReport,
        DynamicReports
    }

    public enum ExchangeServerMenus
    {
        Reports = 1,
        QuotaUsageReport,
        DynamicReports
    }

    public enum ExchangeCustomReportState
    {
        Administrator = 1,
        User
    }

    public enum ReportTypes
    {
        MessageTrace = 1
    }

    /// <summary>
    /// Stored as a short; Default is 0, so an unset value means Default.
    /// </summary>
    public enum EchangeReportApiType : short
    {
        Default = 0,
        StartEnd = 1
    }

    public enum ReportCulculationBy
    {
        Amount = 1,
        TotalUsers
    }

    public static class ConstantTag
    {
        public const string Month = "Month";
        public const string Year = "Year";
    }

    public static class ExRouteConstants
    {
        public const string DAILYREPORTS = "DAILYREPORTS";
        public const string INACTIVEUSERREPORTS = "INACTIVEUSERREPORTS";
    }

    public static class ConstantSmtpType
    {
        /// <summary>
        /// The nested class is read as ConstantSmtpType.Action.Append.
        /// </summary>
        public static class Action
        {
            public const string Append = "APPEND";
        }
    }

    public static class ConstantMessageTrace
    {
        public const string Daily = "Daily";
    }

    public static class TabType
    {
        public const string FilterReport = "FilterReport";
    }

    public static class ReportParameter
    {
        public const string Vendor = "Vendor";
        public const string Client = "Client";
    }

    public static class Offerings
    {
        public const string ExchangeOfferings = "ExchangeOfferings";
        public const string ExchangeServerOfferings = "ExchangeServerOfferings";
    }

    /// <summary>The user names that the Exchange product's calls are made under.</summary>
    public static class ApiCallUserNames
    {
        public const string User = "user";
        public const string Vendor = "vendor";
    }

    public static class ReportViewType
    {
        public const string TABLE = "TABLE";
    }

    public static class ReportGroups
    {
        public const string MessageTraceApis = "MessageTraceApis";
    }

    public static class ReportDataType
    {
        public const string TRACKINGEVENTS = "TRACKINGEVENTS";
    }

    public static class UserTypeValues
    {
        public const string Admin = "Admin";
        public const string Vendor = "Vendor";
    }

    public static class DynamicReportKeyId
    {
        public const string TRANSPORTSAFETY = "TRANSPORTSAFETY";
    }

    /// <summary>The meters and categories of the organizations' usage (financial report).</summary>
    public static class UsageCategory
    {
        public const string None = "None";
        public const string Basic = "Basic";
        /// <summary>
        /// BasicMailbox holds the same text as Basic, so the two constants cannot both be case
        /// labels in one switch.
        /// </summary>
        public const string BasicMailbox = "Basic";
        public const string BasicArchive = "BasicArchive";
        public const string Enterprise = "Enterprise";
        public const string EnterpriseArchive = "EnterpriseArchive";
        public const string EssentialArchive = "EssentialArchive";
        public const string Mailbox = "Mailbox";
        public const string Storage = "Storage";
        public const string ResourceUsage = "ResourceUsage";
        public const string ResourceUsageDetails = "ResourceUsageDetails";
        /// <summary>
        /// Begins with a space, so "Basic" + UsageInGBMonths gives "Basic usage in gb months".
        /// </summary>
        public const string UsageInGBMonths = " usage in gb months";
        public const string ArchiveMailboxUsageInGBMonths = "archive mailbox usage in gb months";
        public const string BasicArchiveUsageInGBMonths = "basic archive usage in gb months";
        public const string EnterpriseArchiveUsageInGBMonths = "enterprise archive usage in gb months";
        public const string EnterpriseUsageInGBMonths = "enterprise usage in gb months";
        public const string ExchangeOnlineKioskServicePlanCoreServicesUsageGBMonths = "exchange online kiosk service plan core services usage gb months";
        public const string ExchangeOnlineServicePlanCoreServicesUsageGBMonths = "exchange online service plan core services usage gb months";
        public const string MicrosoftExchangeOnline = "Microsoft Exchange Online";
    }

    /// <summary>What a user's representative type allows.</summary>
    public static class Representative
    {
        /// <summary>
        /// Only 1 is a partner and only 2 has full access; any other number is neither.
        /// </summary>
        public const int Partner = 1;
        public const int FullAccess = 2;

        public static bool IsPartner(int representativeType)
        {
            return representativeType == Partner;
        }

        public static bool HasFullAccess(int representativeType)
        {
            return representativeType == FullAccess;
        }
    }

    /// <summary>Strips markup from what a form sends before it is stored.</summary>
    public static class HtmlSanitization
    {
        /// <summary>
        /// Tags are removed first and what remains is HTML-encoded, so "&lt;b&gt;a&amp;b&lt;/b&gt;"
        /// becomes "a&amp;amp;b". A "&lt;" with no closing "&gt;" is not a tag, so "1 &lt; 2"
        /// becomes "1 &amp;lt; 2". Null stays null.
        /// </summary>
        public static string GetHtmlSanitization(string value)
        {
            return value == null ? null : System.Web.HttpUtility.HtmlEncode(System.Text.RegularExpressions.Regex.Replace(value, "<[^>]*>", string.Empty));
        }
    }
}
