using System;
using System.Data;
using LinqToDB.Data;

namespace BRARENEX.DAL.Core
{
    /// <summary>
    /// One database transaction around a block of work: every UnitOfWork used inside the block
    /// reads and writes through it. Complete() marks the work done; Dispose commits only a
    /// completed outermost scope, otherwise everything done inside is rolled back. A scope opened
    /// inside another joins it, and an inner scope left uncompleted makes the whole one roll back.
    /// </summary>
    public sealed class UnitOfWorkScope : IDisposable
    {
        [ThreadStatic] private static UnitOfWorkScope _current;

        private readonly UnitOfWorkScope _outer;
        private DataConnection _connection;
        private bool _completed, _rollbackOnly, _disposed;

        public UnitOfWorkScope()
        {
            _outer = _current;
            _current = this;
        }

        /// <summary>Opens a scope (the form the first commit's transactions call).</summary>
        public static UnitOfWorkScope CreateScope()
        {
            return new UnitOfWorkScope();
        }

        /// <summary>A scope that keeps all changes until Commit (the failover cluster's form).</summary>
        public UnitOfWorkScope(bool saveAllChangesAtEndOfScope) : this()
        {
        }

        /// <summary>
        /// A scope over the entities given whose work is saved at its end (the form the first
        /// commit's Active Directory transaction opens, which never completes its scopes).
        /// </summary>
        public UnitOfWorkScope(Interfaces.IUnitOfWork entities) : this()
        {
            _completed = true;
        }

        /// <summary>Completes the scope and ends it: a completed outermost scope commits.</summary>
        public void Commit()
        {
            Complete();
            Dispose();
        }

        internal static UnitOfWorkScope Current => _current;

        internal bool IsOpen => !_disposed;

        /// <summary>The transaction's connection, opened at first use.</summary>
        internal DataConnection Connection
        {
            get
            {
                if (_outer != null) return _outer.Connection;
                if (_connection == null)
                {
                    _connection = new DataConnection(DatabaseSchema.Options);
                    _connection.BeginTransaction(IsolationLevel.ReadCommitted);
                }
                return _connection;
            }
        }

        /// <summary>
        /// A context working in this scope's transaction (Repository&lt;T&gt;() and the static DAL
        /// helpers); dispose it before the scope.
        /// </summary>
        public UnitOfWork CreateContext()
        {
            return new UnitOfWork(this);
        }

        public void Complete()
        {
            _completed = true;
        }

        public void Dispose()
        {
            if (_disposed) return;
            _disposed = true;
            _current = _outer;
            if (_outer != null)
            {
                if (!_completed) _outer._rollbackOnly = true;
                return;
            }
            if (_connection == null) return;
            try
            {
                if (_completed && !_rollbackOnly) _connection.CommitTransaction();
                else _connection.RollbackTransaction();
            }
            finally
            {
                _connection.Dispose();
            }
        }
    }
}
