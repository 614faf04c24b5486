namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    /// <summary>
    /// Password reset request for one mailbox, with no StatusDto fields. Both flags default to
    /// true, so omitting them still requests a reset on next logon.
    /// </summary>
    public class ExchangePasswordResetSettingDto
    {
        /// <summary>
        /// Gets or sets MailboxId
        /// </summary>
        public int MailboxId { get; set; }

        /// <summary>
        /// Gets or sets Password
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets ResetPasswordOnNextLogon
        /// </summary>
        public bool ResetPasswordOnNextLogon { get; set; } = true;

        /// <summary>
        /// Gets or sets DontSetPasswordToNeverExpire
        /// </summary>
        public bool DontSetPasswordToNeverExpire { get; set; } = true;
     }
}
