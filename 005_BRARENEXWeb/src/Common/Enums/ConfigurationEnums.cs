namespace BRARENEX.Web.Common.Enums
{
    /// <summary>The kind of setting a configuration item is (ExgHybridSettingsController).</summary>
    public enum DomainTypes
    {
        ThirdPartyApp
    }

    /// <summary>The application a configuration item belongs to.</summary>
    public enum Applications
    {
        Common
    }
}
