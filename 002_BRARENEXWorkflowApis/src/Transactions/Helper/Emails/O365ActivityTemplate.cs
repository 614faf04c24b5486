/*
 * Holds an Office 365 activity email as four tenant-level tokens plus a list of subscription rows.
 * The list is marked with a pair of HTML comment strings instead of a token. Each
 * O365SubscriptionDetails element carries its own tokens, which keeps per-subscription values
 * apart from tenant-level ones.
 */
using BRARENEX.Workflow.Apis.Attributes;
using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Transactions.Helper.Emails
{
    public class O365Activity
    {
        /// <summary>
        /// CustomerName fills the token spelled tanent_name, and a template has to use that exact
        /// text.
        /// </summary>
        [SimpleEmailTag(Name = "{{tanent_name}}")]
        public string CustomerName { get; set; }
        [SimpleEmailTag(Name = "{{primary_domain}}")]
        public string PrimaryDomain { get; set; }
        [SimpleEmailTag(Name = "{{server_name}}")]
        public string ServerName { get; set; }
        [SimpleEmailTag(Name = "{{action_name}}")]
        public string ActionName { get; set; }
        /// <summary>
        /// The Start and End values are HTML comments, so they render as nothing if left in an HTML
        /// body.
        /// </summary>
        [ComplexEmailTag(Start = "<!--susbcription_start-->", End = "<!--susbcription_end-->")]
        public List<O365SubscriptionDetails> ItemDetail { get; set; }
    }

    public class O365SubscriptionDetails
    {
        [SimpleEmailTag(Name = "{{subscription_name}}")]
        public string SubscriptionName { get; set; }
        /// <summary>
        /// OldValue and NewValue give the before and after values of one subscription for the
        /// action named above.
        /// </summary>
        [SimpleEmailTag(Name = "{{subscription_prev_val}}")]
        public string OldValue { get; set; }
        [SimpleEmailTag(Name = "{{subscription_curr_val}}")]
        public string NewValue { get; set; }
        [SimpleEmailTag(Name = "{{subscription_skuz}}")]
        public string SubscriptionSkuz { get; set; }
        [SimpleEmailTag(Name = "{{subscription_billing_frequency}}")]
        public string BillingFrequency { get; set; }
    }
}
