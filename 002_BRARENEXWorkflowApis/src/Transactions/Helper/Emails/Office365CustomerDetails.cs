/*
 * Carries six string values, each tied to one placeholder through SimpleEmailTag; unlike
 * O365CustomerDetails it has no list, so each value maps to a single token.
 */
using System;
using System.Web;
using BRARENEX.Workflow.Apis.Attributes;

namespace BRARENEX.Workflow.Apis.Transactions.Helper.Emails
{
    public class Office365CustomerDetails
    {
        [SimpleEmailTag(Name = "{{item_name}}")]
        public string ItemName { get; set; }
        [SimpleEmailTag(Name = "{{action}}")]
        public string Action { get; set; }
        [SimpleEmailTag(Name = "{{new_owner}}")]
        public string NewOwner { get; set; }
        [SimpleEmailTag(Name = "{{prev_owner}}")]
        public string PreviousOwner { get; set; }
        /// <summary>
        /// Link and LinkText are separate tokens, so the target and its shown text are set
        /// independently.
        /// </summary>
        [SimpleEmailTag(Name = "{{link}}")]
        public string Link { get; set; }
        [SimpleEmailTag(Name = "{{link_text}}")]
        public string LinkText { get; set; }
    }
}
