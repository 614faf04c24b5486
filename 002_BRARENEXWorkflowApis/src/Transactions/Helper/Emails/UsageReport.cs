/*
 * Holds the values for a usage report email and a password email. UsageReport pairs account totals
 * with a list of per-machine rows, and a derived flag marks the section that wraps that list.
 * UserPassword uses two flags for two template sections, and these markers use the {{ }} form
 * instead of HTML comments.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Attributes;

namespace BRARENEX.Workflow.Apis.Transactions.Helper.Emails
{
    #region usage_report

    public class UsageReport
    {
        [SimpleEmailTag(Name = "{{customer_name}}")]
        public string UserName { get; set; }

        [SimpleEmailTag(Name = "{{total_allocated}}")]
        public string AllocatedQuantity { get; set; }

        [SimpleEmailTag(Name = "{{total_consumed}}")]
        public string ConsumedQuantity { get; set; }

        [SimpleEmailTag(Name = "{{total_left}}")]
        public string RemainingQuantity { get; set; }

        [SimpleEmailTag(Name = "{{font_color}}")]
        public string FontColor { get; set; }

        [ComplexEmailTag(Start = "<!--vm_detail_start-->", End = "<!--vm_detail_end-->")]
        public bool VmsExists
        {
            // This property is computed and has no setter. It is true only when VMs has at least
            // one entry, so a null or empty list gives false.
            get { return VMs != null && VMs.Count > 0; }
        }

        [ComplexEmailTag(Start = "<!--vm_start-->", End = "<!--vm_end-->")]
        public List<VmUsageList> VMs { get; set; }
    }

    public class VmUsageList
    {
        [SimpleEmailTag(Name = "{{vps_machine_name}}")]
        public string VmName { get; set; }

        /// <summary>
        /// This is the only int among these fields. Every other tagged value is a string or a bool.
        /// </summary>
        [SimpleEmailTag(Name = "{{vm_consumed}}")]
        public int VmUsedQty { get; set; }
    }

    #endregion

    #region user_passwords

    public class UserPassword
    {
        /// <summary>
        /// The get-password and forgot-password sections each have their own flag. Both can be set
        /// at once, because nothing here ties them together.
        /// </summary>
        [ComplexEmailTag(Start = "{{details_start_get_password}}", End = "{{details_end_get_password}}")]
        public bool SendPassword { get; set; }

        [ComplexEmailTag(Start = "{{details_start_forgot_password}}", End = "{{details_end_forgot_password}}")]
        public bool ForgotPassword { get; set; }

        [SimpleEmailTag(Name = "{{login_name}}")]
        public string LoginName { get; set; }

        [SimpleEmailTag(Name = "{{login_password}}")]
        public string Password { get; set; }

    }

    #endregion
}
