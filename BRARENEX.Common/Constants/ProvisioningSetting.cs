namespace BRARENEX.Common.Constants
{
    /// <summary>Binding names of the provisioning servers.</summary>
    public static class ProvisioningServerBindings
    {
        /// <summary>The local provisioning server: the one roles without a binding use.</summary>
        public const string Local = "Local";
    }

    /// <summary>
    /// The provider that provisioning works with (its resources' provider type and the argument
    /// ResolveType hands to endpoint classes).
    /// </summary>
    public static class ProvisioningSetting
    {
        private static string _globalProvider = "";

        /// <summary>
        /// Makes provider the global provider and returns it; an empty provider keeps the global
        /// one and returns it.
        /// </summary>
        public static string SetGlobalProvider(string provider = "")
        {
            if (!string.IsNullOrEmpty(provider))
            {
                _globalProvider = provider;
            }
            return _globalProvider;
        }
    }
}
