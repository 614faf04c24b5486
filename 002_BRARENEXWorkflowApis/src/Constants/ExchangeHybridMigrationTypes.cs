namespace BRARENEX.Workflow.Apis.Constants
{
    /// <summary>Types of the server roles that hold an organization's services.</summary>
    public enum OfsServerRoleTypes
    {
        Exchange = 1
    }

    /// <summary>Types of the staged Exchange mailbox operations (ExgMailboxStaging.ExgStagingTypeId).</summary>
    public enum ExgStagingTypes
    {
        MailboxMigrationBatch = 1
    }
}
