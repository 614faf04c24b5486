/*
 * Declares the shared Messages class with the custom menu confirmations; its other part adds the
 * OS template texts.
 */
namespace BRARENEX.Workflow.Apis.Resources
{
    /// <summary>The confirmation messages the API answers with.</summary>
    public static partial class Messages
    {
        public const string CustomMenuAdded = "The custom menu item has been added.";
        public const string CustomMenuUpdated = "The custom menu item has been updated.";
        public const string CustomMenuDeleted = "The custom menu item has been deleted.";
    }
}
