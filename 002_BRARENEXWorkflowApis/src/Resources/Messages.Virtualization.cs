/*
 * Adds the OS template confirmation texts to the shared Messages class, whose other part holds the
 * menu texts.
 */
namespace BRARENEX.Workflow.Apis.Resources
{
    public static partial class Messages
    {
        public const string OsTemplateAdded = "The OS template has been added.";
        public const string OsTemplateUpdated = "The OS template has been updated.";
        public const string OsTemplateDeleted = "The OS template has been deleted.";
    }
}
