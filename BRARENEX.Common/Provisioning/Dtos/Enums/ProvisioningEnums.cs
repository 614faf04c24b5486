namespace BRARENEX.Common.Provisioning.Dtos.Enums
{
    /// <summary>Whether a customer's work reaches the managed servers (Production) or only the panel's records.</summary>
    public enum ProvisioningModes
    {
        Test,
        Production
    }

    /// <summary>The state of a server role for a customer.</summary>
    public enum ProvisioningStatus
    {
        NotAssigned,
        Assigned
    }
}
