/*
 * Describes one customer with three single-value placeholders and a SubscriptionRenewDetails list,
 * and is itself the item type of Office365SubsRenewal.CustomerDetails, so customer and
 * subscription values nest two levels deep.
 */
using System.Collections.Generic;
using System.Web;
using BRARENEX.Workflow.Apis.Attributes;

namespace BRARENEX.Workflow.Apis.Transactions.Helper.Emails
{
    public class O365CustomerDetails
    {
        [SimpleEmailTag(Name = "{{tanent_name}}")]
        public string CustomerName { get; set; }
        [SimpleEmailTag(Name = "{{primary_domain}}")]
        public string PrimaryDomain { get; set; }
        [SimpleEmailTag(Name = "{{server_name}}")]
        public string ServerName { get; set; }
        [ComplexEmailTag(Start = "<!--susbcription_start-->", End = "<!--susbcription_end-->")]
        public List<SubscriptionRenewDetails> SubsRenewDetails { get; set; }
    }
}
