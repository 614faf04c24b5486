namespace BRARENEX.Web.Common.ServiceResponses
{
    /// <summary>How a file operation of the API ended (the key of the answer it gives).</summary>
    public enum ExecStatus
    {
        Success,
        Failed
    }
}
