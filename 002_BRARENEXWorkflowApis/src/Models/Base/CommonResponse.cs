namespace BRARENEX.Workflow.Apis.Models.Base
{
    /// <summary>The answer of an action that reports only a message.</summary>
    public class CommonResponse
    {
        public string Message { get; set; }
    }
}
