namespace BRARENEX.Common.Constants
{
    /// <summary>The outcome messages the web pages show after a save or a delete.</summary>
    public static class CoreMessages
    {
        public const string AlreadyExists = "It already exists.";
        public const string SavedSuccessfully = "Saved successfully.";
        public const string UpdatedSuccessfully = "Updated successfully.";
        public const string DeletedSuccessfully = "Deleted successfully.";
        public const string OperationNotCompletedSuccessfully = "The operation was not completed successfully.";
    }

    /// <summary>Keys of the values the web pages hand on (TempData).</summary>
    public static class R
    {
        public static class Default
        {
            public const string CustomMessage = "CustomMessage";
        }
    }
}
