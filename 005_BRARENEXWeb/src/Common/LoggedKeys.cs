namespace BRARENEX.Web.Common
{
    /// <summary>
    /// Names of the app settings the sign-in reads.
    /// </summary>
    public static class LoggedKeys
    {
        /// <summary>
        /// Where a signed-in (or signed-out) user is sent.
        /// </summary>
        public const string FrontEndWebsiteUrl = "FrontEndWebsiteUrl";
    }
}
