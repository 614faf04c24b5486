namespace BRARENEX.DAL.Core
{
    /// <summary>
    /// What the first commit's stored-procedure transactions open their scopes through
    /// (TransactionBase.Provider): a scope that saves its work at its end, since those bodies never
    /// complete their scopes.
    /// </summary>
    public class UnitOfWorkScopeProvider
    {
        public UnitOfWorkScope GetUnitOfWorkScope() => new UnitOfWorkScope(new UnitOfWork());

        /// <summary>The same scope, as the Exchange report bodies open it.</summary>
        public UnitOfWorkScope BeginTransaction() => GetUnitOfWorkScope();
    }

    public static class UnitOfWorkScopeTransactionServices
    {
        /// <summary>The stored-procedure transaction of that type, working in the scope.</summary>
        public static T GetTransactionService<T>(this UnitOfWorkScope scope) where T : new() => new T();
    }
}
