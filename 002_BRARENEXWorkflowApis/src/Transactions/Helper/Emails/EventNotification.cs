/*
 * Holds the fields of an event notification email, pairing each property with a {{...}}
 * placeholder name through SimpleEmailTag; every value is a string except Status.
 */
using System.Web;
using BRARENEX.Workflow.Apis.Attributes;

namespace BRARENEX.Workflow.Apis.Transactions.Helper.Emails
{
    public class EventNotification
    {
        [SimpleEmailTag(Name = "{{module_name}}")]
        public string Module { get; set; }
        [SimpleEmailTag(Name = "{{event_name}}")]
        public string Event { get; set; }
        [SimpleEmailTag(Name = "{{customer}}")]
        public string Customer { get; set; }
        [SimpleEmailTag(Name = "{{orgnization_name}}")]
        public string OrganizationName { get; set; }
        [SimpleEmailTag(Name = "{{entity_name}}")]
        public string Entity { get; set; }
        [SimpleEmailTag(Name = "{{domain_name}}")]
        public string Domain { get; set; }
        [SimpleEmailTag(Name = "{{performed_by}}")]
        public string PerformedBy { get; set; }
        [SimpleEmailTag(Name = "{{event_error_detail}}")]
        public string ErrorDetails { get; set; }
        /// <summary>
        /// Status starts as true, so a notification built without setting it reports true; it is
        /// the only tagged value here that is not a string.
        /// </summary>
        [SimpleEmailTag(Name = "{{task_status}}")]
        public bool Status { get; set; } = true;
    }
}
