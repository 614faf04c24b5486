namespace BRARENEX.Common.Constants
{
    /// <summary>The module names that [Audit] records (AuditLog.Module).</summary>
    public static partial class AuditAction
    {
        public const string CustomMenu = "CustomMenu";
    }
}
