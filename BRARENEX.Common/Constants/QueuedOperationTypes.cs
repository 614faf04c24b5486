namespace BRARENEX.Common.Constants
{
    /// <summary>The kinds of queued operation (QueuedOperation.OperationTypeId).</summary>
    public enum OperationTypes
    {
        REVERT_USER = 3001,
        RESTORE_USER = 3002,
        ADVANCED_DELETE_USER = 3003,
        MOVE_WEBSITE = 3004,
        ADD_USER = 3005,
        DISABLE_USER = 3006,
        ENABLE_USER = 3007,
        CHANGE_USER_PASSWORD = 3008,
        DELETE_USER = 3009
    }

    /// <summary>The queued operation types a user may cancel (the same ids as OperationTypes).</summary>
    public enum QueueOperationType
    {
        RevertUser = OperationTypes.REVERT_USER,
        RestoreUser = OperationTypes.RESTORE_USER
    }

    /// <summary>The state of a queued operation (QueuedOperation.StatusId); the same ids as Status.</summary>
    public enum QueuedOperationStatus
    {
        New = Status.New,
        Queued = Status.Queued,
        InProgress = Status.InProgress,
        Completed = Status.Completed,
        Failed = Status.Failed,
        Reverted = Status.Reverted,
        Cancelled = Status.Cancelled,
        NotStarted = Status.NotStarted
    }
}
