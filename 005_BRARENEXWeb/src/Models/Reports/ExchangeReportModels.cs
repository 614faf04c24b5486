/*
 * Data carriers for the mailbox, inactive-user and custom reports. Newtonsoft attributes map JSON
 * names that differ from the C# names. Search models extend PaginationModel, and the list models
 * pair rows with a TotalRecords or RecordCount that is stored apart from the list.
 * ExchangeCustomReportModel serves both as a report and as one metric of a report's result, and it
 * nests further instances of itself in Metrics.
 */
using System;
using System.Collections.Generic;
using BRARENEX.Web.Models.Shared;
using Newtonsoft.Json;

namespace BRARENEX.Web.Models.Reports
{
    /// <summary>The Exchange mailbox reports search (reports/exchange/{serverRoleId}/mailbox-list).</summary>
    public class MailboxReportSearchModel : PaginationModel
    {
        public int ServerRoleId { get; set; }

        public string OrganizationName { get; set; }
    }

    public class MailboxStatsReportModel
    {
        public int ServerRoleId { get; set; }

        public int Mailboxes { get; set; }

        public int Organizations { get; set; }
    }

    public class ExchangeMailboxReportModel
    {
        public int MailboxId { get; set; }

        public string DisplayName { get; set; }

        public string EmailAddress { get; set; }

        public int OrganizationId { get; set; }
    }

    public class ExchangeMailboxReportListModel
    {
        /// <summary>
        /// Starts empty, and MailboxListingModel inherits this list with it.
        /// </summary>
        public List<ExchangeMailboxReportModel> Mailboxes { get; set; } = new List<ExchangeMailboxReportModel>();

        public int TotalRecords { get; set; }
    }

    /// <summary>The mailboxes of a server's list page.</summary>
    public class MailboxListingModel : ExchangeMailboxReportListModel
    {
        /// <summary>
        /// Carries the search beside the inherited Mailboxes and TotalRecords; it is null unless
        /// set.
        /// </summary>
        public MailboxReportSearchModel Search { get; set; }
    }

    public class InactiveUserModel
    {
        public string DisplayName { get; set; }

        public string UserEmailAddress { get; set; }

        /// <summary>
        /// Kept as text, so no date parsing or time zone handling happens here.
        /// </summary>
        public string LastLogonTime { get; set; }
    }

    /// <summary>The mailboxes of an organization not used for some days (reports/exchange/inactive-mailboxes).</summary>
    public class InactiveUserListModel
    {
        public List<InactiveUserModel> InactiveUser { get; set; } = new List<InactiveUserModel>();

        public int Days { get; set; }

        public string OrganizationName { get; set; }
    }

    /// <summary>The call behind a custom report and its parameters (JSON).</summary>
    public class CustomReportMailboxStatsModel
    {
        public short ApiType { get; set; }

        /// <summary>
        /// Kept as a raw string; nothing in this model parses or validates it.
        /// </summary>
        public string Parameters { get; set; }

        /// <summary>
        /// Nullable, so null means no count was given, as distinct from 0.
        /// </summary>
        public int? RetryAttempts { get; set; }
    }

    /// <summary>An Exchange custom report (reports/exchange/custom-report), or one metric of its result.</summary>
    public class ExchangeCustomReportModel
    {
        public int Id { get; set; }

        public int ReportId { get; set; }

        public string ReportName { get; set; }

        public long CustomerId { get; set; }

        /// <summary>
        /// Newtonsoft reads and writes this under the name "Active", so a payload that only has an
        /// "IsActive" key leaves it false.
        /// </summary>
        [JsonProperty("Active")]
        public bool IsActive { get; set; }

        public DateTime AddedDate { get; set; }

        public string ErrorMessage { get; set; }

        public int UserKey { get; set; }

        public string ReportGroupName { get; set; }

        public string ReportViewType { get; set; }

        public string ReportDataType { get; set; }

        public string SQLQuery { get; set; }

        public string CampaignName { get; set; }

        public string CampaignIdentifier { get; set; }

        public string CustomerEmail { get; set; }

        public string CustomerName { get; set; }

        public string SenderEmail { get; set; }

        /// <summary>
        /// These day and call counts are strings, so a reader must parse them, and an empty or
        /// non-numeric value is not caught here.
        /// </summary>
        public string NoOfDays { get; set; }

        public string DaysToCheckStatus { get; set; }

        public string InactiveDays { get; set; }

        public string NoOfCalls { get; set; }

        public string StartDate { get; set; }

        public string EndDate { get; set; }

        /// <summary>
        /// The typed start and end dates sit beside the text StartDate and EndDate, and nothing
        /// keeps the two pairs in step.
        /// </summary>
        public DateTime? NullableStartDate { get; set; }

        public DateTime? NullableEndDate { get; set; }

        public string Status { get; set; }

        public string MetricKey { get; set; }

        public string MetricsUnit { get; set; }

        public string MetricsValue { get; set; }

        public CustomReportMailboxStatsModel MailboxStats { get; set; }

        /// <summary>
        /// Holds instances of this same type, each filled through MetricKey, MetricsUnit and
        /// MetricsValue; it is null unless assigned.
        /// </summary>
        public List<ExchangeCustomReportModel> Metrics { get; set; }
    }

    public class ExchangeCustomReportSearchModel : PaginationModel
    {
        public string ReportName { get; set; }

        public int UserId { get; set; }

        public int CurrentUserId { get; set; }

        public bool IsAdmin { get; set; }
    }

    public class ExchangeCustomReportsModel
    {
        /// <summary>
        /// C# code uses the name Models while JSON uses ExchangeCustomReports, in both directions.
        /// </summary>
        [JsonProperty("ExchangeCustomReports")]
        public List<ExchangeCustomReportModel> Models { get; set; }

        public int TotalRecords { get; set; }

        public List<ExchangeCustomReportModel> Metrics { get; set; }
    }

    /// <summary>The result of an Exchange custom report.</summary>
    public class ExchangeGenericReportListModel
    {
        public string ReportName { get; set; }

        public string ReportDescription { get; set; }

        public string ExchangeCommand { get; set; }

        /// <summary>
        /// Each record maps a key to its value as text with no fixed column set; it is null until
        /// assigned, and RecordCount is stored apart from Records.Count.
        /// </summary>
        public List<Dictionary<string, string>> Records { get; set; }

        public int RecordCount { get; set; }
    }
}
