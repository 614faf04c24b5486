namespace BRARENEX.Workflow.Apis.Models.Authentication
{
    /// <summary>The second-factor channel of a token's user (Constants.AuthenticationType).</summary>
    public class AuthenticationTypeDto
    {
        public int AuthenticationTypeId { get; set; }
    }
}
