using System.Data;
using BRARENEX.DAL.Core.Interfaces;
using LinqToDB;
using LinqToDB.Data;

namespace BRARENEX.DAL.Core
{
    /// <summary>
    /// The context of a UnitOfWork. Inside an open UnitOfWorkScope everything goes through the
    /// scope's transaction. Outside one, reads take a connection per query, and writes wait in a
    /// transaction of this context until SaveChanges commits them (Dispose drops them).
    /// </summary>
    public class DatabaseContext : IDatabaseContext
    {
        private readonly UnitOfWorkScope _scope;
        private DataContext _reader;
        private DataConnection _writer;

        public DatabaseContext(UnitOfWorkScope scope = null)
        {
            _scope = scope;
        }

        private DataConnection ScopeConnection
        {
            get
            {
                var scope = _scope != null && _scope.IsOpen ? _scope : UnitOfWorkScope.Current;
                return scope?.Connection;
            }
        }

        internal IDataContext Db => (IDataContext)ScopeConnection ?? (IDataContext)_writer ?? (_reader ?? (_reader = new DataContext(DatabaseSchema.Options)));

        internal DataConnection WriteDb
        {
            get
            {
                var connection = ScopeConnection;
                if (connection != null) return connection;
                if (_writer == null)
                {
                    _writer = new DataConnection(DatabaseSchema.Options);
                    _writer.BeginTransaction(IsolationLevel.ReadCommitted);
                }
                return _writer;
            }
        }

        public IDatabaseCommand CreateCommand(string procName)
        {
            return new DatabaseCommand(WriteDb, procName);
        }

        private readonly System.Collections.Generic.List<System.Action> _attached = new System.Collections.Generic.List<System.Action>();

        /// <summary>The update of an attached entity, run at SaveChanges.</summary>
        internal void Attach(System.Action update)
        {
            _attached.Add(update);
        }

        public void SaveChanges()
        {
            foreach (var update in _attached)
                update();
            _attached.Clear();
            if (_writer == null) return;
            _writer.CommitTransaction();
            _writer.Dispose();
            _writer = null;
        }

        public void Dispose()
        {
            _writer?.Dispose();
            _writer = null;
            _reader?.Dispose();
            _reader = null;
        }
    }

    public static class UnitOfWorkScopeExtensions
    {
        /// <summary>
        /// The database context of a scope: it works in the scope's transaction while the scope is
        /// open (with no scope given, in whichever scope is open when it is used).
        /// </summary>
        public static IDatabaseContext ToDb(this UnitOfWorkScope scope)
        {
            return new DatabaseContext(scope);
        }
    }
}
