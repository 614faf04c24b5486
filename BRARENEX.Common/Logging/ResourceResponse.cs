namespace BRARENEX.Common.Logging
{
    /// <summary>Texts of refused requests.</summary>
    public static class ResourceResponse
    {
        public const string PermissionDenied = "Permission denied";
    }
}
