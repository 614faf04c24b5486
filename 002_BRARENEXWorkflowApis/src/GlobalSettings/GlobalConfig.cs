namespace BRARENEX.Workflow.Apis.GlobalSettings
{
    /// <summary>Process-wide settings read at run time.</summary>
    public static class GlobalConfig
    {
        public static string UserPicPath { get; set; }
    }
}
