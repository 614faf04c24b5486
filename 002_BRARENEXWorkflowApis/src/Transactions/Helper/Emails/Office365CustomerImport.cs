/*
 * Holds a customer import email as the customer name, a bulk link, and a list of per-customer rows
 * bounded by a pair of HTML comment markers.
 */
using BRARENEX.Workflow.Apis.Attributes;
using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Transactions.Helper.Emails
{
    public class Office365CustomerImport
    {
        [SimpleEmailTag(Name = "{{customer_name}}")]
        public string CustomerName { get; set; }
        [SimpleEmailTag(Name = "{{bulk_link}}")]
        public string BulkLink { get; set; }
        [ComplexEmailTag(Start = "<!--customer_start-->", End = "<!--customer_end-->")]
        public List<Office365CustomerDetails> ItemDetail { get; set; }
    }
}
