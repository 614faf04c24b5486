/*
 * Holds the values for a trouble ticket email. Every field is a string tied to one placeholder, so
 * dates and priorities must be formatted before they are assigned.
 */
using BRARENEX.Workflow.Apis.Attributes;

namespace BRARENEX.Workflow.Apis.Transactions.Helper.Emails
{
    #region tt_report

    public class TroubleTicket
    {
        [SimpleEmailTag(Name = "{{ticket_title}}")]
        public string Subject { get; set; }

        [SimpleEmailTag(Name = "{{ticket_number}}")]
        public string TicketNumber { get; set; }

        [SimpleEmailTag(Name = "{{login_name}}")]
        public string LoginName { get; set; }

        [SimpleEmailTag(Name = "{{issue_date}}")]
        public string IssueDate { get; set; }

        [SimpleEmailTag(Name = "{{ticket_priority}}")]
        public string Priority { get; set; }

        [SimpleEmailTag(Name = "{{ticket_category}}")]
        public string Category { get; set; }

        [SimpleEmailTag(Name = "{{ticket_status}}")]
        public string Status { get; set; }

        /// <summary>
        /// AccessUrl and Details are separate placeholders, so a template can show the link and the
        /// ticket text in different places.
        /// </summary>
        [SimpleEmailTag(Name = "{{ticket_access_url}}")]
        public string AccessUrl { get; set; }

        [SimpleEmailTag(Name = "{{ticket_details}}")]
        public string Details { get; set; }
    }

    #endregion
}
