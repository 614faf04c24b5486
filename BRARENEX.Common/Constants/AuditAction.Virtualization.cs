/*
 * Adds the Virtualization action name to the shared partial AuditAction constants.
 */
namespace BRARENEX.Common.Constants
{
    public static partial class AuditAction
    {
        public const string Virtualization = "Virtualization";
    }
}
