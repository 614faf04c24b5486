namespace BRARENEX.Workflow.Apis.Models.Authentication
{
    /// <summary>Authenticator app setup data: the QR code URL and the key typed in by hand.</summary>
    public class TwoFASettingDto
    {
        public string BarCodeUrl { get; set; }

        public string ManualEntryKey { get; set; }

        // The user's second-factor setting (a TwoFASetting row) and the code it is checked with
        public int UserId { get; set; }
        public string AuthType { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsSMSEnabled { get; set; }
        public bool IsEmailEnabled { get; set; }
        public bool IsAppEnabled { get; set; }
        public string OTP { get; set; }
    }
}
