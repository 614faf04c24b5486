/*
 * Describes one subscription in the renewal notice: three tagged strings map to placeholders
 * inside the subscription markers of O365CustomerDetails, while the remaining properties carry no
 * tag and hold identifying and contact data.
 */
using System.Web;
using BRARENEX.Workflow.Apis.Attributes;

namespace BRARENEX.Workflow.Apis.Transactions.Helper.Emails
{
    public class SubscriptionRenewDetails
    {
        [SimpleEmailTag(Name = "{{subscription_name}}")]
        public string SubscriptionName { get; set; }
        [SimpleEmailTag(Name = "{{renewal_date}}")]
        public string RenewDate { get; set; }
        [SimpleEmailTag(Name = "{{sub_server_name}}")]
        public string SubscriptionServerName { get; set; }

        // The renewal notice's customer and subscription (Office365ServicesTransaction.GetRenewDetails).
        public string Email { get; set; }
        public string CompanyName { get; set; }
        public int SubscriptionId { get; set; }
        /// <summary>
        /// This is a DateTime kept beside the tagged string RenewDate, and setting one does not
        /// update the other.
        /// </summary>
        public System.DateTime ExpireDate { get; set; }
        public System.Collections.Generic.List<string> EmailList { get; set; }
        public string OrganizationName { get; set; }
        public int OrgId { get; set; }
    }
}
