namespace BRARENEX.Web.Common.Helpers
{
    /// <summary>The pages' messages by key, from the captions of the "Messages" page (a missing one shows its key).</summary>
    public static class ResourceHelper
    {
        public static string GetMessage(string key) => Localizer.Make("Messages")(key);
    }
}
