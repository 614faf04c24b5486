namespace BRARENEX.Common.Provisioning.Model
{
    /// <summary>The states of a SharePoint site that the user actions check.</summary>
    public enum SharePointSiteStatusTypes
    {
        Active = 1,
        Deleted = 2
    }
}
