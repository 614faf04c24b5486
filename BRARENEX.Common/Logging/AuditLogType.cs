namespace BRARENEX.Common.Logging
{
    /// <summary>The audit entries that the actions record, by area.</summary>
    public static class AuditLogType
    {
        public enum SharePointUser
        {
            DeletedSharePointUserSuccess = 1,
            DeletedSharePointUserFail,
            DeletedSharePointUserFailSiteNotFound,
            DeletedSharePointUserFailUserNotFound
        }
    }
}
