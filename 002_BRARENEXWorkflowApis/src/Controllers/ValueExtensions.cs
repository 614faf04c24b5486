namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>The value tests of the Office 365 controllers' dialect.</summary>
    public static class ValueExtensions
    {
        public static bool HasValue(this string value) => !string.IsNullOrEmpty(value);

        extension(int apiUserId)
        {
            /// <summary>Whether the id names a user (the nullable dialect of ConditionalApiUserId): -1 when no one signed in.</summary>
            public bool HasValue => apiUserId > 0;
        }
    }
}
