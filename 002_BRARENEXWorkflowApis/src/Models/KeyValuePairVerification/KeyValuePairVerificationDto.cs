namespace BRARENEX.Workflow.Apis.Models.KeyValuePairVerification
{
    /// <summary>One key pair of KeyValuesPairVerificationDto and IKeyValuePairVerificationTransaction (called by nothing yet, so it carries no members).</summary>
    public class KeyValuePairVerificationDto
    {
    }
}
