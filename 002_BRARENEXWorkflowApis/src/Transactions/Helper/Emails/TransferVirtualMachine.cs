/*
 * Holds the two values for a virtual machine transfer email: the machine name and the target user,
 * each tied to its placeholder.
 */
using BRARENEX.Workflow.Apis.Attributes;

namespace BRARENEX.Workflow.Apis.Transactions.Helper.Emails
{
    #region transfer_vm_report

    public class TransferVirtualMachine
    {
        [SimpleEmailTag(Name = "{{vps_machine_name}}")]
        public string VirtualMachineName { get; set; }

        [SimpleEmailTag(Name = "{{target_user}}")]
        public string TargetUser { get; set; }
    }

    #endregion
}
