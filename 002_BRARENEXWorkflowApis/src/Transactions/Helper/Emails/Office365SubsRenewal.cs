/*
 * Outermost level of the renewal notice: one renew_days string plus a customer list whose comment
 * markers enclose the subscription markers of O365CustomerDetails.
 */
using System.Collections.Generic;
using System.Web;
using BRARENEX.Workflow.Apis.Attributes;

namespace BRARENEX.Workflow.Apis.Transactions.Helper.Emails
{
    public class Office365SubsRenewal
    {
        [SimpleEmailTag(Name = "{{renew_days}}")]
        public string RenewalDays { get; set; }
        [ComplexEmailTag(Start = "<!--customer_start-->", End = "<!--customer_end-->")]
        public List<O365CustomerDetails> CustomerDetails { get; set; }
    }
}
