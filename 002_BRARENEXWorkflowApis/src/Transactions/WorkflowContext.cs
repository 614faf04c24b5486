using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Entities;
using LinqToDB;

namespace BRARENEX.Workflow.Apis.Transactions
{
    // The data layer PaymentTransaction's first-commit code names (it imports it as
    // BRARENEX.Workflow.DAL; a namespace of that name would hide BRARENEX.DAL from every file under
    // BRARENEX.Workflow that names it as DAL., so it lives beside the transaction).

    /// <summary>
    /// The data scopes of the payment transaction's first-commit code, over the data layer. A
    /// read-only scope reads; a scope made by Create() is one UnitOfWorkScope (scopes always join
    /// the open one, whatever the option) whose work is kept once SaveChanges is called: the
    /// entities its contexts read are written back then, and the scope completes.
    /// </summary>
    public static class DbContextScopeFactory
    {
        public static DbContextScope Create(DbContextScopeOption option = DbContextScopeOption.JoinExisting) => new DbContextScope(false);

        public static DbContextScope CreateReadOnly() => new DbContextScope(true);
    }

    public enum DbContextScopeOption
    {
        JoinExisting,
        ForceCreateNew
    }

    public class DbContextScope : IDisposable
    {
        private readonly UnitOfWorkScope _scope;

        public DbContextScope(bool readOnly)
        {
            _scope = readOnly ? null : new UnitOfWorkScope();
            DbContexts = new DbContextCollection(this);
        }

        public DbContextCollection DbContexts { get; }

        /// <summary>Writes back what the scope's contexts read and keeps the scope's work; how many entities were written.</summary>
        public SaveResult SaveChanges(int userId = 0)
        {
            if (_scope == null)
                throw new InvalidOperationException("A read-only data scope saves nothing.");
            var count = DbContexts.Save();
            _scope.Complete();
            return new SaveResult { Count = count };
        }

        public void Dispose() => _scope?.Dispose();
    }

    public class SaveResult
    {
        public int Count { get; set; }
    }

    /// <summary>The contexts of a scope, one of each kind.</summary>
    public class DbContextCollection
    {
        private readonly DbContextScope _scope;
        private readonly Dictionary<Type, ScopedContext> _contexts = new Dictionary<Type, ScopedContext>();

        public DbContextCollection(DbContextScope scope)
        {
            _scope = scope;
        }

        public T Get<T>() where T : ScopedContext, new()
        {
            if (!_contexts.TryGetValue(typeof(T), out var context))
                _contexts[typeof(T)] = context = new T { Scope = _scope };
            return (T)context;
        }

        internal int Save() => _contexts.Values.Sum(x => x.WriteBack());
    }

    /// <summary>A context: its sets are queries of the data layer whose entities it keeps to write back.</summary>
    public abstract class ScopedContext
    {
        private readonly List<BusinessBaseObject> _read = new List<BusinessBaseObject>();
        private readonly UnitOfWork _unitOfWork = new UnitOfWork();

        internal DbContextScope Scope { get; set; }

        protected IQueryable<T> Set<T>(params Expression<Func<T, object>>[] includes) where T : BusinessBaseObject, new() =>
            new TrackedQuery<T>(_unitOfWork.Repository<T>().GetWithInclude(includes), _read);

        public SaveResult SaveChanges(int userId = 0) => Scope.SaveChanges(userId);

        internal int WriteBack()
        {
            var entities = _read.Distinct().ToList();
            _read.Clear();
            foreach (var entity in entities)
                typeof(ScopedContext).GetMethod(nameof(Update), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .MakeGenericMethod(entity.GetType()).Invoke(this, new object[] { entity });
            return entities.Count;
        }

        private void Update<T>(T entity) where T : BusinessBaseObject, new() => _unitOfWork.Repository<T>().Update(entity);
    }

    /// <summary>The workflow's data: payments, invoices and their items, gateway transactions, contacts.</summary>
    public class WorkflowContext : ScopedContext
    {
        public IQueryable<Payment> Payment => Set<Payment>(x => x.PaymentInvoices);
        public IQueryable<Invoice> Invoice => Set<Invoice>();
        public IQueryable<InvoiceItems> InvoiceItems => Set<InvoiceItems>();
        public IQueryable<GatewayTransactions> GatewayTransactions => Set<GatewayTransactions>();
        public IQueryable<GatewayCustomVariable> GatewayCustomVariable => Set<GatewayCustomVariable>();

        /// <summary>The contacts are the panel's users.</summary>
        public IQueryable<ContactRow> Contact => Set<User>().Select(u => new ContactRow
        {
            Id = u.Id,
            Reference = u.UserName,
            Person = new PersonRow { Firstname = u.FullName, Lastname = "", DisplayName = u.FullName }
        });

        /// <summary>The panel books no appointments: none is held.</summary>
        public IQueryable<AppointmentRow> Appointment => Enumerable.Empty<AppointmentRow>().AsQueryable();

        public class ContactRow
        {
            public int Id { get; set; }
            public string Reference { get; set; }
            public PersonRow Person { get; set; }
        }

        public class PersonRow
        {
            public string Firstname { get; set; }
            public string Lastname { get; set; }
            public string DisplayName { get; set; }
        }

        public class AppointmentRow
        {
            public int Id { get; set; }
            public int PortalUserId { get; set; }
        }
    }

    /// <summary>The core data: the contacts by their code (a user's name).</summary>
    public class HCoreContext : ScopedContext
    {
        public IQueryable<ContactCodeRow> tbContact => Set<User>().Select(u => new ContactCodeRow { Id = u.Id, ContactCode = u.UserName });

        public class ContactCodeRow
        {
            public int Id { get; set; }
            public string ContactCode { get; set; }
        }
    }

    public static class DataHelpers
    {
        /// <summary>How a payment's scope is made: it joins the open one.</summary>
        public static DbContextScopeOption GetScopeOption(object input) => DbContextScopeOption.JoinExisting;

        /// <summary>The user appointments are booked for when none is named: the signed-in user.</summary>
        public static int GetPatientUserId() => Services.SessionHelper.UserId;
    }

    /// <summary>The date of a date and time, in a query (the database's DATE()).</summary>
    public static class EntityFunctions
    {
        [Sql.Expression("DATE({0})", ServerSideOnly = false, PreferServerSide = true)]
        public static DateTime? TruncateTime(DateTime? value) => value?.Date;
    }

    public static class PaymentQueryableExtensions
    {
        /// <summary>The query as it is: entities read through it are not written back.</summary>
        public static IQueryable<T> AsNoTracking<T>(this IQueryable<T> source) => source is TrackedQuery<T> tracked ? tracked.Inner : source;
    }

    /// <summary>A query whose entities, as they are read, are kept by their context.</summary>
    internal class TrackedQuery<T> : IOrderedQueryable<T>
    {
        private readonly List<BusinessBaseObject> _read;

        public TrackedQuery(IQueryable<T> inner, List<BusinessBaseObject> read)
        {
            Inner = inner;
            _read = read;
            Provider = new TrackedProvider(inner.Provider, read);
        }

        internal IQueryable<T> Inner { get; }
        public Type ElementType => typeof(T);
        public Expression Expression => Inner.Expression;
        public IQueryProvider Provider { get; }

        public IEnumerator<T> GetEnumerator()
        {
            foreach (var item in Inner)
            {
                if (item is BusinessBaseObject entity)
                    _read.Add(entity);
                yield return item;
            }
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private class TrackedProvider : IQueryProvider
        {
            private readonly IQueryProvider _inner;
            private readonly List<BusinessBaseObject> _read;

            public TrackedProvider(IQueryProvider inner, List<BusinessBaseObject> read)
            {
                _inner = inner;
                _read = read;
            }

            public IQueryable CreateQuery(Expression expression) =>
                (IQueryable)Activator.CreateInstance(typeof(TrackedQuery<>).MakeGenericType(expression.Type.GetGenericArguments().Last()), _inner.CreateQuery(expression), _read);

            public IQueryable<TElement> CreateQuery<TElement>(Expression expression) => new TrackedQuery<TElement>(_inner.CreateQuery<TElement>(expression), _read);

            public object Execute(Expression expression) => Keep(_inner.Execute(expression));

            public TResult Execute<TResult>(Expression expression) => (TResult)Keep(_inner.Execute<TResult>(expression));

            private object Keep(object result)
            {
                if (result is BusinessBaseObject entity)
                    _read.Add(entity);
                return result;
            }
        }
    }
}
