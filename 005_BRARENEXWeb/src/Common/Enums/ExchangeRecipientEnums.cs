namespace BRARENEX.Web.Common.Enums
{
    /// <summary>How a recipient page reads the API's answer to a change.</summary>
    public enum ResultStatusCode
    {
        Success,
        ValidationError,
        Error
    }

    /// <summary>The kind of a message a page shows (StatusMessage.Type).</summary>
    public enum MessageType
    {
        Success,
        Error
    }
}
