namespace BRARENEX.Workflow.Apis.Constants
{
    /// <summary>Channels of the second sign-in factor, by the codes SendTwoFaOtp takes as authType.</summary>
    public enum AuthenticationType
    {
        Sms = 30,
        Email = 31,
        App = 32
    }
}
