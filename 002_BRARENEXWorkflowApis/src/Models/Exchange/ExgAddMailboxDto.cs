/*
 * Carries mailbox-creation request data on top of ExgMailboxDto, adding choices about creating a
 * user and resetting the password.
 */
using AutoMapper;
using System.Runtime.Serialization;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class ExgAddMailboxDto : ExgMailboxDto
    {
        public bool CreateNewUser { get; set; } = true;
        public string ExistingMailboxUserName { get; set; }

        public bool ResetPasswordOnNextLogon { get; set; } = true;

        /// <summary>
        /// Always true, and excluded from data-contract serialization, so callers cannot change or
        /// receive it.
        /// </summary>
        [IgnoreDataMember]
        public bool IsPasswordRequired => true;
    }
}
