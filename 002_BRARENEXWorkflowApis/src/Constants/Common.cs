namespace BRARENEX.Workflow.Apis.Constants
{
    /// <summary>The status words of the Office 365 sync (Office365ServicesTransaction).</summary>
    public static class Common
    {
        public const string MicrosoftSSO = "MicrosoftSSO";
        public const string StringResponse = "StringResponse";
        public const string Success = "Success";
    }
}
