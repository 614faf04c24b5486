using System.Web;
using BRARENEX.Workflow.Apis.Attributes;

namespace BRARENEX.Workflow.Apis.Transactions.Helper.Emails
{
    /// <summary>
    /// One row of the nested subscription block within a customer block.
    /// </summary>
    public class SubscriptionRenewDetails
    {
        [SimpleEmailTag(Name = "{{subscription_name}}")]
        public string SubscriptionName { get; set; }
        [SimpleEmailTag(Name = "{{renewal_date}}")]
        public string RenewDate { get; set; }
        /// <summary>
        /// Uses sub_server_name so it stays distinct from the customer-level server_name tag.
        /// </summary>
        [SimpleEmailTag(Name = "{{sub_server_name}}")]
        public string SubscriptionServerName { get; set; }
    }
}
