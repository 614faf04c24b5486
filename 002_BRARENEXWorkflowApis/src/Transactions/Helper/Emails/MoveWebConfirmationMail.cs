/*
 * Carries the three values for a website move confirmation email, each bound to its own
 * placeholder token.
 */
using BRARENEX.Workflow.Apis.Attributes;

namespace BRARENEX.Workflow.Apis.Transactions.Helper.Emails
{
    public class MoveWebConfirmationMail
    {
        /// <summary>
        /// The property name differs from its token, move_website_name.
        /// </summary>
        [SimpleEmailTag(Name = "{{move_website_name}}")]
        public string ItemName { get; set; }

        [SimpleEmailTag(Name = "{{link}}")]
        public string Link { get; set; }

        [SimpleEmailTag(Name = "{{target_server_name}}")]
        public string TargetServer { get; set; }
    }
}
