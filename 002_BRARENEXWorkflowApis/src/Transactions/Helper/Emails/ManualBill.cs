/*
 * Holds the values for a manual bill email and pairs each property with a placeholder token
 * through SimpleEmailTag. Every value is plain text except the issue date, so prices, discounts,
 * taxes and totals reach the template in whatever string form the caller sets.
 */
using BRARENEX.Workflow.Apis.Attributes;
using System;

namespace BRARENEX.Workflow.Apis.Transactions.Helper.Emails
{
    public class ManualBill
    {
        /// <summary>
        /// IssueDate is the only DateTime here. The tag holds just a name, so turning the date into
        /// text happens wherever the tag is read.
        /// </summary>
        [SimpleEmailTag(Name = "{{issue_date}}")]
        public DateTime IssueDate { get; set; }
        /// <summary>
        /// Balance and currency are separate tokens, so a template can place the currency apart
        /// from the amount.
        /// </summary>
        [SimpleEmailTag(Name = "{{user_balance}}")]
        public string UserBalance { get; set; }
        [SimpleEmailTag(Name = "{{user_curr}}")]
        public string UserCurrency { get; set; }
        [SimpleEmailTag(Name = "{{item_price}}")]
        public string ItemPrice { get; set; }
        [SimpleEmailTag(Name = "{{item_description}}")]
        public string ItemDescription { get; set; }
        [SimpleEmailTag(Name = "{{item_discount}}")]
        public string ItemDiscount { get; set; }
        [SimpleEmailTag(Name = "{{item_tax}}")]
        public string ItemTax { get; set; }
        /// <summary>
        /// Nothing here derives NetPrice, SubTotal, TotalDiscount, TotalTax or NetPay from the item
        /// fields. Each value shows exactly as assigned, so the caller keeps them consistent.
        /// </summary>
        [SimpleEmailTag(Name = "{{net_price}}")]
        public string NetPrice { get; set; }
        [SimpleEmailTag(Name = "{{sub_total}}")]
        public string SubTotal { get; set; }
        [SimpleEmailTag(Name = "{{total_discount}}")]
        public string TotalDiscount { get; set; }
        [SimpleEmailTag(Name = "{{remaining_amount}}")]
        public string RemainingAmount { get; set; }
        [SimpleEmailTag(Name = "{{tax_name}}")]
        public string TaxName { get; set; }
        [SimpleEmailTag(Name = "{{tax_percentage}}")]
        public string TaxPercentage { get; set; }
        [SimpleEmailTag(Name = "{{total_tax}}")]
        public string TotalTax { get; set; }
        [SimpleEmailTag(Name = "{{net_pay}}")]
        public string NetPay { get; set; }
    }
}
