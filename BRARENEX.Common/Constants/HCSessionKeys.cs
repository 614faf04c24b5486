namespace BRARENEX.Common.Constants
{
    /// <summary>Session items a page leaves for the next one it sends the user to.</summary>
    public static class HCSessionKeys
    {
        /// <summary>The list an add came from (the dynamic-list form sets "Member").</summary>
        public const string RedirectedFrom = "RedirectedFrom";

        /// <summary>Set once a form's change has been saved, so that the next page says so.</summary>
        public const string IsSaveSuccessful = "IsSaveSuccessful";
    }
}
