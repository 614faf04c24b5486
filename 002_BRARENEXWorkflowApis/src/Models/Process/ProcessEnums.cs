namespace BRARENEX.Workflow.Apis.Models.Process
{
    /// <summary>Where an object stands on its server once the panel asked for it.</summary>
    public enum ProvisionStatus
    {
        Pending = 0,
        Ready = 1,
        Failed = 2
    }

    /// <summary>How a user signed in: to the panel itself, or through the RALMEFEN portal's routes.</summary>
    public enum LoginProvider
    {
        Panel = 0,
        RALMEFEN = 1
    }
}
