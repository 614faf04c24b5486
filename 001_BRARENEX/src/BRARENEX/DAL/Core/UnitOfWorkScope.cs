namespace BRARENEX.DAL.Core
{
    /// <summary>
    /// Scope values are stored as int, so Read must stay 0 and Write 1 for any code or data that
    /// keeps the number.
    /// </summary>
    public enum UnitOfWorkScopeType : int
    {
        Read = 0,
        Write = 1,
    }

    /// <summary>The state an entity is marked with before SaveChanges (the failover cluster's code sets it).</summary>
    public enum ObjectState
    {
        Unchanged,
        Added,
        Modified,
        Deleted
    }
}
