namespace BRARENEX.Workflow.Apis.Models.Authentication
{
    /// <summary>Authenticator app setup data: the QR code URL and the key typed in by hand.</summary>
    public class TwoFASettingDto
    {
        public string BarCodeUrl { get; set; }

        public string ManualEntryKey { get; set; }
    }
}
