namespace BRARENEX.Web.Common.Enums
{
    /// <summary>How the next page shows a notification.</summary>
    public enum NotificationType
    {
        Success,
        Error
    }
}
