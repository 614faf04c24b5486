using System.Collections.Generic;

namespace BRARENEX.Common.Constants
{
    /// <summary>The context a custom field is asked in.</summary>
    public enum ContextType
    {
        General = 1,
        Billing = 2
    }

    /// <summary>The flags of a custom field: optional or required, in the general or the billing context.</summary>
    public static class HCConstants
    {
        public static readonly string[] CUSTOMFIELD_CONTEXT_OPTIONAL_REQUIRED = { "Optional", "Required" };

        public static readonly Dictionary<string, string> CUSTOMFIELD_CONTEXT_FLAGS_DESC_COLLECTION = new Dictionary<string, string>
        {
            { "Optional" + (int)ContextType.General, "Optional, general" },
            { "Optional" + (int)ContextType.Billing, "Optional, billing" },
            { "Required" + (int)ContextType.General, "Required, general" },
            { "Required" + (int)ContextType.Billing, "Required, billing" }
        };
    }
}
